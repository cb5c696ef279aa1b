/*
 * Provides the business-layer operations for MenuType entities over a cached list stored under
 * "MenuTypesCollectionKey", following the same read, save and delete flow as the menu service.
 * Reads hand the cache service a loader for every repository record, the mapper and an id
 * selector. Saves validate, persist, copy the repository id back and update the cache entry;
 * deletes remove the cache entry only after the repository call and reset the object's id to null.
 * A delete can also be requested by id alone through a stub object.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using MoreLinq;
using NLog;

namespace CalreVik.BLL.Core.Services.Features
{
    public class MenuTypeService : IMenuTypeService
    {
        private readonly CalreVik.Framework.Cache.CacheServiceIndexedList _cacheService;
        private readonly ModelValidation.IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly Mapping.DALToBLL.Features.MenuTypesRecordDALToBLLMapper _mapper;
        private readonly CalreVik.DAL.Repository.Abstractions.IMenuTypesRecordRepository _repository;

        private const string CacheableItemKey = "MenuTypesCollectionKey";

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuTypeService"/> class.
        /// </summary>
        /// <param name="cacheService">The cache service.</param>
        /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="mapper">The mapper.</param>
        public MenuTypeService(CalreVik.Framework.Cache.CacheServiceIndexedList cacheService, ModelValidation.IEntityModelErrorFactory modelAnomalyFactory, CalreVik.DAL.Repository.Abstractions.IMenuTypesRecordRepository repository, Mapping.DALToBLL.Features.MenuTypesRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }


        public IEnumerable<MenuType> GetAll()
        {
            // The loader lambda and mapper are handed to the cache service, which keys entries by
            // MenuType.Id.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public MenuType GetById(long id, bool allowNonExisting = false)
        {
            // There is no forced reload here: the cached list is used as is, and allowNonExisting
            // is passed straight through to GetItem.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(MenuType menuType)
        {
            Logger.Trace("Attempts to save MenuType with id " + menuType.Id);
            // Validation runs before mapping, so invalid values throw a DataValidationException
            // and nothing is written.
            var validationList = ValidateBeforeSave(menuType).ToList();
            if (validationList.Any())
            {
                throw new Framework.Exceptions.Functional.DataValidationException(menuType.PrintableIdentifier, "The object can't be saved with its current values", validationList);
            }
            var dalObject = _mapper.ReverseMap(menuType);
            _repository.Save(dalObject);
            // The id assigned by the repository is copied back before caching, so a new menu type
            // is cached under its stored key.
            menuType.Id = dalObject.MenuTypeId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, menuType.Id, menuType);
        }

        public void SaveList(IList<MenuType> menuTypes)
        {
            // All items are validated before the first repository call, so one failure stops the
            // whole list.
            foreach (var menuType in menuTypes)
            {
                var validationList = ValidateBeforeSave(menuType).ToList();
                if (validationList.Any())
                {
                    throw new Framework.Exceptions.Functional.DataValidationException(menuType.PrintableIdentifier, "The object can't be saved with its current values", validationList);
                }
            }

            var dalObjects = _mapper.ReverseMapList(menuTypes);

            _repository.SaveList(dalObjects);

            // Records are matched to menu types by index; each needs a non-default MenuTypeId, and
            // a menu type that already had an id must keep it, otherwise a TechnicalException is
            // thrown.
            for (var index = 0; index < dalObjects.Count; index++)
            {
                var blLObject = menuTypes[index];
                var dalObject = dalObjects[index];
                if (dalObject == null)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "Null object returned from DAL after Save");
                }
                if (dalObject.MenuTypeId == default)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "Null id or default value id returned from DAL after Save");
                }
                if (blLObject.Id != default && blLObject.Id != dalObject.MenuTypeId)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                blLObject.Id = dalObject.MenuTypeId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, blLObject.Id, blLObject);
            }
        }

        public IEnumerable<Framework.ModelValidation.IEntityModelError> ValidateBeforeSave(MenuType menuType) => menuType.Validate(_modelAnomalyFactory);

        public void DeletePhysical(MenuType menuType)
        {
            Logger.Trace("Attempts to delete MenuType with id " + menuType?.Id);
            if (menuType == null)
            {
                throw new ArgumentNullException(nameof(menuType));
            }
            if (!menuType.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete MenuType object with primary key = null");
            }
            // Reloads the record by id, so deleting a menu type whose row is gone throws instead
            // of calling Delete.
            var itemToDelete = _repository.GetById(menuType.Id.Value);
            if (itemToDelete == null)
            {
                throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.MAPPING, "The DAL object MenuType with Id " + menuType.Id + " does not exist");
            }
            _repository.Delete(itemToDelete);

            // The cache is touched only after the repository delete returns.
            _cacheService.RemoveItem<long?, MenuType>(CacheableItemKey, menuType.Id);
            menuType.Id = default;
        }

        public void DeletePhysical(long menuTypeId)
        {
            // Builds a stub carrying only the id and reuses the checks above; the id reset on the
            // stub is not visible to the caller.
            var menuType = new MenuType() { Id = menuTypeId };
            DeletePhysical(menuType);
        }

        public void DeleteListPhysical(IList<MenuType> menuTypes)
        {
            if (menuTypes == null)
            {
                throw new ArgumentNullException(nameof(menuTypes));
            }
            // Any item without an id rejects the whole list, and this check precedes the
            // empty-list early return.
            if (menuTypes.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete MenuType object with primary key = null");
            }

            if (!menuTypes.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + menuTypes.Count + " menuTypes");

            // Records are mapped from the given objects, with no existence check against the
            // repository.
            var menuTypesToDelete = _mapper.ReverseMapList(menuTypes);
            _repository.DeleteList(menuTypesToDelete);

            foreach (var e in menuTypes)
            {
                _cacheService.RemoveItem<long?, MenuType>(CacheableItemKey, e.Id);
                e.Id = default;
            }
        }

        public MenuType GetByName(string name)
        {
            // Matches InternalName with case-sensitive equality; First throws
            // InvalidOperationException when no cached menu type has that name, unlike the menu
            // lookups that return null.
            return GetAll().First(m => m.InternalName == name);
        }

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
