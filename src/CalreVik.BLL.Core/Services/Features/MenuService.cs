/*
 * Provides the business-layer reads and writes for Menu entities over a cached list stored under
 * "MenusCollectionKey". Reads hand the cache service a loader that reads every repository record,
 * plus the mapper and an id selector, and the route, name and type lookups all filter that cached
 * sequence. Writes validate first, map to repository records, persist, copy the stored id back
 * onto the Menu and only then update or remove the cache entry.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using MoreLinq;
using NLog;
using System.Data;

namespace CalreVik.BLL.Core.Services.Features
{
    public class MenuService : IMenuService
    {
        private readonly CalreVik.Framework.Cache.CacheServiceIndexedList _cacheService;
        private readonly ModelValidation.IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly Mapping.DALToBLL.Features.MenusRecordDALToBLLMapper _mapper;
        private readonly CalreVik.DAL.Repository.Abstractions.IMenusRecordRepository _repository;

        /// <summary>
        /// Key of the cached menu collection; each cache call in this class uses it, so ClearCache
        /// drops the whole list at once.
        /// </summary>
        private const string CacheableItemKey = "MenusCollectionKey";

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuService"/> class.
        /// </summary>
        /// <param name="cacheService">The cache service.</param>
        /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="mapper">The mapper.</param>
        public MenuService(CalreVik.Framework.Cache.CacheServiceIndexedList cacheService, ModelValidation.IEntityModelErrorFactory modelAnomalyFactory, CalreVik.DAL.Repository.Abstractions.IMenusRecordRepository repository, Mapping.DALToBLL.Features.MenusRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }


        public IEnumerable<Menu> GetAll()
        {
            // The repository read is passed as a lambda, not run here; the cache service decides
            // when to call it, and entries are keyed by Menu.Id.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public Menu GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // forceReload refreshes a single entry, and only when the collection is already
            // cached; otherwise GetItem below still receives the full loader. If the repository
            // has no row for the id, the cache is left as is and allowNonExisting decides the
            // outcome.
            if (forceReload)
            {
                if (_cacheService.ContainsItemCollection(CacheableItemKey))
                {
                    var toReloadFromDAL = _repository.GetById(id);
                    if (toReloadFromDAL != null)
                    {
                        Menu toReloadFromBLL = _mapper.Map(toReloadFromDAL);
                        _cacheService.AddOrUpdateItem(CacheableItemKey, toReloadFromBLL.Id, toReloadFromBLL);
                    }
                }
            }
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(Menu menu)
        {
            Logger.Trace("Attempts to save Menu with id " + menu.Id);
            // Errors are collected before anything is mapped, so an invalid menu never reaches the
            // repository or the cache.
            var validationList = ValidateBeforeSave(menu).ToList();
            if (validationList.Any())
            {
                throw new Framework.Exceptions.Functional.DataValidationException(menu.PrintableIdentifier, "The object can't be saved with its current values", validationList);
            }
            var dalObject = _mapper.ReverseMap(menu);
            _repository.Save(dalObject);
            // The repository sets MenuId on the saved record; copying it back first means a new
            // menu (Id null) given MenuId 42 is cached under key 42.
            menu.Id = dalObject.MenuId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, menu.Id, menu);
        }

        public void SaveList(IList<Menu> menus)
        {
            // Every item is validated before the first write, so one invalid menu throws and
            // nothing in the list is saved.
            foreach (var menu in menus)
            {
                var validationList = ValidateBeforeSave(menu).ToList();
                if (validationList.Any())
                {
                    throw new Framework.Exceptions.Functional.DataValidationException(menu.PrintableIdentifier, "The object can't be saved with its current values", validationList);
                }
            }

            var dalObjects = _mapper.ReverseMapList(menus);

            _repository.SaveList(dalObjects);

            // Results are paired by index, relying on ReverseMapList keeping the order of menus. A
            // menu with Id 5 paired with MenuId 7 throws, while a menu with Id null simply takes
            // 7.
            for (var index = 0; index < dalObjects.Count; index++)
            {
                var blLObject = menus[index];
                var dalObject = dalObjects[index];
                if (dalObject == null)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "Null object returned from DAL after Save");
                }
                if (dalObject.MenuId == default)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "Null id or default value id returned from DAL after Save");
                }
                if (blLObject.Id != default && blLObject.Id != dalObject.MenuId)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                blLObject.Id = dalObject.MenuId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, blLObject.Id, blLObject);
            }
        }

        public IEnumerable<Framework.ModelValidation.IEntityModelError> ValidateBeforeSave(Menu menu) => menu.Validate(_modelAnomalyFactory);

        public void DeletePhysical(Menu menu)
        {
            // Logging precedes the null check and uses ?. so a null menu is logged with an empty
            // id before the exception.
            Logger.Trace("Attempts to delete Menu with id " + menu?.Id);
            if (menu == null)
            {
                throw new ArgumentNullException(nameof(menu));
            }
            if (!menu.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete Menu object with primary key = null");
            }
            // The record is reloaded by id rather than mapped from the menu, so a missing row
            // throws before any delete is attempted.
            var itemToDelete = _repository.GetById(menu.Id.Value);
            if (itemToDelete == null)
            {
                throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "The DAL object Menu with Id " + menu.Id + " does not exist");
            }
            _repository.Delete(itemToDelete);

            // The cache entry goes only after the repository delete returns, and the id is reset
            // to null so the object no longer carries the deleted key.
            _cacheService.RemoveItem<long?, Menu>(CacheableItemKey, menu.Id);
            menu.Id = default;
        }

        public void DeleteListPhysical(IList<Menu> menus)
        {
            if (menus == null)
            {
                throw new ArgumentNullException(nameof(menus));
            }
            // This check runs before the empty check, so any item without an id rejects the list;
            // an empty list then returns without logging or touching the repository.
            if (menus.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete Menu object with primary key = null");
            }

            if (!menus.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + menus.Count + " menus");

            // Unlike DeletePhysical, records are mapped from the menus themselves, with no
            // existence check against the repository.
            var menusToDelete = _mapper.ReverseMapList(menus);
            _repository.DeleteList(menusToDelete);

            foreach (var e in menus)
            {
                _cacheService.RemoveItem<long?, Menu>(CacheableItemKey, e.Id);
                e.Id = default;
            }
        }

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public IEnumerable<Menu> GetMenuItems(MenuType menuType, bool rootLevelOnly)
        {
            // With rootLevelOnly only Level 0 menus of the type are kept, otherwise every level,
            // then sorted by the display-order comparer.
            return GetAll().Where
                (
                    m => m.MenuTypeId == menuType.Id && (!rootLevelOnly || m.Level == 0)
                )
            .OrderBy(CalreVik.BLL.Core.Comparers.DefaultOrderer.DisplayOrderOrderer<Menu>());
        }

        public IMenuItem? GetByInternalName(string menuName)
        {
            // Returns the first cached menu whose Is check accepts the name, or null when none
            // does.
            return GetAll().FirstOrDefault(m => m.Is(menuName));
        }

        public IMenuItem? GetByRoute(string area, string controller, string action)
        {
            // Each part is compared ordinally ignoring case; the first match in cached order wins,
            // null if none.
            return GetAll().FirstOrDefault
                (
                    m => string.Equals(m.Area, area, StringComparison.OrdinalIgnoreCase) &&
                         string.Equals(m.Controller, controller, StringComparison.OrdinalIgnoreCase) &&
                         string.Equals(m.Action, action, StringComparison.OrdinalIgnoreCase)
                );
        }

        public Menu? GetMetadataTypeMenuByRoute(string area, string controller, string action, long metadataTypeId)
        {
            // Adds an exact Parameters match built from the id: metadataTypeId 12 requires
            // Parameters equal to "/12", ignoring case.
            return GetAll().FirstOrDefault
                (
                    m => string.Equals(m.Area, area, StringComparison.OrdinalIgnoreCase) &&
                         string.Equals(m.Controller, controller, StringComparison.OrdinalIgnoreCase) &&
                         string.Equals(m.Action, action, StringComparison.OrdinalIgnoreCase) &&
                         string.Equals(m.Parameters, "/" + metadataTypeId, StringComparison.OrdinalIgnoreCase)
                );
        }
    }
}
