/*
 * Keeps user groups in one shared indexed cache collection, keyed by each group's Id, and backs
 * every read and write with the repository and the record mapper. Read methods hand the cache
 * service a loader that fetches all records, together with the mapper. Saves validate the groups,
 * map them back to records, and persist them. The key assigned by the store is then copied onto
 * each group before it is cached. Deletes remove the row, then the cache entry, and finally set
 * the group's Id to null.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using MoreLinq;
using NLog;

namespace CalreVik.BLL.Core.Services.Security
{
    public class UserGroupService : IUserGroupService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly UserGroupsRecordDALToBLLMapper _mapper;
        private readonly IUserGroupsRecordRepository _repository;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every method uses this single key, so all of them read and write the same cache
        /// collection.
        /// </summary>
        private const string CacheableItemKey = "UserGroupsCollectionKey";

        public UserGroupService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IUserGroupsRecordRepository repository, UserGroupsRecordDALToBLLMapper mapper)
        {
            this._cacheService = cacheService;
            this._repository = repository;
            this._mapper = mapper;
            this._modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<UserGroup> GetAll()
        {
            // The cache service decides when to call the repository loader; GetByName,
            // GetAllOrdered and Exists all build on this result.
            return this._cacheService.GetEnumerable<UserGroupsRecord, UserGroup, long?>(CacheableItemKey
                , () => this._repository.GetAll()
                , this._mapper, e => e.Id);
        }

        public UserGroup GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // The single-record refresh only runs when the collection is already cached. If the
            // repository no longer has the row, the stale cached entry is not removed.
            if (forceReload && this._cacheService.ContainsItemCollection(CacheableItemKey))
            {
                UserGroupsRecord record = this._repository.GetById(id);
                if (record != null)
                {
                    UserGroupsRecord recordToAdd = record;
                    UserGroup mappedItem = this._mapper.Map(recordToAdd);
                    this._cacheService.AddOrUpdateItem(CacheableItemKey, mappedItem.Id, mappedItem);
                }
            }

            // allowNonExisting is passed through, so the cache service decides what an unknown id
            // yields.
            return this._cacheService.GetItem<UserGroupsRecord, UserGroup, long?>(CacheableItemKey
                , () => this._repository.GetAll()
                , this._mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            this._cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(UserGroup userGroup)
        {
            Logger.Trace("Attempts to save UserGroup with id " + userGroup.Id);
            // Validation runs before mapping. Any error throws, so neither the repository nor the
            // cache is touched.
            List<IEntityModelError> validationErrors = this.ValidateBeforeSave(userGroup).ToList();

            if (validationErrors.Any())
            {
                throw new DataValidationException(userGroup.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    validationErrors);
            }
            
            UserGroupsRecord entity = this._mapper.ReverseMap(userGroup);
            this._repository.Save(entity);
            // For a new group with a null Id, this copies the key the store assigned. The cache
            // entry is then stored under the same key as the database row.
            userGroup.Id = entity.UserGroupId;
            this._cacheService.AddOrUpdateItem(CacheableItemKey, userGroup.Id, userGroup);
        }

        public void SaveList(IList<UserGroup> userGroups)
        {
            // Every group is validated before any is mapped or saved. One invalid group therefore
            // stops the whole list before it reaches the repository.
            foreach (var userGroup in userGroups)
            {
                List<IEntityModelError> validationErrors = this.ValidateBeforeSave(userGroup).ToList();

                if (validationErrors.Any())
                {
                    throw new DataValidationException(userGroup.PrintableIdentifier, 
                        "The object can't be saved with its current values",
                        validationErrors);
                }
            }

            List<UserGroupsRecord> entities = this._mapper.ReverseMapList(userGroups);
            
            this._repository.SaveList(entities);
            
            //Now asking entities to give me back the EF generated keys

            for (int i = 0; i < entities.Count; i++)
            {
                // The loop pairs the two lists by index, which relies on ReverseMapList and
                // SaveList keeping the input order.
                UserGroup mappedObject = userGroups[i];
                UserGroupsRecord entity = entities[i];

                // A throw here happens after SaveList has already run, and earlier items in the
                // loop are already updated in the cache.
                if(entity == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataLayerObjectKeyNullAfterSave,
                        "Null object returned from DAL after Save");

                // A UserGroupId of 0 is treated as no key assigned.
                if (entity.UserGroupId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataLayerObjectKeyNullAfterSave,
                        "Null id or default value id returned from DAL after Save");

                // If group 5 is paired with a record that came back as 7, the lists are out of
                // step and reassigning ids would corrupt them, so this throws.
                if (mappedObject.Id.HasValue && mappedObject.Id != entity.UserGroupId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataLayerObjectKeyNullAfterSave,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }


                mappedObject.Id = entity.UserGroupId;

                this._cacheService.AddOrUpdateItem(CacheableItemKey, mappedObject.Id, mappedObject);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(UserGroup userGroup)
        {
            return userGroup.Validate(this._modelAnomalyFactory);
        }

        public void DeletePhysical(UserGroup userGroup)
        {
            Logger.Trace("Attempts to delete UserGroup with id " + userGroup?.Id);

            if (userGroup == null)
            {
                throw new ArgumentNullException(nameof(userGroup));
            }

            UserGroupsRecord? entity = null;

            if (!userGroup.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete UserGroup object with primary key = null");
            }
            
            // The row is reread first, so a missing id fails with DataLayerObjectNotFound before
            // Delete is called.
            entity = this._repository.GetById(userGroup.Id.Value);

            if (entity == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataLayerObjectNotFound, 
                    "The DAL object UserGroup with Id " + userGroup.Id + " does not exist");
            }
            
            this._repository.Delete(entity);
            
            // The cache entry is removed only after the repository delete returns. Clearing the Id
            // then marks the object as no longer stored.
            this._cacheService.RemoveItem<long?, UserGroup>(CacheableItemKey, userGroup.Id);
            userGroup.Id = null;
        }

        public void DeletePhysical(long userGroupId)
        {
            // A stub carrying only the Id goes through the same lookup and existence check.
            UserGroup objectToDelete = new () { Id = userGroupId };
            this.DeletePhysical(objectToDelete);
        }

        public void DeleteListPhysical(IList<UserGroup> userGroups)
        {
            if (userGroups == null)
            {
                throw new ArgumentNullException(nameof(userGroups));
            }

            // The null-Id check comes before the empty check. An empty list returns without
            // logging or calling the repository.
            if (userGroups.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete UserGroup object with primary key = null");
            }

            if (!userGroups.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + userGroups.Count + " userGroups");
            
            // Unlike the single delete, this path does not check that the rows exist before
            // deleting them.
            var entities = this._mapper.ReverseMapList(userGroups);
            this._repository.DeleteList(entities);
            
            foreach (var userGroup in userGroups)
            {
                this._cacheService.RemoveItem<long?, UserGroup>(CacheableItemKey, userGroup.Id);
                userGroup.Id = null;
            }
        }

        public UserGroup GetByName(string userGroupName)
        {
            // The comparison is exact and case-sensitive, against either the internal name or the
            // label. It returns null when nothing matches.
            return this.GetAll().FirstOrDefault(g => g.InternalName == userGroupName || g.GetLabel() == userGroupName);
        }

        public IEnumerable<UserGroup> GetAllOrdered()
        {
            return this.GetAll().OrderBy(DefaultOrderer.LabelOrderer<UserGroup>());
        }

        public bool Exists(string label, long? currentId)
        {
            // The comparison is case-insensitive and skips the group whose Id equals currentId, so
            // a group does not clash with its own name. For example, Exists("admins", 3) is false
            // when only group 3 is named "Admins".
            return this.GetAll().Any(r => (String.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                                        String.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) 
                                        && r.Id != currentId);
        }
    }
}
