/*
 * Stores, loads and deletes schedule execution history records, mapping between repository records
 * and business entities through the DAL-to-BLL mapper. Reads either map the whole repository
 * content and filter the mapped objects in memory, or filter in the repository by schedule id and
 * status id. Status ids come from the execution status service, which looks them up by internal
 * name ("Ok", "BeingProcessed") before the repository query. Saves validate entities before
 * writing and copy the record id back onto the entity. Deletes clear the entity id afterwards.
 * Whether a schedule can run or be aborted depends only on the status of its most recent
 * execution.
 */
namespace CalreVik.BLL.Core.Services.Scheduler
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using NLog;
    using DAL.Repository.Abstractions;
    using DAL.Model;
    using Entities.Scheduler;
    using Framework.Cache;
    using Framework.ModelValidation;
    using Framework.DAL.Base;
    using Framework.Exceptions.Technical;
    using Framework.Exceptions.Functional;
    using ModelValidation;

    using Mapping.DALToBLL.Scheduler;

    /// <summary>
    /// Represents a service that provides operations related to schedule execution histories.
    /// </summary>
    public class ScheduleExecutionHistoryService : IScheduleExecutionService
    {
        /// <summary>
        /// NLog Logger instance.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly ScheduleExecutionsDALToBLLMapper _mapper;
        private readonly IScheduleExecutionHistoriesRecordRepository _repository;
        
        /// <summary>
        /// Resolves statuses by name for the status-filtered queries, and is also passed with the
        /// schedule service into the stub entity that the id-based delete builds.
        /// </summary>
        private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;
        private readonly IScheduleService _scheduleService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleExecutionHistoryService"/> class.
        /// </summary>
        /// <param name="cacheService">The cache service.</param>
        /// <param name="modelAnomalyFactory">The factory for creating entity model errors.</param>
        /// <param name="repository">The repository for accessing schedule execution history data.</param>
        /// <param name="scheduleExecutionStatusService">Service to handle schedule execution statuses.</param>
        /// <param name="mapper">The mapper for converting between DAL and BLL entities.</param>
        /// <param name="scheduleService">the service for schedules</param>
        public ScheduleExecutionHistoryService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IScheduleExecutionHistoriesRecordRepository repository,
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            ScheduleExecutionsDALToBLLMapper mapper, IScheduleService scheduleService)
        {
            _repository = repository;
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
            _mapper = mapper;
            _scheduleService = scheduleService;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <inheritdoc/>
        public IEnumerable<ScheduleExecutionHistory> GetAll()
        {
            // Loads and maps every stored history, so the filtering queries below that start from
            // GetAll run over the full table in memory.
            return _mapper.MapList(_repository.GetAll());
        }
        
        /// <summary>
        /// Retrieves all connectivity processing that are actively being imported or processed in the Connectivity server.
        /// </summary>
        /// <returns>
        /// An IEnumerable of connectivity processing records that are in progress.
        /// </returns>
        public IEnumerable<ScheduleExecutionHistory> GetAllInProgressConnectivitySchedulesOrderedByStartTime()
        {
            // An entry is kept when its status is one of the five in-progress names checked by
            // ScheduleExecutionIsInProgress and its technology job name is "Connectivity"; the
            // result is returned in the order GetAll yields it.
            return GetAll()
                .Where(s => ScheduleExecutionIsInProgress(s) &&
                    s.Schedule.ScheduleTechnology.JobInternalName == "Connectivity");
        }

        /// <summary>
        /// Returns the first mapped history whose status is "BeingProcessed" and whose schedule
        /// alias is "AiSearchIndexer", or null when none matches.
        /// </summary>
        public ScheduleExecutionHistory? GetInProgressAiSearchIndexer()
        {
            return GetAll()
                .FirstOrDefault(s => s?.ScheduleExecutionStatus.InternalName == "BeingProcessed" &&
                    s.Schedule.Alias == "AiSearchIndexer");
        }

        /// <summary>
        /// Retrieves all connectivity processing that are in the state "BeingImported" in the Connectivity server.
        /// </summary>
        /// <returns>
        /// An IEnumerable of connectivity processing records that are beeing imported.
        /// </returns>
        public IEnumerable<ScheduleExecutionHistory> GetAllBeingImportedConnectivitySchedulesOrderedByStartTime()
        {
            // Narrower than the in-progress query above: only the "BeingImported" status counts
            // here.
            return GetAll()
                .Where(s => s.ScheduleExecutionStatus.InternalName == "BeingImported" &&
                    s.Schedule.ScheduleTechnology.JobInternalName == "Connectivity");
        }

        /// <inheritdoc/>
        public ScheduleExecutionHistory? GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A missing record is reported as null by the repository, and the flag below decides
            // between returning null and throwing.
            DAL.Model.ScheduleExecutionHistoriesRecord? schedulerDAL = _repository.GetById(id);

            if (schedulerDAL != null)
            {
                return _mapper.Map(schedulerDAL);
            }

            if (allowNonExisting)
            {
                return null;
            }

            // Reached only when the record is absent and allowNonExisting is false.
            throw new MissingElementException(id.ToString(), typeof(ScheduleExecutionHistory),
                "Unable to retrieve requested object from the database ");
        }

        /// <inheritdoc/>
        public void Save(ScheduleExecutionHistory scheduleExecution)
        {
            Logger.Trace("Attempts to save ScheduleExecutionHistory with id " + scheduleExecution.Id);

            // Materialised once so the same error list is both tested and attached to the
            // exception.
            List<IEntityModelError> errors = ValidateBeforeSave(scheduleExecution).ToList();

            if (errors.Any())
            {
                throw new DataValidationException(scheduleExecution.PrintableIdentifier,
                    "The object can't be saved with its current values", errors);
            }

            // Validation must pass before mapping, so an invalid entity never reaches the
            // repository.
            ScheduleExecutionHistoriesRecord scheduleExecutionDAL = _mapper.ReverseMap(scheduleExecution);
            _repository.Save(scheduleExecutionDAL);

            // Copies the record's id back after the repository save, so the caller's entity
            // carries the id the saved record holds.
            scheduleExecution.Id = scheduleExecutionDAL.ScheduleExecutionHistoryId;
        }

        /// <inheritdoc/>
        public void SaveList(IList<ScheduleExecutionHistory> scheduleExecutions)
        {
            // Every entity is validated before any is mapped or saved, so one invalid item stops
            // the whole batch with nothing written.
            foreach (ScheduleExecutionHistory scheduleExecution in scheduleExecutions)
            {
                List<IEntityModelError> errors = ValidateBeforeSave(scheduleExecution).ToList();

                if (errors.Any())
                {
                    throw new DataValidationException(scheduleExecution.PrintableIdentifier,
                        "The object can't be saved with its current values", errors);
                }
            }

            List<ScheduleExecutionHistoriesRecord> schedulerDALList = _mapper.ReverseMapList(scheduleExecutions);
            _repository.SaveList(schedulerDALList);

            // Records are paired with entities by position: record i gets its id written onto
            // entity i.
            for (int index = 0; index < schedulerDALList.Count; index++)
            {
                ScheduleExecutionHistory scheduleExecution = scheduleExecutions[index];
                ScheduleExecutionHistoriesRecord scheduleExecutionDAL = schedulerDALList[index];

                // A null record or an id of 0 after the save is treated as a failed save for the
                // whole batch.
                if (scheduleExecutionDAL == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectSaveFailed,
                        "Null object returned from DAL after Save");
                }

                if (scheduleExecutionDAL.ScheduleExecutionHistoryId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectSaveFailed,
                        "Null id or default value id returned from DAL after Save");
                }

                // Entities that already had an id must get the same id back; for example, an
                // entity with Id 5 paired with a record holding 7 throws, while an entity with a
                // null Id simply takes 7.
                if (scheduleExecution.Id != null &&
                    scheduleExecution.Id != scheduleExecutionDAL.ScheduleExecutionHistoryId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectSaveFailed,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                scheduleExecution.Id = scheduleExecutionDAL.ScheduleExecutionHistoryId;
            }
        }

        /// <inheritdoc/>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleExecutionHistory scheduleExecution)
        {
            // Validation rules live on the entity itself; this method only supplies the error
            // factory and returns the errors without saving.
            IEnumerable<IEntityModelError> errors = scheduleExecution.Validate(_modelAnomalyFactory);

            return errors;
        }

        /// <inheritdoc/>
        public void DeletePhysical(ScheduleExecutionHistory scheduleExecution)
        {
            // The null-conditional keeps the trace line from throwing before the explicit null
            // check below.
            Logger.Trace("Attempts to delete ScheduleExecutionHistory with id " + scheduleExecution?.Id);

            if (scheduleExecution == null)
            {
                throw new ArgumentNullException(nameof(scheduleExecution));
            }

            if (scheduleExecution.Id == null)
            {
                throw new ArgumentException("Unable to delete ScheduleExecution object with primary key = null");
            }

            // Re-reads the record from the repository, so an id with no stored record is reported
            // as ObjectNotFound instead of being passed to Delete.
            ScheduleExecutionHistoriesRecord? schedulerDAL = _repository.GetById(scheduleExecution.Id.Value);

            if (schedulerDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound,
                    "The DAL object ScheduleExecution with Id " + scheduleExecution.Id + " does not exist");
            }

            // The repository deletes the fetched record, not a record mapped from the caller's
            // entity.
            _repository.Delete(schedulerDAL);

            // remove id from object
            scheduleExecution.Id = null;
        }

        /// <inheritdoc/>
        public void DeletePhysical(long ScheduleExecutionHistoryId)
        {
            // Builds a stub entity carrying only the id, so deletion goes through the same checks
            // and lookup as the entity overload; the stub's cleared id is not visible to the
            // caller.
            ScheduleExecutionHistory scheduleExecution = new(_scheduleExecutionStatusService, _scheduleService)
            {
                Id = ScheduleExecutionHistoryId
            };

            DeletePhysical(scheduleExecution);
        }

        /// <inheritdoc/>
        public void DeleteListPhysical(IList<ScheduleExecutionHistory> scheduleExecutions)
        {
            if (scheduleExecutions == null)
            {
                throw new ArgumentNullException(nameof(scheduleExecutions));
            }

            // The null-id check runs before the empty check, so a list containing any id-less
            // entity throws even though nothing would be deleted.
            if (scheduleExecutions.Any(e => e.Id is null))
            {
                throw new ArgumentException("Unable to delete ScheduleExecution object with primary key = null");
            }

            // An empty list returns here without logging or calling the repository.
            if (!scheduleExecutions.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + scheduleExecutions.Count + " scheduleExecutions");

            // Unlike the single delete, records are mapped from the entities rather than re-read,
            // so ids that are not stored are not detected here.
            List<ScheduleExecutionHistoriesRecord> schedulerDALList = _mapper.ReverseMapList(scheduleExecutions);
            _repository.DeleteList(schedulerDALList);

            // remove ids from objects
            foreach (ScheduleExecutionHistory scheduleExecution in scheduleExecutions)
            {
                scheduleExecution.Id = null;
            }
        }

        /// <inheritdoc/>
        public ScheduleExecutionHistory? GetLastExecuting(long scheduleId)
        {
            // Picks the newest execution by StartTime whatever its status, so this is the latest
            // run, which may be finished or failed.
            ScheduleExecutionHistoriesRecord? schedulerExecutionDAL = 
                _repository.GetList(e => e.ScheduleId == scheduleId).OrderByDescending(e => e.StartTime).FirstOrDefault();

            if (schedulerExecutionDAL == null)
            {
                return null;
            }

            return _mapper.Map(schedulerExecutionDAL);
        }

        /// <inheritdoc/>
        public ScheduleExecutionHistory? GetLastExecutingOk(long scheduleId)
        {
            // The "Ok" status is resolved first so that the repository filter can compare status
            // ids.
            ScheduleExecutionStatus schedulerExecutionStatus = _scheduleExecutionStatusService.GetByName("Ok");

            // Among executions of the schedule with the Ok status, the one with the latest
            // StartTime is returned.
            ScheduleExecutionHistoriesRecord? schedulerExecutionDAL =
                _repository.GetList(e => e.ScheduleId == scheduleId &&
                    e.ScheduleExecutionStatusId == schedulerExecutionStatus.Id).OrderByDescending(e => e.StartTime).FirstOrDefault();

            if (schedulerExecutionDAL == null)
            {
                return null;
            }

            return _mapper.Map(schedulerExecutionDAL);
        }

        /// <inheritdoc />
        public IEnumerable<ScheduleExecutionHistory> GetAllInBeingProcessedScheduleExecutions(long scheduleId)
        {
            // Unlike the in-progress checks, this query matches only the "BeingProcessed" status,
            // not the other four in-progress names.
            ScheduleExecutionStatus schedulerExecutionStatus = _scheduleExecutionStatusService.GetByName("BeingProcessed");

            List<ScheduleExecutionHistoriesRecord> schedulerExecutionsDAL =
                _repository.GetList(e => e.ScheduleId == scheduleId && e.ScheduleExecutionStatusId ==
                    schedulerExecutionStatus.Id);

            return _mapper.MapList(schedulerExecutionsDAL);
        }

        /// <inheritdoc />
        public bool ScheduleHasAnyInProgressExecution(long scheduleId)
        {
            // Only the latest execution is inspected: an older "BeingProcessed" run followed by a
            // newer "Ok" run gives false, and a schedule with no executions also gives false.
            ScheduleExecutionHistory? lastScheduleExecution = GetLastExecuting(scheduleId);

            return ScheduleExecutionIsInProgress(lastScheduleExecution);
        }

        /// <inheritdoc />
        public ScheduleExecutionHistory? GetByConnectivityFollowUpProcessingId(Guid? followUpProcessingId, long scheduleId)
        {
            // Takes the first matching record with no ordering, so if several executions share the
            // follow-up id and schedule, which one is returned is not fixed here.
            ScheduleExecutionHistoriesRecord? scheduleExecutionDAL =
                _repository.GetList(e => e.ConnectivityFollowUpProcessingId == followUpProcessingId && e.ScheduleId ==
                    scheduleId).FirstOrDefault();

            if (scheduleExecutionDAL == null)
            {
                return null;
            }

            return _mapper.Map(scheduleExecutionDAL);
        }

        /// <inheritdoc />
        public bool ScheduleHasBeenExecuted(long scheduleId)
        {
            IEnumerable<ScheduleExecutionHistoriesRecord> schedulerExecutionsDAL =
                _repository.GetList(s => s.ScheduleId == scheduleId);

            // True when any history exists for the schedule, whatever its status.
            return schedulerExecutionsDAL.Any();
        }

        /// <inheritdoc />
        public IEnumerable<ScheduleExecutionHistory> GetByScheduleIdFromDatabase(long scheduleId)
        {
            // Filters in the repository by schedule id rather than loading every history through
            // GetAll.
            List<ScheduleExecutionHistoriesRecord> scheduleExecutionTechniquesDAL = _repository.GetList(e => e.ScheduleId == scheduleId);
            
            return _mapper.MapList(scheduleExecutionTechniquesDAL);
        }

        /// <inheritdoc/>
        public bool ScheduleCanBeAborted(long scheduleId)
        {
            // Abortable exactly when the latest execution is in progress.
            return ScheduleHasAnyInProgressExecution(scheduleId);
        }

        /// <inheritdoc/>
        public bool SchedulesCanBeAborted(IEnumerable<long> scheduleIds)
        {
            // All returns true for an empty sequence, so no ids means the schedules count as
            // abortable.
            return scheduleIds.All(ScheduleCanBeAborted);
        }

        /// <inheritdoc/>
        public bool ScheduleCanBeExecuted(long scheduleId)
        {
            // The paused flag is read from the schedule service first; a paused schedule is
            // refused even when nothing is running.
            bool isScheduleFlagedStop = _scheduleService.GetById(scheduleId).IsPaused;
            return !isScheduleFlagedStop && !ScheduleHasAnyInProgressExecution(scheduleId);
        }

        /// <inheritdoc/>
        public bool ScheduleCanBeExecuted(IEnumerable<long> scheduleIds)
        {
            // As with aborting, an empty id sequence yields true.
            return scheduleIds.All(ScheduleCanBeExecuted);
        }

        /// <summary>
        /// Determines whether the given schedule execution is currently in progress.
        /// </summary>
        /// <param name="scheduleExecution">The schedule execution to check.</param>
        /// <returns>True if the schedule execution is in progress. False otherwise.</returns>
        private bool ScheduleExecutionIsInProgress(ScheduleExecutionHistory? scheduleExecution)
        {
            // A null execution makes every comparison false, so the method returns false; five
            // status names count as in progress, and any other status, such as "Ok", does not.
            return (scheduleExecution?.ScheduleExecutionStatus.InternalName == "BeingProcessed" ||
                scheduleExecution?.ScheduleExecutionStatus.InternalName == "BeingImported" ||
                scheduleExecution?.ScheduleExecutionStatus.InternalName == "AwaitingProcessing" ||
                scheduleExecution?.ScheduleExecutionStatus.InternalName == "BeingDeserialized" ||
                scheduleExecution?.ScheduleExecutionStatus.InternalName == "DownloadingResult");
        }
    }
}
