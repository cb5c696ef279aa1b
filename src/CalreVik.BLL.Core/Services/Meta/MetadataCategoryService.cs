/*
 * Business-layer service for metadata categories that keeps one cached, Id-indexed collection in
 * step with the repository. Reads go through the cache, which is given a loader for every
 * repository record, the DAL-to-BLL mapper and the Id as key. Writes validate the entity, map it
 * back to a record, persist it, copy the repository's id onto the entity and then put it into the
 * cache. Deletes remove the record, drop the cache entry and set the entity's Id back to null.
 * Name lookups, duplicate checks and ordering all work over the cached collection from GetAll.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Meta
{
    public class MetadataCategoryService : IMetadataCategoryService
    {
        /// <summary>
        /// Shared cache that holds collections by key; this class only ever uses CacheableItemKey.
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IMetadataCategoriesRecordRepository _repository;
        private readonly IMetadataFamilyService _metadataFamilyService;
        private readonly MetadataCategoriesRecordDALToBLLMapper _mapper;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        
        /// <summary>
        /// Key under which the whole category collection is cached, indexed by Id.
        /// </summary>
        private const string CacheableItemKey =
            "MetadataCategoriesCollectionKey";

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        public MetadataCategoryService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IMetadataCategoriesRecordRepository repository,
            IMetadataFamilyService metadataFamilyService,
            MetadataCategoriesRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _metadataFamilyService = metadataFamilyService;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <summary>
        /// The cache is handed the full-list loader, the mapper and the Id key selector, so it can
        /// fill the collection itself when it needs to.
        /// </summary>
        public IEnumerable<MetadataCategory> GetAll()
        {
            return _cacheService.
                GetEnumerable(
                    CacheableItemKey,
                    () => _repository.GetAll(),
                    _mapper,
                    e => e.Id);
        }

        public MetadataCategory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A single-record refresh only happens when the collection is already cached;
            // otherwise the GetItem call below is given the full-list loader. If the record is
            // gone from the repository, nothing is refreshed or removed here.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var objectFromDAL = _repository.GetById(id);
                if (objectFromDAL != null)
                {
                    var objectFromDALConverted = _mapper.Map(objectFromDAL);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, objectFromDALConverted.Id, objectFromDALConverted);
                }
            }

            // allowNonExisting is passed straight through to the cache lookup, which decides what
            // a missing id yields.
            return _cacheService.
                GetItem(
                    CacheableItemKey,
                    () => _repository.GetAll(),
                    _mapper,
                    e => e.Id,
                    id,
                    allowNonExisting: allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(MetadataCategory metadataCategory)
        {
            Logger.Trace("Attempts to save MetadataCategory with id " + metadataCategory.Id);

            // Validation runs before any mapping or repository call, so an invalid entity leaves
            // both the database and the cache untouched.
            var modelAnomaliesToThrow = ValidateBeforeSave(metadataCategory).ToList();
            if (modelAnomaliesToThrow.Any())
                throw new DataValidationException(metadataCategory.PrintableIdentifier, "The object can't be saved with its current values", modelAnomaliesToThrow);

            var metadataCategoryRecord = _mapper.ReverseMap(metadataCategory);
            _repository.Save(metadataCategoryRecord);
            // A new entity has a null Id until the repository assigns one, and the cache entry is
            // keyed by this copied id.
            metadataCategory.Id = metadataCategoryRecord.MetadataCategoryId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, metadataCategory.Id, metadataCategory);
        }

        public void SaveList(IList<MetadataCategory> metadataCategorys)
        {
            
            // Every item is validated before anything is saved, so one invalid item stops the
            // whole list.
            foreach (var elemToSave in metadataCategorys)
            {
                var modelAnomaliesToThrow = ValidateBeforeSave(elemToSave).ToList();
                if (modelAnomaliesToThrow.Any())
                    throw new DataValidationException(elemToSave.PrintableIdentifier, "The object can't be saved with its current values", modelAnomaliesToThrow);
            }

            var convertedList = _mapper.ReverseMapList(metadataCategorys);
            _repository.SaveList(convertedList);

            // Records are paired with entities by index, so this relies on SaveList keeping the
            // order and count of the list. Entities before a failing check are already updated and
            // cached. For example, an entity with Id 7 whose record comes back as 9 throws the
            // mismatch error.
            for (var index = 0; index < convertedList.Count; index++)
            {
                var metadataCategory = metadataCategorys[index];
                var metadataCategoryById = convertedList[index];
                
                if (metadataCategoryById == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveOperationFailed,
                        "Null object returned from DAL after Save");

                if (metadataCategoryById.MetadataCategoryId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveOperationFailed,
                        "Null id or default value id returned from DAL after Save");

                if (metadataCategory.Id.HasValue && metadataCategory.Id != metadataCategoryById.MetadataCategoryId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveOperationFailed,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                
                metadataCategory.Id = metadataCategoryById.MetadataCategoryId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, metadataCategory.Id, metadataCategory);
            }
        }

        /// <summary>
        /// The validation rules live on the entity itself and build their errors through the
        /// factory.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataCategory metadataCategory)
        {
            return metadataCategory.Validate(_modelAnomalyFactory); 
        }

        public void DeletePhysical(MetadataCategory metadataCategory)
        {
            Logger.Trace("Attempts to delete MetadataCategory with id " + metadataCategory?.Id);
            // The trace above uses ?. so that a null argument reaches this check instead of
            // failing while logging.
            if(metadataCategory is null)
                throw new ArgumentNullException(nameof(metadataCategory));

            if (metadataCategory.Id is null)
                throw new ArgumentException("Unable to delete MetadataCategory object with primary key = null");
            
            // Reading the record again gives the repository its stored record and turns an unknown
            // id into EntityNotFound rather than a silent delete.
            var metadataCategoryById = _repository.GetById(metadataCategory.Id.Value);
            
            if(metadataCategoryById is null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFound, "The DAL object MetadataCategory with Id " + metadataCategory.Id + " does not exist");

            _repository.Delete(metadataCategoryById);
            _cacheService.RemoveItem<long?, MetadataCategory>(CacheableItemKey, metadataCategory.Id);
            // A null Id marks the entity as no longer persisted.
            metadataCategory.Id = null;
        }

        public void DeletePhysical(long metadataCategoryId)
        {
            // Only the Id is set, because the other overload reloads the stored record by that id.
            var metadataCategoryObject = new MetadataCategory(_metadataFamilyService){
                Id = metadataCategoryId,
            };

            DeletePhysical(metadataCategoryObject);
        }

        public void DeleteListPhysical(IList<MetadataCategory> metadataCategorys)
        {
            if (metadataCategorys == null)
                throw new ArgumentNullException(nameof(metadataCategorys));

            // One null Id rejects the whole list before anything is deleted. An empty list passes
            // this check and returns below with no logging and no repository call.
            if (metadataCategorys.Any(e => !e.Id.HasValue))
                throw new ArgumentException("Unable to delete MetadataCategory object with primary key = null");

            if (!metadataCategorys.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + metadataCategorys.Count + " metadataCategorys");
            var convertedList = _mapper.ReverseMapList(metadataCategorys);
            // Unlike the single delete, the mapped entities are deleted as given, with no re-read
            // per item.
            _repository.DeleteList(convertedList);
            
            foreach (var metadataCategory in metadataCategorys)
            {
                _cacheService.RemoveItem<long?, MetadataCategory>(CacheableItemKey, metadataCategory.Id);
                metadataCategory.Id = null;
            }
        }

        public MetadataCategory GetByName(string elementName)
        {
            // Linear scan of the cached collection; returns the first category for which Is
            // matches, or null.
            return GetAll().FirstOrDefault(d => d.Is(elementName));
        }
        public bool Exists(string label, long? currentId)
        {
            // Compares the text, ignoring case, with both the internal name and the label. The
            // category whose Id equals currentId is left out, so an edited item doesn't clash with
            // itself. Example: Exists("Colors", 5) is true only if some category other than Id 5
            // is named or labelled "colors".
            return GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                                      string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase))
                                     && r.
                                         Id != currentId);
        }
        public IEnumerable<MetadataCategory> GetAllOrdered()
        {
            // Sorting is done anew on each call, over the cached list, using the display-order key
            // from DefaultOrderer.
            return GetAll().OrderBy(DefaultOrderer.DisplayOrderOrderer<MetadataCategory>());
        }
    }
}
