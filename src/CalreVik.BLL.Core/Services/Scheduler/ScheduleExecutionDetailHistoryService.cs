using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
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


namespace CalreVik.BLL.Core.Services.Scheduler
{
    /// <summary>
    /// Proposes all services on entity ScheduleExecutionDetailHistory
    /// </summary>
    public class ScheduleExecutionDetailHistoryService : IScheduleExecutionDetailService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        private readonly ScheduleExecutionDetailsDALToBLLMapper _mapper;
        private readonly IScheduleExecutionDetailHistoriesRecordRepository _repository;

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Our key for the internal type cache
        /// </summary>
        private const string CacheableItemKey = "ScheduleExecutionDetailsCollectionKey";

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleExecutionDetailHistoryService"/> class.
        /// </summary>
        /// <param name="cacheService">Cache service to use for the type collection cache</param>
        /// <param name="modelAnomalyFactory">The anomaly factory.</param>
        /// <param name="repository">Repository containing ScheduleExecutionDetails that this service works with</param>
        /// <param name="mapper">Mapper to use when mapping data between ScheduleExecutionDetailHistories object entity and database representation</param>
        public ScheduleExecutionDetailHistoryService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
            IScheduleExecutionDetailHistoriesRecordRepository repository, ScheduleExecutionDetailsDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }


        /// <summary>
        /// Gets all cached ScheduleExecutionDetail entities
        /// </summary>
        /// <returns>
        /// All ScheduleExecutionDetail entities
        /// </returns>
        public IEnumerable<ScheduleExecutionDetailHistory> GetAll()
        {
            // The first call loads and maps every record and indexes them by Id. Later calls read
            // from the cache, so changes made outside this service appear only after ClearCache.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// Gets the by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="allowNonExisting">if set to <c>true</c> [allow non existing].</param>
        /// <param name="forceReload">if set to <c>true</c> [force reload].</param>
        /// <returns>
        /// ScheduleExecutionDetail
        /// </returns>
        public ScheduleExecutionDetailHistory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload refreshes only this one entry, and only when the collection is
            // already cached. Otherwise GetItem below loads the full list anyway, which already
            // holds fresh data. If the record is gone from the database, the old cached entry
            // stays in place.
            if (forceReload)
            {
                // If we must force reload, and we previously have some cache which is not empty, just reload the entity once and update the cache.
                if (_cacheService.ContainsItemCollection(CacheableItemKey))
                {
                    var tab = _repository.GetById(id);
                    if (tab != null)
                    {
                        var mappedTab = _mapper.Map(tab);
                        _cacheService.AddOrUpdateItem(CacheableItemKey, mappedTab.Id, mappedTab);
                    }

                }
            }

            // If the collection is not cached yet, this loads every record from the repository to
            // fill it. allowNonExisting decides whether a missing id is allowed rather than
            // treated as an error.
            return _cacheService.GetItem(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                x => x.Id,
                id,
                allowNonExisting);
        }





        /// <summary>
        /// Clear the cached list of ScheduleExecutionDetail
        /// Useful when modifications happens on the cached ScheduleExecutionDetail, but we want to ensure we are valid at any time.
        /// </summary>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <summary>
        /// Saves the ScheduleExecutionDetail object. If the object always exists in database, it's properties are updated.
        /// If ScheduleExecutionDetail id is null, the ScheduleExecutionDetail is physically created in database, and its id updated
        /// Also updates the Cache
        /// </summary>
        /// <param name="scheduleExecutionDetail">The ScheduleExecutionDetail.</param>
        /// <exception cref="CalreVik.Framework.Exceptions.Functional.DataValidationException">The object does not pass validation</exception>
        public void Save(ScheduleExecutionDetailHistory scheduleExecutionDetail)
        {
            
            // Unlike DeletePhysical, there is no null check here, so a null argument fails on this
            // line before validation runs.
            Logger.Trace("Attempts to save ScheduleExecutionDetailHistory with id " + scheduleExecutionDetail.Id);
            var anomalies = ValidateBeforeSave(scheduleExecutionDetail).ToList();
            if (anomalies.Any())
            {
                throw new DataValidationException(scheduleExecutionDetail.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
            }

            var tabScheduleExecutionDetail = _mapper.ReverseMap(scheduleExecutionDetail);

            _repository.Save(tabScheduleExecutionDetail);
            // The repository fills the id on the DAL object. It is copied back so that a newly
            // created item gets its id before it goes into the cache.
            scheduleExecutionDetail.Id = tabScheduleExecutionDetail.ScheduleExecutionDetailHistoryId;
            // The cache keeps the same instance the caller passed in, so later changes the caller
            // makes to that object show up in cached reads.
            _cacheService.AddOrUpdateItem(CacheableItemKey, scheduleExecutionDetail.Id, scheduleExecutionDetail);
        }

        public void SaveList(IList<ScheduleExecutionDetailHistory> scheduleExecutionDetails )
        {
            // Every item is validated before anything is written, so one invalid item stops the
            // whole batch and nothing is saved.
            foreach (var detail in scheduleExecutionDetails)
            {
                var anomalies = ValidateBeforeSave(detail).ToList();
                if (anomalies.Any())
                {
                    throw new DataValidationException(detail.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
                }
            }

            var tabScheduleExecutionDetails = _mapper.ReverseMapList(scheduleExecutionDetails);
            _repository.SaveList(tabScheduleExecutionDetails);

            // Assumes ReverseMapList keeps the order and count of the input, so index i pairs each
            // BLL item with the DAL record saved from it. The loop runs over the DAL list's count,
            // so extra BLL items would be left without an id.
            for (var i = 0; i < tabScheduleExecutionDetails.Count; i++)
            {
                var detail = scheduleExecutionDetails[i];
                var record = tabScheduleExecutionDetails[i];
                if (record == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.AutomaticallyGeneratedIdZero, "Null object returned from DAL after Save");
                }
                // Zero is taken to mean the repository did not assign an id. Caching under id 0
                // would file the item under a wrong key.
                if (record.ScheduleExecutionDetailHistoryId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.AutomaticallyGeneratedIdZero, "Null id or default value id returned from DAL after Save");
                }
                // An item that already had an id must come back with the same one. A new item
                // (null id) takes whatever id the repository assigned.
                if (detail.Id != null && detail.Id.Value != record.ScheduleExecutionDetailHistoryId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.AutomaticallyGeneratedIdZero, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                detail.Id = record.ScheduleExecutionDetailHistoryId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, detail.Id, detail);
            }

        }


        /// <summary>
        /// Validates the specified ScheduleExecutionDetail before save.
        /// </summary>
        /// <param name="scheduleExecutionDetail">The ScheduleExecutionDetail.</param>
        /// <returns>
        /// List of anomalies. If empty, means the ScheduleExecutionDetail is valid
        /// </returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleExecutionDetailHistory scheduleExecutionDetail)
        {
            return scheduleExecutionDetail.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Deletes physically the given ScheduleExecutionDetail object from database.
        /// </summary>
        /// <param name="scheduleExecutionDetail">The ScheduleExecutionDetail.</param>
        public void DeletePhysical(ScheduleExecutionDetailHistory scheduleExecutionDetail)
        {
            // The null-conditional operator lets a null argument be logged before the check below
            // throws.
            Logger.Trace("Attempts to delete ScheduleExecutionDetailHistory with id " + scheduleExecutionDetail?.Id);
            if (scheduleExecutionDetail == null)
            {
                throw new ArgumentNullException("scheduleExecutionDetail");
            }

            if (scheduleExecutionDetail.Id == null)
            {
                throw new ArgumentException("Unable to delete ScheduleExecutionDetail object with primary key = null");
            }
            // The record is fetched again so the repository deletes its own tracked object, and so
            // a missing id is reported as a technical error.
            var tabScheduleExecutionDetail = _repository.GetById(scheduleExecutionDetail.Id.Value);

            if (tabScheduleExecutionDetail == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityToDeleteNotFoundInDatabase, "The DAL object ScheduleExecutionDetail with Id " + scheduleExecutionDetail.Id + " does not exist");
            }

            _repository.Delete(tabScheduleExecutionDetail);

            // The cache entry is removed only after the database delete succeeds. The id is then
            // reset so the caller's object is no longer treated as persisted.
            _cacheService.RemoveItem<long?, ScheduleExecutionDetailHistory>(CacheableItemKey, scheduleExecutionDetail.Id);
            scheduleExecutionDetail.Id = default;
        }





        public void DeletePhysical(long scheduleExecutionDetailId)
        {
            // A stub that carries only the id is enough, because deletion looks up the stored
            // record by id.
            var scheduleExecutionDetail = new ScheduleExecutionDetailHistory { Id = scheduleExecutionDetailId };
            DeletePhysical(scheduleExecutionDetail);
        }

        public void DeleteListPhysical(IList<ScheduleExecutionDetailHistory> scheduleExecutionDetails)
        {
            if (scheduleExecutionDetails == null)
            {
                throw new ArgumentNullException("scheduleExecutionDetails");
            }

            // Ids are checked before any deletion starts, so one null id rejects the whole list.
            if (scheduleExecutionDetails.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete ScheduleExecutionDetail object with primary key = null");
            }

            // An empty list does nothing. It passes the id check above because Any over no items
            // is false.
            if (!scheduleExecutionDetails.Any()) return;

            Logger.Trace("Attempts to delete a list of " + scheduleExecutionDetails.Count + " scheduleExecutionDetails");

           

            // Unlike single deletion, this does not check that the records exist. The mapped
            // objects go straight to the repository.
            var tabScheduleExecutionDetails = _mapper.ReverseMapList(scheduleExecutionDetails);
            _repository.DeleteList(tabScheduleExecutionDetails);

            foreach (var scheduleExecutionDetail in scheduleExecutionDetails)
            {
                // Runs only after DeleteList returns, so the cache is left unchanged if the bulk
                // delete throws.
                _cacheService.RemoveItem<long?, ScheduleExecutionDetailHistory>(CacheableItemKey, scheduleExecutionDetail.Id);
                scheduleExecutionDetail.Id = default;
            }


        }

        public IEnumerable<ScheduleExecutionDetailHistory> GetByScheduleExecutionId(long scheduleExecutionId)
        {
            // Filters the whole cached collection in memory. The query is lazy, so it runs when
            // the result is enumerated.
            return GetAll().Where(s => s.ScheduleExecutionHistoryId == scheduleExecutionId);
        }
    }
}
