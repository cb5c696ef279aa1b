/*
 * Gives business-layer access to translation items, the entries that belong to a translation
 * group. The mapped items are cached as one indexed collection under a fixed key. Every read
 * starts from that cached collection, including the per-group lookups, which filter it in memory
 * by the group's Id. The cache service receives a loader that reads all records from the
 * repository, the mapper and the Id selector. Saves validate, persist, copy back the assigned id
 * and refresh the cache entry. Deletes remove the record before the cache entry and then clear the
 * entity's Id.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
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
    /// <summary>
    /// Cached access to the translation items (one translatable element inside a translation group).
    /// </summary>
    public class TranslationItemService : ITranslationItemService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly TranslationItemsRecordDALToBLLMapper _mapper;
        private readonly ITranslationItemsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// Key of the single cached item collection shared by the reads, saves, deletes and
        /// ClearCache in this class.
        /// </summary>
        private const string CacheableItemKey = "TranslationItemCollectionKey";

        public TranslationItemService(
            CacheServiceIndexedList cacheService,
            ITranslationItemsRecordRepository repository,
            TranslationItemsRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
        }

        public IEnumerable<TranslationItem> GetAll()
        {
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public TranslationItem GetById(long id, bool allowNonExisting = false)
        {
            // Goes through the same whole-table loader as GetAll, so a lookup by id can trigger
            // loading every item into the cache; allowNonExisting is handed to the cache service
            // unchanged.
            return _cacheService.GetItem<TranslationItemsRecord, TranslationItem, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(TranslationItem element)
        {
            Logger.Trace("Attempts to save TranslationItem with id " + element.Id);
            // Errors are collected into a list first so the exception can carry all of them;
            // nothing is mapped or written when any exist.
            var modelErrors = GetViolationsBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // Copies the id set on the record by the repository save, so the cache entry below is
            // keyed by the stored id even for a new item.
            element.Id = elementDAL.TranslationItemId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<TranslationItem> elements)
        {
            // Validation covers the whole list before any write, so a single invalid item means
            // none of the list is saved.
            foreach (var element in elements)
            {
                var modelErrors = GetViolationsBeforeSave(element).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(element.PrintableIdentifier,
                        "The object can't be saved with its current values", modelErrors);
                }
            }

            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.SaveList(listDAL);

            // Walks the saved records by position, matching each to elements[i], which assumes
            // ReverseMapList returns the records in the order of the input. A throw inside the
            // loop comes after the repository save and after earlier items were updated and
            // cached.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].TranslationItemId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // Keeps existing ids stable: an item saved with Id 8 that comes back as 9 throws,
                // while an item with a null Id simply takes the returned value.
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].TranslationItemId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].TranslationItemId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> GetViolationsBeforeSave(TranslationItem element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(TranslationItem element)
        {
            // The null-conditional lets the trace run even when element is null; the argument
            // checks follow.
            Logger.Trace("Attempts to delete TranslationItem with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TranslationItem object with primary key = null");
            }

            // Re-reads the record by id so that deleting an item the repository no longer holds
            // raises DoesNotExist instead of calling Delete.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object TranslationItem with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            // The cache is touched only after the repository delete succeeds, and the entity's Id
            // is then set to null.
            _cacheService.RemoveItem<long?, TranslationItem>(CacheableItemKey, element.Id);
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            // Resolves the id through the cache with allowNonExisting false before deleting the
            // item it gets back.
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<TranslationItem> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // The null-id check comes first, so the list is rejected when any item lacks an id; a
            // list with no items passes it and returns early below.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete TranslationItem object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " TranslationItem");
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            // Deletes all records in one repository call, then removes each cache entry and clears
            // each Id.
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, TranslationItem>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        public TranslationItem? GetByNameAndGroup(TranslationGroup group, string translationItemKey)
        {
            // Returns the first item of the group whose ElementStringKey equals the key exactly,
            // or null when none matches.
            return GetAllForGroup(group).FirstOrDefault(e => e.ElementStringKey == translationItemKey);
        }

        public IEnumerable<TranslationItem> GetAllForGroup(TranslationGroup group)
        {
            // Matches on the group's Id, not on object identity, and skips items with no group;
            // the Where is deferred, so the cached list is read when the result is enumerated.
            return GetAll().Where(e => e.TranslationGroup != null && e.TranslationGroup.Id == group.Id);
        }

        public TranslationItem? GetByEntityIdAndGroup(TranslationGroup group, long entityId)
        {
            // Finds the first item in the group whose ElementId equals entityId, or null when
            // there is none.
            return GetAllForGroup(group).FirstOrDefault(e => e.ElementId == entityId);
        }
    }
}
