/*
 * Manages users' saved grid options by layering an id-indexed cache over a repository of grid
 * option records, with a mapper between record and business forms. Reads fill the cache from the
 * repository's full list under one key, then serve single items and filtered lookups from it;
 * GetById can first refresh one entry from the repository. Saves validate through the entity's own
 * Validate with the injected error factory, persist, copy the stored id back and update just that
 * cache entry. Deletes remove the rows, evict the entries and null each object's id.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Users
{
    public class UserGridOptionService : IUserGridOptionService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly UserGridOptionsDALToBLLMapper _mapper;
        private readonly IUserGridOptionsRepository _repository;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Key of the cached collection used by reads, saves and deletes in this service.
        /// </summary>
        private const string CacheableItemKey = "UserGridOptionsCollectionKey";

        public UserGridOptionService(CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IUserGridOptionsRepository repository,
            UserGridOptionsDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<UserGridOption> GetAll()
        {
            // e => e.Id is the index key selector; the repository delegate runs only when the
            // cache has no collection for this key.
            return _cacheService.GetEnumerable<UserGridOptionsRecord, UserGridOption, long?>(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public UserGridOption GetById(long id, bool allowNonExisting=false, bool forceReload=false)
        {
            // The refresh runs only when the collection is already cached, since otherwise GetItem
            // below loads the full list anyway. If the repository returns no record, the cached
            // entry is left as it was.
            if(forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var adaptorItem = _repository.GetById(id);
                if (adaptorItem != null)
                {
                    var item = _mapper.Map(adaptorItem); 
                    _cacheService.AddOrUpdateItem(CacheableItemKey, item.Id, item);
                }
            }
            // allowNonExisting is handed to the cache lookup, which decides what a missing id
            // yields.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            // This is the same string as CacheableItemKey, so the whole collection is dropped and
            // the next read reloads it from the repository.
            _cacheService.Cleanup("UserGridOptionsCollectionKey");
        }

        /// <summary>
        /// Saves a BLL UserGridOption entity in repository
        /// Throws a <see cref="DataValidationException"/> on validation errors
        /// Throws a <see cref="TechnicalException"/> on repository errors
        /// </summary>
        public void Save(UserGridOption userGridOption)
        {
            Logger.Trace($"Attempts to save UserGridOption with id {userGridOption.Id}");
            var errors = ValidateBeforeSave(userGridOption).ToList();
            if(errors.Any())
                throw new DataValidationException(userGridOption.PrintableIdentifier, "The object can't be saved with its current values", errors);

            UserGridOptionsRecord savedObject = _mapper.ReverseMap(userGridOption);
            _repository.Save(savedObject);
            userGridOption.Id = savedObject.EntityId;
            // Only this entry is replaced, so the other cached options stay in place and no reload
            // is needed.
            _cacheService.AddOrUpdateItem(CacheableItemKey, userGridOption.Id, userGridOption);    // Save a UserGridOption in cache
        }

        /// <summary>
        /// Saves a BLL UserGridOption entities list in repository
        /// Throws a <see cref="DataValidationException"/> on validation errors
        /// Throws a <see cref="TechnicalException"/> on repository errors
        /// </summary>
        public void SaveList(IList<UserGridOption> userGridOptions)
        {
            // All items are validated before any write, so one invalid item aborts the batch with
            // nothing persisted.
            foreach (UserGridOption userGridOption in userGridOptions)
            {
                var errors = ValidateBeforeSave(userGridOption).ToList();
                if (errors.Any())
                    throw new DataValidationException(userGridOption.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }

            List<UserGridOptionsRecord> savedObjects = _mapper.ReverseMapList(userGridOptions);
            _repository.SaveList(savedObjects);
            // Records are paired with business objects by position. Each record is checked for
            // presence and a non-zero id before its id is copied back and its cache entry updated,
            // so a throw partway through leaves earlier items already updated in cache.
            for (int i = 0; i < savedObjects.Count; i++)
            {
                UserGridOption bllObject = userGridOptions[i];
                UserGridOptionsRecord savedObject = savedObjects[i];
                if(savedObject == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UNABLE_TO_SAVE_OBJECT, "Null object returned from DAL after Save");
                if(savedObject.EntityId == default(long))
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UNABLE_TO_SAVE_OBJECT, "Null id or default value id returned from DAL after Save");
                // An item that already had an id must get the same id back; an item without one
                // takes the stored id.
                if(bllObject.Id.HasValue)
                    if(bllObject.Id != savedObject.UserGridOptionId)
                        throw new TechnicalException(TechnicalExceptionCodesEnum.UNABLE_TO_SAVE_OBJECT, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                bllObject.Id =  savedObject.UserGridOptionId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject); // Save a UserGridOption in cache
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(UserGridOption userGridOption)
        {
            // Validation rules live on the entity; the factory only builds the error objects it
            // returns.
            return userGridOption.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Remove a BLL UserGridOption entity in repository
        /// Throws a <see cref="TechnicalException"/> on DAL errors or if the primary key does not exist
        /// </summary>
        public void DeletePhysical(UserGridOption userGridOption)
        {
            Logger.Trace($"Attempts to delete UserGridOption with id {userGridOption?.Id}");
            // The trace above uses ?. so it runs before this null check without throwing.
            if(userGridOption == null)
                throw new ArgumentNullException(nameof(userGridOption));
            if(!userGridOption.Id.HasValue)
                throw new ArgumentException($"Unable to delete UserGridOption object with primary key = null");
            // The record is reloaded from the repository, so a missing id fails with a
            // TechnicalException before anything is removed or evicted.
            var adaptor = _repository.GetById(userGridOption.Id.Value);
            if(adaptor == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.METADATA_NULL_ERROR, $"The DAL object UserGridOption with Id {userGridOption.Id} does not exist");
            
            _repository.Delete(adaptor);
            _cacheService.RemoveItem<long?, UserGridOption>(CacheableItemKey, userGridOption.Id);
            // Nulling the id marks the caller's object as no longer stored.
            userGridOption.Id = null;
        }

        public void DeletePhysical(long userGridOptionId)
        {
            // Builds a stub carrying only the id, which is enough because the overload reloads the
            // record by id.
            UserGridOption item = new UserGridOption { Id = userGridOptionId };
            DeletePhysical(item);
        }

        /// <summary>
        /// Remove a list of BLL UserGridOption entities in repository
        /// Throws a <see cref="TechnicalException"/> on DAL errors or if an id does not exist
        /// </summary>
        public void DeleteListPhysical(IList<UserGridOption> userGridOptions)
        {
            if(userGridOptions == null)
                throw new ArgumentNullException(nameof(userGridOptions));
            // The whole list is rejected if any item lacks an id. An empty list passes this check
            // and then returns below without calling the repository.
            if(userGridOptions.Any(e => !e.Id.HasValue))
                throw new ArgumentException($"Unable to delete UserGridOption object with primary key = null");
            if (!userGridOptions.Any())
                return;   // 0 element => nothing to do! 
            Logger.Trace($"Attempts to delete a list of {userGridOptions.Count} userGridOptions");
            // Records are mapped from the caller's objects rather than reloaded, so no existence
            // check happens here, unlike the single delete.
            var bllObjects = _mapper.ReverseMapList(userGridOptions);               
            _repository.DeleteList(bllObjects);
            foreach (var userGridOption in userGridOptions)
            {
                _cacheService.RemoveItem<long?, UserGridOption>(CacheableItemKey, userGridOption.Id);
                userGridOption.Id = null;
            }
        }

        public UserGridOption GetByMetadataTypeIdUserIdAndDomainId(long metadataTypeId, long userId, long? domainId, bool takeNullDomainIdIfMissing=false)
        {
            // Example: options for this type and user with DomainId 5, 3 and null, queried for
            // domain 4 with takeNullDomainIdIfMissing true. Descending order gives 5, 3, null,
            // because null sorts lowest. Neither 5 nor 3 equals 4, so the null-domain option is
            // returned; with the flag false the result is null. A query for domainId null matches
            // the null-domain option directly.
            return GetAll().Where(ugo => ugo.MetadataTypeId == metadataTypeId && ugo.UserId == userId)        // Retrieve grid options by metadata type, user...
                .OrderByDescending(ugo => ugo.DomainId)                                                      // Grid options with higher domain ids should be returned first
                .FirstOrDefault(ugo => ugo.DomainId == domainId || (takeNullDomainIdIfMissing && !ugo.DomainId.HasValue));     // Use domain id with takeNullDomainIdIfMissing true to use the default metadata view when domain is not defined yet
        }

        public List<UserGridOption> GetAllByMetadataTypeIdUserId(long metadataTypeId, long userId)
        {
            // Same filter without the domain condition, copied into a new list.
            return GetAll().Where(ugo => ugo.MetadataTypeId == metadataTypeId && ugo.UserId == userId).ToList();        // Retrieve grid options by metadata type, user...
        }
    }
}
