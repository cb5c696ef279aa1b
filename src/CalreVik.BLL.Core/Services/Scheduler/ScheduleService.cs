/*
 * Manages schedule entities through one cached collection held under a single key, with the
 * repository behind it. Reads go through the cache, so the filter methods work in memory on the
 * full set. Saves validate first, map to records, persist them, copy the stored key back onto the
 * entity and then update the cached entry. Deletes remove the record from the repository, then
 * from the cache, and null the entity's Id. The pause and enable checks combine a schedule's
 * cached state with trigger and frequency lookups from other services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using Entities = CalreVik.BLL.Core.Entities.Scheduler;
using Schedule = CalreVik.BLL.Core.Entities.Scheduler.Schedule;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    public class ScheduleService : IScheduleService
    {
        private readonly CacheServiceIndexedList _cacheService;

        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        private readonly SchedulesDALToBLLMapper _mapper;

        private readonly ISchedulesRecordRepository _repository;

        /// <summary>
        /// Every cache call in this class uses this one key, so ClearCache drops the whole
        /// collection at once.
        /// </summary>
        private const string CacheableItemKey = "SchedulesCollectionKey";
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleTriggerService _scheduleTriggerService;
        private readonly IScheduleFrequencyService _scheduleFrequency;
        private readonly IScheduleConnectorService _scheduleConnectorService;
        /// <summary>
        /// Value is first read inside Create's loop, so this service is resolved only when a
        /// created schedule has at least one setting.
        /// </summary>
        private readonly Lazy<IScheduleSettingService> _scheduleSettingService;

        public ScheduleService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, ISchedulesRecordRepository repository, SchedulesDALToBLLMapper mapper, IScheduleTechnologyService scheduleTechnologyService, IScheduleTriggerService scheduleTriggerService, IScheduleConnectorService scheduleConnectorService, IScheduleFrequencyService scheduleFrequency, Lazy<IScheduleSettingService> scheduleSettingService)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleTriggerService = scheduleTriggerService;
            _scheduleFrequency = scheduleFrequency;
            _modelAnomalyFactory = modelAnomalyFactory;
            _scheduleConnectorService = scheduleConnectorService;
            _scheduleSettingService = scheduleSettingService;
        }

        #region Menu Methods

        /// <summary>
        /// The repository delegate supplies the records, which the cache maps with _mapper and
        /// indexes by Id; every query method below filters this result.
        /// </summary>
        public IEnumerable<Schedule> GetAll()
        {
            return _cacheService.GetEnumerable(CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// This is the only query that returns deleted schedules on purpose; the alias, domain and
        /// connector filters leave them out.
        /// </summary>
        public IEnumerable<Schedule> GetAllDeleted()
        {
            return GetAll().Where(s => s.IsDeleted);
        }
        public IEnumerable<Schedule> GetByAlias(string alias)
        {
            return GetAll().Where(s => s.Alias == alias && !s.IsDeleted);
        }
        public IEnumerable<Schedule> GetAllByTechnologyAndDomain(long scheduleTechnologyId, long domainId)
        {
            return GetAll().Where(s => s.DomainId == domainId && s.GetScheduleTechnologyId() == scheduleTechnologyId && !s.IsDeleted);
        }
        public IEnumerable<Schedule> GetAllByDomain(long domainId)
        {
            return GetAll().Where(s => s.DomainId == domainId && !s.IsDeleted);
        }
        public IEnumerable<Schedule> GetAllByConnection(long scheduleConnectorId)
        {
            return GetAll().Where(s => s.ScheduleConnectorId == scheduleConnectorId && !s.IsDeleted);
        }

        /// <summary>
        /// forceReload refreshes one entry only when the collection is already cached; if it is
        /// not, GetItem loads the full set anyway. If the repository has no record for the id, the
        /// cached entry is left as it was.
        /// </summary>
        public Schedule GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                SchedulesRecord scheduleRecord = _repository.GetById(id);
                if (scheduleRecord != null)
                {
                    Schedule schedule = _mapper.Map(scheduleRecord);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, schedule.Id, schedule);
                }
            }

            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }
        #endregion

        #region Save Operations
        
        public void ClearCache()
        {
            // Reset this cache
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <summary>
        /// Validation runs to completion before anything is persisted, and all errors travel
        /// together in the DataValidationException.
        /// </summary>
        public void Save(Schedule schedule)
        {
            Logger.Trace("Attempts to save Schedule with id " + schedule.Id);

            List<IEntityModelError> errors = ValidateBeforeSave(schedule).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(schedule.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }

            SchedulesRecord record = _mapper.ReverseMap(schedule);
            _repository.Save(record);

            // The record's ScheduleId after the repository save becomes the entity's Id, so the
            // cache entry below is indexed by the stored key.
            schedule.Id = record.ScheduleId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, schedule.Id, schedule);
        }

        /// <summary>
        /// Save runs first so that schedule.Id is set before each setting copies it. Null
        /// ScheduleSettings counts as none. If a setting fails to save, the schedule itself stays
        /// saved.
        /// </summary>
        public void Create(Schedule schedule)
        {
            Save(schedule);

            foreach (var scheduleSetting in schedule.ScheduleSettings ?? Enumerable.Empty<CalreVik.BLL.Core.Entities.Scheduler.ScheduleSetting>())
            {
                scheduleSetting.ScheduleId = schedule.Id;
                _scheduleSettingService.Value.Save(scheduleSetting);
            }
        }

        public void SaveList(IList<Schedule> schedules)
        {
            // Every schedule is validated before any is mapped, so one invalid item stops the
            // whole list and nothing is written.
            foreach (Schedule schedule in schedules)
            {
                List<IEntityModelError> errors = ValidateBeforeSave(schedule).ToList();
                if (errors.Any())
                {
                    throw new DataValidationException(schedule.PrintableIdentifier, "The object can't be saved with its current values", errors);
                }
            }

            List<SchedulesRecord> records = _mapper.ReverseMapList(schedules);
            _repository.SaveList(records);

            // Post-save assignment of PK's - we assume that the output collection is in exactly the same order as the input one
            for (int i = 0; i < records.Count; i++)
            {
                Schedule schedule = schedules[i];
                SchedulesRecord record = records[i];

                if (record == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullObjectDAL, "Null object returned from DAL after Save");
                }

                // A zero ScheduleId means the record came back without a stored key.
                if (record.ScheduleId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullObjectDAL, "Null id or default value id returned from DAL after Save");
                }

                // A schedule that already has an Id must match its record; for example, Id 5
                // paired with record 7 throws. These checks run after the repository save, so
                // items before the failing index already have their ids and cache entries.
                if (schedule.Id != null && schedule.Id != record.ScheduleId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullObjectDAL, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                schedule.Id = record.ScheduleId;

                _cacheService.AddOrUpdateItem(CacheableItemKey, schedule.Id, schedule);
            }
        }

        /// <summary>
        /// Delegates to the entity's own Validate with the error factory; Save and SaveList both
        /// call it and treat any returned error as blocking.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(Schedule schedule)
        {
            return schedule.Validate(_modelAnomalyFactory);
        }

        #endregion

        #region Delete Operations
        public void DeletePhysical(Schedule schedule)
        {
            // The null-conditional lets the trace run before the null check below.
            Logger.Trace("Attempts to delete Schedule with id " + schedule?.Id);

            if (schedule == null)
            {
                throw new ArgumentNullException(nameof(schedule));
            }

            if (schedule.Id == null)
            {
                throw new ArgumentException("Unable to delete Schedule object with primary key = null");
            }

            // The record is looked up first so that a missing id surfaces as a NotFoundDAL
            // TechnicalException rather than as a repository failure.
            SchedulesRecord record = _repository.GetById(schedule.Id.Value);

            if (record == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.NotFoundDAL, "The DAL object Schedule with Id " + schedule.Id + " does not exist");
            }

            _repository.Delete(record);

            // The cache entry is removed only after the repository delete succeeds, and the Id is
            // then set to null to mark the entity as unsaved.
            _cacheService.RemoveItem<long?, Schedule>(CacheableItemKey, schedule.Id);
            schedule.Id = null;
        }

        public void DeletePhysical(long scheduleId)
        {
            // Avoids the repo lookup to take advantage of mapping the exception to not found (probably very slight performance gain, but we can do it)
            Schedule schedule = new Schedule(_scheduleTechnologyService, _scheduleConnectorService){ Id = scheduleId };
            DeletePhysical(schedule);
        }

        public void DeleteListPhysical(IList<Schedule> schedules)
        {
            if (schedules == null)
            {
                throw new ArgumentNullException(nameof(schedules));
            }
            // The id check runs before the empty check, but an empty list passes it and returns
            // without a repository call or a log entry.
            if (schedules.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete Schedule object with primary key = null");
            }

            if (!schedules.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + schedules.Count + " schedules");

            // Unlike the single delete, there is no per-item existence lookup; the records are
            // mapped straight from the entities.
            List<SchedulesRecord> records = _mapper.ReverseMapList(schedules);
            _repository.DeleteList(records);

            foreach (Schedule schedule in schedules)
            {
                _cacheService.RemoveItem<long?, Schedule>(CacheableItemKey, schedule.Id);

                schedule.Id = null;
            }
        }
        
        /// <summary>
        /// Follows the chain from schedule to trigger to frequency. The comparison with "Immediate"
        /// is ordinal and case-sensitive. GetById is called without allowNonExisting, so an unknown
        /// schedule id does not return a null here.
        /// </summary>
        public bool ScheduleIsImmediate(long scheduleId)
        {
            Schedule schedule = GetById(scheduleId);
            Entities.Scheduler.ScheduleTrigger trigger = _scheduleTriggerService.GetById(schedule.ScheduleTriggerId);
            Entities.Scheduler.ScheduleFrequency frequency = _scheduleFrequency.GetById(trigger.ScheduleFrequencyId);
            return frequency.InternalName == "Immediate";
        }
        /// <summary>
        /// Pausing needs a schedule that is not paused and not immediate; enabling needs one that
        /// is paused and not immediate. For example, an unpaused schedule whose frequency is not
        /// "Immediate" can be paused but not enabled, and an immediate one can be neither.
        /// </summary>
        public bool ScheduleCanBePaused(long scheduleId)
        {
            return !GetById(scheduleId).IsPaused && !ScheduleIsImmediate(scheduleId);
        }

        /// <summary>
        /// All stops at the first id that fails, and an empty sequence returns true.
        /// </summary>
        public bool SchedulesCanBePaused(IEnumerable<long> scheduleIds)
        {
            return scheduleIds.All(ScheduleCanBePaused);
        }
        
        public bool ScheduleCanBeEnabled(long scheduleId)
        {
            return GetById(scheduleId).IsPaused && !ScheduleIsImmediate(scheduleId);
        }

        public bool SchedulesCanBeEnabled(IEnumerable<long> scheduleIds)
        {
            return scheduleIds.All(ScheduleCanBeEnabled);
        }

        /// <summary>
        /// The argument is compared with ScheduleAgentId, and deleted schedules are included in the
        /// result.
        /// </summary>
        public IEnumerable<Schedule> GetByAgentId(long scheduleId)
        {
            return GetAll().Where(s => s.ScheduleAgentId == scheduleId);
        }

        /// <summary>
        /// Deleted schedules are included here as well, unlike in GetAllByTechnologyAndDomain.
        /// </summary>
        public IEnumerable<Schedule> GetAllByTechnology(long scheduleTechnologyId)
        {
            return GetAll().Where(s => s.GetScheduleTechnologyId() == scheduleTechnologyId);
        }
        #endregion
    }
}
