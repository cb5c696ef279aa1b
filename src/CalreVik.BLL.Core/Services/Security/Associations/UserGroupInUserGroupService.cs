/*
 * Manages parent-child links between user groups. All reads go through an indexed cache under one
 * key, with `_repository.GetAll()` as the loader and `_mapper` turning DAL records into BLL
 * entities. Writes first validate, then map back to DAL records and persist them through the
 * repository. They then copy the repository ids onto the BLL items and add or update the cache
 * entries. Parent and child lookups filter the cached list in memory, and the two recursive walks
 * follow those links down or up, using a path set against cycles and a depth limit.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Cache;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Security.Associations;
public class UserGroupInUserGroupService :
      IUserGroupInUserGroupService
 {
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    private readonly CacheServiceIndexedList _cacheService;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly UserGroupInUserGroupsRecordDALToBLLMapper _mapper;
    private readonly IUserGroupInUserGroupsRecordRepository _repository;
    /// <summary>
    /// Every read, write and cleanup in this class uses this key, so they all act on the same
    /// cached collection.
    /// </summary>
    private const string CacheableItemKey = "UserGroupInUserGroupsCollectionKey";

    public UserGroupInUserGroupService(
        CacheServiceIndexedList cacheService,
        IEntityModelErrorFactory modelAnomalyFactory,
        IUserGroupInUserGroupsRecordRepository repository,
        UserGroupInUserGroupsRecordDALToBLLMapper mapper
    )
    {
        _cacheService = cacheService;
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
    }

    public IEnumerable<UserGroupInUserGroup> GetAll()
    {
        // The cache gets the loader, mapper and id selector and decides itself when the repository
        // is read; this method adds no filtering.
        return _cacheService.GetEnumerable(
            CacheableItemKey,
            () => _repository.GetAll(),
            _mapper,
            e => e.Id
        );
    }

    public UserGroupInUserGroup GetById(long id, bool allowNonExisting = false)
    {
        // Shares the key, loader and selector with GetAll, so a single-item lookup hits the same
        // indexed list; allowNonExisting is passed through unchanged to the cache.
        return _cacheService.GetItem(
              CacheableItemKey,
              () => _repository.GetAll(),
              _mapper,
              e => e.Id,
              id,
              allowNonExisting
          );
    }

    public void ClearCache()
    {
        _cacheService.Cleanup(CacheableItemKey);
    }

    public void Save(UserGroupInUserGroup userGroupInUserGroup)
    {
        Logger.Trace("Attempts to save UserGroupInUserGroup with id " + userGroupInUserGroup.Id);

        // ToList gathers every error once, so the exception carries all of them and the validation
        // sequence is not enumerated twice.
        var validationErrors = ValidateBeforeSave(userGroupInUserGroup).ToList();
        if (validationErrors.Any())
        {
            throw new DataValidationException(
                userGroupInUserGroup.PrintableIdentifier,
                "The object can't be saved with its current values", validationErrors);
        }

        var daoUserGroupInUserGroup = _mapper.ReverseMap(userGroupInUserGroup);

        _repository.Save(daoUserGroupInUserGroup);
        // The repository id is copied back before the cache update because the cache entry is
        // indexed by Id, which is still null for a new item.
        userGroupInUserGroup.Id = daoUserGroupInUserGroup.UserGroupInUserGroupId;

        _cacheService.AddOrUpdateItem(CacheableItemKey, userGroupInUserGroup.Id, userGroupInUserGroup);
    }

    public void SaveList(IList<UserGroupInUserGroup> userGroupInUserGroups)
    {
        // Validation covers the whole list before anything is written, so a single invalid item
        // stops the batch with nothing persisted.
        foreach (var userGroupInUserGroup in userGroupInUserGroups)
        {
            var validationErrors = ValidateBeforeSave(userGroupInUserGroup).ToList();
            if (validationErrors.Any())
            {
                throw new DataValidationException(
                    userGroupInUserGroup.PrintableIdentifier,
                    "The object can't be saved with its current values", validationErrors);
            }
        }

        var daoUserGroupInUserGroup = _mapper.ReverseMapList(userGroupInUserGroups);

        _repository.SaveList(daoUserGroupInUserGroup);

        // Items are paired by index, which holds only if ReverseMapList and SaveList keep the
        // order and count of the input list.
        for (var i = 0; i < daoUserGroupInUserGroup.Count; i++)
        {
            var userGroupInUserGroup = userGroupInUserGroups[i];
            var daoUserGroupInUserGroupItem = daoUserGroupInUserGroup[i];

            if (daoUserGroupInUserGroupItem == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UnknownStatusAfterSave,
                    "Null object returned from DAL after Save");
            }

            // An id of 0 is taken to mean the DAL assigned no key.
            if (daoUserGroupInUserGroupItem.UserGroupInUserGroupId == 0)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UnknownStatusAfterSave,
                    "Null id or default value id returned from DAL after Save");
            }

            // An item that already had an id must get the same one back. For example, input ids
            // [5, null] with DAL ids [7, 5] throw at index 0.
            if (userGroupInUserGroup.Id is not null)
            {
                if (userGroupInUserGroup.Id != daoUserGroupInUserGroupItem.UserGroupInUserGroupId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnknownStatusAfterSave,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
            }

            userGroupInUserGroup.Id = daoUserGroupInUserGroupItem.UserGroupInUserGroupId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, userGroupInUserGroup.Id, userGroupInUserGroup);
        }
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(UserGroupInUserGroup userGroupInUserGroup)
    {
        return userGroupInUserGroup.Validate(_modelAnomalyFactory);
    }

    public void DeletePhysical(UserGroupInUserGroup userGroupInUserGroup)
    {
        // The null-conditional lets the trace run before the null check below.
        Logger.Trace("Attempts to delete UserGroupInUserGroup with id " + userGroupInUserGroup?.Id);

        if (userGroupInUserGroup == null)
        {
            throw new ArgumentNullException(nameof(userGroupInUserGroup));
        }

        if (userGroupInUserGroup.Id == null)
        {
            throw new ArgumentException(
                $"Unable to delete UserGroupInUserGroup object with primary key = null");
        }

        // The record is re-read by id rather than reverse-mapped, so a missing row raises a
        // TechnicalException instead of a delete of nothing.
        var daoUserGroupInUserGroup = _repository.GetById(userGroupInUserGroup.Id.Value);
        if (daoUserGroupInUserGroup == null)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToDelete,
                "The DAL object UserGroupInUserGroup with Id " + userGroupInUserGroup.Id + " does not exist");
        }

        _repository.Delete(daoUserGroupInUserGroup);
        // The cache entry is removed only after the repository delete returns. Clearing Id leaves
        // the caller's object without the deleted key.
        _cacheService.RemoveItem<long?, UserGroupInUserGroup>(CacheableItemKey, userGroupInUserGroup.Id);
        userGroupInUserGroup.Id = null;
    }

    public void DeleteListPhysical(IList<UserGroupInUserGroup> userGroupInUserGroups)
    {
        if (userGroupInUserGroups == null)
        {
            throw new ArgumentNullException(nameof(userGroupInUserGroups));
        }

        // This check runs before the empty check, so any null id rejects the whole list and
        // nothing is deleted.
        if (userGroupInUserGroups.Any(e => e.Id == null))
        {
            throw new ArgumentException(
                $"Unable to delete UserGroupInUserGroup object with primary key = null");
        }

        // An empty list returns without logging or calling the repository.
        if (!userGroupInUserGroups.Any())
        {
            return;
        }

        Logger.Trace("Attempts to delete a list of " + userGroupInUserGroups.Count + " userGroupInUserGroups");

        // Unlike DeletePhysical, the items are mapped directly with no existence check against the
        // repository.
        var daoUserGroupInUserGroup = _mapper.ReverseMapList(userGroupInUserGroups);

        _repository.DeleteList(daoUserGroupInUserGroup);
        foreach (var userGroupInUserGroup in userGroupInUserGroups)
        {
            _cacheService.RemoveItem<long?, UserGroupInUserGroup>(CacheableItemKey, userGroupInUserGroup.Id);
            userGroupInUserGroup.Id = null;
        }
    }

    public IEnumerable<UserGroupInUserGroup> GetByParentId(long id)
    {
        // GetAll is called now, but the Where filter runs lazily each time the result is
        // enumerated.
        return GetAll().Where(u => u.ParentUserGroupId == id);
    }

    public UserGroupInUserGroup Exist(long parentGroupId, long childGroupId)
    {
        // Returns the matching link or null; apart from argument order it matches
        // GetByChildIdAndParentId.
        return GetAll().FirstOrDefault(u => u.ParentUserGroupId == parentGroupId && u.ChildUserGroupId == childGroupId);
    }

    public IEnumerable<UserGroupInUserGroup> GetByChildId(long id)
    {
        return GetAll().Where(u => u.ChildUserGroupId == id);
    }


    public UserGroupInUserGroup GetByChildIdAndParentId(long childId, long parentId)
    {
        return GetAll()
            .FirstOrDefault(u => u.ChildUserGroupId == childId && u.ParentUserGroupId == parentId);
    }

    /// <summary>
    /// Gets all the groups nested in the parent group passed as a parameter
    /// </summary>
    /// <param name="maxDeepness">max amount of requested deepness wanted in case of many levels of groups</param>
    /// <param name="deepness">current amount of deepness, this value shouldn't be changed</param>
    public IEnumerable<UserGroup> GetNestedGroupsInParent(long parentGroupId, int maxDeepness = int.MaxValue,
        int deepness = 0)
    {
        // Starts the recursion with an empty path set; callers should leave deepness at 0 so the
        // depth count begins at the first level.
        return GetNestedGroupsInParent(parentGroupId, maxDeepness, deepness, new HashSet<long>());
    }

    private IEnumerable<UserGroup> GetNestedGroupsInParent(long parentGroupId, int maxDeepness, int deepness,
        HashSet<long> path)
    {
        // The first call runs at level 1. With maxDeepness 2, level 1 adds the children and
        // recurses, while level 2 adds the grandchildren and stops because 2 >= 2.
        deepness++;

        var userGroups = new List<UserGroup>();
        // The path holds the ids on the current recursion chain. Meeting one again means a cycle,
        // so that branch yields nothing.
        if (!path.Add(parentGroupId)) return userGroups;
        foreach (var userGroupInUserGroup in GetByParentId(parentGroupId))
        {
            // Direct children are added whatever their IsVisible value, and duplicates are judged
            // by UserGroup equality.
            if (!userGroups.Contains(userGroupInUserGroup.ChildUserGroup))
            {
                userGroups.Add(userGroupInUserGroup.ChildUserGroup);
            }

            // At the limit the direct children are still recorded, but their subtrees are not
            // walked.
            if (deepness >= maxDeepness) continue;

            foreach (var childChildren in GetNestedGroupsInParent(userGroupInUserGroup.ChildUserGroupId!.Value,
                         maxDeepness, deepness, path))
            {
                // Groups from deeper levels are merged only when IsVisible, so a hidden grandchild
                // is left out even though its own parent call returned it.
                if (!userGroups.Contains(childChildren) && childChildren.IsVisible)
                {
                    userGroups.Add(childChildren);
                }
            }
        }

        // Popping the id after its subtree lets a group reached by another branch be visited
        // again; only true cycles are cut.
        path.Remove(parentGroupId);
        return userGroups;
    }

    /// <summary>
    /// Gets all groups the child group is inside of
    /// </summary>
    /// <param name="maxDeepness">max amount of requested deepness wanted in case of many levels of groups</param>
    /// <param name="deepness">current amount of deepness, this value shouldn't be changed</param>
    public IEnumerable<UserGroup> GetInheritedGroupsByChild(long childGroupId, int maxDeepness = int.MaxValue,
        int deepness = 0)
    {
        return GetInheritedGroupsByChild(childGroupId, maxDeepness, deepness, new HashSet<long>());
    }

    private IEnumerable<UserGroup> GetInheritedGroupsByChild(long childGroupId, int maxDeepness, int deepness,
        HashSet<long> path)
    {
        // Mirrors the downward walk: level 1 collects the direct parents, and each further level
        // climbs one step up.
        deepness++;
        var userGroups = new List<UserGroup>();
        // Same cycle guard as the downward walk, keyed on the child id being climbed from.
        if (!path.Add(childGroupId)) return userGroups;
        foreach (var userGroupInUserGroup in GetByChildId(childGroupId))
        {
            if (!userGroups.Contains(userGroupInUserGroup.ParentUserGroup))
            {
                userGroups.Add(userGroupInUserGroup.ParentUserGroup);
            }

            // Direct parents are kept at the limit, but no further ancestors are fetched.
            if (deepness >= maxDeepness) continue;

            foreach (var parentParents in GetInheritedGroupsByChild(userGroupInUserGroup.ParentUserGroupId!.Value,
                         maxDeepness, deepness, path))
            {
                // Only visible ancestors from higher levels are merged, while direct parents are
                // always included.
                if (!userGroups.Contains(parentParents) && parentParents.IsVisible)
                {
                    userGroups.Add(parentParents);
                }
            }
        }

        // Removing the id after the climb lets shared ancestors be reached again through other
        // branches.
        path.Remove(childGroupId);
        return userGroups;
    }
}
