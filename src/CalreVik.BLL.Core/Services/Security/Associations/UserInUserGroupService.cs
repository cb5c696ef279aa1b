/*
 * Manages the memberships that link users to user groups, keeping the persisted repository records
 * and an indexed cache in step. Every read goes through the cache under one shared collection key,
 * with the repository's full load and the mapper passed in as the source. Saves validate first,
 * map back to DAL records, persist, copy the stored id onto the BLL object and then update the
 * cache. Deletes remove the record, drop the cache entry and clear the object's Id.
 * ModifyProfilesForUser compares a user's incoming memberships with the existing ones, then saves
 * the new and modified items before deleting the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.ModelValidation;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using NLog;

namespace CalreVik.BLL.Core.Services.Security.Associations
{
    public class UserInUserGroupService : IUserInUserGroupService
    {
        private readonly UserInUserGroupsRecordDALToBLLMapper _mapper;
        /// <summary>
        /// Every read and write in this class uses this cache with the same key, so any write that
        /// skips it would leave the cached list out of date.
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IUserInUserGroupsRecordRepository _repository;
        private readonly IUserGroupService _userGroupService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public UserInUserGroupService(CacheServiceIndexedList cacheService, IUserInUserGroupsRecordRepository repository, UserInUserGroupsRecordDALToBLLMapper mapper, IUserGroupService userGroupService)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _userGroupService = userGroupService;
        }


        public IEnumerable<UserInUserGroup> GetAll()
        {
            // The repository's GetAll is passed as a method group, so this service never calls it
            // directly, and items are indexed by their Id.
            return _cacheService.GetEnumerable("UserInUserGroupsCollectionKey", _repository.GetAll, _mapper, x => x.Id);
        }

        public UserInUserGroup GetById(long id, bool allowNonExisting = false)
        {
            // allowNonExisting is handed straight to the cache, which decides what a missing id
            // produces.
            return _cacheService.GetItem("UserInUserGroupsCollectionKey", _repository.GetAll, _mapper, x => x.Id, id, allowNonExisting);
        }

        public void Save(UserInUserGroup userInUserGroup)
        {
            Logger.Trace("Attempts to save UserInUserGroup with id " + userInUserGroup.Id);
            // The lazy validation sequence is materialised once, so the same errors are both
            // tested and passed to the exception.
            List<IEntityModelError> entityModelErrors = GetViolationsBeforeSave(userInUserGroup).ToList();
            if (entityModelErrors.Any())
            {
                throw new DataValidationException(userInUserGroup.PrintableIdentifier, "The object can't be saved with its current values", entityModelErrors);
            }

            UserInUserGroupsRecord dalUserInUserGroup = _mapper.ReverseMap(userInUserGroup);
            _repository.Save(dalUserInUserGroup);
            // The id is read back from the DAL record after Save, so a new item takes the id the
            // repository gave it, and the cache is keyed by that stored id.
            userInUserGroup.Id = dalUserInUserGroup.UserInUserGroupId;
            _cacheService.AddOrUpdateItem("UserInUserGroupsCollectionKey", userInUserGroup.Id, userInUserGroup);
        }

        public void SaveList(IList<UserInUserGroup> userInUserGroups)
        {
            // Every item is validated before anything is persisted, so one invalid item rejects
            // the whole list and nothing is saved.
            foreach (UserInUserGroup userInUserGroup in userInUserGroups)
            {
                List<IEntityModelError> entityModelErrors = GetViolationsBeforeSave(userInUserGroup).ToList();
                if (entityModelErrors.Any())
                {
                    throw new DataValidationException(userInUserGroup.PrintableIdentifier, "The object can't be saved with its current values", entityModelErrors);
                }
            }

            List<UserInUserGroupsRecord> dalUserInUserGroups = _mapper.ReverseMapList(userInUserGroups);
            _repository.SaveList(dalUserInUserGroups);
            // BLL and DAL items are paired by index, so the mapper and the repository's SaveList
            // must keep the list order and count.
            for (int l = 0; l < dalUserInUserGroups.Count; l++)
            {
                UserInUserGroup userInUserGroup = userInUserGroups[l];
                UserInUserGroupsRecord dalUserInUserGroup = dalUserInUserGroups[l];
                if (dalUserInUserGroup == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DALReturnedNullResult, "Null object returned from DAL after Save");
                }

                // An id of zero is treated as no id assigned.
                if (dalUserInUserGroup.UserInUserGroupId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DALReturnedNullResult, "Null id or default value id returned from DAL after Save");
                }

                // An item that already had an id must get the same one back. For example, a BLL Id
                // of 5 paired with a DAL id of 6 throws. Items at earlier indices are already
                // updated in the cache by then.
                if (userInUserGroup.Id != null && userInUserGroup.Id != dalUserInUserGroup.UserInUserGroupId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DALReturnedNullResult, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                userInUserGroup.Id = dalUserInUserGroup.UserInUserGroupId;
                _cacheService.AddOrUpdateItem("UserInUserGroupsCollectionKey", userInUserGroup.Id, userInUserGroup);
            }
        }

        public void DeletePhysical(UserInUserGroup userInUserGroup)
        {
            Logger.Trace("Attempts to delete UserInUserGroup with id " + userInUserGroup?.Id);
            if (userInUserGroup == null)
            {
                throw new ArgumentNullException(nameof(userInUserGroup));
            }

            if (!userInUserGroup.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete UserProfile object with primary key = null");
            }

            // The record is fetched again by id rather than mapped from the BLL object, so an id
            // with no stored record throws before any delete.
            UserInUserGroupsRecord dalUserInUserGroup = _repository.GetById(userInUserGroup.Id.Value);
            if (dalUserInUserGroup == null)
            {
                throw new Exception("The DAL object UserProfile with Id " + userInUserGroup.Id + " does not exist");
            }

            _repository.Delete(dalUserInUserGroup);
            _cacheService.RemoveItem<long?, UserInUserGroup>("UserInUserGroupsCollectionKey", userInUserGroup.Id);
            // The Id is cleared only after the cache entry is removed, because RemoveItem needs
            // the Id as its key.
            userInUserGroup.Id = null;
        }

        public void DeletePhysical(long userInUserGroupId)
        {
            // Builds an object carrying only the Id; the overload above then loads the stored
            // record itself.
            UserInUserGroup userInUserGroup = new UserInUserGroup(_userGroupService) { Id = userInUserGroupId };
            DeletePhysical(userInUserGroup);
        }

        public void DeleteListPhysical(IList<UserInUserGroup> userInUserGroups)
        {
            if (userInUserGroups == null)
            {
                throw new ArgumentNullException(nameof(userInUserGroups));
            }

            // The null-Id check runs before the empty check. An empty list passes both and returns
            // without logging or calling the repository.
            if (userInUserGroups.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete UserProfile object with primary key = null");
            }

            if (!userInUserGroups.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + userInUserGroups.Count + " UserInUserGroups");
            // Unlike the single delete, the records are mapped from the BLL objects, not loaded
            // from the repository.
            List<UserInUserGroupsRecord> dalUserInUserGroups = _mapper.ReverseMapList(userInUserGroups);
            _repository.DeleteList(dalUserInUserGroups);
            foreach (UserInUserGroup userInUserGroup in userInUserGroups)
            {
                _cacheService.RemoveItem<long?, UserInUserGroup>("UserInUserGroupsCollectionKey", userInUserGroup.Id);
                userInUserGroup.Id = null;
            }
        }

        public void ModifyProfilesForUser(long? userId, ICollection<UserInUserGroup> newUserGroups)
        {
            if (newUserGroups == null)
            {
                throw new ArgumentNullException(nameof(newUserGroups));
            }

            if (!userId.HasValue)
            {
                throw new InvalidOperationException("User primaryKey must be != null");
            }

            // Each incoming item is given this userId before the comparison, so whatever UserId it
            // carried, it is saved for this user.
            foreach (UserInUserGroup w in newUserGroups)
            {
                w.UserId = userId.Value;
            }

            List<UserInUserGroup> existingGroups = GetForUser(userId);
            // An existing membership is deleted when no incoming item has the same UserGroupId or
            // Id, so an empty newUserGroups deletes every membership of the user.
            List<UserInUserGroup> deletedGroups = existingGroups.FindAll(e => newUserGroups.All(n => e.UserGroupId != n.UserGroupId && e.Id != n.Id));
            // Incoming items whose Id equals an existing membership's Id count as modified. Items
            // with a null Id find no match in the Join, so they can only count as new.
            List<UserInUserGroup> modifiedGroups = existingGroups.Join(newUserGroups, existingGroup => existingGroup.Id, newGroup => newGroup.Id, (existingGroup, newGroup) => newGroup).ToList();
            // An incoming item counts as new when the user has no existing membership in that
            // group and its Id matches no existing membership. Example: existing groups {1,2} and
            // incoming {2,3} give new {3}, deleted {1}, and group 2 is modified only if its Id
            // matches.
            List<UserInUserGroup> newGroups = newUserGroups.Where(e => existingGroups.All(n => e.UserGroupId != n.UserGroupId && e.Id != n.Id)).ToList();

            Logger.Debug("Found " + newGroups.Count + " new groups, " + modifiedGroups.Count + " modified groups, and " + deletedGroups.Count + " deleted groups.");

            // New and modified items go out in one SaveList call before any delete, so a
            // validation failure there throws before anything is removed.
            newGroups.AddRange(modifiedGroups);
            SaveList(newGroups);
            DeleteListPhysical(deletedGroups);
        }

        public List<UserInUserGroup> GetForUser(long? userId)
        {
            // Filters the full cached list in memory. A null userId matches memberships whose
            // UserId is null.
            return GetAll().Where(s => s.UserId == userId).ToList();
        }

        public IEnumerable<IEntityModelError> GetViolationsBeforeSave(UserInUserGroup userInUserGroup)
        {
            // The only rule checked is that UserGroupId is present. Being an iterator, nothing
            // runs until the result is enumerated.
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();

            if (!userInUserGroup.UserGroupId.HasValue)
            {
                yield return factory.Create(userInUserGroup, EntityModelErrorsEnum.Required, nameof(userInUserGroup.UserGroupId));
            }
        }

        public UserInUserGroup Exist(long userId, long userGroupId)
        {
            // Returns null when no membership has both ids; the method below uses the same
            // predicate.
            return GetAll().FirstOrDefault(u => u.UserGroupId == userGroupId && u.UserId == userId);
        }

        public UserInUserGroup GetByUserIdAndGroupId(long userId, long UserGroupId)
        {
            return GetAll().FirstOrDefault(u => u.UserId == userId && u.UserGroupId == UserGroupId);
        }

        public IEnumerable<UserInUserGroup> GetByUserGroupId(long UserGroupId)
        {
            return GetAll().Where(u => u.UserGroupId == UserGroupId);
        }

        public IEnumerable<long> GetAllUsersByUserGroup(IEnumerable<long> userGroupIds)
        {
            // Distinct user ids over memberships in any of the given groups. For example, groups
            // {1,2} with memberships (user 7, group 1), (user 7, group 2) and (user 8, group 2)
            // give {7, 8}.
            return GetAll().Where(u => u.UserGroupId.HasValue && userGroupIds.Contains(u.UserGroupId.Value)).Select(x=>x.UserId.Value).Distinct();
        }
        
        public int GetNumberOfUsersByUserGroup(long? userGroupId)
        {
            // Grouping by UserId and counting the groups gives the number of distinct users. For
            // example, memberships (user 7, group 3) twice and (user 8, group 3) give 2.
            return GetAll().Where(w => w.UserGroupId == userGroupId).GroupBy(x => x.UserId).Select(x => x.FirstOrDefault()).Count();
        }

        public IEnumerable<long> GetAllUserGroupsWithUsers()
        {
            // DistinctBy keeps the first membership for each UserGroupId, so the list has one id
            // for each group that has at least one membership.
            return GetAll().DistinctBy(x => x.UserGroupId).Select(x => x.UserGroupId.Value).ToList();
        }

    }
}
