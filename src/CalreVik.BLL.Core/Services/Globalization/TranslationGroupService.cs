/*
 * Gives business-layer access to translation groups and keeps the mapped groups in one indexed
 * cache collection under a single key. Reads go through the cache service. It is handed a loader
 * that fetches every record from the repository, the DAL-to-BLL mapper and the Id key selector. A
 * save validates the entity, maps it back to a record, persists it and copies the
 * repository-assigned id onto the entity before refreshing its cache entry. A delete removes the
 * record, then the cache entry, then clears the entity's Id.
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
    /// Cached access to the translation groups (one per kind of translated entity or UI area).
    /// </summary>
    public class TranslationGroupService : ITranslationGroupService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly TranslationGroupsRecordDALToBLLMapper _mapper;
        private readonly ITranslationGroupsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// Names the one cached collection that every method here reads or updates; ClearCache
        /// drops the whole collection stored under this key.
        /// </summary>
        private const string CacheableItemKey = "TranslationGroupCollectionKey";

        public TranslationGroupService(
            CacheServiceIndexedList cacheService,
            ITranslationGroupsRecordRepository repository,
            TranslationGroupsRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
        }

        public IEnumerable<TranslationGroup> GetAll()
        {
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// Uses the same full-table loader as GetAll, so the lookup is answered from the collection
        /// indexed by Id rather than by a single-record query; allowNonExisting is passed straight
        /// to the cache service.
        /// </summary>
        public TranslationGroup GetById(long id, bool allowNonExisting = false)
        {
            return _cacheService.GetItem<TranslationGroupsRecord, TranslationGroup, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(TranslationGroup element)
        {
            Logger.Trace("Attempts to save TranslationGroup with id " + element.Id);
            // Validation runs before any mapping or repository call, so an entity with errors is
            // never written and its cache entry is left unchanged.
            var modelErrors = GetViolationsBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // The id is read back from the record after Save, so a new entity whose Id was null
            // ends up holding the id the repository assigned, and the cache entry is keyed by that
            // id.
            element.Id = elementDAL.TranslationGroupId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<TranslationGroup> elements)
        {
            // Every element is validated before the first write, so one invalid element stops the
            // whole list and nothing reaches the repository.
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

            // The loop pairs listDAL[i] with elements[i] and relies on ReverseMapList keeping the
            // input order. If a check throws part way through, the repository save has already run
            // and the earlier elements already carry their ids and cache entries.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].TranslationGroupId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // An element that already had an id must come back with the same one; for example,
                // Id 5 returned as 7 throws, while a null Id returned as 12 is accepted and set to
                // 12.
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].TranslationGroupId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].TranslationGroupId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> GetViolationsBeforeSave(TranslationGroup element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(TranslationGroup element)
        {
            // Uses element?.Id so the trace line can be written before the null check below.
            Logger.Trace("Attempts to delete TranslationGroup with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TranslationGroup object with primary key = null");
            }

            // The record is read again from the repository rather than mapped from the entity, so
            // a record that is already gone raises DoesNotExist before any delete is tried.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object TranslationGroup with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            // The cache entry is removed only after the repository delete returns; clearing Id
            // afterwards marks the entity as unsaved.
            _cacheService.RemoveItem<long?, TranslationGroup>(CacheableItemKey, element.Id);
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            // Passes allowNonExisting as false, so the cache lookup is not allowed to return
            // nothing for an unknown id.
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<TranslationGroup> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // The null-id check runs before the empty check; an empty list passes it and returns
            // without touching the repository or the cache.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete TranslationGroup object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " TranslationGroup");
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            // All mapped records go to the repository in one call, and only after it returns are
            // the cache entries removed and the ids cleared.
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, TranslationGroup>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        public TranslationGroup? GetByTypeAndName(TranslationType translationType, string groupKey)
        {
            // Scans the cached groups in order and returns the first whose type Id matches and
            // whose key is equal under case-sensitive comparison, or null; groups without a
            // TranslationType are skipped.
            return GetAll().FirstOrDefault(e => e.TranslationType != null && e.TranslationType.Id == translationType.Id && e.TranslationGroupKey == groupKey);
        }
    }
}
