/*
 * Manages the links between a state and its metadata visibility options. Reads go through an
 * indexed cache keyed by Id, and writes go to the repository before the cache is updated. Save and
 * SaveList validate, persist, copy the DAL-assigned Id onto the business object and then cache it.
 * The deletes remove database rows first, then drop the cache entries and null the Ids.
 * MergeListVisibilityOptions builds on these: it reads a state's current links, saves the missing
 * ones and deletes the ones no longer requested.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Workflows
{
    public class StatesMetadataVisibilityOptionService : IStatesMetadataVisibilityOptionService
    {
        private readonly StatesMetadataVisibilityOptionsRecordDALToBLLMapper _mapper;
        private readonly IStatesMetadataVisibilityOptionsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly IMetadataVisibilityOptionService _metadataVisibilityOptionService;
        /// <summary>
        /// Single cache key shared by every method here; the collection stored under it is indexed
        /// by the option Id.
        /// </summary>
        private const string CacheableItemKey = "StatesMetadataVisibilityOptionCollectionKey";
        private readonly CacheServiceIndexedList _cacheService;

        public StatesMetadataVisibilityOptionService(CacheServiceIndexedList cacheService,
            IStatesMetadataVisibilityOptionsRecordRepository repository, StatesMetadataVisibilityOptionsRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory, IMetadataVisibilityOptionService metadataVisibilityOptionService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _metadataVisibilityOptionService = metadataVisibilityOptionService;
            _cacheService = cacheService;
        }

        public IEnumerable<StatesMetadataVisibilityOption> GetAll()
        {
            // Hands the cache service the full repository load, the mapper and the Id key
            // selector, so it has what it needs for this key's collection.
            return _cacheService.GetEnumerable(CacheableItemKey,
                () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public StatesMetadataVisibilityOption GetById(long id, bool allowNonExisting = true, bool forceReload = false)
        {
            // A forced reload refreshes one entry only when the collection is already cached; if
            // the row no longer exists in the database, the cached entry is left as it is.
            if(forceReload)
            {
                if (_cacheService.ContainsItemCollection(CacheableItemKey))
                {
                    var item = _repository.GetById(id);
                    if (item != null)
                    {
                        var mappedItem = _mapper.Map(item);
                        _cacheService.AddOrUpdateItem(CacheableItemKey, mappedItem.Id, mappedItem);
                    }
                }
            }

            // Whether a missing id is tolerated is passed through as allowNonExisting and decided
            // by the cache service.
            return _cacheService.GetItem(CacheableItemKey,
                () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(StatesMetadataVisibilityOption statesMetadataVisibilityOption)
        {
            Logger.Trace($"Attempts to save StatesMetadataVisibilityOption with id {statesMetadataVisibilityOption.Id}");
            // Materialised once so the anomalies are not re-validated when checked and then passed
            // to the exception.
            var modelAnomalies = ValidateBeforeSave(statesMetadataVisibilityOption).ToList();
            if (modelAnomalies.Any())
            {
                throw new DataValidationException(statesMetadataVisibilityOption.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
            }
            // The repository assigns the key on the DAL object, so it is copied back before
            // caching; if Save throws, the cache is left unchanged.
            var dalItem = _mapper.ReverseMap(statesMetadataVisibilityOption);
            _repository.Save(dalItem);
            //assign Ids
            statesMetadataVisibilityOption.Id = dalItem.StatesMetadataVisibilityOptionId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, statesMetadataVisibilityOption.Id, statesMetadataVisibilityOption);
        }

        public void SaveList(IList<StatesMetadataVisibilityOption> statesMetadataVisibilityOptions)
        {
            // Every item is validated before anything is persisted, so one invalid item stops the
            // whole list without touching the database.
            foreach (var item in statesMetadataVisibilityOptions)
            {
                var modelAnomalies = ValidateBeforeSave(item).ToList();
                if (modelAnomalies.Any())
                {
                    throw new DataValidationException(item.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
                }
            }
            var dalItems = _mapper.ReverseMapList(statesMetadataVisibilityOptions);
            _repository.SaveList(dalItems);

            // Relies on the mapped DAL list keeping the input order, matching items by index. For
            // example, an input item with Id 5 whose DAL counterpart comes back with 7 throws,
            // while a new item with a null Id takes whatever the DAL assigned. A throw part way
            // through happens after the repository save, leaving earlier items updated and cached.
            for (var i = 0; i < dalItems.Count; i++)
            {
                if (dalItems[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveInDalFailed, "Null object returned from DAL after Save");
                }
                if (dalItems[i].StatesMetadataVisibilityOptionId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveInDalFailed, "Null id or default value id returned from DAL after Save");
                }
                if (statesMetadataVisibilityOptions[i].Id != null && statesMetadataVisibilityOptions[i].Id != dalItems[i].StatesMetadataVisibilityOptionId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveInDalFailed, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                statesMetadataVisibilityOptions[i].Id = dalItems[i].StatesMetadataVisibilityOptionId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, statesMetadataVisibilityOptions[i].Id, statesMetadataVisibilityOptions[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(StatesMetadataVisibilityOption statesMetadataVisibilityOption)
        {
            // Validation rules live on the entity itself; this only supplies the error factory.
            return statesMetadataVisibilityOption.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(StatesMetadataVisibilityOption statesMetadataVisibilityOption)
        {
            // The row is reloaded so the repository deletes its own instance, and a missing row
            // raises EntryNotFound. The cache entry is removed only after the database delete, and
            // the Id is then nulled on the caller's object.
            if (statesMetadataVisibilityOption == null)
            {
                throw new ArgumentNullException(nameof(statesMetadataVisibilityOption));
            }
            Logger.Trace($"Attempts to delete StatesMetadataVisibilityOption with id {statesMetadataVisibilityOption.Id}");

            if (statesMetadataVisibilityOption.Id == null)
            {
                throw new ArgumentException("Unable to delete StatesMetadataVisibilityOption object with primary key = null");
            }

            var dbStatesMetadataVisibilityOption = _repository.GetById(statesMetadataVisibilityOption.Id.Value);

            if(dbStatesMetadataVisibilityOption == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntryNotFound,
                    $"The DAL object StatesMetadataVisibilityOption with Id {statesMetadataVisibilityOption.Id} does not exist");
            }

            _repository.Delete(dbStatesMetadataVisibilityOption);
            _cacheService.RemoveItem<long?, StatesMetadataVisibilityOption>(CacheableItemKey, statesMetadataVisibilityOption.Id);
            statesMetadataVisibilityOption.Id = null;
        }

        public void DeletePhysical(long statesMetadataVisibilityOptionId)
        {
            // Builds a shell carrying only the Id, because the single-object overload needs just
            // that; the constructor requires the option service.
            var statesMetadataVisibilityOption = new StatesMetadataVisibilityOption(_metadataVisibilityOptionService) { Id = statesMetadataVisibilityOptionId };
            DeletePhysical(statesMetadataVisibilityOption);
        }

        public void DeleteListPhysical(IList<StatesMetadataVisibilityOption> statesMetadataVisibilityOptions)
        {
            if (statesMetadataVisibilityOptions == null)
            {
                throw new ArgumentNullException(nameof(statesMetadataVisibilityOptions));
            }

            // The null-Id check runs before the empty check, and an empty list returns without
            // logging or any repository call.
            if (statesMetadataVisibilityOptions.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete StatesMetadataVisibilityOption object with primary key = null");
            }

            if (!statesMetadataVisibilityOptions.Any())
            {
                return;
            }

            Logger.Trace($"Attempts to delete a list of {statesMetadataVisibilityOptions.Count} statesMetadataVisibilityOptions");
            // Unlike the single delete, the objects are mapped directly without reloading, so
            // there is no per-row existence check.
            var lisItemsToDelete = _mapper.ReverseMapList(statesMetadataVisibilityOptions);

            _repository.DeleteList(lisItemsToDelete);

            foreach (var item in statesMetadataVisibilityOptions)
            {
                _cacheService.RemoveItem<long?, StatesMetadataVisibilityOption>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }

        public IEnumerable<StatesMetadataVisibilityOption> GetByStateId(long stateId)
        {
            // Filters the whole cached collection; the result is a deferred query, evaluated again
            // each time it is enumerated.
            return GetAll().Where(v => v.StateId == stateId);
        }

        public IEnumerable<StatesMetadataVisibilityOption> GetByStatesIds(IList<long> ids)
        {
            // Options with no StateId are skipped; ids.Contains is a linear search for each
            // option.
            return GetAll().Where(e => e.StateId != null && ids.Contains(e.StateId.Value));
        }

        /// <summary>
        /// Merges the provided visibility options into the database for a given state.
        /// </summary>
        public void MergeListVisibilityOptions(long stateId, IList<long> visibilityOptionsIds)
        {
            // A null list means nothing to merge and changes nothing, while an empty list removes
            // every link for the state.
            if (visibilityOptionsIds == null)
                return;


            // Deferred query over the cache, so it is read while filtering additions and read
            // again after SaveList has cached the new items; those new items are in the requested
            // list, so they are not deleted.
            var visibilityOptionsDb = GetByStateId(stateId);

            // Only option ids with no existing link for this state are created. For example,
            // existing {1, 2} and requested {2, 3} adds 3 here and deletes 1 below.
            var optionsToAdd = visibilityOptionsIds
                .Select(optionId => new StatesMetadataVisibilityOption(_metadataVisibilityOptionService)
                {
                    StateId = stateId,
                    MetadataVisibilityOptionId = optionId
                })
                .Where(v => !visibilityOptionsDb.Select(e => e.MetadataVisibilityOptionId).Contains(v.MetadataVisibilityOptionId))
                .ToList();


            SaveList(optionsToAdd);

            // Links whose option id is null are kept, since they cannot be matched against the
            // requested ids.
            var optionsToDelete = visibilityOptionsDb
                .Where(option => option.MetadataVisibilityOptionId != null && !visibilityOptionsIds.Contains(option.MetadataVisibilityOptionId.Value))
                .ToList();

            DeleteListPhysical(optionsToDelete);
        }

        /// <summary>
        /// One static logger for the class, used by the save and delete traces.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
