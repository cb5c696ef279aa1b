/*
 * Handles association instances: it loads them from the associations repository, maps them to
 * business objects, and saves or deletes them together with their instance elements and field
 * values. Reads map repository records through the DAL-to-BLL mapper, and most of them leave out
 * logically deleted rows. Saving goes in a fixed order. The association record is written first so
 * that it has a database id. That id is then copied onto the instance, its new elements and its
 * changed field values, which are saved through their own services. Logical deletion goes through
 * the same save path: the instance's active field values are marked deleted with a deletion id,
 * and validation is skipped. Physical deletion removes stored field values before the association
 * rows.
 */
using System.Linq.Expressions;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6.UnitOfWork;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using MoreLinq.Extensions;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Core.Services.Associations
{
    /// <summary>
    /// Service for association instances that also acts as a read, save and workflow-applicable
    /// service for them. It keeps no per-call state beyond the injected collaborators.
    /// </summary>
    internal class AssociationInstanceService : IAssociationInstanceService,
        IWorkflowApplicableService<AssociationInstance>,
        IDataReadService<AssociationInstance>,
        IDataSaveService<AssociationInstance>
    {
        /// <summary>
        /// Writes trace messages for each save, logical delete and physical delete attempt.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The field value service is wrapped in a Lazy and resolved from the global container on
        /// first use, not at construction. The acting user manager is resolved from the container
        /// at once.
        /// </summary>
        public AssociationInstanceService(
            IEntityModelErrorFactory modelAnomalyFactory, 
            IAssociationsRecordRepository associationsRecordRepository, 
            AssociationsRecordDALToBLLMapper mapper, 
            IAssociationInstanceElementService associationInstanceElementService,
            IApplicationSettingHelperService applicationSettingHelperService)
        {
            _repository = associationsRecordRepository;
            _mapper = mapper;
            _associationInstanceElementService = associationInstanceElementService;
            _applicationSettingHelperService = applicationSettingHelperService;
            _modelAnomalyFactory = modelAnomalyFactory;
            _fieldValueService = 
                new Lazy<IFieldValueService>(() => 
                    DependencyLocator.Container.Resolve<IFieldValueService>());
            _actingUserManager = 
                DependencyLocator.Container.Resolve<IActingUserManager>();
        }

        #region IAssociationInstanceService Members

        /// <summary>
        /// The repository does the filtering for logical deletion, and the mapper turns each record
        /// into an instance.
        /// </summary>
        public IEnumerable<AssociationInstance> GetAll()
        {
            // returns all the saved associations, excluding logically deleted
            IList<AssociationsRecord> daoResultList = _repository.GetAllNonDeletedOptimized();
            return _mapper.MapList(daoResultList);
        }

        public AssociationInstance GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // The repository returns null when no row has this id, and that null picks between the
            // branches below.
            AssociationsRecord daoExistingAssociation = _repository.GetById(id);
            if (daoExistingAssociation != null)
            {
                return
                    _mapper.Map(daoExistingAssociation);
            }

            // Callers that accept absence get null. Everyone else gets a MissingElementException
            // carrying the id as text.
            if (allowNonExisting)
            {
                return null;
            }
            else
            {
                throw new MissingElementException(
                    id.ToString(),
                    typeof(AssociationInstance),
                    "Unable to retrieve requested object from the database ");
            }
        }

        /// <summary>
        /// With a deletionId, only records tagged with that deletion id are returned. Without one,
        /// only records with no delete user and no delete time are returned.
        /// </summary>
        public List<AssociationInstance> GetByIdsFromDataBase(List<long> associationIds, long? deletionId = null)
        {
            var daoExistingAssociations = new List<AssociationsRecord>();
            // The ids are queried in chunks no larger than MaximumElementsForCriteria, so each
            // query's Contains list stays under that limit. For example, with a limit of 1000,
            // 2500 ids would run as three queries of 1000, 1000 and 500.
            foreach (var ids in associationIds.SplitList(SettingConsts.MaximumElementsForCriteria))
            {
                daoExistingAssociations.AddRange(
                    _repository.GetList(
                        e => ids.Contains(e.AssociationId) &&
                             ((deletionId != null && deletionId == e.DeletionId) ||
                              (deletionId == null) && e.DeleteUserId == null && e.DeleteTime == null)));
            }

            return _mapper.MapList(daoExistingAssociations);
        }

        /// <summary>
        /// Unlike GetByIdsFromDataBase, no deletion filter is applied, so logically deleted records
        /// come back as well.
        /// </summary>
        public List<AssociationInstance> GetByIdsFromDataBaseWithDeletedInstances(List<long> associationIds)
        {
            var results = new List<AssociationsRecord>();

            // At most two chunks are queried at the same time. Chunks finish in any order, so the
            // result order need not follow the input id order.
            Parallel.ForEach(associationIds.SplitList(SettingConsts.MaximumElementsForCriteria), new ParallelOptions { MaxDegreeOfParallelism = 2 }, (ids) =>
            {
                var records = _repository.GetList(
                    e => ids.Contains(e.AssociationId));
                // List<T> is not thread-safe, so the shared result list is locked while each
                // worker appends its chunk.
                lock (results)
                {
                    results.AddRange(records);
                }
            });
            return _mapper.MapList(results);
        }

        /// <summary>
        /// Returns the records removed together under one deletion id, narrowed to the given
        /// association definitions, in a single query with no chunking.
        /// </summary>
        public List<AssociationInstance> GetByAssociationDefinitionsAndDeletionId(List<long> associationDefinitionIds, long deletionId)
        {
            var daoExistingAssociations = new List<AssociationsRecord>();
            daoExistingAssociations.AddRange(
                _repository.GetList(
                    a => a.DeletionId == deletionId &&
                         associationDefinitionIds.Contains(a.AssociationDefinitionId)));
            return _mapper.MapList(daoExistingAssociations);
        }

        /// <summary>
        /// Logical deletion is requested by setting DeleteAtNextSave before calling this. Otherwise
        /// the instance is validated and upserted.
        /// </summary>
        public void Save(AssociationInstance associationInstance)
        {
            if (!associationInstance.DeleteAtNextSave)
            {
                Logger.Trace($"Attempts to save AssociationInstance with id {associationInstance.Id}");
                // not valid if deletion requested
                var validationErrors = ValidateBeforeSave(associationInstance).ToList();
                // Any validation error stops the save before anything is written, and all errors
                // are reported together.
                if (validationErrors.Any())
                    throw new DataValidationException(associationInstance.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        validationErrors);
            }
            else
            {
                Logger.Trace($"Attempts to logical delete AssociationInstance with id {associationInstance.Id}");
            }

            // The mapped record is what the repository saves. Its AssociationId is read back below
            // to give a new instance its id.
            var associationInstanceRecord = _mapper.ReverseMap(associationInstance);
            _repository.Save(associationInstanceRecord);
            
            // delete fields
            if (associationInstance.DeleteAtNextSave)
            {
                // Collect field instances that are to be deleted
                var fieldToDelete = associationInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).ToList();
                // Each active field value is stamped with the acting user and the association's
                // DeletionId. This ties the field values to the same deletion as the association,
                // which GetByIdsFromDataBase and GetByAssociationDefinitionsAndDeletionId can
                // later query by.
                long? userId = _actingUserManager.GetCurrentlyActingUserId(true);
                fieldToDelete.ForEach(fv => fv.MarkForDeletion(userId,associationInstance.DeletionId));

                // List of FieldValues must be deleted from DB
                _fieldValueService.Value.SaveList(fieldToDelete);

                // Reset DeleteAtNextSave flag in the object as physical deletion has been satisfied 
                associationInstance.DeleteAtNextSave = false;
            }
            else // not deleted
            {
                // idempotency
                associationInstance.Id = associationInstanceRecord.AssociationId;

                // set association id for new element instances
                var assocationInstanceElements = associationInstance.InstanceElements.Where(x => x.AssociationId == null).ToList();
                // Only elements without an AssociationId are stamped, so elements that already
                // belong to the association keep their value.
                assocationInstanceElements.ForEach(b => b.AssociationId = associationInstance.Id);

                // save AssociationElementsInstances
                _associationInstanceElementService.SaveList(associationInstance.InstanceElements);


                // Collect field instances that are to be created or updated
                var changedFieldValues = associationInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyAddedAndModified).ToList();

                // idempotency
                changedFieldValues.ForEach(b => b.AssociationId = associationInstance.Id);

                // List of FieldValues must be created or updated into de DB
                _fieldValueService.Value.SaveList(changedFieldValues);
            }
        }
        
        /// <summary>
        /// Forwards to the bulk path, so single-list saves get the same batching and validation
        /// rules.
        /// </summary>
        public void SaveList(IList<AssociationInstance> associations)
        {
            BulkSaveList(associations);
        }

        /// <summary>
        /// The first item's DeleteAtNextSave flag decides whether the whole list goes through the
        /// deletion branch or the create/update branch. Only items not flagged for deletion are
        /// validated.
        /// </summary>
        public void BulkSaveList(IList<AssociationInstance> associations)
        {
            if (associations == null)
            {
                throw new ArgumentNullException(nameof(associations));
            }

            // The number of association records written per unit of work.
            int defaultBatchSize = _applicationSettingHelperService.GetDefaultBatchSizeForBulkSave();

            // The first invalid item throws before any database write, so nothing from the list is
            // saved.
            foreach (var association in associations.Where(u => !u.DeleteAtNextSave).ToList())
            {
                var validationErrors = ValidateBeforeSave(association).ToList();
                if (validationErrors.Any())
                {
                    throw new DataValidationException(association.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        validationErrors);
                }
            }

            // The mapped records line up with the input by index. LoadAssociationElements relies
            // on that order to copy ids back.
            var associationRecords = _mapper.ReverseMapList(associations);

            // delete fields
            if (associations.Any() && associations.FirstOrDefault().DeleteAtNextSave)
            {
                // One delete user, taken from the first item, is stamped on the field values of
                // every association in the list. Each field value still gets its own association's
                // DeletionId.
                var deleteUserId = associations.FirstOrDefault().DeleteUserId;
                var fieldToDelete =new List<FieldValue>();
                // Collect fields that are to be deleted
                foreach (var association in associations)
                {
                    var fields = association.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).ToList();
                    fields.ForEach(fv => fv.MarkForDeletion(deleteUserId, association.DeletionId));
                    fieldToDelete.AddRange(fields);

                }
                
                // List of FieldValues must be deleted from DB
                _fieldValueService.Value.BulkSaveList(fieldToDelete,true,true);
            }

            // save association instances
            foreach (var associationBatch in associationRecords.Batch(defaultBatchSize))
            {
                // Each batch runs in its own unit of work and commits on its own. If a later batch
                // fails, the batches before it stay committed.
                using (IUnitOfWork<CalreVik7Entities> unitOfWork = DependencyLocator.Container.Resolve<IUnitOfWork<CalreVik7Entities>>())
                {
                    unitOfWork.Repository<AssociationsRecord>().SaveList(associationBatch);
                    unitOfWork.Commit();
                }
            }


            // This must run before the field value step. It gives new instances their database
            // ids, and those ids become the dictionary keys below.
            var associationElements = LoadAssociationElements(associations, associationRecords);

            if (associations.Any() && !associations.FirstOrDefault().DeleteAtNextSave)
            {        


                // save field values

                // Collect field instances from associations that are to be created or updated,
                // so that a single database call can be made
                var associationFieldValues = associations.ToDictionary(a => a.Id,
                    a => a.FieldValues.GetList(FieldValuesFilterEnum.OnlyAddedAndModified).ToList());

                // idempotency
                associationFieldValues.ForEach(fvBa =>
                {
                    fvBa.Value.ForEach(fv =>
                    {
                        fv.AssociationId = fvBa.Key;
                    });

                });


                // All field values are flattened into one list so the field value service gets a
                // single bulk call.
                var fieldValues = associationFieldValues.SelectMany(fvba => fvba.Value).ToList();

                // List of FieldValues must be created or updated into de DB
                _fieldValueService.Value.BulkSaveList(fieldValues,true,true);

            }

            // save association instance elements
            // we save the association instance elements of the entire list in one query
            // as most of well authored associations will have the exact same number of elements
            // so we expect a small number of queries especially
            // 1 for existing ones,
            // if all have the same elements number then 1  extra for the new ones, most likely
            // otherwise x new instances to save
            _associationInstanceElementService.BulkSaveList(associationElements, true);
        }

        /// <summary>
        /// Walks the saved records and the instances in parallel by index. It copies the database
        /// id onto each instance not flagged for deletion and gathers its elements for one bulk
        /// save. Any item flagged for deletion contributes no elements, so for a deletion list the
        /// returned list is empty.
        /// </summary>
        private List<AssociationInstanceElement> LoadAssociationElements(IList<AssociationInstance> associations,IList<AssociationsRecord> associationRecords)
        {
            var associationElements = new List<AssociationInstanceElement>();
            // update ids in the BLL objects to match the ones in the DB
            for (var i = 0; i < associationRecords.Count; i++)
            {

                var association = associations[i];
                var associationRecord = associationRecords[i];

                // A null record or a zero id means the save did not produce a usable row. Throwing
                // here stops ids from being copied onto the wrong instances.
                if (associationRecord == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentState,
                        "Null object returned from DAL after Save");
                }

                if (associationRecord.AssociationId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentState,
                        "Null id or default value id returned from DAL after Save");
                }
                // An instance that already had an id must match its record at the same index.
                // Otherwise the lists are out of step.
                if (association.Id != null && association.Id != associationRecord.AssociationId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentState,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                if (!association.DeleteAtNextSave)
                {
                    // idempotency
                    association.Id = associationRecord.AssociationId;

                    // set association id for new element instances
                    association.InstanceElements.Where(x => x.AssociationId == null).ForEach(b => b.AssociationId = association.Id);

                    associationElements.AddRange(association.InstanceElements);
                    
                }

            }

            return associationElements;
        }

        /// <summary>
        /// Validation is left to the instance itself. The error factory is passed in to build each
        /// reported error.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(AssociationInstance association)
        {
            return association.Validate(_modelAnomalyFactory);
        }
        
        /// <summary>
        /// Removes the row itself instead of marking it deleted, and needs an instance that has
        /// already been saved.
        /// </summary>
        public void DeletePhysical(AssociationInstance association)
        {
            // you can't delete an association if the id is not set
            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }
            Logger.Trace($"Attempts to delete AssociationInstance with id {association.Id}");
            if (association.Id == null)
            {
                throw new ArgumentException("Unable to delete Association object with primary key = null");
            }
            // load existing association from db
            var daoResultAccount = _repository.GetById(association.Id.Value);
            // The id is checked against the database first, so a stale id gives
            // MissingElementException and not a repository error.
            if (daoResultAccount == null)
            {
                throw new MissingElementException(association.Id, typeof(AssociationInstance),
                    $"The DAL object Association with Id {association.Id} does not exist");
            }

            // delete
            _repository.Delete(daoResultAccount);
            // idempotency
            association.Id = null;
        }

        /// <summary>
        /// Argument checks run before the empty check, so a null list throws, while an empty list
        /// just returns without logging.
        /// </summary>
        public void DeleteListPhysical(IList<AssociationInstance> associations)
        {
            // you can't delete an association if the id is not set
            if (associations == null)
            {
                throw new ArgumentNullException(nameof(associations));
            }
            if (associations.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete Association object with primary key = null");
            }
            if (!associations.Any())
            {
                return;
            }
            Logger.Trace($"Attempts to delete a list of {associations.Count} associations");

            var daoAssociations = _mapper.ReverseMapList(associations);

            // Delete FieldValues PHYSICALLY
                
            foreach (var association in associations)
            {
                // Only field values already stored in the database are deleted, one call per
                // association. These deletions happen before the association rows are removed.
                _fieldValueService.Value.DeleteListPhysical(association.FieldValues.GetList(FieldValuesFilterEnum.OnlyInDB).ToList());
            }


            _repository.DeleteList(daoAssociations);
            // idempotency
            foreach (var association in associations)
            {
                association.Id = null;
            }
        }
        public IList<AssociationInstance> GetForMultipleAssociationDefinition(
            IList<long> associationDefinitionIds)
        {

            // Only the definition filter is set. The repository method drops logically deleted
            // rows.
            AssociationCriteria associationCriteria = new AssociationCriteria()
            {
                AssociationDefinitionsIds = associationDefinitionIds,
            };
        
            IList<AssociationsRecord> daoResultList = _repository.GetNonDeletedByCriteria(associationCriteria);
            return _mapper.MapList(daoResultList);
        }

        public IList<AssociationInstance> GetForPortalMenu(
            IList<long> associationDefinitionIds, 
            IList<long> linkTerminationIds, 
            IList<long> metadataInstanceIds,
            IList<long> exclusiveMetadataTypeIds)
        {

            AssociationCriteria associationCriteria = new AssociationCriteria()
            {
                AssociationDefinitionsIds = associationDefinitionIds,
                LinkTerminationIds = linkTerminationIds,
                MetadataInstanceIds = metadataInstanceIds,
                ExclusiveMetadataTypeIds = exclusiveMetadataTypeIds,
            };

            // The repository variant without field values is used, so these instances are built
            // without their field values.
            IList<AssociationsRecord> daoResultList = _repository.GetNonDeletedByCriteriaWithoutFieldValues(associationCriteria);
            return _mapper.MapList(daoResultList);
        }

        public IList<AssociationInstance> GetAllFor(AssociationCriteria associationCriteria)
        {
            IList<AssociationsRecord> associationRecords = _repository.GetNonDeletedByCriteria(associationCriteria);


            // When metadata instances are given without link terminations, the records are
            // filtered again in memory against those metadata ids.
            if (associationCriteria.MetadataInstanceIds.Any() && !associationCriteria.LinkTerminationIds.Any())
            {


                // The ids go into a SortedSet for lookups. Duplicate ids collapse into one.
                SortedSet<long> ids = new SortedSet<long>(associationCriteria.MetadataInstanceIds);

                // SearchOnAllMetadataInstances picks the All match mode for ElementsMatch, and
                // otherwise Any is used.
                MatchMode mode = associationCriteria.SearchOnAllMetadataInstances ? MatchMode.All : MatchMode.Any;

                // Records with no elements are always dropped. The rest are kept or dropped by
                // matching their elements' MetadataId against the set in the chosen mode.
                associationRecords =
                    associationRecords
                        .Where(
                            ai =>
                                ai.AssociationElements.Count > 0 &&
                                IEnumerableTools.ElementsMatch(ai.AssociationElements,
                                    aie => ids.Contains(aie.MetadataId), mode)).ToList();

            }


            return _mapper.MapList(associationRecords);
        }

        /// <summary>
        /// Filters on definition id and on both delete columns being null, so only instances that
        /// have not been logically deleted are returned.
        /// </summary>
        public IList<AssociationInstance> GetAllForAssociationDefinition(AssociationDefinition associationDefinition)
        {
            // we have to use list of all elements for all associations here we need all element instance
        
            var daoResultList = _repository.GetList(ad => ad.AssociationDefinitionId == associationDefinition.Id && ad.DeleteTime == null && ad.DeleteUserId == null);
            return _mapper.MapList(daoResultList);
        }

    
        /// <summary>
        /// Workflow criteria are applied by the repository, and each mapped instance is returned
        /// through its workflow interface.
        /// </summary>
        public IList<IWorkflowApplicable> GetAllForWorkflow(AssociationWorkflowCriteria associationWorkflowCriteria)
        {
            IList<AssociationsRecord> entityRecords = _repository.GetNonDeletedByWorkflowCriteria(associationWorkflowCriteria);

            return _mapper.MapList(entityRecords).Cast<IWorkflowApplicable>().ToList();
            
        }

        /// <summary>
        /// Counts rows with no delete time and no delete user, the same rule that GetAll and
        /// GetAllForAssociationDefinition apply.
        /// </summary>
        public long GetCountFromDataBase()
        {
            return _repository.Count(n => n.DeleteTime == null && n.DeleteUserId == null);
        }
        #endregion

        #region private fields

        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly AssociationsRecordDALToBLLMapper _mapper;
        private readonly IAssociationInstanceElementService _associationInstanceElementService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IAssociationsRecordRepository _repository;
        /// <summary>
        /// Resolved on first access through Value, not injected through the constructor.
        /// </summary>
        private readonly Lazy<IFieldValueService> _fieldValueService;
        /// <summary>
        /// Used only when an association is logically deleted through Save, to stamp its field
        /// values with the acting user.
        /// </summary>
        private readonly IActingUserManager _actingUserManager;

        #endregion

    }
}
