/*
 * Decides whether security links between users, groups and roles can be removed without losing
 * administration access, and deletes a group's role links. Each check turns role ids into allowed
 * application features through _userSecurityService and keeps only those flagged
 * IsAdministrationSecurityFeature. It then looks for other holders of those features through LINQ
 * joins over whole-table reads from the role, user-role, group-role and role-right-feature
 * services. The checks return true when no administration feature is involved or another holder is
 * found. The class keeps no state beyond its injected services, so its methods can be called in
 * any order.
 */
namespace CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Entities.Features;
    using CalreVik.BLL.Core.Entities.Security;
    using CalreVik.BLL.Core.Entities.Security.Associations;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Services.Security.UserSecurity;
    using NLog;

    public class UserGroupRoleManagementService : IUserGroupRoleManagementService
    {

        private readonly IUserSecurityService _userSecurityService;
        private readonly IRoleService _roleService;
        private readonly IRoleRightFeatureService _roleRightFeatureService;
        private readonly IUserService _userService;
        private readonly IUserRoleService _userRoleService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly IUserGroupInUserGroupService _userGroupInUserGroupService;
        private readonly IUserGroupService _userGroupService;
        private readonly IUserGroupRoleService _userGroupRoleService;
        /// <summary>
        /// One static NLog logger, shared by every instance; only the delete method writes to it.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public UserGroupRoleManagementService(IUserGroupRoleService userGroupRoleService,
                                              IUserSecurityService userSecurityService,
                                              IUserGroupService userGroupService,
                                              IRoleService roleService,
                                              IRoleRightFeatureService roleRightFeatureService,
                                              IUserService userService,
                                              IUserRoleService userRoleService,
                                              IUserInUserGroupService userInUserGroupService,
                                              IUserGroupInUserGroupService userGroupInUserGroupService)
        {
            _userSecurityService = userSecurityService;
            _userGroupService = userGroupService;
            _userGroupRoleService = userGroupRoleService;
            _roleService = roleService;
            _roleRightFeatureService = roleRightFeatureService;
            _userService = userService;
            _userRoleService = userRoleService;
            _userInUserGroupService = userInUserGroupService;
            _userGroupInUserGroupService = userGroupInUserGroupService;
        }

        /// <summary>
        /// Reports the outcome through the result enum instead of throwing, so callers must read
        /// UserGroupRoleManagementResultEnum.
        /// </summary>
        public UserGroupRoleManagementResult DeleteUserGroupRolesForUserGroup(long userGroupId)
        {
            var result = new UserGroupRoleManagementResult();
            try
            {
                var userGroupRoles = _userGroupRoleService.GetForUserGroup(userGroupId);
                // The group's role links are passed as a single list, so the whole set is deleted
                // by one call.
                _userGroupRoleService.DeleteListPhysical(userGroupRoles.ToList());
                result.UserGroupRoleManagementResultEnum = UserGroupRoleManagementResultEnum.DeleteListSuccess;

            }
            catch (Exception exception)
            {
                // Any exception is logged as a warning and turned into Error, so a failure is
                // never passed on to the caller.
                result.UserGroupRoleManagementResultEnum = UserGroupRoleManagementResultEnum.Error;
                Logger.Warn(exception, $"Error while trying to delete the UserGroupRoles associations for the user group with the Id : {userGroupId}");
            }
            return result;
        }

        /// <summary>
        /// Returns true when the administration features reached through the given groups are still
        /// held, through owned roles, by active users whose Id is not in userIdToDelete.
        /// </summary>
        public bool CheckIfOtherUsersHaveSameSecurityAccessWhenDeletingUserInUserGroup(IEnumerable<long> userIdToDelete, IEnumerable<long> userGroupId)
        {
            var roleAndDomainRows = new List<RoleAndDomain>();
            var allUsers = _userService.GetAllActiveUsers().ToList();
            // Keeps the active users whose Id appears in userIdToDelete; users with a null Id are
            // dropped by the HasValue test.
            var usersWithoutDeletedUser = allUsers.Where(x => x.Id.HasValue && userIdToDelete.Contains(x.Id.Value)).ToList();

            using (IEnumerator<long> enumerator = userGroupId.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    long userGroup = enumerator.Current;

                    // The lambda ignores its user, so each group's owned roles and domains are
                    // added once per matched user. With no matched users no rows are collected.
                    // The Distinct two lines below removes the repeated role ids.
                    IEnumerable<RoleAndDomain> roleAndDomains = usersWithoutDeletedUser.SelectMany<User, RoleAndDomain>((y => { return _userSecurityService.GetOwnedRolesAndDomainsForUserGroup(userGroup); }));
                    roleAndDomainRows.AddRange(roleAndDomains);
                }
            // RoleId.Value throws if any collected row has a null RoleId.
            var userHavingAccessToSecurityFeatures = roleAndDomainRows.Select<RoleAndDomain, long>((r => r.RoleId.Value)).Distinct<long>().ToList<long>();
            var applicationFeatures = _userSecurityService.GetAllowedApplicationFeatures(userHavingAccessToSecurityFeatures).Where<ApplicationFeature>((af => af.IsAdministrationSecurityFeature)).ToList<ApplicationFeature>();
            // With no administration feature at stake, nothing can be lost, so the check passes at
            // once.
            if (!applicationFeatures.Any<ApplicationFeature>())
                return true;
            // Keeps the active users whose Id is not in userIdToDelete, again skipping users with
            // a null Id.
            var usersWithDeletedUser = allUsers.Where(x => x.Id.HasValue && !userIdToDelete.Contains(x.Id.Value)).ToList();

            // For each of those users, their owned roles are mapped to allowed administration
            // features. The lists are flattened and made distinct, giving every administration
            // feature that one of them holds.
            var securityFeaturesOnOtherUsers = ((usersWithDeletedUser.Select(user => (user, roles: _userSecurityService.GetOwnedRoles(user))).SelectMany(a => _userSecurityService.GetAllowedApplicationFeatures(a.roles).Where(af => af.IsAdministrationSecurityFeature).ToList(), (a, securityApplicationFeature) => securityApplicationFeature)).Distinct()).ToList();

            // Passes only if each feature found earlier is among them; Contains relies on
            // ApplicationFeature's equality.
            return applicationFeatures.All(af => securityFeaturesOnOtherUsers.Contains(af));
        }

        /// <summary>
        /// Returns true when no administration feature comes from the group's roles, or when some
        /// active user or other group with members also grants one of those features.
        /// </summary>
        public bool CheckIfAnotherGroupOrUserHaveSameSecurityAccessByDirect(long userGroupId)
        {
            // Only roles the group owns are read here, and a null RoleId would throw.
            var userHavingAccessToSecurityFeatures = _userSecurityService.GetOwnedRolesAndDomainsForUserGroup(userGroupId).Select(r => r.RoleId.Value).ToList();
            if (userHavingAccessToSecurityFeatures.Count == 0)
                return true;

            var applicationFeatures = _userSecurityService.GetAllowedApplicationFeatures(userHavingAccessToSecurityFeatures).Where(af => af.IsAdministrationSecurityFeature).ToList();
            if (!applicationFeatures.Any())
                return true;

            // A direct user-role assignment on any active user that grants any one of the features
            // is enough to pass.
            if (GetUsersHavingAccessToApplicationFeatures(applicationFeatures).Any())
                return true;

            // Matches other groups through their own group-role rows only; nesting is not
            // followed.
            var allGroups = GetGroupsByApplicationFeaturesWithoutChilds(applicationFeatures).Where(g => g.Id != userGroupId).ToList();
            var allUserInGroups = _userInUserGroupService.GetAllUsersByUserGroup(allGroups.Select(u => u.Id.Value));
            // Groups are matched on any shared feature, and the group itself is excluded, so it
            // cannot count as one of them. At least one user must sit in one of those groups.
            return allGroups.Any() && allUserInGroups.Any();
        }

        /// <summary>
        /// Inner joins drop groups with no role rows, and features absent from the passed list.
        /// Distinct removes a group reached through several roles or features.
        /// </summary>
        public IEnumerable<UserGroup> GetGroupsByApplicationFeaturesWithoutChilds(IEnumerable<ApplicationFeature> applicationFeature)
        {
            return (from userGroup in _userGroupService.GetAll()
                    join userGroupRole in _userGroupRoleService.GetAll() on userGroup.Id equals userGroupRole.UserGroupId
                    join roles in _roleService.GetAll() on userGroupRole.RoleId equals roles.Id
                    join roleRightFeatures in _roleRightFeatureService.GetAll() on roles.Id equals roleRightFeatures.RoleId
                    join applicationFeatures in applicationFeature on roleRightFeatures.ApplicationFeatureId equals applicationFeatures.Id
                    select userGroup).Distinct();
        }

        /// <summary>
        /// Returns false only when the parent's nested groups have users, the parent's roles grant
        /// an administration feature, and no user sits in any group left after the removal.
        /// Otherwise it returns true.
        /// </summary>
        public bool CheckIfWeCanDeleteChildrenFromParent(long currentParentGroupId, List<long> children)
        {
            //we will verify all childrens to see if we have grour same right for the current parent and between childrens only
            //because some childrens may not interfer with security ,its thatswhy we need to chekc between childrens themselfs same security rights.
            var allChildren = _userGroupInUserGroupService.GetNestedGroupsInParent(currentParentGroupId).Select(x => x.Id.Value).OrderByDescending(p => p).ToList();

            // now we check for all users belonging to the current group id and childrens and see 
            //if the user has something different than those eleements to the current one
            if (_userInUserGroupService.GetAllUsersByUserGroup(allChildren).Any())
            {
                // The roles are read from the parent only, not from the children being removed.
                var userHavingAccessToSecurityFeatures = _userSecurityService.GetOwnedRolesAndDomainsForUserGroup(currentParentGroupId).Select(r => r.RoleId.Value).Distinct().OrderByDescending(p => p);
                // Not materialized, so the features are queried when Any runs below.
                var applicationFeatures = _userSecurityService.GetAllowedApplicationFeatures(userHavingAccessToSecurityFeatures).Where(af => af.IsAdministrationSecurityFeature);

                // Gives the parent's nested groups that stay under it once children are removed.
                var childrenGroups = GetUserGroupsWithSameAccess(currentParentGroupId, children, allChildren);

                // Users in the removed children or their descendants do not count here.
                if (applicationFeatures.Any() && !_userInUserGroupService.GetAllUsersByUserGroup(childrenGroups).Any())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// childrenGroups is the parent's full nested list from the caller; the result is that list
        /// less the groups that leave with the removed children.
        /// </summary>
        private IEnumerable<long> GetUserGroupsWithSameAccess(long currentParentGroupId, List<long> children, IEnumerable<long> childrenGroups)
        {
            var allDeepChildrenGroups = new List<long>();
            var allChildrenGroups = new List<long>();

            foreach (var child in children)
            {
                // Collects every descendant of each child being removed.
                var childrenIds = _userGroupInUserGroupService.GetNestedGroupsInParent(child).Select(x => x.Id.Value).OrderByDescending(p => p);
                allChildrenGroups.AddRange(childrenIds);
            }

            // The siblings that stay are those returned by the call with the extra argument 1,
            // less the children being removed.
            var remainingChildren = _userGroupInUserGroupService.GetNestedGroupsInParent(currentParentGroupId, 1).Select(x => x.Id.Value).OrderByDescending(p => p).Except(children);
            foreach (var childrenId in remainingChildren)
            {
                // Descendants of the staying siblings stay reachable, so they are gathered for
                // exclusion.
                allDeepChildrenGroups.AddRange(_userGroupInUserGroupService.GetNestedGroupsInParent(childrenId).Select(x => x.Id.Value));
            }

            // Leaves only descendants that no staying sibling also reaches.
            var deepChilds = allChildrenGroups.Except(allDeepChildrenGroups);
            // Drops the descendants of the removed children that no remaining sibling also reaches,
            // and drops the removed children themselves. For example, parent 1
            // with children 2 and 3, 2 holding 4 and 3 holding 5: removing [2] leaves {3, 5}.
            return childrenGroups.Except(deepChilds).Except(children);
        }

        /// <summary>
        /// Only direct user-role rows are joined, so access gained through group membership is not
        /// found here. Distinct removes a user matched through several roles or features.
        /// </summary>
        private IEnumerable<User> GetUsersHavingAccessToApplicationFeatures(IEnumerable<ApplicationFeature> applicationFeature)
        {
            return (from users in _userService.GetAllActiveUsers()
                    join userRoles in _userRoleService.GetAll() on users.Id equals userRoles.UserId
                    join roles in _roleService.GetAll() on userRoles.RoleId equals roles.Id
                    join roleRightFeatures in _roleRightFeatureService.GetAll() on roles.Id equals roleRightFeatures.RoleId
                    join applicationFeatures in applicationFeature on roleRightFeatures.ApplicationFeatureId equals applicationFeatures.Id
                    select users).Distinct();
        }
    }
}
