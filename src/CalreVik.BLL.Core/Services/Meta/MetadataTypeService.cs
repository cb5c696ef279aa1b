/*
 * Provides cached lookup, save and physical delete for metadata types. Most reads go through
 * GetAll, which gets the whole collection from the cache under one key, with the repository load,
 * the mapper and the Id selector passed in as the loader. Lookups then filter that in-memory list.
 * Saves validate, reverse-map, persist, copy the generated ids back into the business objects,
 * update the cache and raise entity-change events. Deletes remove repository rows, cache entries
 * and per-type instance tables, then null the Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Events;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Meta
{
    public class MetadataTypeService : IMetadataTypeService
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        private readonly MetadataTypesRecordDALToBLLMapper _mapper;
        private readonly IMetadataTypesRecordRepository _repository;
        private readonly EntityEventsHub _entityEventsHub;
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;

        private readonly IMetadataCategoryService _metadataCategoryService;
        /// <summary>
        /// Single cache key for the whole collection; every read, write, removal and ClearCache
        /// uses it.
        /// </summary>
        private const string CacheableItemKey = "MetadataTypesCollectionKey";

        public MetadataTypeService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IMetadataTypesRecordRepository repository, 
            MetadataTypesRecordDALToBLLMapper mapper,
            EntityEventsHub entityEventHub,
            IUncrossedTableUpdateService uncrossedTableUpdateService,
            IMetadataCategoryService metadataCategoryService)
        {
            _cacheService = cacheService;
            _repository = repository;

            _mapper = mapper;
            _entityEventsHub = entityEventHub;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _metadataCategoryService = metadataCategoryService;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        #region Basic persistence

        public IEnumerable<MetadataType> GetAll()
        {
            return _cacheService.GetEnumerable(CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public MetadataType GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // forceReload only acts when the collection is already cached. In that case one row is
            // re-read, mapped and written over its cached entry. If the row is gone from the
            // repository, the cached entry is left unchanged.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var dal = _repository.GetById(id);
                if (dal != null)
                {
                    var bllParam = _mapper.Map(dal);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllParam.Id, bllParam);
                }
            }

            // allowNonExisting is passed to GetItem unchanged; the cache call decides the outcome
            // for an unknown id.
            return _cacheService.GetItem(CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id,
                id,
                allowNonExisting);
        }

        public List<MetadataType> GetByIds(List<long> metadataTypeIds)
        {
            // Ids with no cached type are skipped, and a repeated id still yields that type once
            // because the cached list is filtered rather than the id list.
            return GetAll().Where(mt => metadataTypeIds.Contains(mt.Id.Value)).ToList();
        }

        /// <summary>
        /// Vrati typy metadat z kategorie Functional
        /// </summary>
        public List<MetadataType> GetFunctionalMetadataTypes()
        {
            var metadataCategoryFunctional = _metadataCategoryService.GetByName("Functional");
            // Results come back filtered to that category and sorted by display order through
            // GetByMetadataCategory.
            return GetByMetadataCategory(metadataCategoryFunctional.Id.Value).ToList();
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(MetadataType metadataType)
        {
            Logger.Trace("Attempts to save MetadataType with id " + metadataType.Id);

            // Captured before the repository call and id assignment, so the event reports Create
            // or Update for the object as it was passed in.
            bool isNew = metadataType.IsNew;

            // Validation runs before any mapping or persistence; one or more anomalies abort the
            // save with all of them attached.
            var anomalies = ValidateBeforeSave(metadataType).ToList();
            if (anomalies.Any())
            {
                throw new CalreVik.Framework.Exceptions.Functional.DataValidationException(metadataType.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
            }

            var dalObj = _mapper.ReverseMap(metadataType);
            _repository.Save(dalObj);

            // The DAL object carries the persisted key after Save; copying it back lets the cache
            // index and the event use that id.
            metadataType.Id = dalObj.MetadataTypeId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, metadataType.Id, metadataType);
            
            // Raised after the cache update, so a handler that reads through this service sees the
            // saved state.
            _entityEventsHub.OnParameterEntityChange(this, metadataType, isNew ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update);
        }

        public void SaveList(IList<MetadataType> metadataTypes)
        {
            // Every item is validated before anything is persisted, so one invalid item stops the
            // whole list.
            foreach (var mt in metadataTypes)
            {
                var anomalies = ValidateBeforeSave(mt).ToList();
                if (anomalies.Any())
                {
                    throw new CalreVik.Framework.Exceptions.Functional.DataValidationException(mt.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
                }
            }

            var dalObjs = _mapper.ReverseMapList(metadataTypes);
            _repository.SaveList(dalObjs);

            // Pairs the i-th DAL object with the i-th business object, which relies on
            // ReverseMapList keeping the input order and count.
            for (int i = 0; i < dalObjs.Count; i++)
            {
                var mt = metadataTypes[i];
                var dalObj = dalObjs[i];
                // Read before mt.Id is assigned below, for the same Create/Update reason as in
                // Save.
                var isNew = mt.IsNew;

                if (dalObj == null) throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidDataAccessLayerState, "Null object returned from DAL after Save");
                if (dalObj.MetadataTypeId == default) throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidDataAccessLayerState, "Null id or default value id returned from DAL after Save");
                // Example: a new item with a null Id accepts whatever id the DAL returns, say 42.
                // An existing item with Id 7 must come back as 7, otherwise this throws. Items
                // handled earlier in the loop are already cached and announced by then.
                if (mt.Id != null && mt.Id != dalObj.MetadataTypeId) throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidDataAccessLayerState, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

                mt.Id = dalObj.MetadataTypeId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, mt.Id, mt);
                _entityEventsHub.OnParameterEntityChange(this, mt, isNew ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update);
            }
        }



        public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataType metadataType)
        {
            return metadataType.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(MetadataType metadataType)
        {
            Logger.Trace("Attempts to delete MetadataType with id " + metadataType.Id);

            if (metadataType == null) throw new ArgumentNullException(nameof(metadataType));
            if (metadataType.Id == null) throw new ArgumentException("Unable to delete MetadataType object with primary key = null");

            // Deletion uses the stored row re-read by id, not a reverse-mapped copy. A missing row
            // throws before the repository, cache or instance tables are touched.
            var dalObj = _repository.GetById(metadataType.Id.Value);
            if (dalObj == null) throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFound, "The DAL object MetadataType with Id " + metadataType.Id + " does not exist");

            _repository.Delete(dalObj);
            _cacheService.RemoveItem<long?, MetadataType>(CacheableItemKey, metadataType.Id);

            // The instance-table cleanup is scoped to just this one type id, after the row and the
            // cache entry are gone.
            _uncrossedTableUpdateService.DeleteListInstanceTableForMetadataTypes(new MetadataTypesParameters { MetadataTypeIds = new List<long> { metadataType.Id.Value } });

            // Clearing the Id marks the object as no longer persisted.
            metadataType.Id = null;
        }

        public void DeleteListPhysical(IList<MetadataType> metadataTypes)
        {
            if (metadataTypes == null) throw new ArgumentNullException(nameof(metadataTypes));
            // The null-id check runs before the empty check, and an empty list returns without
            // logging or any repository call.
            if (metadataTypes.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete MetadataType object with primary key = null");
            }
            if (!metadataTypes.Any()) return;

            Logger.Trace("Attempts to delete a list of " + metadataTypes.Count + " metadataTypes");

            // This list path reverse-maps the business objects instead of re-reading rows, so no
            // existence check happens here.
            var dalObjs = _mapper.ReverseMapList(metadataTypes);
            _repository.DeleteList(dalObjs);
            foreach (var mt in metadataTypes)
            {
                _cacheService.RemoveItem<long?, MetadataType>(CacheableItemKey, mt.Id);
                // The instance-table cleanup is called once per type, each time with a one-element
                // id list.
                _uncrossedTableUpdateService.DeleteListInstanceTableForMetadataTypes(new MetadataTypesParameters { MetadataTypeIds = new List<long> { mt.Id.Value } });
                mt.Id = null;
            }
        }

        public MetadataType GetByName(string name)
        {
            // Returns the first type for which Is(name) holds, or null when none does.
            return GetAll().FirstOrDefault(m => m.Is(name));
        }

        public IEnumerable<MetadataType> GetAllOrdered() {
            // Sorts by category display order first, then by the default display-order comparer
            // within each category.
            return GetAll().OrderBy(t => t.MetadataCategory.DisplayOrder).ThenBy(DefaultOrderer.DisplayOrderOrderer<MetadataType>());
        }

        public bool Exists(string label, long? currentId)
        {
            // Matches the text against either the internal name or the label, ignoring case.
            // Records whose Id equals currentId are excluded. With currentId 5, the record being
            // edited does not clash with its own name; with null, only records with a null Id are
            // excluded.
            return GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && !(r.Id == currentId)
            );
        }

        public bool ExistsLabel(string label, long? currentId)
        {
            return GetAll().Any(r => string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase) && !(r.Id == currentId)
            );
        }

        public bool ExistsInternalName(string label, long? currentId) {
            // The parameter is named label but is compared against InternalName only.
            return GetAll().Any(r => string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) && !(r.Id == currentId));
        }

        public IEnumerable<MetadataType> GetByMetadataCategory(long metadataCategoryId) {
            return GetAll().Where(mt => mt.MetadataCategoryId == metadataCategoryId).OrderBy(DefaultOrderer.DisplayOrderOrderer<MetadataType>());
        }

        public IEnumerable<MetadataType> GetAllVisibleOrdered() {
            // Filters on IsVisible, then applies the same display-order comparer used for category
            // listings.
            return GetAll().Where(m => m.IsVisible).OrderBy(DefaultOrderer.DisplayOrderOrderer<MetadataType>());
        }

        public IEnumerable<MetadataType> GetAllVisible()
        {
            // No sorting is applied; items come in the order the cached collection yields them.
            return GetAll().Where(m => m.IsVisible);
        }

        public IEnumerable<MetadataType> GetAllForMarketplace()
        {
            // Only types flagged UsedForDataMarketplace are returned, in cache order.
            return GetAll().Where(m => m.UsedForDataMarketplace);
        }

        #endregion Basic persistence
    }
}
