/*
 * Keeps translation types in a cache shared under a single key, filled from the repository, and
 * writes every save or delete to both the repository and that cache. It follows the same
 * cache-then-repository pattern as the label service but raises no change events and takes no
 * user. Writes validate, persist, copy the repository id back and update the cache. Two lookups
 * return the type tagged with a given TranslationTypeEnum value from the cached set.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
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

namespace CalreVik.BLL.Core.Services.Globalization
{
    public class TranslationTypeService : ITranslationTypeService
    {
        private readonly TranslationTypesRecordDALToBLLMapper _mapper;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;
        private readonly ITranslationTypesRecordRepository _repository;
        /// <summary>
        /// All reads, cache updates and Cleanup use this key, so the types live as one cached
        /// collection.
        /// </summary>
        private const string CacheableItemKey = "TranslationTypesCollectionKey";

        public TranslationTypeService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            ITranslationTypesRecordRepository repository,
            TranslationTypesRecordDALToBLLMapper mapper
            )
        {
            this._cacheService = cacheService;
            this._repository = repository;
            this._mapper = mapper;
            this._modelAnomalyFactory = modelAnomalyFactory;
        }

        #region Normal Operations

        public IEnumerable<TranslationType> GetAll()
        {
            return this._cacheService
                .GetEnumerable(
                    CacheableItemKey,
                    () => this._repository.GetAll(),
                    this._mapper,
                    e => e.Id);
        }

        public TranslationType GetById(long id, bool allowNonExisting = false)
        {
            // The loader is the full GetAll even for one id, so filling an empty cache loads all
            // types. allowNonExisting is handed to the cache service to decide what an unknown id
            // returns.
            return this._cacheService
                .GetItem(
                    CacheableItemKey,
                    () => this._repository.GetAll(),
                    this._mapper,
                    e => e.Id,
                    id,
                    allowNonExisting);
        }

        #endregion Normal Operations

        #region Cache

        public void ClearCache()
        {
            // Empties the whole types collection, and the next read reloads it from the
            // repository.
            this._cacheService.Cleanup(CacheableItemKey);
        }

        #endregion Cache

        #region Save

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public void Save(TranslationType translationType)
        {
            Logger.Trace("Attempts to save TranslationType with id " + translationType.Id);

            var anomalies = this.GetViolationsBeforeSave(translationType).ToList();

            // A validation failure throws before mapping or saving, so an invalid type never
            // reaches the repository or the cache.
            if (anomalies.Any())
            {
                throw new DataValidationException(
                    translationType.PrintableIdentifier,
                    "The object can't be saved with its current values",
                   anomalies);
            }

            var dalObj = this._mapper.ReverseMap(translationType);

            this._repository.Save(dalObj);
            // The repository sets TranslationTypeId on the DAL object, and copying it back gives a
            // new type its database id before it is cached.
            translationType.Id = dalObj.TranslationTypeId;
            this._cacheService.AddOrUpdateItem(CacheableItemKey, translationType.Id, translationType);
        }

        public void SaveList(IList<TranslationType> translationTypes)
        {
            // The whole list is validated first, so any single invalid type blocks the save for
            // all of them.
            foreach (var toSave in translationTypes)
            {
                var anomalies = this.GetViolationsBeforeSave(toSave).ToList();
                if (anomalies.Any())
                {
                    throw new DataValidationException(
                        toSave.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        anomalies);
                }
            }

            var dal = this._mapper.ReverseMapList(translationTypes);
            this._repository.SaveList(dal);

            // DAL results are matched to inputs by position, which relies on ReverseMapList
            // preserving order. A failed check here happens after the repository save, leaving
            // earlier items already cached.
            for (var i = 0; i < dal.Count; i++)
            {
                var translationType = translationTypes[i];
                var dalObj = dal[i];

                if (dalObj == null)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.UNEXPECTED_EXCEPTION_FROM_APPLICATION,
                        "Null object returned from DAL after Save");
                }

                if (dalObj.TranslationTypeId == default(long))
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.UNEXPECTED_EXCEPTION_FROM_APPLICATION,
                        "Null id or default value id returned from DAL after Save");
                }

                // An existing type must keep its id after saving, so Id 3 coming back as 4 throws.
                // A type with a null Id adopts the DAL id.
                if (translationType.Id.HasValue && translationType.Id != dalObj.TranslationTypeId)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.UNEXPECTED_EXCEPTION_FROM_APPLICATION,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                translationType.Id = dalObj.TranslationTypeId;
                this._cacheService.AddOrUpdateItem(CacheableItemKey, translationType.Id, translationType);

            }
        }
        #endregion Save

        #region Delete

        public void DeletePhysical(TranslationType translationType)
        {
            Logger.Trace("Attempts to delete TranslationType with id " + translationType?.Id);

            if (translationType == null)
            {
                throw new ArgumentNullException(nameof(translationType));
            }

            if (!translationType.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TranslationType object with primary key = null");
            }

            // Loads the row first so a missing id fails with OBJECT_NOT_FOUND before any delete.
            // The loaded record is what gets deleted.
            var dalItem = this._repository.GetById(translationType.Id.Value);
            if (dalItem == null)
            {
                throw new TechnicalException(
                TechnicalExceptionCodesEnum.OBJECT_NOT_FOUND,
                "The DAL object TranslationType with Id " + translationType.Id + " does not exist");
            }

            this._repository.Delete(dalItem);

            this._cacheService.RemoveItem<long?, TranslationType>(CacheableItemKey, translationType.Id);
            // Nulls the Id so the caller's object no longer looks persisted.
            translationType.Id = null;
        }

        public void DeletePhysical(long translationTypeId)
        {
            // A stub with only the id is enough here, since the single delete needs just the Id
            // for its lookup and cache removal.
            var translationType = new TranslationType()
            {
                Id = translationTypeId
            };
            this.DeletePhysical(translationType);
        }

        public void DeleteListPhysical(IList<TranslationType> translationTypes)
        {
            if (translationTypes == null)
            {
                throw new ArgumentNullException(nameof(translationTypes));
            }

            // Null ids are rejected before the empty check, and an empty list then returns without
            // touching the repository.
            if (translationTypes.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete TranslationType object with primary key = null");
            }

            if (!translationTypes.Any()) { return; }

            Logger.Trace("Attempts to delete a list of " + translationTypes.Count + " translationTypes");
            // No per-row existence check here; the mapped list goes straight to DeleteList, then
            // every item is removed from the cache and has its Id cleared.
            var dal = this._mapper.ReverseMapList(translationTypes);
            this._repository.DeleteList(dal);

            foreach (var translationType in translationTypes)
            {
                this._cacheService.RemoveItem<long?, TranslationType>(CacheableItemKey, translationType.Id);
                translationType.Id = null;
            }
        }
        #endregion Delete

        public IEnumerable<IEntityModelError> GetViolationsBeforeSave(TranslationType translationType)
        {
            return translationType.Validate(this._modelAnomalyFactory);
        }

        public TranslationType GetKeyedElementsType()
        {
            // First throws InvalidOperationException when no cached type has this enum value. If
            // several have it, the first in cache order is returned.
            return this.GetAll().First(t => t.TypeEnum == TranslationTypeEnum.KeyedElements);
        }

        public TranslationType GetEntitiesType()
        {
            return this.GetAll().First(t => t.TypeEnum == TranslationTypeEnum.Entities);
        }
    }
}
