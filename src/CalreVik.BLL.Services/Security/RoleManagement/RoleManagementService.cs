/*
 * Deletes roles one at a time or in a batch, and creates or updates a single role. A deletion
 * first rejects roles flagged as not user-deletable and roles whose removal would leave a
 * security-related feature without another role held by an enabled user. That check goes through
 * CheckIfOtherRoleHasSecurityAccess and then CountUserByRole. If the checks pass, users and groups
 * left with no other role move to the "Everyone" role, and the role's rights and links are
 * removed. Its id is then stripped from users' startup-role settings and the role is marked
 * deleted. Update saves a role and its translation unless another role already uses the name.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Security.RoleManagement
{
    public class RoleManagementService : IRoleManagementService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserGroupRoleService _userGroupRoleService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly IDomainService _domainService;
        private readonly IUserService _userService;
        private readonly IRoleService _roleService;
        private readonly IUserRoleService _userRoleService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IRoleRightFeatureService _roleRightFeatureService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IRoleRightMetadataService _roleRightMetadataService;
        private readonly IUserSettingService _userSettingService;

        /// <summary>
        /// Only stores the injected services; nothing is queried until a public method runs.
        /// </summary>
        public RoleManagementService
        (IRoleService roleServices, 
            IUserRoleService userRoleService,
            ITranslationUpdateService translationUpdateService,
            IRoleRightFeatureService roleRightFeatureService,
            IUserGroupRoleService userGroupRoleService,
            IUserInUserGroupService userInUserGroupService,
            IDomainService domainService,
            IUserService userService,
            IApplicationFeatureService applicationFeatureService,
            IRoleRightMetadataService roleRightMetadataService,
            IUserSettingService userSettingService)
        {
            _userGroupRoleService = userGroupRoleService;
            _userInUserGroupService = userInUserGroupService;
            _domainService = domainService;
            _userService = userService;
            _applicationFeatureService = applicationFeatureService;
            _roleRightMetadataService = roleRightMetadataService;
            _userSettingService = userSettingService;

            _roleService = roleServices;
            _userRoleService = userRoleService;
            _translationUpdateService = translationUpdateService;
            _roleRightFeatureService = roleRightFeatureService;
        }

        // This function is made to find if application features have no users
        private List<ApplicationFeature> CountUserByRole(IEnumerable<RoleRightFeature> otherRolesSecurityAccess)
        {
            // Totals, per application feature id, the enabled users who reach each given role
            // right, either directly or through a user group. It returns the features whose total
            // is zero; an empty input gives an empty list.
            List<ApplicationFeature> applicationFeaturesList = new List<ApplicationFeature>();
            Dictionary<long, int> featureIdAndUserCount = new Dictionary<long, int>();
            foreach (RoleRightFeature otherRolesSecurityAccesses in otherRolesSecurityAccess)
            {
                // Users linked straight to the role; disabled accounts are loaded but not counted.
                var userRoles = _userRoleService.GetByRoleId(otherRolesSecurityAccesses.RoleId);
                var enabledRoleUsers = new List<User>();
                foreach (UserRole ur in userRoles)
                {
                    var user = _userService.GetById(ur.UserId.Value, false, false);
                    if (user.AccountEnabled)
                        enabledRoleUsers.Add(user);
                }
                // Counts are summed, not deduplicated, so a user holding two of the roles, or one
                // role both directly and through a group, is counted more than once. The caller
                // only tests whether a total is zero.
                if (!featureIdAndUserCount.ContainsKey(otherRolesSecurityAccesses.ApplicationFeatureId))
                    featureIdAndUserCount.Add(otherRolesSecurityAccesses.ApplicationFeatureId, enabledRoleUsers.Count());
                else
                    featureIdAndUserCount[otherRolesSecurityAccesses.ApplicationFeatureId] = featureIdAndUserCount[otherRolesSecurityAccesses.ApplicationFeatureId] + enabledRoleUsers.Count();

                // Grouping by UserGroupId gives one entry per group, so a group linked to the role
                // in several domains is counted once for that role.
                var rolesGroup = _userGroupRoleService.GetByRoleId(otherRolesSecurityAccesses.RoleId)
                    .GroupBy(userGroupRole => userGroupRole.UserGroupId)
                   .Select(g => new { UsergroupId = g.Key });

                foreach (var role in rolesGroup)
                {
                    var userInUserGroup = _userInUserGroupService.GetByUserGroupId(role.UsergroupId);
                    var enabledGroupUsers = new List<User>();
                    foreach (UserInUserGroup uiug in userInUserGroup)
                    {
                        var user = _userService.GetById(uiug.UserId.Value, false, false);
                        if (user.AccountEnabled)
                            enabledGroupUsers.Add(user);
                    }
                    if (!featureIdAndUserCount.ContainsKey(otherRolesSecurityAccesses.ApplicationFeatureId))
                        featureIdAndUserCount.Add(otherRolesSecurityAccesses.ApplicationFeatureId, enabledGroupUsers.Count());
                    else
                        featureIdAndUserCount[otherRolesSecurityAccesses.ApplicationFeatureId] = featureIdAndUserCount[otherRolesSecurityAccesses.ApplicationFeatureId] + enabledGroupUsers.Count();
                }
            }
            // Example: feature 7 reached by role A with one enabled user totals 1 and is left out.
            // Feature 9 reached only by role B, whose two users are disabled, totals 0 and is
            // returned.
            foreach (var i in featureIdAndUserCount)
            {
                if (i.Value == 0)
                    applicationFeaturesList.Add(_applicationFeatureService.GetById(i.Key));
            }
            return applicationFeaturesList;
        }

        // Check if at least one role have access to important features
        private bool CheckIfOtherRoleHasSecurityAccess(Role currentRole)
        {
            // Returns true when deleting currentRole still leaves each security feature it grants
            // to some other role. Several queries load every role and every role right up front.
            var rolesAvail = _roleService.GetAll();
            var roleRightsAcces = _roleRightFeatureService.GetAll();
            var rolesSecurityFeatures = _applicationFeatureService.GetAllFeaturesRelatedToSecurity();

            var applicationFeaturesSecurityIds = rolesSecurityFeatures.Select(af => af.Id.GetValueOrThrow("Impossible to retrieve application feature id")).ToList();
   
            // The role's rights limited to security features; this Where is deferred, so it is
            // re-evaluated each time it is enumerated below.
            IEnumerable<RoleRightFeature> currentRoleRightAccess = _roleRightFeatureService.GetForRoleId(currentRole.Id.Value).Where(rrf => applicationFeaturesSecurityIds.Contains(rrf.ApplicationFeatureId));

            var joinSecurityAcces = currentRoleRightAccess
                    .Join(rolesSecurityFeatures,
                        roleRightAccess => roleRightAccess.ApplicationFeatureId,
                        applicationFeatureSecurity => applicationFeatureSecurity.Id.Value,
                        (roleRightAccess, applicationFeatureSecurity) => new
                        {
                            ApplicationFeature = applicationFeatureSecurity,
                            RoleRightFeature = roleRightAccess,
                        }
                    );
            var applicationFeaturesListClean = new List<ApplicationFeature>();
            // A role granting no security feature leaves the list empty, and the method returns
            // true.
            if (joinSecurityAcces.Any())
            {
                // Security rights of every other role; rights whose RoleId matches no loaded role
                // are dropped by the first join.
                var otherRolesSecurityAccess = roleRightsAcces
                    .Join(rolesAvail,
                        right => right.RoleId,
                        role => role.Id,
                        (right, role) =>
                            new
                            {
                                right,
                                role
                            })
                    .Where(a => a.role.Id != currentRole.Id.Value)
                    .Join(rolesSecurityFeatures,
                        a => a.right.ApplicationFeatureId,
                        feature => feature.Id,
                        (a, feature) => a.right)
                    .ToList();

                // No other role grants any security feature, so each security feature of the
                // current role would be lost and the result is false.
                if (!otherRolesSecurityAccess.Any())
                {
                    foreach (var jsa in joinSecurityAcces)
                    {
                        applicationFeaturesListClean.Add(jsa.ApplicationFeature);
                    }
                    return !applicationFeaturesListClean.Any();
                }
                else
                {
                    // A security feature of the current role that no other role grants is enough
                    // to refuse the deletion.
                    foreach (RoleRightFeature itemOSA in currentRoleRightAccess)
                    {
                        if (!otherRolesSecurityAccess.Any(o => o.ApplicationFeatureId == itemOSA.ApplicationFeatureId))
                        {
                            var applicationFeature = _applicationFeatureService.GetById(itemOSA.ApplicationFeatureId);

                            applicationFeaturesListClean.Add(applicationFeature);
                        }
                    }

                    // When every feature is covered, the covering roles must also be held by
                    // enabled users. The count runs over all other roles' security rights, so a
                    // security feature whose only roles have no enabled users refuses the deletion
                    // even if the current role does not grant it.
                    if (!applicationFeaturesListClean.Any())
                    {
                        applicationFeaturesListClean = CountUserByRole(otherRolesSecurityAccess);
                    }
                }
            }
            return !applicationFeaturesListClean.Any();
        }

        public RolesManageResult RoleDelete(long id, long userId)
        {
            var rolesManageResult = new RolesManageResult();

            Role roleToDelete = _roleService.GetById(id);

            // Receives users and groups left without a role; it is dereferenced only when such a
            // user or group exists.
            Role defaultRoleInApplication = _roleService.GetByName("Everyone");
            // An unknown id, or a role without an id, returns a result with only default values.
            if (roleToDelete != null && roleToDelete.Id != null)
            {
                rolesManageResult.RoleName = roleToDelete.GetLabel();
                rolesManageResult.RoleId = roleToDelete.Id.Value;
                if (!roleToDelete.UserDeletable)
                {
                    rolesManageResult.ActionStatus = RoleManageResultEnum.DeleteErrorNonDeletable;
                    return rolesManageResult;
                }

                // Both refusals return before anything is changed.
                if (!CheckIfOtherRoleHasSecurityAccess(roleToDelete))
                {
                    rolesManageResult.ActionStatus = RoleManageResultEnum.DeleteErrorFeature;
                    return rolesManageResult;
                }

                // UserWithDefaultRight holds the ids of users that were given the Everyone role.
                rolesManageResult.UserWithDefaultRight = DeleteOrModifyRoleForUser(roleToDelete, defaultRoleInApplication);
                DeleteOrModifyRoleForUserGroup(roleToDelete, defaultRoleInApplication);

                DeleteDefaultDomainAndRolesAfterDeleteRole(roleToDelete.Id.Value);

                // The role itself is only marked with the deleting user's id and saved. Its
                // rights, user links, group links and emptied startup settings are deleted
                // physically.
                roleToDelete.MarkForDeletion(userId);
                _roleService.Save(roleToDelete);

                rolesManageResult.ActionStatus = RoleManageResultEnum.DeleteSuccess;
                rolesManageResult.RefreshPortal = true;
            }
            return rolesManageResult;
        }

        // Remove the deleted role from the users' selected startup roles
        private void DeleteDefaultDomainAndRolesAfterDeleteRole(long deletedRoleId)
        {
            // Example: deleting role 3 turns a setting "3,5,3" into "5", while a setting "3" is
            // deleted outright.
            List<UserSetting> userSettingToSave = new List<UserSetting>();
            List<UserSetting> userSettingToBedeleted = new List<UserSetting>();

            var usrSrUs = _userSettingService.GetAll().ToList();
            var usersettingSR = usrSrUs.Where(us => us.SettingKey == "Usr_SelectedStartupRoles");

            bool changed = false;
            foreach (var userSRUs in usersettingSR)
            {
                string valueUS = userSRUs.GetStringValue();
                if (!string.IsNullOrEmpty(valueUS))
                {
                    // Each entry must parse as a long; long.Parse throws otherwise, and since
                    // saving happens after the loop, no setting is then written.
                    var rolesId = valueUS.Split(',').Select(r => long.Parse(r)).ToList();
                    // List.Remove drops only the first match, so the loop clears repeated ids.
                    while (rolesId.Contains(deletedRoleId))
                    {
                        rolesId.Remove(deletedRoleId);
                        changed = true;
                    }
                    if (changed)
                    {
                        // A list left empty deletes the setting rather than saving an empty value.
                        if (rolesId.Any())
                        {
                            var value_str = string.Join(",", rolesId);
                            userSRUs.SetValue(value_str);
                            userSettingToSave.Add(userSRUs);
                        }
                        else
                            userSettingToBedeleted.Add(userSRUs);
                    }
                    // Reset so the next setting is judged on its own ids.
                    changed = false;
                }
                
            }
            if (userSettingToSave.Any())
                _userSettingService.SaveList(userSettingToSave);
            if (userSettingToBedeleted.Any())
                _userSettingService.DeleteListPhysical(userSettingToBedeleted);
        }

        private List<long> DeleteOrModifyRoleForUser(Role role, Role defaultRoleInApplication)
        {
            var commonDomain = _domainService.GetCommonDomain();

            IEnumerable<UserRole> userRoles = _userRoleService.GetByRoleId(role.Id.Value);
            // One entry per user even when the user holds this role in several domains.
            var usersIdToChange = userRoles.Select(ur => ur.UserId).Distinct().ToList();
            var defaultRolesForUsers = new List<UserRole>();

            foreach (long? userId in usersIdToChange)
            {
                var rolesForUser = _userRoleService.GetForUser(userId);
                // A user whose every link, in any domain, is to this role would be left with none,
                // and gets a single Everyone link in the common domain.
                if (rolesForUser.All(ur => ur.RoleId == role.Id))
                {
                    defaultRolesForUsers.Add(new UserRole(_roleService, _domainService)
                    {
                        RoleId = defaultRoleInApplication.Id.Value,
                        UserId = userId,
                        DomainId = commonDomain.Id
                    });
                }
            }

            // Delete all rights to the role
            var roleAccesses = _roleRightFeatureService.GetForRoleId(role.Id.Value);
            // Feature rights and metadata rights of the role are removed physically, then the user
            // links, and only then are the new Everyone links saved.
            _roleRightFeatureService.DeleteListPhysical(roleAccesses);
            var roleMetadataAccesses = _roleRightMetadataService.GetForRoleId(role.Id.Value).ToList();
            _roleRightMetadataService.DeleteListPhysical(roleMetadataAccesses);

            _userRoleService.DeleteListPhysical(userRoles.ToList());
            _userRoleService.SaveList(defaultRolesForUsers);
            // Only users that received the Everyone link are returned.
            return defaultRolesForUsers.Select(dur => dur.UserId.Value).ToList();
        }

        private void DeleteOrModifyRoleForUserGroup(Role role, Role defaultRoleInApplication)
        {
            IEnumerable<UserGroupRole> userGroupRoles = _userGroupRoleService.GetByRoleId(role.Id.Value);
            var groupRolesToAdd = new List<UserGroupRole>();
            foreach (UserGroupRole userGroupRole in userGroupRoles)
            {
                // if this role is the only one for this group
                if(_userGroupRoleService.GetForUserGroup(userGroupRole.UserGroupId).All(ugr => ugr.RoleId == role.Id))
                {
                    // One replacement per deleted link, keeping that link's domain, so a group
                    // holding only this role in two domains gets Everyone in both.
                    groupRolesToAdd.Add(new UserGroupRole(userGroupRole.UserGroupId, 
                        defaultRoleInApplication.Id.Value, userGroupRole.DomainId));
                }
            }
            // Deletion must follow the loop. Otherwise GetForUserGroup would return nothing, All
            // would be true for it, and every group would get the Everyone role.
            _userGroupRoleService.DeleteListPhysical(userGroupRoles.ToList());
            _userGroupRoleService.SaveList(groupRolesToAdd);
        }

        public IEnumerable<RolesManageResult> RolesDelete(List<long> listId, long userId)
        {
            var rolesManageResult = new List<RolesManageResult>();
            // Roles are deleted in list order, and each result carries its own status. An
            // exception from one deletion ends the whole batch.
            foreach (long id in listId)
            {
                rolesManageResult.Add(RoleDelete(id, userId));
            } 
            return rolesManageResult;
        }

        public RolesManageResult Update(IParameterElementModel roleActionViewModel)
        {
            var result = new RolesManageResult();
            // A null model yields Error with no role id or name.
            if (roleActionViewModel == null)
            {
                result.ActionStatus = RoleManageResultEnum.Error;
                return result;
            }

            // Trimming happens before the existence check and the save, so stray spaces do not
            // make two names differ.
            roleActionViewModel.InternalName = roleActionViewModel.InternalName.SafeTrim();
            roleActionViewModel.InternalDescription = roleActionViewModel.InternalDescription.SafeTrim();

            Role newRole;

            if (!roleActionViewModel.Id.HasValue)
            {
                newRole = new Role();
                newRole.SetInternalFields(roleActionViewModel.InternalName, roleActionViewModel.InternalDescription);
                newRole.UserDeletable = true;
                newRole.IsVisible = true;
                result.ActionStatus = RoleManageResultEnum.AddSuccess;
            }
            else
            {
                // In this method the existing role's internal fields are not set; the new name and
                // description reach it only through the translation update below.
                newRole = _roleService.GetById(roleActionViewModel.Id.GetValueOrThrow());
                result.ActionStatus = RoleManageResultEnum.UpdateSuccess;
            }

            // On a name clash nothing is saved. The returned id comes from the first role whose
            // internal name or label equals the requested name, and the status becomes
            // AlreadyExist even for an update.
            if (_roleService.Exists(roleActionViewModel.InternalName, roleActionViewModel.Id))
            {
                newRole = _roleService.GetAll().First(r => r.InternalName == roleActionViewModel.InternalName || r.GetLabel() == roleActionViewModel.InternalName);
                result.RoleName = roleActionViewModel.InternalName;
                result.ActionStatus = RoleManageResultEnum.AlreadyExist;
            }
            else
            {
                // Saved before the translation update and before Id is read at the end, so a new
                // role has been persisted by then.
                _roleService.Save(newRole);
                var roleTranslation = new TranslationLabelValueHolder() { Description = roleActionViewModel.InternalDescription, MainLabel = roleActionViewModel.InternalName };
                _translationUpdateService.UpdateEntityTranslation(newRole, roleTranslation);
                result.RoleName = newRole.GetLabel();
            }

            // Id.Value is read in both branches: the saved role, or the clashing one.
            result.RoleId = newRole.Id.Value;
            return result;
        }
    }
}
