/*
 * Reads, saves and deletes metadata instances by mapping between repository records and business
 * objects, and keeps their field values and the AI search index in step with each write. Reads go
 * through the repository with LINQ filters or criteria objects, or through stored procedures whose
 * first result table is handed back as raw rows. Save and BulkSaveList validate first, write the
 * records, copy the database ids onto the instances and their field values, then save those field
 * values through the field value service. Writes to the AI search index happen inside each save,
 * and a failure there is logged and never stops the save. Every single-instance save and physical
 * delete raises an entity change event once the data is written.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Entities.API;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Events;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.BLL.Core.StoredProcedure;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6.UnitOfWork;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MoreLinq;
using NLog;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.Framework.Consts;

namespace CalreVik.BLL.Core.Services.Meta
{
    internal class MetadataInstanceService : IMetadataInstanceService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly MetadataRecordDALToBLLMapper _mapper;
        /// <summary>
        /// Resolved from the global container the first time Value is read, not when this service
        /// is built.
        /// </summary>
        private readonly Lazy<IFieldValueService> _fieldValueService;
        private readonly EntityEventsHub _entityEventsHub;
        private readonly IStoredProcedureExecutionHandlerService _storedProcedureExecutionHandlerService;
        private readonly IMetadataRecordRepository _repository;
        private readonly IActingUserManager _actingUserManager;
        private readonly CalreVikContextProvider _contextProvider;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IFieldValueSearchService _fieldValueSearchService;
        private readonly IAiSearchIndexerService _aiSearchIndexerService;
        private readonly IMetadataTypeService _metadataTypeService;

        public MetadataInstanceService(IEntityModelErrorFactory modelAnomalyFactory,
            IMetadataRecordRepository repository,
            MetadataRecordDALToBLLMapper mapper,
            EntityEventsHub entityEventsHub,
            IStoredProcedureExecutionHandlerService storedProcedureExecutionHandlerService,
            CalreVikContextProvider contextProvider,
            IApplicationSettingHelperService applicationSettingHelperService,
            IFieldValueSearchService fieldValueSearchService,
            IAiSearchIndexerService aiSearchIndexerService,
            IMetadataTypeService metadataTypeService)
        {
            _repository = repository;
            _mapper = mapper;
            _entityEventsHub = entityEventsHub;
            _storedProcedureExecutionHandlerService = storedProcedureExecutionHandlerService;
            _contextProvider = contextProvider;
            _applicationSettingHelperService = applicationSettingHelperService;

            _modelAnomalyFactory = modelAnomalyFactory;
            _fieldValueService = new Lazy<IFieldValueService>(() => DependencyLocator.Container.Resolve<IFieldValueService>());

            // Taken from the global container at construction time rather than passed in through
            // the constructor.
            _actingUserManager = DependencyLocator.Container.Resolve<IActingUserManager>();
            _fieldValueSearchService = fieldValueSearchService;
            _aiSearchIndexerService = aiSearchIndexerService;
            _metadataTypeService = metadataTypeService;
        }

        #region Get all instance, one instance and custom

        public IEnumerable<MetadataInstance> GetAll()
        {
            // Repository call that returns the records that are not deleted; the mapper turns them
            // into business instances.
            var securityGroup = _repository.GetAllNonDeletedOptimized();
            return _mapper.MapList(securityGroup);
        }

        public long GetNumberOfMetadata()
        {
            // A null count from the repository is reported as zero.
            return _repository.GetNumberOfMetadata() ?? 0;
        }

        public List<MetadataInstance> GetAllAsList()
        {
            return GetAll().ToList();
        }

        /// <summary>
        /// A missing record gives null only when allowNonExisting is true; otherwise it throws
        /// MissingElementException. There is no delete filter here, so a logically deleted record
        /// is still returned.
        /// </summary>
        public MetadataInstance GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            var securityGroup = _repository.GetById(id);
            if (securityGroup != null)
                return _mapper.Map(securityGroup);
            if (allowNonExisting)
                return null;
            throw new MissingElementException(id.ToString(), typeof(MetadataInstance), "Unable to retrieve requested object from the database ");
        }

        public List<MetadataInstance> GetByMetadataUid(string uid)
        {
            var metadataByUidList = new List<MetadataRecord>();
            // Only instances that are not deleted match: both DeleteUserId and DeleteTime must be
            // null.
            metadataByUidList.AddRange(_repository.GetList(e => uid == e.Uid && e.DeleteUserId == null && e.DeleteTime == null, null));
            return _mapper.MapList(metadataByUidList);
        }

        public List<MetadataInstance> GetByStateIds(List<long> stateIds)
        {
            // Each StateId is cast to long before the lookup. Deleted records are left out in the
            // same way as GetByMetadataUid.
            var securityGroup = _repository.GetList(m => stateIds.Contains((long)m.StateId) && m.DeleteUserId == null && m.DeleteTime == null, null);
            return _mapper.MapList(securityGroup);
        }

        public List<MetadataInstance> GetByDeletionId(long deletionId)
        {
            var metadataByDeletionIdList = new List<MetadataRecord>();
            // No delete filter here, so every record stamped with this deletion id is returned,
            // which is how one logical delete operation can be found again.
            metadataByDeletionIdList.AddRange(_repository.GetList(e => deletionId == e.DeletionId, null));
            return _mapper.MapList(metadataByDeletionIdList);
        }

        public MetadataInstance GetDeletedById(long id)
        {
            // Reads by primary key with no delete filter and returns null when no record exists,
            // which is how a logically deleted instance can still be loaded.
            var securityGroup = _repository.GetById(id);
            if (securityGroup != null)
                return _mapper.Map(securityGroup);
            return null;
        }

        public MetadataInstance GetByIdFromDataBase(long id)
        {
            var securityGroup = _repository.GetById(id);
            return securityGroup != null ? _mapper.Map(securityGroup) : null;
        }


        /// <summary>
        /// No delete filter: logically deleted records come back together with live ones.
        /// </summary>
        public List<MetadataInstance> GetByIdsFromDataBaseWithDeletedInstances(List<long> metadataIds)
        {
            List<MetadataRecord> results = new List<MetadataRecord>();
            // The ids are split into chunks of at most MaximumElementsForCriteria, and up to two
            // chunks are queried at the same time. The result order therefore depends on which
            // chunk finishes first.
            Parallel.ForEach(metadataIds.SplitList(SettingConsts.MaximumElementsForCriteria), new ParallelOptions { MaxDegreeOfParallelism = 2 }, (ids) =>
            {
                var records = _repository.GetList(e => ids.Contains(e.MetadataId), null);
                // List<T> is not thread-safe, so appends from the parallel chunk queries are
                // serialized on the list itself.
                lock (results)
                {
                    results.AddRange(records);
                }
            });

            return _mapper.MapList(results);
        }

        public List<MetadataInstance> GetByIdsFromDataBase(IEnumerable<long> metadataIds, bool excludeDeleted = true)
        {
            var securityGroups = new List<MetadataRecord>();
            // Duplicate ids are removed first. The rest are queried one chunk at a time, so each
            // query's Contains list stays within MaximumElementsForCriteria. For example, 2,500
            // distinct ids with a limit of 1,000 give three queries.
            foreach (var ids in metadataIds.Distinct().ToList().SplitList(SettingConsts.MaximumElementsForCriteria))
            {
                // With excludeDeleted true, a record counts as live only if both DeleteUserId and
                // DeleteTime are null. With false, the delete part of the filter is always true.
                securityGroups.AddRange(_repository.GetList(e => ids.Contains(e.MetadataId) && (!excludeDeleted || (e.DeleteUserId == null && e.DeleteTime == null)), null));
            }
            return _mapper.MapList(securityGroups);
        }

        public List<MetadataInstance> GetAllDeletedFromDate(DateTime date)
        {
            // Returns logically deleted records whose DeleteTime is on or after the given date;
            // DeletionId must be set.
            var securityGroup = _repository.GetList(m => (m.DeletionId != null) && m.DeleteTime >= date, null);
            return _mapper.MapList(securityGroup);
        }
        #endregion

        #region Save

        /// <summary>
        /// Handles both logical delete and create/update. DeleteAtNextSave decides the branch, and
        /// saveInAiSearch only has an effect when the instance's metadata type is flagged
        /// UsedForAiSearch.
        /// </summary>
        public void Save(MetadataInstance metadataInstance, bool saveInAiSearch)
        {

            // Validation is skipped for instances marked for deletion, so an instance whose values
            // are invalid can still be logically deleted.
            if (!metadataInstance.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save MetadataInstance with id " + metadataInstance.Id);
                var modelErrors = ValidateBeforeSave(metadataInstance).ToList();
                if (modelErrors.Any())
                    throw new DataValidationException(metadataInstance.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
            }
            else
            {
                Logger.Trace("Attempts to logical delete MetadataInstance with id " + metadataInstance.Id);
            }

            // Read before Id is set below, so the Create or Update event reflects the state before
            // this save.
            var isNew = metadataInstance.IsNew;
            var securityGroup = _mapper.ReverseMap(metadataInstance);
            _repository.Save(securityGroup);

            if (metadataInstance.DeleteAtNextSave)
            {
                // Only active field values are marked. Each one gets the acting user id and the
                // instance's DeletionId, so it can be traced back to the same delete operation.
                var fieldValuesToDelete = metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).ToList();

                var deleteUserId = _actingUserManager.GetCurrentlyActingUserId(true);
                fieldValuesToDelete.ForEach(fv => fv.MarkForDeletion(deleteUserId, metadataInstance.DeletionId));
                if (saveInAiSearch && metadataInstance.MetadataType.UsedForAiSearch)
                {
                    // Removal from the index comes before the field value save; an indexing error
                    // is logged and the database save still runs.
                    DeletingFieldValuesFromAiSearch(fieldValuesToDelete);
                }
                _fieldValueService.Value.SaveList(fieldValuesToDelete);

                // Cleared after the deletes are saved, so a later Save on this object takes the
                // normal validate-and-update path.
                metadataInstance.DeleteAtNextSave = false;

                _entityEventsHub.OnDataEntityChange(this, metadataInstance, EntityChangeTypeEnum.LogicalDelete);
            }
            else
            {
                // Only new or changed field values are saved; values that were not changed are
                // left alone.
                var fieldValues = metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyAddedAndModified).ToList();

                // The record's MetadataId, read after the repository save, becomes the instance id
                // and is then written into each field value. This way values on a brand-new
                // instance point to the record that was just inserted.
                metadataInstance.Id = securityGroup.MetadataId;
                fieldValues.ForEach(b => b.MetadataId = metadataInstance.Id);
                _fieldValueService.Value.SaveList(fieldValues);

                if (saveInAiSearch && metadataInstance.MetadataType.UsedForAiSearch)
                {
                    // Only values whose data type is enabled for AI search are sent to the index,
                    // and they are sent after the database save.
                    var fieldValuesOnlyForAiSearch = fieldValues.Where(fv => fv.Field.DataType.IsEnableForAiSearch()).ToList();
                    UploadingFieldValuesOnAiSearch(fieldValuesOnlyForAiSearch);
                }

                _entityEventsHub.OnDataEntityChange(this, metadataInstance, isNew ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update);
            }
        }

        /// <summary>
        /// Validates every instance not marked for deletion and writes the records in batches. The
        /// field values are then either marked deleted or linked to the saved ids, and bulk saved.
        /// Returns the saved field values on a normal save; with deleteOperation true it returns
        /// null.
        /// </summary>
        public List<FieldValue> BulkSaveList(IList<MetadataInstance> metadataInstances, bool saveInAiSearch, bool deleteOperation = false, bool refreshUncrossedTable = true, long? deleteUserId = null)
        {
            var metadataInstancesBatchSize = _applicationSettingHelperService.GetDefaultBatchSizeForBulkSave();

            // The first invalid instance throws DataValidationException before anything is
            // written.
            foreach (var mdInstance in metadataInstances.Where(u => !u.DeleteAtNextSave).ToList())
            {
                var modelErrors = ValidateBeforeSave(mdInstance).ToList();
                if (modelErrors.Any())
                    throw new DataValidationException(mdInstance.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
            }

            var metadataRecords = _mapper.ReverseMapList(metadataInstances);

            // Each batch gets its own unit of work and commit, so batches that have already
            // committed stay in the database if a later batch fails.
            foreach (var batch in metadataRecords.Batch(metadataInstancesBatchSize))
            {
                using IUnitOfWork<CalreVik7Entities> unitOfWork = DependencyLocator.Container.Resolve<IUnitOfWork<CalreVik7Entities>>();

                unitOfWork.Repository<MetadataRecord>().SaveList(batch);

                unitOfWork.Commit();
            }

            if (deleteOperation)
            {
                var fieldValuesToReturn = new List<FieldValue>();
                // When no user id is passed in, the currently acting user is used. This id is
                // stamped on every field value that is marked deleted.
                deleteUserId ??= _actingUserManager.GetCurrentlyActingUserId(true);
                // In delete mode, every instance in the list is processed whatever its
                // DeleteAtNextSave flag, and all of its active field values are marked with its
                // DeletionId.
                foreach (var metadataInstance in metadataInstances)
                {
                    var loadedFieldValues = metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).ToList();
                    loadedFieldValues.ForEach(fv => fv.MarkForDeletion(deleteUserId, metadataInstance.DeletionId));
                    fieldValuesToReturn.AddRange(loadedFieldValues);
                }
                if (saveInAiSearch)
                {
                    // Unlike Save, filtering here looks up each field's metadata type, so one call
                    // can mix types with and without AI search.
                    var fieldValuesForAiSearch = FilterAiSearchIndexableFieldValues(fieldValuesToReturn);
                    DeletingFieldValuesFromAiSearch(fieldValuesForAiSearch);
                }
                _fieldValueService.Value.BulkSaveList(fieldValuesToReturn, true, refreshUncrossedTable);
            }
            else
            {
                // Links saved record ids back to the instances and gathers their new and modified
                // field values. This step depends on metadataRecords matching metadataInstances in
                // count and order.
                var fieldValuesToReturn = LoadFieldValues(metadataInstances, metadataRecords);

                _fieldValueService.Value.BulkSaveList(fieldValuesToReturn, true, refreshUncrossedTable);
                // Uploads happen only after the field values are bulk saved, so the index is never
                // fed values that were not written.
                if (saveInAiSearch)
                {
                    var fieldValuesForAiSearch = FilterAiSearchIndexableFieldValues(fieldValuesToReturn);
                    UploadingFieldValuesOnAiSearch(fieldValuesForAiSearch);
                }

                return fieldValuesToReturn;
            }
            return null;
        }

        private List<FieldValue> FilterAiSearchIndexableFieldValues(List<FieldValue> fieldValues)
        {
            // Builds the set of metadata type ids whose UsedForAiSearch flag is set. A field value
            // passes only if its field belongs to one of these types and its data type is enabled
            // for AI search.
            var metadataTypeIdsForAiSearch = _metadataTypeService.GetAll().Where(mt => mt.UsedForAiSearch).Select(mt => mt.Id);
            return fieldValues.Where(fv =>
                                    metadataTypeIdsForAiSearch.Contains(fv.Field.MetadataTypeId) &&
                                    fv.Field.DataType.IsEnableForAiSearch()).ToList();
        }

        /// <summary>
        /// Errors from the indexer are caught and logged, so a failure in AI search never undoes or
        /// interrupts the database work around it.
        /// </summary>
        private void DeletingFieldValuesFromAiSearch(List<FieldValue> fieldValuesToSave)
        {
            try
            {
                _aiSearchIndexerService.DeleteFieldValues(fieldValuesToSave);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error on deleting fieldValues on AI Search");
            }
        }

        /// <summary>
        /// Same error handling as the delete path: exceptions are logged and not thrown again.
        /// </summary>
        private void UploadingFieldValuesOnAiSearch(List<FieldValue> fieldValues)
        {
            try
            {
                _aiSearchIndexerService.UploadFieldValues(fieldValues);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error on uploading fieldValues from AI Search");
            }
        }

        #endregion

        #region Validate Before Save

        public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataInstance metadataInstance)
        {
            // The instance checks itself, using the error factory to build each reported error. An
            // empty result means the instance can be saved.
            return metadataInstance.Validate(_modelAnomalyFactory);
        }

        #endregion

        #region Delete

        /// <summary>
        /// Removes the instance and its stored field values from the database for good. The
        /// caller's object then has a null Id and a Delete event is raised.
        /// </summary>
        public void DeletePhysical(MetadataInstance metadataInstance)
        {
            Logger.Trace("Attempts to delete MetadataInstance with id " + metadataInstance.Id);

            if (metadataInstance == null)
                throw new ArgumentNullException(nameof(metadataInstance));
            if (!metadataInstance.Id.HasValue)
                throw new ArgumentException("Unable to delete MetadataInstance object with primary key = null");

            var securityGroup = _mapper.ReverseMap(metadataInstance);

            // Field values already in the database are deleted before the record they belong to.
            _fieldValueService.Value.DeleteListPhysical(metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyInDB).ToList());
            _repository.Delete(securityGroup);

            metadataInstance.Id = null;
            _entityEventsHub.OnDataEntityChange(this, metadataInstance, EntityChangeTypeEnum.Delete);
        }

        /// <summary>
        /// The list must not be null and every item must have an Id, otherwise an exception is
        /// thrown before anything is deleted. An empty list returns without any work.
        /// </summary>
        public void DeleteListPhysical(IList<MetadataInstance> metadataInstances)
        {
            if (metadataInstances == null)
                throw new ArgumentNullException(nameof(metadataInstances));
            if (metadataInstances.Any(e => !e.Id.HasValue))
                throw new ArgumentException("Unable to delete MetadataInstance object with primary key = null");

            if (!metadataInstances.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + metadataInstances.Count + " metadataInstances");

            var metadataRecords = _mapper.ReverseMapList(metadataInstances);

            foreach (var mdInstance in metadataInstances)
            {
                // Each instance's stored field values are deleted first. All records are then
                // removed in a single repository call.
                _fieldValueService.Value.DeleteListPhysical(mdInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyInDB).ToList());
            }
            _repository.DeleteList(metadataRecords);

            // Ids are cleared and events raised only after all deletes have gone through, one
            // Delete event per instance.
            foreach (var mdInstance in metadataInstances)
            {
                mdInstance.Id = null;
                _entityEventsHub.OnDataEntityChange(this, mdInstance, EntityChangeTypeEnum.Delete);
            }
        }

        /// <summary>
        /// Pairs each instance with the record at the same index. Example: an instance with Id null
        /// paired with a record whose MetadataId is 15 gets Id 15, and so do its added and modified
        /// field values. An instance with Id 12 paired with record 15 throws instead.
        /// </summary>
        private List<FieldValue> LoadFieldValues(IList<MetadataInstance> metadataInstances, IList<MetadataRecord> metadataRecords)
        {
            var fieldValuesToReturn = new List<FieldValue>();
            for (var index = 0; index < metadataRecords.Count; index++)
            {
                var originMetadataInstanceBLL = metadataInstances[index];
                var securityGroup = metadataRecords[index];
                if (securityGroup == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataConsistenceIssue, "Null object returned from DAL after Save");
                // A MetadataId of zero means the save did not hand back a database id, so it is
                // treated as a data consistency failure.
                if (securityGroup.MetadataId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataConsistenceIssue, "Null id or default value id returned from DAL after Save");

                if (originMetadataInstanceBLL.Id != null && originMetadataInstanceBLL.Id != securityGroup.MetadataId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataConsistenceIssue, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items (ID:" + securityGroup.MetadataId + ")");

                // Instances marked for deletion keep their id and add no field values to the
                // result.
                if (!originMetadataInstanceBLL.DeleteAtNextSave)
                {
                    originMetadataInstanceBLL.Id = securityGroup.MetadataId;
                    var loadedFieldValues = originMetadataInstanceBLL.FieldValues.GetList(FieldValuesFilterEnum.OnlyAddedAndModified).ToList();
                    loadedFieldValues.ForEach(b => b.MetadataId = originMetadataInstanceBLL.Id);
                    fieldValuesToReturn.AddRange(loadedFieldValues);
                }
            }
            return fieldValuesToReturn;
        }

        #endregion

        public IList<MetadataInstance> GetAllForMetadataType(long metadataTypeId, bool excludeDeleted = true)
        {
            // Filters on the metadata type; with excludeDeleted false, logically deleted records
            // of that type are included too.
            var securityGroups = _repository.GetList(m => m.MetadataTypeId == metadataTypeId && (!excludeDeleted || ((m.DeleteTime == null) && (m.DeleteUserId == null))), null);
            return _mapper.MapList(securityGroups);
        }

        /// <summary>
        /// Retrieves all metadata instances based on given filters. Any null param is considered as not used in the criteria
        /// </summary>
        /// <param name="metadataTypeId"> If provided, load only metadata matching this id</param>
        /// <param name="stateIds">If provided, load only metadata having this state</param>
        /// <param name="domainIds">If provided, only metadata linked to one of these domains is returned</param>
        /// <param name="domainFieldId">If provided, domain field used to link metadata to domain</param>
        /// <param name="nonDeletedBeforeDateTime">If provided, metadata loaded are deleted or their related fieldvalue since this date</param>
        public IList<MetadataInstance> GetForSingleMetadataType(long? metadataTypeId, IList<long> stateIds, IList<long> domainIds, long? domainFieldId = null, DateTime? nonDeletedBeforeDateTime = null)
        {
            // Type, state and date filtering happen in the repository criteria; domain filtering
            // is then done in memory on the mapped results.
            var metadataRecords = _repository.GetNonDeletedByCriteria(new MetadataCriteria(metadataTypeId, stateIds, false, nonDeletedBeforeDateTime));

            var results = _mapper.MapList(metadataRecords);
            // A null domainIds means no domain filter. An empty, non-null list clears the results,
            // so the method returns nothing.
            if (domainIds != null)
            {
                if (domainIds.Any())
                {
                    // When both a date and a domain field are given, domain membership is taken
                    // from the history of the domain field values, not from each instance's
                    // current domain.
                    if (nonDeletedBeforeDateTime.HasValue && domainFieldId.HasValue)
                    {
                        var metadataIds = results.Select(m => m.Id.Value).ToList();
                        // Groups the domain field values by metadata id. A group is kept if any
                        // value parses as a long found in domainIds and was not deleted, or was
                        // deleted only after the date. Each value must parse as a long, or
                        // long.Parse throws.
                        var metadataIdsForDomainIds = _fieldValueSearchService.GetAllNonDeletedBeforeDateDomainFieldValue(domainFieldId.Value, metadataIds, nonDeletedBeforeDateTime.Value).
                            GroupBy(f => f.MetadataId).Where(x => x.Any(fv => domainIds.Contains(long.Parse(fv.Value)) && (fv.DeleteTime == null || fv.DeleteTime > nonDeletedBeforeDateTime))).Select(m => m.Key);

                        return results.Where(m => metadataIdsForDomainIds.Contains(m.Id)).ToList();
                    }

                    // Without a date, the current domain of each instance is used. For example,
                    // with domainIds {3, 7}, an instance in domain 7 is kept, while one in domain
                    // 5 or with no domain is dropped.
                    var sortedDomainIds = new SortedSet<long>(domainIds);
                    return results.Where(m => m.GetDomainId().HasValue && sortedDomainIds.Contains(m.GetDomainId().Value)).ToList();
                }

                results.Clear();
            }

            return results;
        }

        #region StoredProcedure Retrieve

        /// <summary>
        /// Each stored-procedure query puts its schema, procedure key, the configured timeout, a
        /// context instance and the parameters object together under one parameter name. All of
        /// them then share one result reader.
        /// </summary>
        public MetadataInstancesList GetFilteredMetadataListForDataMarketplace(FilteredDataMarketplaceParameter parameters)
        {
            Logger.Info($"Searching filtered metadata for data marketplace with parameters : \r{parameters}");

            var spInfo = new StoredProcedureInformations
            {
                Schema = "metadata",
                StoredProcedure = StoredProcedureKeys.GetFilteredInstanceForDataMarketplace,
                Timeout = _applicationSettingHelperService.GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.Parameters,
                JsonParameter = parameters
            };

            return GetMetadataListForStoredProcedure(spInfo);
        }

        public MetadataInstancesList GetFilteredAndSortedMetadataList(MetadataInstanceListParameters parameters)
        {
            Logger.Info($"Searching metadata for parameters : \r{parameters}");

            // Uses the report schema and the InputIdsJson parameter name; the other three queries
            // use the metadata schema and Parameters.
            var spInfo = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = StoredProcedureKeys.GetListInstance,
                Timeout = _applicationSettingHelperService.GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.InputIdsJson,
                JsonParameter = parameters
            };

            return GetMetadataListForStoredProcedure(spInfo);
        }

        public MetadataInstancesList GetMetadataListForStatistics(MetadataInstanceListForStatisticsParameters parameters)
        {
            Logger.Info($"Searching metadata for statistics with parameters : \r{parameters}");

            // Same pattern, aimed at the statistics procedure in the metadata schema.
            var spInfo = new StoredProcedureInformations
            {
                Schema = "metadata",
                StoredProcedure = StoredProcedureKeys.GetListInstanceForStatistics,
                Timeout = _applicationSettingHelperService.GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.Parameters,
                JsonParameter = parameters
            };

            return GetMetadataListForStoredProcedure(spInfo);
        }

        public MetadataInstancesList GetMetadataListForApi(MetadataInstanceListForApiParameters parameters)
        {
            Logger.Info($"Searching metadata for api with parameters : \r{parameters}");

            // Same pattern, aimed at the API list procedure in the metadata schema.
            var spInfo = new StoredProcedureInformations
            {
                Schema = "metadata",
                StoredProcedure = StoredProcedureKeys.GetListInstanceForApi,
                Timeout = _applicationSettingHelperService.GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.Parameters,
                JsonParameter = parameters
            };

            return GetMetadataListForStoredProcedure(spInfo);
        }

        private MetadataInstancesList GetMetadataListForStoredProcedure(StoredProcedureInformations storedProcedureInformation)
        {
            // Only the first returned table is used; any other tables are ignored.
            var dataTables = _storedProcedureExecutionHandlerService.SimpleExecute(storedProcedureInformation);
            long totalResult = 0;
            var columnDataCollection = dataTables[0].Columns;
            // The total count is read from the TotalRows_Internal column of the first row. It
            // stays zero if there are no rows or no such column. For example, 25 returned rows
            // carrying TotalRows_Internal 340 give NumberOfResults 340.
            var structureFromTableResult = dataTables[0].Select().FirstOrDefault();
            if (structureFromTableResult != null)
            {
                foreach (DataColumn structureColumn in columnDataCollection)
                {
                    if (structureColumn.ColumnName == "TotalRows_Internal")
                    {
                        // The cell is turned into a string and parsed, so a null or non-numeric
                        // value makes long.Parse throw.
                        totalResult = long.Parse(structureFromTableResult[structureColumn.Ordinal].ToString());
                        break;
                    }
                }
            }
            else
            {
                Logger.Info("No metadata was found with the given parameters.");
            }
            // The rows and columns are returned as they are, so callers read values by column name
            // or ordinal, not as mapped instances.
            return new MetadataInstancesList()
            {
                Results = dataTables[0].Select(),
                Columns = dataTables[0].Columns,
                NumberOfResults = totalResult
            };
        }

        #endregion

        /// <summary>
        /// Only records that are not deleted are returned. When the criteria ask for it, they are
        /// sorted in memory by main label after mapping.
        /// </summary>
        public IList<MetadataInstance> GetAllFor(MetadataCriteria metadataCriteria)
        {
            var metadataRecords = _repository.GetNonDeletedByCriteria(metadataCriteria);

            var metadataList = _mapper.MapList(metadataRecords);

            if (metadataCriteria.EnableMainLabelSorting)
            {
                metadataList = metadataList.OrderBy(m => m.GetMainLabel()).ToList();
            }

            return metadataList;
        }

        public IList<IWorkflowApplicable> GetAllForWorkflow(MetadataWorkflowCriteria metadataWorkflowCriteria)
        {
            var metadataRecords = _repository.GetNonDeletedByWorkflowCriteria(metadataWorkflowCriteria);

            // Each mapped instance is cast to IWorkflowApplicable so the workflow code can treat
            // it like other workflow-applicable entities.
            return _mapper.MapList(metadataRecords).Cast<IWorkflowApplicable>().ToList();
        }

        public IList<MetadataInstance> GetListForTypes(IList<long> metadataTypeIds)
        {
            // No delete filter, so logically deleted records of the listed types are returned as
            // well.
            var securityGroups = _repository.GetList(m => metadataTypeIds.Contains(m.MetadataTypeId), null);
            return _mapper.MapList(securityGroups);
        }

        public IList<MetadataInstance> GetAllMetadataInstancesWithoutFieldValues()
        {
            // Repository call that returns records that are not deleted, loaded without their
            // linked entities.
            var metadataRecords = _repository.GetAllNonDeletedWithoutLinkedEntities();

            var metadataList = _mapper.MapList(metadataRecords);

            return metadataList;
        }

        public IList<MetadataInstance> GetAllBySqlQuery()
        {
            // All records come from the repository's SQL query method and are mapped with the same
            // mapper as the other reads.
            var metadataRecords = _repository.GetAllBySqlQuery();

            var metadataList = _mapper.MapList(metadataRecords);

            return metadataList;
        }
    }
}
