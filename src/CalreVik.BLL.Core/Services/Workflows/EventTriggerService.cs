/*
 * Manages event triggers through one indexed cache collection. The collection is loaded from the
 * repository and mapped from DAL records to `EventTrigger` objects. Reads go through `GetAll` or
 * `GetById` on that cache, and most query methods filter the cached list in memory. Saves validate
 * first, map back to DAL records and persist them, then copy the repository-assigned id onto the
 * BLL object and refresh its cache entry. Deletes remove records from the repository, then from
 * the cache, and reset the object's `Id` to null. The cache only stays in step with the database
 * for writes made through this service.
 */
using LinqKit;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Workflows
{
    public class EventTriggerService : IEventTriggerService
    {
        #region FIELDS

        private readonly Framework.Cache.CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly EventTriggersRecordDALToBLLMapper _mapper;
        private readonly IEventTriggersRecordRepository _repository;
        private readonly IMetadataCreationOriginService _metadataCreationOriginService;
        private readonly IMetadataOperationService _metadataOperationService;
        /// <summary>
        /// Every cache call in this class uses this one key, so all triggers live in a single
        /// collection indexed by `Id`.
        /// </summary>
        private const string CacheableItemKey = "WorkflowEventTriggersCollectionKey";
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion FIELDS

        #region CTOR

        public EventTriggerService(
            Framework.Cache.CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IEventTriggersRecordRepository repository,
            EventTriggersRecordDALToBLLMapper mapper,
            IMetadataCreationOriginService metadataCreationOriginService,
            IMetadataOperationService metadataOperationService)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _metadataCreationOriginService = metadataCreationOriginService;
            _metadataOperationService = metadataOperationService;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        #endregion CTOR

        #region Accesses DataSource

        public IEnumerable<EventTrigger> GetAll()
        {
            // The cache service receives a delegate that loads all records, the mapper and the
            // `Id` key selector, so it can build the collection when it is not already cached.
            return _cacheService.GetEnumerable(
                    CacheableItemKey,
                    () => _repository.GetAll(),
                    _mapper,
                    e => e.Id);
        }

        public EventTrigger GetById(
            long id,
            bool allowNonExisting = false,
            bool forceReload = false)
        {
            // Update this item in the cache
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                // A forced reload only touches the cache when the collection already exists;
                // otherwise `GetItem` below builds it through the loader.
                var dalEntity = _repository.GetById(id);
                // If the record is gone from the repository, the cached copy is left untouched, so
                // `GetItem` can still return it.
                if (dalEntity != null)
                {
                    var eventTrigger = _mapper.Map(dalEntity);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, eventTrigger.Id, eventTrigger);
                }
            }

            // `allowNonExisting` is passed through unchanged, so the cache service decides how a
            // missing id is reported.
            return _cacheService.GetItem(
                    CacheableItemKey,
                    () => _repository.GetAll(),
                    _mapper,
                    e => e.Id,
                    id,
                    allowNonExisting);
        }

        public List<EventTrigger> GetByIds(List<long> ids)
        {
            // Ids that are not cached are dropped without error, and results follow cache order
            // rather than the order of `ids`. For example, ids [5, 99] with only 5 cached returns
            // one item.
            return GetAll().Where(mt => ids.Contains(mt.Id.Value)).ToList();
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(EventTrigger eventTrigger)
        {
            Logger.Trace("Attempts to save EventTrigger with id " + eventTrigger.Id);
            // Validation runs before any mapping or repository call, so an invalid trigger never
            // reaches the database or the cache.
            var anomalies = ValidateBeforeSave(eventTrigger).ToList();
            if (anomalies.Any())
            {
                throw new DataValidationException(
                    eventTrigger.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    anomalies);
            }
            var dalRecord = _mapper.ReverseMap(eventTrigger);
            _repository.Save(dalRecord);

            // A new trigger with a null `Id` gets the id the repository assigned, and is cached
            // under that id.
            eventTrigger.Id = dalRecord.EventTriggerId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, eventTrigger.Id, eventTrigger);
        }

        public void SaveList(IList<EventTrigger> eventTriggers)
        {
            // Every item is validated before any is persisted, so the first invalid item aborts
            // the whole list with nothing written.
            foreach (var item in eventTriggers)
            {
                var anomalies = ValidateBeforeSave(item).ToList();
                if (anomalies.Any())
                {
                    throw new DataValidationException(
                        item.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        anomalies);
                }
            }
            var dalRecords = _mapper.ReverseMapList(eventTriggers);
            _repository.SaveList(dalRecords);
            // Pairs inputs and results by index, which relies on the repository returning records
            // in the same order and count as the input list.
            for (var i = 0; i < dalRecords.Count; i++)
            {
                var item = eventTriggers[i];
                var dalRecord = dalRecords[i];

                // Items before index i have already been given ids and cached when a later check
                // here throws.
                if (dalRecord == null)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.TECHNICAL_LIST_MODEL_SAVE_FAILED,
                        "Null object returned from DAL after Save");
                }
                // An id of 0 means the repository assigned no key.
                if (dalRecord.EventTriggerId == 0)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.TECHNICAL_LIST_MODEL_SAVE_FAILED,
                        "Null id or default value id returned from DAL after Save");
                }
                // An item that already has an id must keep it. For example, an item with `Id` 7
                // paired with a record saying 8 throws here.
                if (item.Id.HasValue && !item.Id.Equals(dalRecord.EventTriggerId))
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.TECHNICAL_LIST_MODEL_SAVE_FAILED,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                item.Id = dalRecord.EventTriggerId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, item.Id, item);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(EventTrigger eventTrigger)
        {
            return eventTrigger.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(EventTrigger eventTrigger)
        {
            // Uses `?.` so the trace is written even when the argument is null, before the null
            // check throws.
            Logger.Trace("Attempts to delete EventTrigger with id " + eventTrigger?.Id);

            if (eventTrigger == null)
            {
                throw new ArgumentNullException(nameof(eventTrigger));
            }

            if (!eventTrigger.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete EventTrigger object with primary key = null");
            }

            // Reloads the record from the repository, so an id with no stored row fails with
            // `TECHNICAL_PRIMARY_KEY_NOT_FOUND` instead of reaching `Delete`.
            var deletedEventTriggersRecord = _repository.GetById(eventTrigger.Id.Value);

            if (deletedEventTriggersRecord == null)
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.TECHNICAL_PRIMARY_KEY_NOT_FOUND,
                    "The DAL object EventTrigger with Id " + eventTrigger.Id + " does not exist");
            }

            _repository.Delete(deletedEventTriggersRecord);
            _cacheService.RemoveItem<long?, EventTrigger>(CacheableItemKey, eventTrigger.Id);
            // Clearing `Id` marks the object as unsaved, so a later `Save` would insert it again.
            eventTrigger.Id = null;
        }

        public void DeletePhysical(long eventTriggerId)
        {
            // Builds a stub that carries only the id, which is all the other overload reads; the
            // constructor needs the two metadata services.
            var eventTrigger = new EventTrigger(_metadataCreationOriginService, _metadataOperationService) { Id = eventTriggerId };
            DeletePhysical(eventTrigger);
        }

        public void DeleteListPhysical(IList<EventTrigger> eventTriggers)
        {
            if (eventTriggers == null)
            {
                throw new ArgumentNullException(nameof(eventTriggers));
            }

            // Null ids are rejected before the empty check, and an empty list returns without
            // logging or any repository call.
            if (eventTriggers.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete EventTrigger object with primary key = null");
            }

            if (!eventTriggers.Any()) return;

            Logger.Trace("Attempts to delete a list of " + eventTriggers.Count + " eventTriggers");
            // Unlike the single delete, records are mapped from the given objects without checking
            // that they exist.
            var dalRecords = _mapper.ReverseMapList(eventTriggers);

            _repository.DeleteList(dalRecords);

            foreach (var eventTrigger in eventTriggers)
            {
                _cacheService.RemoveItem<long?, EventTrigger>(CacheableItemKey, eventTrigger.Id);
                eventTrigger.Id = null;
            }
        }

        public bool Exists(string label, long? currentId)
        {
            // Matches `label` against either `InternalName` or the label, ignoring case, and skips
            // the item whose id equals `currentId`. For example, with item 3 named "Approve",
            // Exists("approve", 3) is false, but Exists("approve", null) is true.
            return GetAll().Any(r =>
                        (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) &&
                        (r.Id != currentId));
        }
        #endregion Accesses DataSource

        public EventTrigger GetByName(string elementName)
        {
            // Returns the first cached item for which `Is` holds, in cache order, or null.
            return GetAll().FirstOrDefault(d => d.Is(elementName));
        }

        public IEnumerable<EventTrigger> GetAllOrdered()
        {
            return GetAll().OrderBy(DefaultOrderer.LabelOrderer<EventTrigger>());
        }

        public EventTrigger GetByOperationCreationOrigin(long operationId, long creationOriginId)
        {
            // Compares the nullable metadata ids, so a trigger with either id null never matches.
            return GetAll().FirstOrDefault(e => e.MetadataCreationOriginId == creationOriginId && e.MetadataOperationId == operationId);
        }

        public EventTrigger GetByOperationCreationOrigin(string operationKey, string creationOriginKey)
        {
            // Unlike `Exists`, this comparison is case-sensitive, and it reads both metadata
            // navigation objects on every cached trigger.
            return GetAll().FirstOrDefault(e => e.MetadataCreationOrigin.InternalName == creationOriginKey && e.MetadataOperation.InternalName == operationKey);
        }

        public IEnumerable<EventTrigger> GetByOperation(string operationKey)
        {
            // `GetAll` runs now, but the filter is deferred until the result is enumerated.
            return GetAll().Where(e => e.MetadataOperation.InternalName == operationKey);
        }

        public bool IsOperationOfEventTrigger(string operationKey, long eventTriggerId)
        {
            // We test if the eventTrigger specified operation is of the metadataoperation specified by operationKey

            var operation = _metadataOperationService.GetByName(operationKey);
            // Uses the default `allowNonExisting` value of false, so a missing trigger id is left
            // to `GetItem` to handle.
            return GetById(eventTriggerId).MetadataOperationId == operation.Id;
        }

        public bool IsOperationOfEventTriggers(string operationKey, IList<long> eventTriggerIds)
        {
            var operation = _metadataOperationService.GetByName(operationKey);
            // Returns true when at least one of the listed triggers has the operation, not all of
            // them. For example, ids [1, 2] where only 2 matches returns true.
            return GetAll().Any(evt => eventTriggerIds.Contains(evt.Id.Value) && evt.MetadataOperationId.Value == operation.Id.Value);
        }
    }
}
