/*
 * Keeps application feature menus in one cached collection that sits in front of a repository, and
 * writes changes through to the repository before updating that cache. Reads go through the cache
 * service. Each read passes it the same key, a loader that fetches every record from the
 * repository, the mapper and the Id selector. Saves validate each entity, map it back to a record,
 * persist it, copy the stored id onto the entity and then update the cache. Deletes remove the
 * record, drop the cache entry and clear the entity's id. The filtered getters run over GetAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Mapping.DALToBLL.Features;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.Services.Features
{
    public class ApplicationFeatureMenuService : IApplicationFeatureMenuService
    {
        public ApplicationFeatureMenuService (
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IApplicationFeatureMenusRecordRepository repository,
            ApplicationFeatureMenusRecordDALToBLLMapper mapper)
        {
            this._cacheService = cacheService;
            this._repository = repository;
            this._mapper = mapper;
            this._modelAnomalyFactory = modelAnomalyFactory;
        }

        #region Cache management
        /// <summary>
        /// The repository loader is passed as a delegate rather than called here. The cache service
        /// decides when to run it, using the mapper to convert records and the Id selector to index
        /// them.
        /// </summary>
        public IEnumerable<ApplicationFeatureMenu> GetAll ()
        {
            return _cacheService.GetEnumerable (
                CacheableItemKey,
                () => _repository.GetAll (),
                _mapper,
                r => r.Id);
        }

        /// <summary>
        /// Passes the same key, loader and selector as GetAll, so both methods read one shared
        /// cached collection; allowNonExisting is forwarded unchanged to the cache service.
        /// </summary>
        public ApplicationFeatureMenu GetById (long id, bool allowNonExisting = false)
        {
            return _cacheService.GetItem (
                CacheableItemKey,
                () => _repository.GetAll (),
                _mapper,
                r => r.Id,
                id,
                allowNonExisting);
        }

        /// <summary>
        /// This single key ties the reads, the cache updates after save and delete, and ClearCache
        /// to the same cached entry.
        /// </summary>
        private const string CacheableItemKey = "ApplicationFeatureMenusCollectionKey";

        public void ClearCache ()
        {
            _cacheService.Cleanup (CacheableItemKey);
        }
        #endregion

        #region Logging properties
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger ();
        #endregion

        #region Save methods

        public void Save (ApplicationFeatureMenu applicationFeatureMenu)
        {
            Logger.Trace ("Attempts to save ApplicationFeatureMenu with id " + applicationFeatureMenu.Id);

            // The errors are materialised once so they can be tested and handed whole to the
            // exception. If any exist, nothing is persisted or cached.
            List<IEntityModelError> modelValidationErrorList = ValidateBeforeSave (applicationFeatureMenu).ToList ();
            if (modelValidationErrorList.Any ())
                throw new DataValidationException (applicationFeatureMenu.PrintableIdentifier, "The object can't be saved with its current values", modelValidationErrorList);

            var dalObject = _mapper.ReverseMap (applicationFeatureMenu);
            _repository.Save (dalObject);

            // The id is copied from the saved record before caching, so a new menu is cached under
            // its stored id and not under its earlier value.
            applicationFeatureMenu.Id = dalObject.ApplicationFeatureMenuId;

            _cacheService.AddOrUpdateItem (CacheableItemKey, applicationFeatureMenu.Id, applicationFeatureMenu);
        }

        public void SaveList (IList<ApplicationFeatureMenu> applicationFeatureMenus)
        {
            // Every item is validated before any is persisted, so one invalid item aborts the
            // whole batch.
            foreach (ApplicationFeatureMenu applicationFeatureMenu in applicationFeatureMenus)
            {
                List<IEntityModelError> modelValidationErrorList = ValidateBeforeSave (applicationFeatureMenu).ToList ();
                if (modelValidationErrorList.Any ())
                    throw new DataValidationException (applicationFeatureMenu.PrintableIdentifier, "The object can't be saved with its current values", modelValidationErrorList);
            }

            List<ApplicationFeatureMenusRecord> dalList = _mapper.ReverseMapList (applicationFeatureMenus);
            _repository.SaveList (dalList);

            // Items are paired by index. This relies on the mapped list keeping the input's order
            // and length through the repository save.
            for (int i = 0; i < dalList.Count; i++)
            {
                ApplicationFeatureMenu bllItem = applicationFeatureMenus[i];
                ApplicationFeatureMenusRecord dalItem = dalList[i];

                if (dalItem == null)
                    throw new TechnicalException (TechnicalExceptionCodesEnum.NullPointerException,
                        "Null object returned from DAL after Save");

                // A zero id coming back from the repository is treated as never assigned.
                if (dalItem.ApplicationFeatureMenuId == 0)
                    throw new TechnicalException (TechnicalExceptionCodesEnum.NullPointerException,
                        "Null id or default value id returned from DAL after Save");

                // An item that already had an id must get the same id back. For example, 5 against
                // 7 throws, while a null id accepts any value. Items earlier in the list have
                // already been cached when this throws.
                if (bllItem.Id != null && (bllItem.Id != dalItem.ApplicationFeatureMenuId))
                    throw new TechnicalException (TechnicalExceptionCodesEnum.NullPointerException,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

                bllItem.Id = dalItem.ApplicationFeatureMenuId;
                _cacheService.AddOrUpdateItem (CacheableItemKey, bllItem.Id, bllItem);
            }
        }

        /// <summary>
        /// Delegates to the entity's own Validate with the injected error factory. The sequence is
        /// returned as is, and the save methods materialise it with ToList.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave (ApplicationFeatureMenu applicationFeatureMenu)
        {
            return applicationFeatureMenu.Validate (_modelAnomalyFactory);
        }

        #endregion

        #region Delete methods

        public void DeletePhysical (ApplicationFeatureMenu applicationFeatureMenu)
        {
            Logger.Trace ("Attempts to delete ApplicationFeatureMenu with id " + applicationFeatureMenu?.Id);

            if (applicationFeatureMenu == null)
                throw new ArgumentNullException ("applicationFeatureMenu");

            if (applicationFeatureMenu.Id == null)
                throw new ArgumentException ("Unable to delete ApplicationFeatureMenu object with primary key = null");

            // The record is reloaded by id rather than mapped from the argument. An id that is not
            // in the store therefore raises UnknownKeyException before any delete.
            ApplicationFeatureMenusRecord dalObject = _repository.GetById ((long)applicationFeatureMenu.Id);
            if (dalObject == null)
                throw new TechnicalException (
                    TechnicalExceptionCodesEnum.UnknownKeyException, 
                    "The DAL object ApplicationFeatureMenu with Id " + applicationFeatureMenu.Id + " does not exist");

            _repository.Delete (dalObject);
            _cacheService.RemoveItem<long?, ApplicationFeatureMenu> (CacheableItemKey, applicationFeatureMenu.Id);
            // Clearing the id marks the object as no longer stored, after its cache entry is
            // removed.
            applicationFeatureMenu.Id = null;
        }

        public void DeletePhysical (long applicationFeatureMenuId)
        {
            // A stub holding only the id is enough, because the single delete looks the record up
            // by that id alone.
            var applicationFeatureMenu = new ApplicationFeatureMenu {Id = applicationFeatureMenuId};
            DeletePhysical (applicationFeatureMenu);
        }

        public void DeleteListPhysical (IList<ApplicationFeatureMenu> applicationFeatureMenus)
        {
            if (applicationFeatureMenus == null) 
                throw new ArgumentNullException ("applicationFeatureMenus");

            // The null-id check runs before the empty check, and an empty list returns without
            // touching the repository. Unlike the single delete, the given objects are mapped
            // directly, without first checking that each record exists.
            if (applicationFeatureMenus.Any (e => e.Id == null))
                throw new ArgumentException ("Unable to delete ApplicationFeatureMenu object with primary key = null");

            if (!applicationFeatureMenus.Any())
                return;

            Logger.Trace ("Attempts to delete a list of " + applicationFeatureMenus.Count + " applicationFeatureMenus");

            List<ApplicationFeatureMenusRecord> dalList = _mapper.ReverseMapList (applicationFeatureMenus);
            _repository.DeleteList (dalList);

            foreach (ApplicationFeatureMenu applicationFeatureMenu in applicationFeatureMenus)
            {
                _cacheService.RemoveItem<long?, ApplicationFeatureMenu> (CacheableItemKey, applicationFeatureMenu.Id);
                applicationFeatureMenu.Id = null;
            }
        }

        #endregion

        #region TGetters

        /// <summary>
        /// Returns ApplicationFeatureMenu list filtered by the column MenuId
        /// </summary>
        /// <param name="menuId">Search criteria: Menu id</param>
        /// <returns>Filtered list</returns>
        public IEnumerable<ApplicationFeatureMenu> GetByMenuId (long menuId)
        {
            // The filter is applied lazily with Where over the full cached collection, so the work
            // happens when the caller enumerates the result.
            return GetAll().Where (m => m.MenuId == menuId);
        }

        /// <summary>
        /// Returns ApplicationFeatureMenu list filtered by the column MenuId and ApplicationFeatureId
        /// </summary>
        /// <param name="menuId">Search criteria: Menu id</param>
        /// <param name="applicationFeatureId">Search criteria: Application Feature id</param>
        /// <returns>Filtered list</returns>
        public IEnumerable<ApplicationFeatureMenu> GetByMenuIdAndApplicationFeatureId (long menuId, long applicationFeatureId)
        {
            return GetAll().Where (m => m.MenuId == menuId && m.ApplicationFeatureId == applicationFeatureId);
        }

        #endregion

        #region Fields & Properties

        /// <summary>
        /// All four dependencies are set only in the constructor and shared by every method.
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;
        private readonly ApplicationFeatureMenusRecordDALToBLLMapper _mapper;
        private readonly IApplicationFeatureMenusRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        #endregion
    }
}
