/*
 * Serves the frequencies a schedule can run at from one cached collection, loaded from the
 * repository in full and indexed by Id. Reads go through the cache; Save, SaveList and the deletes
 * change the repository first and then add, update or remove the matching cache entry so later
 * reads stay current. Writes copy the database key back onto the caller's object before caching
 * it, and deletes clear it. ClearCache drops the collection so the next read loads the whole
 * table.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;
using CalreVik.BLL.Core.ModelValidation;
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

namespace CalreVik.BLL.Core.Services.Scheduler
{
    /// <summary>
    /// Cached access to the frequencies a schedule can run at.
    /// </summary>
    public class ScheduleFrequencyService : IScheduleFrequencyService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ScheduleFrequenciesRecordDALToBLLMapper _mapper;
        private readonly IScheduleFrequenciesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        /// <summary>
        /// The shared cache; only the collection under CacheableItemKey is read or changed here.
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// The single key for the cached frequency list, used by reads, writes and ClearCache
        /// alike.
        /// </summary>
        private const string CacheableItemKey = "ScheduleFrequencyCollectionKey";

        public ScheduleFrequencyService(
            CacheServiceIndexedList cacheService,
            IScheduleFrequenciesRecordRepository repository,
            ScheduleFrequenciesRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Passes the cache a loader for all records, the mapper, and the Id selector that indexes
        /// entries.
        /// </summary>
        public IEnumerable<ScheduleFrequency> GetAll()
        {
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// forceReload refreshes one frequency in the cache, and only once the collection is
        /// already cached.
        /// </summary>
        public ScheduleFrequency GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // With no cached collection the refresh is skipped, because GetItem is given the
            // loader for the full list.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                // Only this record is re-read and its cached copy overwritten.
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var itemBLL = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, itemBLL.Id, itemBLL);
                }
            }

            // allowNonExisting reaches the cache lookup, which returns null or fails for an id it
            // does not hold.
            return _cacheService.GetItem<ScheduleFrequenciesRecord, ScheduleFrequency, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        /// <summary>
        /// Removes the cached list so the next read is handed the full loader again.
        /// </summary>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(ScheduleFrequency element)
        {
            Logger.Trace("Attempts to save ScheduleFrequency with id " + element.Id);
            // Any validation error stops the save before the repository or cache is touched.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            // The repository fills ScheduleFrequencyId on the saved record, giving a new frequency
            // its key.
            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            element.Id = elementDAL.ScheduleFrequencyId;
            // Caching under the new Id lets GetAll and GetByName return the saved frequency at
            // once.
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        /// <summary>
        /// Validates all elements first, saves them in one repository call, then pairs saved
        /// records with elements by position.
        /// </summary>
        public void SaveList(IList<ScheduleFrequency> elements)
        {
            // A single invalid element throws before anything is written.
            foreach (var element in elements)
            {
                var modelErrors = ValidateBeforeSave(element).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(element.PrintableIdentifier,
                        "The object can't be saved with its current values", modelErrors);
                }
            }

            // The mapped list must keep the order and count of elements, since keys are copied
            // back by index.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.SaveList(listDAL);

            // Worked example: elements [A with no Id, B with Id 2] and saved keys [6, 2] give A
            // the Id 6 while B keeps 2, and both are cached.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                // A zero key means the repository assigned none; elements before this index
                // already have Ids and cache entries.
                if (listDAL[i].ScheduleFrequencyId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // An element that already had an Id must come back with that same key.
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].ScheduleFrequencyId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                // Each index is assigned and cached in turn, so a later exception leaves earlier
                // elements updated.
                elements[i].Id = listDAL[i].ScheduleFrequencyId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        /// <summary>
        /// Shared by Save and SaveList; returns the frequency's own validation errors.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleFrequency element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Database delete, then cache removal, then Id cleared; a repository failure leaves the
        /// cache and object untouched.
        /// </summary>
        public void DeletePhysical(ScheduleFrequency element)
        {
            Logger.Trace("Attempts to delete ScheduleFrequency with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete ScheduleFrequency object with primary key = null");
            }

            // Re-reads by key, so a frequency already gone from the database raises DoesNotExist.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object ScheduleFrequency with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            // Removing the entry after the delete keeps GetAll from returning the removed
            // frequency.
            _cacheService.RemoveItem<long?, ScheduleFrequency>(CacheableItemKey, element.Id);
            // A null Id marks the caller's object as no longer stored.
            element.Id = null;
        }

        /// <summary>
        /// Looks the frequency up with allowNonExisting false, so an unknown id hits the lookup's
        /// not-found path first.
        /// </summary>
        public void DeletePhysical(long elementId)
        {
            DeletePhysical(GetById(elementId, false));
        }

        /// <summary>
        /// Maps the given objects straight to records for deletion, without re-reading them.
        /// </summary>
        public void DeleteListPhysical(IList<ScheduleFrequency> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // Any element without an Id rejects the whole list before a delete.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete ScheduleFrequency object with primary key = null");
            }
            // An empty list returns after the null and Id checks, with no repository call.
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " ScheduleFrequency");
            // Deletes every record in one repository call before touching the cache.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            // Each deleted frequency leaves the cache and has its Id cleared, matching the single
            // delete.
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, ScheduleFrequency>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        /// <summary>
        /// Exact match on the internal name; null when none matches.
        /// </summary>
        public ScheduleFrequency? GetByName(string internalName)
        {
            // Searches the cached list with a case-sensitive comparison, so "Daily" and "daily"
            // are different names.
            return GetAll().FirstOrDefault(e => e.InternalName == internalName);
        }
    }
}
