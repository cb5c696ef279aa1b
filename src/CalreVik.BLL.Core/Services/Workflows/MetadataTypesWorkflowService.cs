/*
 * Keeps the links between workflows, metadata types, association definitions and event triggers in
 * one cached collection, with the repository behind it. Every read goes through the cache service
 * under a single key, handing it a loader over all repository rows, the DAL-to-BLL mapper and the
 * Id selector. Each query filters that full collection in memory. Writes validate first, then map
 * back to DAL entries, persist, copy the resulting ids onto the business objects and update or
 * remove the matching cache entries. The merge method builds on the save-list and delete-list
 * paths to bring one workflow's stored links in line with a given list.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Workflows;

public class MetadataTypesWorkflowService : IMetadataTypesWorkflowService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly MetadataTypesWorkflowsRecordDALToBLLMapper _mapper;
    private readonly IMetadataTypesWorkflowsRecordRepository _repository;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly IEventTriggerService _eventTriggerService;
    private readonly CacheServiceIndexedList _cacheService;
    /// <summary>
    /// Every method reads and writes this single cache collection, so cached items are indexed by
    /// their Id.
    /// </summary>
    private const string CacheableItemKey = "MetadataTypesWorkflowCollectionKey";

    public MetadataTypesWorkflowService(CacheServiceIndexedList cacheService,
        IMetadataTypesWorkflowsRecordRepository repository, MetadataTypesWorkflowsRecordDALToBLLMapper mapper,
        IEntityModelErrorFactory modelAnomalyFactory, IEventTriggerService eventTriggerService)
    {
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
        _eventTriggerService = eventTriggerService;
        _cacheService = cacheService;
    }

    public IEnumerable<MetadataTypesWorkflow> GetAll()
    {
        return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
    }

    public MetadataTypesWorkflow GetById(long id, bool allowNonExisting = true, bool forceReload = false)
    {
        // A forced reload only touches the cache when the collection is already cached. If the
        // repository finds no row, the cached copy is left as it was.
        if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
        {
            var item = _repository.GetById(id);
            if (item != null)
            {
                var bllItem = _mapper.Map(item);
                _cacheService.AddOrUpdateItem(CacheableItemKey, bllItem.Id, bllItem);
            }
        }

        // allowNonExisting is handed on to the cache lookup, which decides what a missing id
        // yields.
        return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id,
            allowNonExisting);
    }

    public void ClearCache()
    {
        _cacheService.Cleanup(CacheableItemKey);
    }

    public void Save(MetadataTypesWorkflow metadataTypesWorkflow)
    {
        Logger.Trace("Attempts to save MetadataTypesWorkflow with id " + metadataTypesWorkflow.Id);

        // Validation runs before any mapping or persistence, so an invalid object never reaches
        // the repository or the cache.
        var errors = ValidateBeforeSave(metadataTypesWorkflow).ToList();
        if (errors.Any())
        {
            throw new DataValidationException(metadataTypesWorkflow.PrintableIdentifier,
                "The object can't be saved with its current values", errors);
        }

        var daoEntry = _mapper.ReverseMap(metadataTypesWorkflow);

        _repository.Save(daoEntry);

        // Copies the key from the DAL entry after the repository save, so a new item carries its
        // id before it is cached under that id.
        metadataTypesWorkflow.Id = daoEntry.MetadataTypesWorkflowId;

        _cacheService.AddOrUpdateItem(CacheableItemKey, metadataTypesWorkflow.Id, metadataTypesWorkflow);
    }

    public void SaveList(IList<MetadataTypesWorkflow> metadataTypesWorkflows)
    {
        // Every item is validated before anything is persisted. One invalid item aborts the whole
        // list with no repository write.
        foreach (var metadataTypesWorkflow in metadataTypesWorkflows)
        {
            var errors = ValidateBeforeSave(metadataTypesWorkflow).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(metadataTypesWorkflow.PrintableIdentifier,
                    "The object can't be saved with its current values", errors);
            }
        }

        var daoEntry = _mapper.ReverseMapList(metadataTypesWorkflows);

        _repository.SaveList(daoEntry);
        // The DAL list is matched to the input list by index, so the mapper and repository must
        // keep the order. If a check throws partway through, items at lower indexes already have
        // their ids set and are cached.
        for (var i = 0; i < daoEntry.Count; i++)
        {
            if (daoEntry[i] == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ModelAnomaly,
                    "Null object returned from DAL after Save");
            }

            if (daoEntry[i].MetadataTypesWorkflowId == 0)
                throw new TechnicalException(TechnicalExceptionCodesEnum.ModelAnomaly,
                    "Null id or default value id returned from DAL after Save");

            // An item that already had an id must come back with the same one. Example: BLL Id 7
            // against DAL id 8 throws, while a null Id simply takes 8.
            if (metadataTypesWorkflows[i].Id.HasValue && metadataTypesWorkflows[i].Id != daoEntry[i].MetadataTypesWorkflowId)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ModelAnomaly,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }

            metadataTypesWorkflows[i].Id = daoEntry[i].MetadataTypesWorkflowId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, metadataTypesWorkflows[i].Id, metadataTypesWorkflows[i]);
        }
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataTypesWorkflow metadataTypesWorkflow)
    {
        return metadataTypesWorkflow.Validate(_modelAnomalyFactory);
    }

    public void DeletePhysical(MetadataTypesWorkflow metadataTypesWorkflow)
    {
        // The null-conditional keeps the trace from throwing before the explicit null check below.
        Logger.Trace("Attempts to delete MetadataTypesWorkflow with id " + metadataTypesWorkflow?.Id);
        if (metadataTypesWorkflow == null) throw new ArgumentNullException(nameof(metadataTypesWorkflow));
        if (!metadataTypesWorkflow.Id.HasValue)
            throw new ArgumentException("Unable to delete MetadataTypesWorkflow object with primary key = null");

        // The row is reloaded from the repository rather than mapped from the argument, and a
        // missing row is reported as a technical error.
        var daoEntry = _repository.GetById(metadataTypesWorkflow.Id.Value);
        if (daoEntry == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.UnknownError,
                "The DAL object MetadataTypesWorkflow with Id " + metadataTypesWorkflow.Id + " does not exist");
        _repository.Delete(daoEntry);
        _cacheService.RemoveItem<long?, MetadataTypesWorkflow>(CacheableItemKey, metadataTypesWorkflow.Id);
        // Clearing the Id marks the object as no longer persisted.
        metadataTypesWorkflow.Id = null;
    }

    public void DeletePhysical(long metadataTypesWorkflowId)
    {
        // A stub carrying only the Id is enough, because the other overload reads only the Id and
        // then reloads the row by it.
        var item = new MetadataTypesWorkflow(_eventTriggerService) { Id = metadataTypesWorkflowId };
        DeletePhysical(item);
    }

    public void DeleteListPhysical(IList<MetadataTypesWorkflow> metadataTypesWorkflows)
    {
        if (metadataTypesWorkflows == null) throw new ArgumentNullException(nameof(metadataTypesWorkflows));
        // The null-id check runs before the empty check, so a list holding any unsaved item throws
        // even though nothing would be deleted.
        if (metadataTypesWorkflows.Any(e => !e.Id.HasValue))
            throw new ArgumentException("Unable to delete MetadataTypesWorkflow object with primary key = null");
        if (!metadataTypesWorkflows.Any()) return;
        Logger.Trace("Attempts to delete a list of " + metadataTypesWorkflows.Count + " metadataTypesWorkflows");
        // Mapping must happen here, while the Ids are still set, because the loop below nulls
        // them.
        var daoList = _mapper.ReverseMapList(metadataTypesWorkflows);
        foreach (var metadataTypesWorkflow in metadataTypesWorkflows)
        {
            _cacheService.RemoveItem<long?, MetadataTypesWorkflow>(CacheableItemKey, metadataTypesWorkflow.Id);
            metadataTypesWorkflow.Id = null;
        }
        _repository.DeleteList(daoList);
    }

    public IEnumerable<MetadataTypesWorkflow> GetByWorkflowId(long workflowId)
    {
        return GetAll().Where(m => m.WorkflowId == workflowId);
    }

    public void MergeListMetadataTypesWorkflow(long workflowId, IList<MetadataTypesWorkflow> metadataTypesWorkflows)
    {
        if (metadataTypesWorkflows == null)
            return;

        // This query is deferred. It runs once for the selection below and again, after SaveList
        // has updated the cache, for the deletion set.
        var metadataTypesWorkflowsDb = GetByWorkflowId(workflowId);

        // Selects incoming items that match no stored link on all four fields. An item that
        // matches exactly is skipped, not re-saved. Example: stored (trigger 1, type 5, workflow
        // 9), incoming (1,5,9) and (2,5,9): only (2,5,9) is saved.
        var toCreateOrUpdate = metadataTypesWorkflows.Where(m => metadataTypesWorkflowsDb.All(db =>
                (db.EventTriggerId != m.EventTriggerId ||
                 db.MetadataTypeId != m.MetadataTypeId ||
                 db.AssociationDefinitionId != m.AssociationDefinitionId ||
                 db.WorkflowId != m.WorkflowId)))
            .ToList();

        SaveList(toCreateOrUpdate);

        // Stored links that match no incoming item on all four fields are deleted. In the example
        // above nothing is deleted. With only (2,5,9) incoming, the stored (1,5,9) row would be
        // removed.
        var toDelete = metadataTypesWorkflowsDb.Where(db =>
                !metadataTypesWorkflows.Any(m =>
                    db.EventTriggerId == m.EventTriggerId &&
                    db.MetadataTypeId == m.MetadataTypeId &&
                    db.AssociationDefinitionId == m.AssociationDefinitionId &&
                    db.WorkflowId == m.WorkflowId))
            .ToList();

        DeleteListPhysical(toDelete);
    }

    public MetadataTypesWorkflow GetByTargetType(long elementTypeId, long eventTriggerId,
        TargetWorkflowEnum targetWorkflowEnum)
    {
        // Any value other than Association compares elementTypeId with MetadataTypeId. When no
        // link matches, null is returned.
        if (targetWorkflowEnum is TargetWorkflowEnum.Association)
        {
            return GetAll().FirstOrDefault(w => w.EventTriggerId == eventTriggerId
                                                && w.AssociationDefinitionId == elementTypeId);
        }

        return GetAll().FirstOrDefault(w => w.EventTriggerId == eventTriggerId
                                            && w.MetadataTypeId == elementTypeId);
    }

    public IEnumerable<MetadataTypesWorkflow> GetByTargetType(long elementTypeId,
        TargetWorkflowEnum targetWorkflowEnum)
    {
        if (targetWorkflowEnum is TargetWorkflowEnum.Association)
        {
            return GetAll().Where(w => w.AssociationDefinitionId == elementTypeId);
        }

        return GetAll().Where(w => w.MetadataTypeId == elementTypeId);
    }

    public IEnumerable<MetadataTypesWorkflow> GetByTargetTypes(List<long> elementTypeIds,
        TargetWorkflowEnum targetWorkflowEnum)
    {
        if (targetWorkflowEnum == TargetWorkflowEnum.Association)
        {
            // Stricter than GetByTargetType: a link counts only when the other foreign key is
            // null. Example: a row with both AssociationDefinitionId 3 and MetadataTypeId 4
            // matches neither branch.
            return GetAll().Where(w => w.AssociationDefinitionId.HasValue &&
                                       elementTypeIds.Contains(w.AssociationDefinitionId!.Value) &&
                                       !w.MetadataTypeId.HasValue);
        }

        return GetAll().Where(w => w.MetadataTypeId.HasValue &&
                                   elementTypeIds.Contains(w.MetadataTypeId!.Value) &&
                                   !w.AssociationDefinitionId.HasValue);
    }

    public List<MetadataTypesWorkflow> GetByMetadataTypeId(long metadataTypeId)
    {
        return GetAll().Where(w => w.MetadataTypeId == metadataTypeId).ToList();
    }

    public bool DoesMetadataTypeHaveEnabledWorkflow(long metadataTypeId)
    {
        // Reads the Enabled flag through each link's Workflow, so every link for this metadata
        // type must have Workflow set.
        return GetAll().Any(r => r.MetadataTypeId == metadataTypeId && r.Workflow.Enabled);
    }

    public bool DoesMetadataTypeHaveEnabledWorkflow(long metadataTypeId, string operationKey)
    {
        // The trigger ids are resolved once into a list, and each trigger returned must have an
        // Id. Links without an EventTriggerId never match.
        var eventTriggersIds = _eventTriggerService.GetByOperation(operationKey).Select(e => e.Id!.Value).ToList();
        return GetAll().Any(r =>
            r.EventTriggerId.HasValue &&
            r.MetadataTypeId == metadataTypeId &&
            r.Workflow.Enabled && eventTriggersIds.Contains(r.EventTriggerId.Value));
    }

    public IEnumerable<MetadataTypesWorkflow> GetByOperation(string operationKey)
    {
        var eventTriggersIds = _eventTriggerService.GetByOperation(operationKey).Select(e => e.Id!.Value).ToList();
        // Returns links for any metadata type or association whose trigger belongs to the
        // operation. Links with no trigger are left out.
        return GetAll().Where(m => m.EventTriggerId.HasValue && eventTriggersIds.Contains(m.EventTriggerId!.Value));
    }
}
