/*
 * Persists and queries schedule execution results, mapping between the DAL
 * ScheduleExecutionResultsRecord and the BLL ScheduleExecutionResult through the injected mapper.
 * Every save validates each entity first. Single saves and deletes go through the injected
 * repository, while list saves split the mapped records into batches and commit each batch in its
 * own unit of work resolved from the dependency container. Queries either read results directly by
 * schedule execution, association or metadata id, or start from a schedule, collect its execution
 * ids and query results in chunks while leaving out the Deleted status. After saves and deletes
 * the BLL objects' Id is updated so callers see what the database now holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.Constants;
using CalreVik.Contracts;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6.UnitOfWork;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;
using NLog;
using static MoreLinq.Extensions.BatchExtension;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    public class ScheduleExecutionResultService : IScheduleExecutionResultService
    {
        /// <summary>
        /// Static NLog logger shared by all instances; the service writes only trace messages,
        /// before saves and deletes.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        /// <summary>
        /// Converts in both directions: Map and MapList turn records into BLL entities, while
        /// ReverseMap and ReverseMapList build records from BLL entities for saving and deleting.
        /// </summary>
        private readonly ScheduleExecutionResultsRecordDALToBLLMapper _mapper;
        private readonly IScheduleExecutionResultsRecordRepository _repository;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleExecutionResultStatusService _scheduleExecutionResultStatusService;
        /// <summary>
        /// Supplies the batch size that SaveList and BulkSaveList pass to Batch.
        /// </summary>
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        public ScheduleExecutionResultService(IEntityModelErrorFactory modelAnomalyFactory,
            IScheduleExecutionResultsRecordRepository repository, ScheduleExecutionResultsRecordDALToBLLMapper mapper, IMetadataInstanceService metadataInstanceService, IAssociationInstanceService associationInstanceService, IScheduleExecutionService scheduleExecutionService, IScheduleExecutionResultStatusService scheduleExecutionResultStatusService, IApplicationSettingHelperService applicationSettingHelperService)
        {
            _repository = repository;
            _mapper = mapper;
            _metadataInstanceService = metadataInstanceService;
            _associationInstanceService = associationInstanceService;
            _scheduleExecutionService = scheduleExecutionService;
            _modelAnomalyFactory = modelAnomalyFactory;
            _scheduleExecutionResultStatusService = scheduleExecutionResultStatusService;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        /// <summary>
        /// Gets ScheduleExecutionResult from the database by id and maps it
        /// </summary>
        /// <param name="id"></param>
        /// <param name="allowNonExisting"></param>
        /// <param name="forceReload"></param>
        /// <returns></returns>
        /// <exception cref="MissingElementException"></exception>
        public ScheduleExecutionResult GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // When no record is found, allowNonExisting decides the outcome: true returns null,
            // false throws MissingElementException with the id as text.
            var record = _repository.GetById(id);

            if (record != null) return _mapper.Map(record);
            if (allowNonExisting) return null;
            throw new MissingElementException(id.ToString(), typeof(MetadataInstance), "Unable to retrieve requested object from the database ");
        }

        public IList<ScheduleExecutionResult> GetListFormDatabase(long id)
        {
            // The id goes straight to the repository's list query; GetByScheduleExecutionId calls
            // this with a schedule execution id.
            var records = _repository.GetList(id);
            return _mapper.MapList(records);
        }

        /// <summary>
        /// Updates or inserts a new ScheduleExecutionResult, the ScheduleExecutionResult is 
        /// validated before any treatment
        /// </summary>
        /// <param name="scheduleExecutionResult"></param>
        public void Save(ScheduleExecutionResult scheduleExecutionResult)
        {
            Logger.Trace("Attempts to save ScheduleExecutionResult with id " + scheduleExecutionResult.Id);
            // Validation runs before mapping, so an invalid entity raises DataValidationException
            // with all collected errors and nothing reaches the repository.
            var validationResults = ValidateBeforeSave(scheduleExecutionResult).ToList();

            if (validationResults.Any())
            {
                throw new DataValidationException(scheduleExecutionResult.PrintableIdentifier, "The object can't be saved with its current values", validationResults);
            }

            ScheduleExecutionResultsRecord scheduleExecutionResultRecord = _mapper.ReverseMap(scheduleExecutionResult);
            // The record saved here is the same object whose ScheduleExecutionResultId is copied
            // back below, so that copy must come after the save.
            _repository.Save(scheduleExecutionResultRecord);
            
            //To insure that if this is a creation action the originating object is updated with the autogenerated id
            scheduleExecutionResult.Id = scheduleExecutionResultRecord.ScheduleExecutionResultId;
        }
        /// <summary>
        /// Saves a list of ScheduleExecutionResults.
        /// Each item is validated before saving.
        /// Items with null Id are inserted, items with an Id are updated.
        /// After save, newly inserted items receive their generated primary key.
        /// </summary>
        /// <param name="scheduleExecutionResults"></param>
        public void SaveList(IList<ScheduleExecutionResult> scheduleExecutionResults)
        {
            // Read once per call; every batch below holds at most this many records.
            var batchSize = _applicationSettingHelperService.GetDefaultBatchSizeForBulkSave();
            // All items are validated before any mapping or saving, so one invalid item stops the
            // whole list with nothing written.
            foreach (var scheduleExecutionResult in scheduleExecutionResults)
            {
                var validationResults = ValidateBeforeSave(scheduleExecutionResult).ToList();

                if (validationResults.Any())
                {
                    throw new DataValidationException(scheduleExecutionResult.PrintableIdentifier,
                        "The object can't be saved with its current values", validationResults);
                }
            }
            var scheduleExecutionResultRecords = _mapper.ReverseMapList(scheduleExecutionResults);
            // MoreLinq Batch splits the records into consecutive groups of batchSize, the last one
            // possibly shorter; for example 5 records with a batch size of 2 become groups of 2, 2
            // and 1.
            var batch = scheduleExecutionResultRecords.Batch(batchSize);
            foreach (var scheduleExecutionResultRecord in batch)
            {
                // Each batch gets a fresh unit of work resolved from the container and is
                // committed on its own, so an exception in a later batch leaves earlier batches
                // committed; the using block disposes each unit of work after its commit.
                using (var scheduleExecutionResultRepository =
                       DependencyLocator.Container.Resolve<IUnitOfWork<CalreVik7Entities>>())
                {
                    scheduleExecutionResultRepository.Repository<DAL.Model.ScheduleExecutionResultsRecord>().SaveList(scheduleExecutionResultRecord);
                    scheduleExecutionResultRepository.Commit();
                }
            }
            // After save, reassign primary keys

            for (int i = 0; i < scheduleExecutionResultRecords.Count; i++)
            {
                var bllItem = scheduleExecutionResults[i];
                var dalItem = scheduleExecutionResultRecords[i];

                // Every failure in this loop, the id mismatch included, raises a
                // TechnicalException with the same code, OBJECT_NULL_EXCEPTION.
                if (dalItem == null)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.OBJECT_NULL_EXCEPTION,
                        "Null object returned from DAL after Save");
                }

                // A zero id means the save left the generated key unset for this record.
                if (dalItem.ScheduleExecutionResultId == 0)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.OBJECT_NULL_EXCEPTION,
                        "Null id or default value id returned from DAL after Save");
                }

                // Safety check to ensure list order consistency
                if (bllItem.Id != null && bllItem.Id != dalItem.ScheduleExecutionResultId)
                {
                    // Only items that already had an id are compared; new items with a null Id
                    // accept whatever id the record carries.
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.OBJECT_NULL_EXCEPTION,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                bllItem.Id = dalItem.ScheduleExecutionResultId;

            }
        }

        /// <summary>
        /// Saves a list of ScheduleExecutionResult in batches.
        ///
        /// Each item is validated before saving, then the list is mapped to DAL entities
        /// and saved batch by batch, each batch in its own unit of work.
        /// Generated primary keys are not reassigned to the BLL items.
        /// </summary>
        /// <param name="scheduleExecutionResults">
        /// The list of ScheduleExecutionResult to persist.
        /// </param>
        public void BulkSaveList(IList<ScheduleExecutionResult> scheduleExecutionResults)
        {
            // Validation, mapping and per-batch commits follow SaveList step for step; the mapped
            // records are dropped after saving, so items that were new keep a null Id.
            var batchSize = _applicationSettingHelperService.GetDefaultBatchSizeForBulkSave();
            foreach (var scheduleExecutionResult in scheduleExecutionResults)
            {
                var validationResults = ValidateBeforeSave(scheduleExecutionResult).ToList();

                if (validationResults.Any())
                {
                    throw new DataValidationException(scheduleExecutionResult.PrintableIdentifier,
                        "The object can't be saved with its current values", validationResults);
                }
            }
            var scheduleExecutionResultRecords = _mapper.ReverseMapList(scheduleExecutionResults);
            var batch = scheduleExecutionResultRecords.Batch(batchSize);
            foreach (var scheduleExecutionResultRecord in batch)
            {
                using (var scheduleExecutionResultRepository =
                       DependencyLocator.Container.Resolve<IUnitOfWork<CalreVik7Entities>>())
                {
                    scheduleExecutionResultRepository.Repository<DAL.Model.ScheduleExecutionResultsRecord>().SaveList(scheduleExecutionResultRecord);
                    scheduleExecutionResultRepository.Commit();
                }
            }
        }

        /// <summary>
        /// Validates ScheduleExecutionResult before any save operation, returns a list of errors
        /// that would happend if the object is not fixed before saving, for instance
        /// a length exceeds table definition, or a date is invalid
        /// </summary>
        /// <param name="scheduleExecutionResult"></param>
        /// <returns></returns>
		public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleExecutionResult scheduleExecutionResult)
        {
            // Delegates to the entity's own Validate with the injected error factory; callers
            // treat an empty sequence as permission to save.
            return scheduleExecutionResult.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Deletes permanently a ScheduleExecutionResult from the database
        /// </summary>
        /// <param name="scheduleExecutionResult"></param>
        public void DeletePhysical(ScheduleExecutionResult scheduleExecutionResult)
        {
            // The null-conditional lets this trace run before the null check below; for a null
            // argument the message simply ends without an id.
            Logger.Trace("Attempts to delete ScheduleExecutionResult with id " + scheduleExecutionResult?.Id);
            if (scheduleExecutionResult == null) throw new ArgumentNullException(nameof(scheduleExecutionResult));
            if (scheduleExecutionResult.Id == null) throw new ArgumentException("Unable to delete ScheduleExecutionResult object with primary key = null");

            // The record is reloaded by id rather than mapped from the argument, so a missing row
            // becomes a TechnicalException with UNEXISTING_ENTRY_EXCEPTION instead of reaching
            // Delete.
            ScheduleExecutionResultsRecord scheduleExecutionResultRecord = _repository.GetById(scheduleExecutionResult.Id.Value);
            if (scheduleExecutionResultRecord == null) throw new TechnicalException(TechnicalExceptionCodesEnum.UNEXISTING_ENTRY_EXCEPTION, $"The DAL object ScheduleExecutionResult with Id {scheduleExecutionResult.Id} does not exist");

            _repository.Delete(scheduleExecutionResultRecord);

            //To make the originating object not linked anymore with a database element
            scheduleExecutionResult.Id = null;
        }

        public void DeletePhysical(long scheduleExecutionResultId)
        {
            // Only the Id is set on this stub, which is all the entity overload reads before
            // loading the stored record.
            var scheduleExecutionResult = new ScheduleExecutionResult { Id = scheduleExecutionResultId };
            DeletePhysical(scheduleExecutionResult);
        }

        /// <summary>
        /// Deletes a list of ScheduleExecutionResults
        /// </summary>
        /// <param name="scheduleExecutionResults"></param>
        public void DeleteListPhysical(IList<ScheduleExecutionResult> scheduleExecutionResults)
        {
            if (scheduleExecutionResults == null) throw new ArgumentNullException(nameof(scheduleExecutionResults));
            // The null-id check runs before the empty check, and either argument error leaves the
            // database untouched.
            if (scheduleExecutionResults.Any(e => e.Id == null)) throw new ArgumentException("Unable to delete ScheduleExecutionResult object with primary key = null");
            // An empty list returns without logging or calling the repository.
            if (!scheduleExecutionResults.Any()) return;

            Logger.Trace("Attempts to delete a list of " + scheduleExecutionResults.Count + " scheduleExecutionResults");

            // Unlike the single delete, records are built from the passed entities by
            // ReverseMapList instead of being reloaded, so no existence check is made first.
            var records = _mapper.ReverseMapList(scheduleExecutionResults);
            _repository.DeleteList(records);

            //To make the originating objects not linked anymore with a database element
            foreach (var scheduleExecutionResult in scheduleExecutionResults)
                scheduleExecutionResult.Id = null;
        }

		/// <summary>
		/// Starts from the schedule: collects the ids of all its executions, then loads results for
		/// those ids chunk by chunk, keeping only rows whose status is not Deleted and that point
		/// to a metadata instance.
		/// </summary>
		public IEnumerable<MetadataInstance> GetAllMetadataByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId)
		{
			var scheduleExecutionIds = _scheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId).Select(s => s.Id.GetValueOrThrow()).ToList();
			var results = new List<ScheduleExecutionResultsRecord>();
			// The Deleted status row is looked up once, and its Id is compared in every chunk
			// query, so the filter uses the stored status id rather than the enum value.
			var statusDeleted = _scheduleExecutionResultStatusService.GetByName(ScheduleExecutionResultStatusEnum.Deleted);
			// The ids are queried in chunks of 2000 to keep the number of query parameters limited
			foreach(var ids in IEnumerableTools.SplitList(scheduleExecutionIds, SettingConsts.MaximumElementsForCriteria))
			{
				results.AddRange(_repository.GetList(e => ids.Contains(e.ScheduleExecutionId) && e.ScheduleExecutionResultStatusId != statusDeleted.Id && e.MetadataId != null));
			}
            // Rows from different executions and chunks can name the same metadata, so DistinctBy
            // keeps one row per MetadataId; for example rows with MetadataId 5, 5 and 7 give [5,
            // 7]. Value never meets a null here because the query excluded rows with a null
            // MetadataId.
            var metadataIds = results.DistinctBy(s => s.MetadataId).Select(s => s.MetadataId.Value).ToList();
            // The distinct ids are turned into metadata instances by the metadata instance service
            // in a single call.
            return _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true);
        }

        /// <summary>
        /// Same query as the method above, but returns the distinct metadata ids themselves as a
        /// list, without loading the instances.
        /// </summary>
        public IEnumerable<long> GetAllMetadataIdByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId)
        {
			var scheduleExecutionIds = _scheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId).Select(s => s.Id.GetValueOrThrow()).ToList();
			var results = new List<ScheduleExecutionResultsRecord>();
			var statusDeleted = _scheduleExecutionResultStatusService.GetByName(ScheduleExecutionResultStatusEnum.Deleted);
			// The ids are queried in chunks of 2000 to keep the number of query parameters limited
			foreach (var ids in IEnumerableTools.SplitList(scheduleExecutionIds, SettingConsts.MaximumElementsForCriteria))
			{
				results.AddRange(_repository.GetList(e => ids.Contains(e.ScheduleExecutionId) && e.ScheduleExecutionResultStatusId != statusDeleted.Id && e.MetadataId != null));
			}
			return results.DistinctBy(s => s.MetadataId).Select(s => s.MetadataId.Value).ToList();
        }

        /// <summary>
        /// Association counterpart of the metadata query: the same chunked lookup by execution ids
        /// and the same Deleted filter, but keeping rows with a non-null AssociationId.
        /// </summary>
        public IEnumerable<AssociationInstance> GetAllAssociationsByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId)
        {
            var scheduleExecutionIds = _scheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId).Select(s => s.Id.GetValueOrThrow()).ToList();
            var results = new List<ScheduleExecutionResultsRecord>();
            var statusDeleted = _scheduleExecutionResultStatusService.GetByName(ScheduleExecutionResultStatusEnum.Deleted);
            // The ids are queried in chunks of 2000 to keep the number of query parameters limited
            foreach(var ids in IEnumerableTools.SplitList(scheduleExecutionIds, SettingConsts.MaximumElementsForCriteria))
            {
                results.AddRange(_repository.GetList(e => ids.Contains(e.ScheduleExecutionId) && e.ScheduleExecutionResultStatusId != statusDeleted.Id && e.AssociationId != null));
			}
            // Duplicates across executions and chunks are removed per AssociationId before the
            // instances are fetched in one call to the association instance service.
            var associationIds = results.DistinctBy(s => s.AssociationId).Select(s => s.AssociationId.Value).ToList();
            return _associationInstanceService.GetByIdsFromDataBase(associationIds);
        }

        /// <summary>
        /// Returns the distinct association ids from the same query, without loading the
        /// association instances.
        /// </summary>
        public IEnumerable<long> GetAllAssociationIdByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId)
        {
            var scheduleExecutionIds = _scheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId).Select(s => s.Id.GetValueOrThrow()).ToList();
            var results = new List<ScheduleExecutionResultsRecord>();
            var statusDeleted = _scheduleExecutionResultStatusService.GetByName(ScheduleExecutionResultStatusEnum.Deleted);
            // The ids are queried in chunks of 2000 to keep the number of query parameters limited
            foreach (var ids in IEnumerableTools.SplitList(scheduleExecutionIds, SettingConsts.MaximumElementsForCriteria))
            {
                results.AddRange(_repository.GetList(e => ids.Contains(e.ScheduleExecutionId) && e.ScheduleExecutionResultStatusId != statusDeleted.Id && e.AssociationId != null));
            }
            return results.DistinctBy(s => s.AssociationId).Select(s => s.AssociationId.Value).ToList();
        }
        /// <summary>
        /// The repository query decides which records count as unbound; this method only maps them.
        /// </summary>
        public IList<ScheduleExecutionResult> GetAllUnboundResults(long scheduleExecutionId)
        {
            var recordsFound = _repository.GetAllUnboundResults(scheduleExecutionId);
            return _mapper.MapList(recordsFound);
        }

        /// <summary>
        /// Loads every metadata result of the execution, then filters by status in memory through
        /// the predicate from FilterByResultStatus, so the status condition is not part of the
        /// repository query.
        /// </summary>
        public IList<ScheduleExecutionResult> GetAllMetadataResults(long scheduleExecutionId,
            ScheduleExecutionResultStatusEnum resultStatusEnum)
        {
            var recordsFound = _repository.GetAllMetadataResults(scheduleExecutionId)
                .Where(FilterByResultStatus(resultStatusEnum)).ToList();

            return _mapper.MapList(recordsFound);
        }

        /// <summary>
        /// Same in-memory status filtering as GetAllMetadataResults, applied to the execution's
        /// association results.
        /// </summary>
        public IList<ScheduleExecutionResult> GetAllAssociationsResults(long scheduleExecutionId,
            ScheduleExecutionResultStatusEnum resultStatusEnum)
        {
            var recordsFound = _repository.GetAllAssociationsResults(scheduleExecutionId)
                .Where(FilterByResultStatus(resultStatusEnum)).ToList();

            return _mapper.MapList(recordsFound);
        }
        /// <summary>
        /// Returns every result for the association whatever its status, Deleted included.
        /// </summary>
        public IList<ScheduleExecutionResult> GetAllByAssociationId(long associationId)
        {
            var recordsFound = _repository.GetList(a => a.AssociationId == associationId);
            return _mapper.MapList(recordsFound);
        }

        /// <summary>
        /// Returns every result for the metadata whatever its status, Deleted included.
        /// </summary>
        public IList<ScheduleExecutionResult> GetAllByMetadataId(long metadataId)
        {
            var recordsFound = _repository.GetList(a => a.MetadataId == metadataId);
            return _mapper.MapList(recordsFound);
        }

        public IList<ScheduleExecutionResult> GetByScheduleId(long scheduleId)
        {
            // Unlike the chunked queries above, all execution ids go into a single repository
            // query, and results of every status, Deleted included, are returned. The Select is
            // not materialised with ToList, so the ids are produced only when the repository query
            // enumerates them.
            var scheduleExecutionIds = _scheduleExecutionService
                .GetByScheduleIdFromDatabase(scheduleId)
                .Select(s => s.Id);
            var recordsFound = _repository.GetList(s => scheduleExecutionIds.Contains(s.ScheduleExecutionId));
            return _mapper.MapList(recordsFound);
        }
        public IEnumerable<ScheduleExecutionResult> GetByScheduleExecutionId(long scheduleExecutionId)
        {
            // Gives the same result as GetListFormDatabase, exposed as IEnumerable.
            var scheduleExecutionResults = GetListFormDatabase(scheduleExecutionId);
            return scheduleExecutionResults;
        }


        /// <summary>
        /// Builds an in-memory predicate; any status lookup happens once, when the predicate is
        /// built, not once for each record.
        /// </summary>
        private Func<ScheduleExecutionResultsRecord, bool> FilterByResultStatus(ScheduleExecutionResultStatusEnum status)
        {

            // Any single status, Deleted included, keeps only records whose status id equals that
            // status row's id.
            if (status != ScheduleExecutionResultStatusEnum.All
                && status != ScheduleExecutionResultStatusEnum.AllExceptDeleted)
            {
                var scheduleExecutionResultStatus = _scheduleExecutionResultStatusService.GetByName(status);
                
                return result => result.ScheduleExecutionResultStatusId == scheduleExecutionResultStatus.Id;
            }

            // AllExceptDeleted is the inverse of the Deleted filter: it keeps every record whose
            // status id differs from the Deleted row's id.
            if (status == ScheduleExecutionResultStatusEnum.AllExceptDeleted)
            {
                var scheduleExecutionResultStatus =
                    _scheduleExecutionResultStatusService.GetByName(ScheduleExecutionResultStatusEnum.Deleted);
                return result => result.ScheduleExecutionResultStatusId != scheduleExecutionResultStatus.Id;
            }

            // Only All reaches this point, and it keeps every record.
            return result => true;
        }
    }
}
