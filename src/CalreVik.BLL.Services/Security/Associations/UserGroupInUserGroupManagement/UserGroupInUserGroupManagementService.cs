/*
 * Maintains parent-child links between user groups and decides whether parent links may be
 * removed. DeleteUserGroupInUserGroupForUserGroup deletes every link where a group is the child,
 * then every link where it is the parent, and reports failures as an Error status instead of
 * throwing. CheckIfPossibleToRemoveParentByChildren compares the administration security features
 * that a parent group gets through its roles with the features held by other groups that have
 * users, using the security, group and membership services.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Security.Associations.UserGroupInUserGroupManagement
{
    /// <summary>
    /// Service that manages Association between user group and user group
    /// </summary>
    public class UserGroupInUserGroupManagementService : IUserGroupInUserGroupManagementService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly CalreVik.BLL.Core.Services.Abstractions.IUserGroupInUserGroupService _userGroupInUserGroupService;
        private readonly IUserSecurityService _userSecurityService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IUserInUserGroupService _userInUserGroupService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IUserGroupService _userGroupService;


        /// <summary>
        /// Dependencies are stored without null checks.
        /// </summary>
        public UserGroupInUserGroupManagementService(CalreVik.BLL.Core.Services.Abstractions.IUserGroupInUserGroupService userGroupInUserGroupService,
             IUserSecurityService userSecurityService,
             CalreVik.BLL.Core.Services.Abstractions.IUserInUserGroupService userInUserGroupService,
             CalreVik.BLL.Core.Services.Abstractions.IUserGroupService userGroupService)
        {
            _userGroupInUserGroupService = userGroupInUserGroupService;
            _userSecurityService = userSecurityService;
            _userInUserGroupService = userInUserGroupService;
            _userGroupService = userGroupService;
        }

        public UserGroupInUserGroupManagementResult DeleteUserGroupInUserGroupForUserGroup(long userGroupId)
        {
            var result = new UserGroupInUserGroupManagementResult();

            try
            {
                // Child links are deleted first; if the parent-link step then fails, the child
                // links stay deleted and the result is Error.
                var childLinks = _userGroupInUserGroupService.GetByChildId(userGroupId);
                _userGroupInUserGroupService.DeleteListPhysical(childLinks.ToList());

                var parentLinks = _userGroupInUserGroupService.GetByParentId(userGroupId);
                _userGroupInUserGroupService.DeleteListPhysical(parentLinks.ToList());

                result.UserGroupInUserGroupManagementResultEnum = UserGroupInUserGroupManagementResultEnum.DeleteListSuccess;
            }
            catch (Exception ex)
            {
                result.UserGroupInUserGroupManagementResultEnum = UserGroupInUserGroupManagementResultEnum.Error;
                // The failure is logged as a warning and not rethrown; the caller learns of it
                // only from the result status.
                Logger.Warn(ex, $"Error while trying to delete the UserGroupInUserGroup associations for the userGroup with the Id : {userGroupId}");
            }

            return result;
        }

        /// <summary>
        /// Walks parentsId in order and returns at the first parent that both has administration
        /// features and has no users in its nested groups outside parentsId; that parent decides
        /// the answer. Parents lacking such features, or whose other nested groups have users, are
        /// passed over. If no parent decides, including when parentsId is empty, the result is
        /// true.
        /// </summary>
        public bool CheckIfPossibleToRemoveParentByChildren(long currentParentGroupId, List<long> parentsId)
        {
            foreach (var parentId in parentsId)
            {
                var listOfApplicationFeatures = new List<ApplicationFeature>();

                var userGroup = _userGroupService.GetById(parentId, false, false);
                // Role ids come from the group's owned roles and domains with duplicates removed,
                // and only features flagged IsAdministrationSecurityFeature count.
                var userAllowedRolsIds = _userSecurityService.GetOwnedRolesAndDomainsForUserGroup(parentId).Select(r => r.RoleId.Value).Distinct().OrderByDescending(p => p);
                var parentListOfApplicationFeatures = _userSecurityService.GetAllowedApplicationFeatures(userAllowedRolsIds).Where(af => af.IsAdministrationSecurityFeature).ToList();

                if (parentListOfApplicationFeatures.Any())
                {
                    //get all UserGroups that are linked to the parentId we want to remove.
                    var groupsUnderLyingParent = _userGroupInUserGroupService.GetNestedGroupsInParent(parentId).Select(x => x.Id.Value).Distinct();
                    //get all UserGroups with no link to the parentId we want to remove.
                    var groupsNotUnderLyingParent = groupsUnderLyingParent.Except(parentsId).ToList();

                    var usersInGroupsNotUnderLyingParent = _userInUserGroupService.GetAllUsersByUserGroup(groupsNotUnderLyingParent);
                    //there's no user in UserGroupInUserGroup where userGroup not under line the parent we want to delete.
                    if (!usersInGroupsNotUnderLyingParent.Any())
                    {
                        // Every group with users, except those in parentsId, adds its
                        // administration features to one shared pool, which is built only for this
                        // parent.
                        var userGroupsWithUsers = _userInUserGroupService.GetAllUserGroupsWithUsers().Except(parentsId);

                        // get all userGroup linked to the parentId
                        foreach (var userGroupId in userGroupsWithUsers)
                        {
                            var allowedRolsIds = _userSecurityService.GetOwnedRolesAndDomainsForUserGroup(userGroupId).Select(r => r.RoleId.Value).Distinct();
                            // The decision follows the loop: true when each parent feature is
                            // found in the pool by ApplicationFeature equality; e.g. parent
                            // feature A with pool {A, B} gives true, and pool {B} gives false.
                            var applicationFeatures = _userSecurityService.GetAllowedApplicationFeatures(allowedRolsIds).Where(af => af.IsAdministrationSecurityFeature).ToList();

                            // get all feature linked to each userGroup
                            listOfApplicationFeatures.AddRange(applicationFeatures);
                        }

                        //if all the feature linked to each userGroup is equivalent to the features of the parent then it's possible to remove the parent link to the UserGroupInUserGroup
                        return parentListOfApplicationFeatures.All(af => listOfApplicationFeatures.Distinct().Contains(af));
                    }
                }

            }
            return true;
        }
    }
}
