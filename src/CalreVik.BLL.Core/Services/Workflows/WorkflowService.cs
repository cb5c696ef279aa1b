using Autofac.Core;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Workflows
{
    /// <summary>
    /// Business service responsable for managing entities Workflow
    /// </summary>
    public class WorkflowService : IWorkflowService, IFindExisting, IDataReadService<Entities.Workflows.Workflow>
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private const string CacheableItemKey = "WorkflowCollectionKey";

        private readonly WorkflowsRecordDALToBLLMapper _mapper;
        private readonly IWorkflowsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IStateService _stateService;
        private readonly CacheServiceIndexedList _cacheService;
        private readonly ITransitionService _transitionService;
        private readonly ITransitionsStartStateService _transitionsStartStateService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;

        public WorkflowService(
                                CacheServiceIndexedList cacheService
                                , IWorkflowsRecordRepository repository
                              , WorkflowsRecordDALToBLLMapper mapper
                              , IEntityModelErrorFactory modelAnomalyFactory,
                                IEntityTranslationProvider entityTranslationProvider
                                , IStateService stateService
                                , ITransitionService transitionService
                                , ITransitionsStartStateService transitionsStartStateService
                                , IMetadataTypesWorkflowService metadataTypesWorkflowService
                             )
        {
            this._repository = repository;
            this._mapper = mapper;

            this._modelAnomalyFactory = modelAnomalyFactory;
            this._entityTranslationProvider = entityTranslationProvider;
            this._stateService = stateService;
            this._transitionService = transitionService;
            this._transitionsStartStateService = transitionsStartStateService;
            this._metadataTypesWorkflowService = metadataTypesWorkflowService;
            this._cacheService = cacheService;

        }

        /// <summary>
        /// Get all not deleted entities
        /// </summary>
        /// <returns>The list of entites</returns>
        public IEnumerable<Entities.Workflows.Workflow> GetAll()
        {
            return GetAllWithDeleted().Where(w => w.DeleteTime == null);
        }

        /// <summary>
        /// Get all entities
        /// </summary>
        /// <returns>The list of entities</returns>
        public IEnumerable<Entities.Workflows.Workflow> GetAllWithDeleted()
        {
            return _cacheService.GetEnumerable(CacheableItemKey, ()=>_repository.GetAll(), _mapper, e => e.Id);
        }

        /// <summary>
        /// Get all not deleted and enabled entities
        /// </summary>
        /// <returns>The list of entites</returns>
        public IEnumerable<Entities.Workflows.Workflow> GetAllWithoutDisabled()
        {
            return GetAll().Where(w => w.Enabled);
        }

        /// <summary>
        /// Load the related entities on the specified workflow
        /// </summary>
        /// <param name="workflow"></param>
        private void LoadRelatedEntities(Entities.Workflows.Workflow workflow)
        {
            // The null-conditional check covers both a null workflow and a workflow that was never
            // saved, since related entities are looked up by its id.
            if (workflow?.Id == null)
            {
                throw new ArgumentNullException(nameof(workflow));
            }

            workflow.States = this._stateService.GetByWorkflowId(workflow.Id.Value).ToList();
            workflow.Transitions = this._transitionService.GetByWorkflowId(workflow.Id.Value).ToList();
            // Start states are fetched by the ids of the states loaded just above, so this line
            // must stay after the States assignment; every state is assumed to have an id.
            workflow.TransitionStartStates = this._transitionsStartStateService.GetByStatesIds(workflow.States.Select(e => e.Id.Value).ToList()).ToList();
            workflow.MetadataTypesWorkflows = this._metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value).ToList();
        }

        /// <summary>
        /// Get an entity by id
        /// </summary>
        /// <param name="id">The id of the entity</param>
        /// <param name="allowNonExisting">If the function should fail if the item is not found, or accept null return values</param>
        /// <param name="forceReload">If the entity should be reloaded from the database on while ignoring current values in cache</param>
        /// <param name="withRelatedEntities">If the related entities should be loaded too</param>
        /// <returns>The entity</returns>
        public Entities.Workflows.Workflow GetById(long id, bool allowNonExisting = false, bool forceReload = false, bool withRelatedEntities = false)
        {
            // This resolves to the three-argument overload, not to itself, because all three
            // arguments are passed and the overload with fewer parameters is the better match.
            var item = GetById(id, allowNonExisting, forceReload);
            
            if (withRelatedEntities)
            {
                // LoadRelatedEntities throws ArgumentNullException when the item is null, so
                // withRelatedEntities combined with allowNonExisting still fails for a missing id.
                LoadRelatedEntities(item);
            }

            return item;

        }

        /// <summary>
        /// Get an entity by id
        /// </summary>
        /// <param name="id">The id of the entity</param>
        /// <param name="allowNonExisting">If the function should fail if the item is not found, or accept null return values</param>
        /// <param name="forceReload">If the entity should be reloaded from the database on while ignoring current values in cache</param>
        /// <returns>The entity</returns>
        public Entities.Workflows.Workflow GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload only refreshes the cached collection when it already exists;
            // otherwise the GetItem call below loads the whole collection from the repository
            // anyway, so a single-record fetch here would be wasted. If the record is gone from
            // the database, the stale cached item is left in place.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var record = _repository.GetById(id);
                if (record != null)
                {
                    var item = _mapper.Map(record);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, item.Id, item);
                }
            }

            // The cache key is the entity Id; when allowNonExisting is false, a missing id fails
            // inside the cache service instead of returning null.
            return _cacheService.GetItem(CacheableItemKey, ()=>_repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        /// <summary>
        /// Get an entity by element name
        /// </summary>
        /// <param name="elementName">The element name</param>
        /// <param name="withDeleted">If the function should take the deleted items into account</param>
        /// <returns>The entity that matches the element name, or null</returns>
        public Entities.Workflows.Workflow GetByName(string elementName, bool withDeleted = false)
        {
            // The match is on InternalName only, ignoring case; when several match, the first in
            // cache order wins.
            return (withDeleted ? GetAllWithDeleted() : GetAll()).FirstOrDefault(a => String.Equals(a.InternalName, elementName, StringComparison.OrdinalIgnoreCase));
        }
      

        /// <summary>
        /// Clean all the cache for the service
        /// </summary>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <summary>
        /// Save the specified workflow
        /// </summary>
        /// <param name="workflow">The workflow to save</param>
        public void Save(Entities.Workflows.Workflow workflow)
        {
            WorkflowsRecord workflowRecord = null;

            if (!workflow.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save Workflow with id " + workflow.Id);

                var anomalies = ValidateBeforeSave(workflow).ToList();

                if (anomalies.Any())
                {
                    throw new DataValidationException(workflow.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
                }
            }
            else
            {
                Logger.Trace("Attempts to logical delete Workflow with id " + workflow.Id);
            }

            // Deletion-marked workflows still go through ReverseMap and the repository, since the
            // logical delete is persisted by that same save; validation is skipped for them.
            workflowRecord = _mapper.ReverseMap(workflow);
            _repository.Save(workflowRecord);

            // Specific for "DeleteAtNextSave" : At this point We only have marked the element
            if (workflow.DeleteAtNextSave)
            {
                // Clearing the Id and the flag leaves the instance looking unsaved, so saving it
                // again would create a new record. The cache, which keeps deleted workflows too,
                // gets a copy of the deleted record instead of this instance.
                _cacheService.AddOrUpdateItem(CacheableItemKey, workflow.Id, _mapper.Map(workflowRecord));
                workflow.Id = null;
                workflow.DeleteAtNextSave = false;
                return;
            }
            
            // The repository fills in the generated key on the record, so a new workflow gets its
            // Id only after this copy.
            workflow.Id = workflowRecord.WorkflowId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, workflow.Id, workflow);

        }

        /// <summary>
        /// Save a list of workflow
        /// </summary>
        /// <param name="workflows">The list of workflow to save</param>
        public void SaveList(IList<Entities.Workflows.Workflow> workflows)
        {
            // Every item is validated before anything is written, so one invalid workflow aborts
            // the whole list and nothing is saved.
            foreach (var item in workflows.Where(u => u.DeleteAtNextSave == false))
            {
                var anomalies = ValidateBeforeSave(item).ToList();

                if (anomalies.Any())
                {
                    throw new DataValidationException(item.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
                }
            }

            var workflowRecords = _mapper.ReverseMapList(workflows);
            _repository.SaveList(workflowRecords);

            // The records are matched to the workflows by position, so the mapper and repository
            // must keep the list order and length.
            for (int i = 0; i < workflowRecords.Count; i++)
            {
                if (workflowRecords[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DO_NOT_KNOW, "Null object returned from DAL after Save");
                }
                if (workflowRecords[i].WorkflowId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DO_NOT_KNOW, "Null id or default value id returned from DAL after Save");
                }
                // An item that already had an Id must keep the same one; a new item (Id null)
                // simply takes the generated key.
                if ((workflows[i].Id != null) && (workflows[i].Id != workflowRecords[i].WorkflowId))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DO_NOT_KNOW, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                workflows[i].Id = workflowRecords[i].WorkflowId;
                // Unlike Save, deletion-marked items in the list are also re-added to the cache
                // here with their record id.
                _cacheService.AddOrUpdateItem(CacheableItemKey, workflows[i].Id, workflows[i]);

            }
        }

        /// <summary>
        /// Check that every field of the entity validate the constraints defined for its type
        /// </summary>
        /// <param name="workflow">The entity to validate</param>
        /// <returns>The list of anomalies about the entity</returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(Entities.Workflows.Workflow workflow)
        {
            return workflow.Validate(_modelAnomalyFactory);
        }
        
        /// <summary>
        /// Delete the specified workflow from database
        /// </summary>
        /// <param name="workflow">The workflow to delete</param>
        public void DeletePhysical(Entities.Workflows.Workflow workflow)
        {
            Logger.Trace("Attempts to delete Workflow with id " + workflow?.Id);
            if (workflow == null)
            {
                throw new ArgumentNullException(nameof(workflow));
            }

            if (!workflow.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete Workflow object with primary key = null");
            }

            // The record is loaded first so that deleting an unknown id raises ELEMENT_NOT_FOUND
            // instead of reaching the repository delete.
            var workflowRecord = this._repository.GetById(workflow.Id.Value);
            if (workflowRecord == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ELEMENT_NOT_FOUND, "The DAL object Workflow with Id " + workflow.Id + " does not exist");
            }

            _repository.Delete(workflowRecord);
            _cacheService.RemoveItem<long?, Entities.Workflows.Workflow>(CacheableItemKey, workflow.Id);
            workflow.Id = null;
        }

        /// <summary>
        /// Delete physically on the model defined by the specified id
        /// </summary>
        /// <param name="workflowId">The id of the entity to delete</param>
        public void DeletePhysical(long workflowId)
        {
            // A bare workflow carrying only the id is enough, since the delete path reads nothing
            // but Id from it.
            Entities.Workflows.Workflow workflow = new Entities.Workflows.Workflow(this._entityTranslationProvider) { Id = workflowId };
            DeletePhysical(workflow);
        }

        /// <summary>
        /// Delete physically a list of object
        /// </summary>
        /// <param name="workflows">The list of elements to delte</param>
        public void DeleteListPhysical(IList<Entities.Workflows.Workflow> workflows)
        {
            if (workflows == null)
            {
                throw new ArgumentNullException(nameof(workflows));
            }
            // The id check runs before the empty check; both are satisfied by an empty list, which
            // then returns without touching the repository.
            if (workflows.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete Workflow object with primary key = null");
            }
            if (!workflows.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + workflows.Count + " workflows");
            var workflowRecords = _mapper.ReverseMapList(workflows);
            _repository.DeleteList(workflowRecords);
            foreach (var item in workflows)
            {
                // The cache is cleared only after DeleteList returns, so if the repository throws,
                // the cache still holds every item.
                _cacheService.RemoveItem<long?, Entities.Workflows.Workflow>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }

        /// <summary>
        /// Check if a given label already exists
        /// </summary>
        /// <param name="label">The label to check</param>
        /// <param name="currentId">The id of the currently selected element, which will be excluded from checks</param>
        /// <returns>If a given label already exists</returns>
        public bool Exists(string label, long? currentId)
        {
            var listWorkflow = GetAll();

            return ExistsFromList(listWorkflow, label, currentId);
        }

        /// <summary>
        /// Check if a given label already exists
        /// </summary>
        /// <param name="label">The label to check</param>
        /// <param name="currentId">The id of the currently selected element, which will be excluded from checks</param>
        /// <returns>If a given label already exists</returns>
        public bool ExistsWithDeleted(string label, long? currentId)
        {
            var listWorkflow = GetAllWithDeleted();

            return ExistsFromList(listWorkflow, label, currentId);
        }

        private bool ExistsFromList(IEnumerable<Workflow> listWorkflow, string label, long? currentId)
        {
            // A label counts as taken when it matches either the internal name or the label
            // returned by GetLabel(null), ignoring case. Excluding currentId lets an element keep
            // its own name; with currentId null no element is excluded.
            return listWorkflow.Any(r =>
                        ((String.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase))
                        || (String.Equals(r.GetLabel(null), label, StringComparison.OrdinalIgnoreCase))
                        ) && (r.Id != currentId));
        }

        /// <summary>
        /// Get workflows linked to a specific operation
        /// </summary>
        /// <param name="operationKey">The operation to focus on</param>
        /// <param name="includeDisabled">If disabled workflows should be included in the results</param>
        /// <returns>The list of workflows</returns>
        public IEnumerable<Workflow> GetByOperation(string operationKey, bool includeDisabled = false)
        {
            // This query is deferred and read again for each workflow tested by Contains below, so
            // the metadata service call repeats per candidate. Entries are assumed to have a
            // WorkflowId.
            var metadataTypesWorkflowIds = this._metadataTypesWorkflowService
                                               .GetByOperation(operationKey)
                                               .Select(m => m.WorkflowId.Value);

            // Only non-deleted workflows are considered, so links to logically deleted workflows
            // are ignored.
            IEnumerable<Workflow> workflows = GetAll()
                                              .Where(w => metadataTypesWorkflowIds.Contains(w.Id.Value));
            
            if (!includeDisabled)
            {
                workflows = workflows.Where(m => m.Enabled);
            }

            return workflows;
        }
    }
}
