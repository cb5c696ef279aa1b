/*
 * Keeps ScheduleTechnologyMenu business objects in one keyed cache collection that is backed by a
 * repository. Reads go through the cache service, which is handed the repository's GetAll loader
 * and the mapper so it can build the collection when needed. Writes validate first, then
 * reverse-map to DAL records and persist them. After that, the id assigned by the data layer is
 * copied back onto each business object, and the object is added or updated in the cache. Deletes
 * remove the stored record, evict the cache entry and set the caller's object id to null.
 */
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    
    public class ScheduleTechnologyMenuService : IScheduleTechnologyMenuService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly ScheduleTechnologyMenusDALToBLLMapper _mapper;
        private readonly IMenuService _menuService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleTechnologyMenusRepository _repository;

        public ScheduleTechnologyMenuService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
            IScheduleTechnologyMenusRepository repository, ScheduleTechnologyMenusDALToBLLMapper mapper, IMenuService menuService,
            IScheduleTechnologyService scheduleTechnologyService)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _menuService = menuService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <summary>
        /// Single cache key shared by every member, so all reads and writes touch the same indexed
        /// collection.
        /// </summary>
        private const string CacheableItemKey = "ScheduleTechnologyMenusCollectionKey";

        public IEnumerable<ScheduleTechnologyMenu> GetAll()
        {
            // Id is the index selector, which lets GetById and AddOrUpdateItem address single
            // entries in the same collection.
            return _cacheService.GetEnumerable(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id);
        }
        public ScheduleTechnologyMenu? GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload only refreshes one entry when the collection is already cached;
            // otherwise the loader passed to GetItem below supplies the data. A record missing
            // from the repository leaves any cached copy as it is.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var mappedItem = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, mappedItem.Id!, mappedItem);
                }
            }
            // How a missing id is handled when allowNonExisting is true is decided by the cache
            // service, not here.
            return _cacheService.GetItem(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(ScheduleTechnologyMenu scheduleTechnologyMenu)
        {
            Logger.Trace("Attempts to save ScheduleTechnologyMenu with id " + scheduleTechnologyMenu.Id);
            // Validation runs before any mapping, so an object with errors never reaches the
            // repository or the cache.
            var errors = ValidateBeforeSave(scheduleTechnologyMenu).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(scheduleTechnologyMenu.PrintableIdentifier, "The object can't be saved with its " +
                    "current values", errors);
            }
            var scheduleTechnologyMenuRecord = _mapper.ReverseMap(scheduleTechnologyMenu);
            _repository.Save(scheduleTechnologyMenuRecord);
            // The id is read back from the DAL record so that a new object, whose Id was null, is
            // cached under the id the repository assigned.
            scheduleTechnologyMenu.Id = scheduleTechnologyMenuRecord.ScheduleTechnologyMenuId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, scheduleTechnologyMenu.Id, scheduleTechnologyMenu);
        }

        public void SaveList(IList<ScheduleTechnologyMenu> scheduleTechnologyMenus)
        {
            // Every item is validated before any is saved, so one invalid item throws and none of
            // the list is persisted.
            foreach (var item in scheduleTechnologyMenus)
            {
                var errors = ValidateBeforeSave(item).ToList();
                if (errors.Any())
                {
                    throw new DataValidationException(item.PrintableIdentifier, "The object can't be saved with its " +
                        "current values", errors);
                }
            }
            var scheduleTechnologyMenusRecords = _mapper.ReverseMapList(scheduleTechnologyMenus);
            _repository.SaveList(scheduleTechnologyMenusRecords);
            // Records are paired with input items by position, which relies on ReverseMapList and
            // SaveList keeping the same order and count.
            for (var i = 0; i < scheduleTechnologyMenusRecords.Count; i++)
            {
                var item = scheduleTechnologyMenus[i];
                var record = scheduleTechnologyMenusRecords[i];
                if (record == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NotReturnedIdAfterEntityPersistence,
                        "Null object returned from DAL after Save");
                }
                // Zero is treated as the data layer having assigned no id.
                if (record.ScheduleTechnologyMenuId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NotReturnedIdAfterEntityPersistence,
                        "Null id or default value id returned from DAL after Save");
                }
                // An item that already had an id must get the same id back, while a new item with
                // a null id accepts any assigned id. For example, an item with Id 7 paired with
                // record id 9 throws here.
                if (item.Id != null && item.Id != record.ScheduleTechnologyMenuId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NotReturnedIdAfterEntityPersistence,
                             "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                item.Id = record.ScheduleTechnologyMenuId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, item.Id, item);
            }
        }


        public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleTechnologyMenu scheduleTechnologyMenu)
        {
            return scheduleTechnologyMenu.Validate(_modelAnomalyFactory);
        }
        public void DeletePhysical(ScheduleTechnologyMenu scheduleTechnologyMenu)
        {
            // The null-conditional is needed because this trace runs before the null check below.
            Logger.Trace("Attempts to delete ScheduleTechnologyMenu with id " + scheduleTechnologyMenu?.Id);
            if (scheduleTechnologyMenu == null)
                throw new ArgumentNullException(nameof(scheduleTechnologyMenu));
            if (scheduleTechnologyMenu.Id == null)
                throw new ArgumentException("Unable to delete ScheduleTechnologyMenu object with primary key = null");
            // The stored record is loaded rather than reverse-mapped from the object, so a row
            // that no longer exists is reported as a TechnicalException.
            var scheduleTechnologyMenuRecord = _repository.GetById(scheduleTechnologyMenu.Id!.Value);
            if (scheduleTechnologyMenuRecord == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToLocateRelatedEntity,
                    "The DAL object ScheduleTechnologyMenu with Id " + scheduleTechnologyMenu.Id + " does not exist");
            _repository.Delete(scheduleTechnologyMenuRecord);
            _cacheService.RemoveItem<long?, ScheduleTechnologyMenu>(CacheableItemKey, scheduleTechnologyMenu.Id);
            // Nulling the id after eviction makes the caller's object look unsaved again.
            scheduleTechnologyMenu.Id = null;
        }

        public void DeletePhysical(long scheduleTechnologyMenuId)
        {
            // Builds an object carrying only the id so the overload above can be reused; its other
            // properties keep their defaults.
            var scheduleTechnologyMenu = new ScheduleTechnologyMenu(_menuService, _scheduleTechnologyService)
            {
                Id = scheduleTechnologyMenuId
            };
            DeletePhysical(scheduleTechnologyMenu);
        }

        public void DeleteListPhysical(IList<ScheduleTechnologyMenu> scheduleTechnologyMenus)
        {
            if (scheduleTechnologyMenus == null)
                throw new ArgumentNullException(nameof(scheduleTechnologyMenus));
            // The null-id check comes before the empty check, and an empty list returns without
            // logging or touching the repository.
            if (scheduleTechnologyMenus.Any(e => e.Id == null))
                throw new ArgumentException("Unable to delete ScheduleTechnologyMenu object with primary key = null");
            if (!scheduleTechnologyMenus.Any()) //do nothing
                return;
            Logger.Trace("Attempts to delete a list of " + scheduleTechnologyMenus.Count + " scheduleTechnologyMenus");
            // Unlike the single delete, records are mapped straight from the objects, with no
            // existence lookup in the repository.
            var scheduleTechnologyMenuRecordList = _mapper.ReverseMapList(scheduleTechnologyMenus);
            _repository.DeleteList(scheduleTechnologyMenuRecordList);
            foreach (var scheduleTechnologyMenu in scheduleTechnologyMenus)
            {
                _cacheService.RemoveItem<long?, ScheduleTechnologyMenu>(CacheableItemKey, scheduleTechnologyMenu.Id);
                scheduleTechnologyMenu.Id = null;
            }
        }

        public ScheduleTechnologyMenu? GetByScheduleTechnology(long scheduleTechnologyId)
        {
            // Linear scan over the cached collection; it returns the first match, or null when
            // none matches.
            return GetAll().FirstOrDefault(sm => sm.ScheduleTechnologyId == scheduleTechnologyId);
        }
        /// <summary>
        /// A static logger shared by all instances, used for trace messages before saves and
        /// deletes.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
