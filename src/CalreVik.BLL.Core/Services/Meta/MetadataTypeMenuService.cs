/*
 * Manages MetadataTypeMenu entities by combining a repository, a DAL-to-BLL mapper and one keyed
 * cache collection, and raises entity-change events after each write. Reads go through the cache,
 * which is given a loader for the repository's full list and the Id as its index key. Lookups by
 * metadata type or by menu filter that cached list in memory. Saves validate first, write through
 * the repository, copy the assigned id back onto the business object, update the cache entry and
 * raise a Create or Update event. Deletes hit the repository, then the cache, clear the id and
 * raise a Delete event.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Events;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Meta
{
    public class MetadataTypeMenuService : IMetadataTypeMenuService
    {
        #region FEATURES

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly IMetadataTypeMenusRecordRepository _repository;
		private readonly MetadataTypeMenusRecordDALToBLLMapper _mapper;
        private readonly EntityEventsHub _entityEventsHub;

        #endregion

        #region CONSTANTS

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every cache call in this class uses this one key, so all menus live in a single indexed
        /// collection.
        /// </summary>
        private const string CacheableItemKey = "MetadataTypeMenusCollectionKey";

        #endregion

        #region CONSTRUCTORS

        public MetadataTypeMenuService
        (
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IMetadataTypeMenusRecordRepository repository,
			MetadataTypeMenusRecordDALToBLLMapper mapper,
            EntityEventsHub entityEventsHub
        )
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _entityEventsHub = entityEventsHub;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        #endregion

        #region PUBLIC

        #region LIST GETTERS

        public IEnumerable<MetadataTypeMenu> GetAll()
        {
            // The loader lambda, the mapper and the Id selector let the cache service build the
            // collection from the repository when it needs to.
            return _cacheService.GetEnumerable<MetadataTypeMenusRecord, MetadataTypeMenu, long?>(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        #endregion

        #region ITEM GETTERS

        public MetadataTypeMenu GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A single item is refreshed only when the collection is already cached; otherwise
            // GetItem below loads the full list anyway. If the repository returns null, the cached
            // entry is left as it is.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var entity = _repository.GetById(id);
                if (entity != null)
                {
                    var bllEntity = _mapper.Map(entity);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllEntity.Id, bllEntity);
                }
            }

            // allowNonExisting is passed on unchanged, so the cache service decides what happens
            // when the id is absent.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        #endregion

        #region CACHING

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        #endregion

        #region SAVE & VALIDATE

		public void Save(MetadataTypeMenu metadataTypeMenu)
        {
            Logger.Trace("Attempts to save MetadataTypeMenu with id " + metadataTypeMenu.Id);

            // Read before the repository call and the id assignment, so the event reports Create
            // or Update as the object stood before saving.
            bool isNewEntity = metadataTypeMenu.IsNew;

			// VALIDATION
            var modelAnomalies = ValidateBeforeSave(metadataTypeMenu).ToList();
            // Any validation error aborts before the repository call, so nothing is written,
            // cached or announced.
            if (modelAnomalies.Any())
                throw new DataValidationException(metadataTypeMenu.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);

            // DAL CALL
			var dalMetadataTypeMenu = _mapper.ReverseMap(metadataTypeMenu);
            _repository.Save(dalMetadataTypeMenu);

			// POST-PROCESSING
            metadataTypeMenu.Id = dalMetadataTypeMenu.MetadataTypeMenuId;
            // The cache stores this business object under the id that the DAL assigned.
            _cacheService.AddOrUpdateItem(CacheableItemKey, metadataTypeMenu.Id, metadataTypeMenu);
            _entityEventsHub.OnGenericEntityChange(this, metadataTypeMenu, isNewEntity ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update);
        }
        
        /// <summary>
        /// Every item is validated before anything is written, so one invalid item blocks the whole
        /// batch.
        /// </summary>
        public void SaveList(IList<MetadataTypeMenu> metadataTypeMenus)
        {
			// VALIDATION
            foreach (var metadataTypeMenu in metadataTypeMenus)
            {
                var modelAnomalies = ValidateBeforeSave(metadataTypeMenu).ToList();
                if (modelAnomalies.Any())
                    throw new DataValidationException(metadataTypeMenu.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
            }

            var dalMetadataTypeMenus = _mapper.ReverseMapList(metadataTypeMenus);

            // DAL CALL
            _repository.SaveList(dalMetadataTypeMenus);
            // Items are paired by index, which relies on ReverseMapList keeping the input order.
            // If a check below throws, earlier items have already been cached and announced.
            for (var i = 0; i < dalMetadataTypeMenus.Count; i++)
            {
                var metadataTypeMenu = metadataTypeMenus[i];
                var dalMetadataTypeMenu = dalMetadataTypeMenus[i];
                var isNewEntity = metadataTypeMenu.IsNew;
                if (dalMetadataTypeMenu == null) throw new TechnicalException(TechnicalExceptionCodesEnum.Unexpected, "Null object returned from DAL after Save");
                if (dalMetadataTypeMenu.MetadataTypeMenuId == 0) throw new TechnicalException(TechnicalExceptionCodesEnum.Unexpected, "Null id or default value id returned from DAL after Save");
                // A new item with a null Id takes whatever id the DAL gave it. An existing item
                // whose id differs shows that the pairing by index broke.
                if (metadataTypeMenu.Id != null &&  metadataTypeMenu.Id != dalMetadataTypeMenu.MetadataTypeMenuId) throw new TechnicalException(TechnicalExceptionCodesEnum.Unexpected, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

                // POST-PROCESSING
                metadataTypeMenu.Id = dalMetadataTypeMenu.MetadataTypeMenuId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, metadataTypeMenu.Id, metadataTypeMenu);
                _entityEventsHub.OnGenericEntityChange(this, metadataTypeMenu, isNewEntity ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update);
            }
        }

        /// <summary>
        /// Delegates to the entity's own Validate, with the factory creating the error objects. An
        /// empty sequence means the item may be saved.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataTypeMenu metadataTypeMenu)
        {
            return metadataTypeMenu.Validate(_modelAnomalyFactory);
        }

        #endregion

        #region DELETE

        public void DeletePhysical(MetadataTypeMenu metadataTypeMenu)
        {
            // Uses ?. because this log line runs before the null check.
            Logger.Trace("Attempts to delete MetadataTypeMenu with id " + metadataTypeMenu?.Id);
            if (metadataTypeMenu == null) throw new ArgumentNullException("metadataTypeMenu");
            if (!metadataTypeMenu.Id.HasValue) throw new ArgumentException("Unable to delete MetadataTypeMenu object with primary key = null");

            // The stored record is reloaded rather than reverse-mapped, so Delete receives what
            // the repository holds. A missing row raises NotFound.
            var dalMetadataTypeMenu = _repository.GetById(metadataTypeMenu.Id.Value);
            if (dalMetadataTypeMenu == null) throw new TechnicalException(TechnicalExceptionCodesEnum.NotFound, "The DAL object MetadataTypeMenu with Id " + metadataTypeMenu.Id + " does not exist");

            _repository.Delete(dalMetadataTypeMenu);
            _cacheService.RemoveItem<long?, MetadataTypeMenu>(CacheableItemKey, metadataTypeMenu.Id);
            // The Id is cleared only after cache removal, which needs it. The Delete event
            // therefore carries an object with no id.
            metadataTypeMenu.Id = null;
            _entityEventsHub.OnGenericEntityChange(this, metadataTypeMenu, EntityChangeTypeEnum.Delete);
        }

        public void DeletePhysical(long metadataTypeMenuId)
        {
            // A stub with only the Id is enough, because the overload reloads the real record from
            // the repository.
            var metadataTypeMenu = new MetadataTypeMenu() { Id = metadataTypeMenuId };
            DeletePhysical(metadataTypeMenu);
        }

        public void DeleteListPhysical(IList<MetadataTypeMenu> metadataTypeMenus)
        {
            if (metadataTypeMenus == null) throw new ArgumentNullException("metadataTypeMenus");
            // Null ids are checked before the empty check. An empty list returns without logging
            // or any repository call.
            if (metadataTypeMenus.Any(e => !e.Id.HasValue)) throw new ArgumentException("Unable to delete MetadataTypeMenu object with primary key = null");
            if (!metadataTypeMenus.Any()) return;

            Logger.Trace("Attempts to delete a list of " + metadataTypeMenus.Count + " metadataTypeMenus");
            // Unlike the single delete, the given objects are mapped directly and not reloaded
            // from the repository.
            var dalMetadataTypeMenus = _mapper.ReverseMapList(metadataTypeMenus);
            _repository.DeleteList(dalMetadataTypeMenus);
            foreach (var metadataTypeMenu in metadataTypeMenus)
            {
                _cacheService.RemoveItem<long?, MetadataTypeMenu>(CacheableItemKey, metadataTypeMenu.Id);
                metadataTypeMenu.Id = null;
                _entityEventsHub.OnGenericEntityChange(this, metadataTypeMenu, EntityChangeTypeEnum.Delete);
            }
        }

        #endregion



        /// <summary>
        /// Scans the whole cached list and returns the first match, or null when none matches.
        /// </summary>
        public MetadataTypeMenu GetByMetadataTypeId(long id)
         => GetAll().FirstOrDefault(mtm => mtm.MetadataTypeId == id);


        /// <summary>
        /// The filter is deferred and runs over the cached list only when the result is enumerated.
        /// </summary>
        public IEnumerable<MetadataTypeMenu> GetByMenuId(long id)
        => GetAll().Where(mtm => mtm.MenuId == id);

        #endregion
    }
}
