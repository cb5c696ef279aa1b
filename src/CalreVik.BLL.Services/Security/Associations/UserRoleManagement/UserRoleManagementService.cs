using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Extensions;
using Microsoft.IdentityModel.Tokens;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Security.Associations.UserRoleManagement;

/// <summary>
/// Service that is responsible for deleting and creating user roles
/// </summary>
public class UserRoleManagementService : IUserRoleManagementService
{
    private readonly IUserRoleService _userRoleService;
    private readonly IUserService _userService;
    private readonly IUserSecurityService _userSecurityService;
    private readonly IRoleService _roleService;
    private readonly IDomainService _domainService;

    /// <summary>
    /// Service that is responsible for deleting and creating user roles
    /// </summary>
    public UserRoleManagementService(
        IUserRoleService userRoleService,
        IUserService userService,
        IUserSecurityService userSecurityService,
        IRoleService roleService,
        IDomainService domainService)
    {
        _userRoleService = userRoleService;
        _userService = userService;
        _userSecurityService = userSecurityService;
        _roleService = roleService;
        _domainService = domainService;
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Add default UserRole entity for the user (if the user has no UserRole entry in DB)
    /// </summary>
    /// <param name="userId">id of user</param>
    public void AddDefaultUserRoleForUser(long userId)
    {
        // Only the role named "Everyone" in the common domain is used as the default; if either is
        // missing the user is left with no role at all and only a warning is logged.
        Logger.Info("Trying to recover the role everyOne and the common domain to create the association");
        var everyOneRole = _roleService.GetByName("Everyone");
        var commonDomain = _domainService.GetCommonDomain();

        if (everyOneRole is null || commonDomain is null)
        {
            Logger.Warn($"Unable to find the default role or the common domain to associate them to the user with id {userId}");
            return;
        }

        var userRole = new UserRole(_roleService, _domainService)
        {
            RoleId = everyOneRole.Id,
            DomainId = commonDomain.Id,
            UserId = userId
        };
        
        // A failed save is logged and swallowed, so callers such as DeleteUserRolesForDomain still
        // report DeleteListSuccess even when the default role was not restored.
        try
        {
            _userRoleService.Save(userRole);
        }
        catch (Exception e)
        {
            Logger.Warn(e, $"Error while trying to associate the default UserRole association with roleId {everyOneRole.Id} " +
                           $"and domainId {commonDomain.Id} " +
                           $"for the user with the Id : {userId}");
        }
    }

    /// <summary>
    /// Delete all entries in UserRole linked to a specific users
    /// </summary>
    /// <param name="userId">Id of users to delete</param>
    public UserRoleManagementResult DeleteUserRolesForUser(long userId)
    {
        var result = new UserRoleManagementResult();

        try
        {
            var entries = _userRoleService.GetForUser(userId);
            _userRoleService.DeleteListPhysical(entries.ToList());
            result.UserRoleManagementResultEnum = UserRoleManagementResultEnum.DeleteListSuccess;
        }
        catch(Exception e)
        {
            result.UserRoleManagementResultEnum = UserRoleManagementResultEnum.Error;
            Logger.Warn(e, $"Error while trying to delete the UserRoles associations for the user with the Id : {userId}");
        }

        return result;
    }

    /// <summary>
    /// Delete a userRole and add the default role if the user has no userRole left
    /// </summary>
    /// <param name="userRoleId">Id of userRole to delete</param>
    public UserRoleManagementResult DeleteUserRolesForDomain(long userRoleId)
    {
        var result = new UserRoleManagementResult();

        try
        {
            var userRole = _userRoleService.GetById(userRoleId);
            // A null or missing userRole is not checked before it is wrapped in the list; any
            // exception from here on is turned into an Error result.
            _userRoleService.DeleteListPhysical(new List<UserRole>() { userRole });

            // The check runs after the physical delete, so an empty result here means the deleted
            // entry was the user's last role. It loads every UserRole and filters in memory.
            if (!_userRoleService.GetAll().Where(x => x.UserId == userRole.UserId).ToList().Any())
            {
                // GetValueOrThrow makes a UserRole with no UserId fail here; the catch below then
                // reports Error even though the delete above has already happened.
                AddDefaultUserRoleForUser(userRole.UserId.GetValueOrThrow());
                result.DefaultRoleAdded = true;
            }

            result.UserRoleManagementResultEnum = UserRoleManagementResultEnum.DeleteListSuccess;
        }
        catch(Exception e)
        {
            result.UserRoleManagementResultEnum = UserRoleManagementResultEnum.Error;
            Logger.Warn(e, $"Error while trying to delete the UserRoles associations for the domain with the UserRoleId : {userRoleId}");
        }

        return result;
    }

    /// <summary>
    /// Delete all entries in UserRole linked to a specific users
    /// </summary>
    /// <param name="userIds">Ids of users to delete</param>
    public UserRoleManagementResult DeleteUserRolesForUsers(List<long> userIds)
    {
        var result = new UserRoleManagementResult();

        try
        {
            // Loads all UserRole entries and filters in memory; an entry without a UserId throws
            // and aborts the whole batch, so nothing is deleted for any user in the list.
            var entries = _userRoleService.GetAll().Where(ur => userIds.Contains(ur.UserId.GetValueOrThrow())).ToList();
            _userRoleService.DeleteListPhysical(entries);
            result.UserRoleManagementResultEnum = UserRoleManagementResultEnum.DeleteListSuccess;
        }
        catch (Exception e)
        {
            result.UserRoleManagementResultEnum = UserRoleManagementResultEnum.Error;
            Logger.Warn(e, "Error while trying to delete the UserRoles associations for the users with Ids : " + string.Join(",", userIds));
        }

        return result;
    }

    /// <summary>
    /// Check if the user Ids to delete are the last user that have access to the security area
    /// </summary>
    /// <param name="userIdToDelete">Id of user to delete</param>
    /// <returns>True if other users keep the security access of the users to delete</returns>
    public bool CheckIfOtherUsersHaveSameSecurityAccess(IEnumerable<long> userIdToDelete)
    {
        // Only active users count, both as users being deleted and as users who could keep
        // administration access.
        var users = _userService.GetAllActiveUsers().ToList();

        //Find all securityFeatures for the user to delete
        var securityFeaturesForUserToDelete =
            users.Where(x => x.Id.HasValue && userIdToDelete.Contains(x.Id.Value))
                .ToList().SelectMany(y => _userSecurityService.GetOwnedRoles(y).ToList())
                .ToList();

        //filter all applicationFeatures to find the Security feature
        var applicationFeatures = _userSecurityService.GetAllowedApplicationFeatures(securityFeaturesForUserToDelete)
            .Where(af => af.IsAdministrationSecurityFeature).ToList();

        ///If there is no security features for the user,return true;
        if (!applicationFeatures.Any())
        {
            // True means the deletion is allowed: the users being removed hold no administration
            // feature, so nobody loses access. An empty id list also ends here.
            return true;
        }

        // Users whose Id has no value are left out of both groups.
        var otherUsers = users.Where(x => x.Id.HasValue && !userIdToDelete.Contains(x.Id.Value)).ToList();

        //Find all securityFeatures for other user than the user that will be delete
        var securityFeaturesOnOtherUsers = otherUsers.Select(user => new { user, roles = _userSecurityService.GetOwnedRoles(user) })
            .SelectMany(a => _userSecurityService.GetAllowedApplicationFeatures(a.roles)
                .Where(af => af.IsAdministrationSecurityFeature)
                .Select(securityApplicationFeature => securityApplicationFeature)).Distinct().ToList();

        // Every administration feature held by the deleted users must still be held by at least
        // one remaining active user; a feature held only by the deleted users gives false.
        return applicationFeatures.All(af => securityFeaturesOnOtherUsers.Contains(af));
    }

    public bool CheckIfOtherUsersHaveSameSecurityAccessByRoles(IEnumerable<long> userRolesIdsToDelete)
    {
        // Works on UserRole ids, not user ids, so a user who keeps other roles still counts as a
        // holder below.
        var rolesFromUserRolesToDelete = _userRoleService.GetRolesIds(userRolesIdsToDelete).ToList();

        //filter all applicationFeatures to find the Security feature
        var applicationFeatures = _userSecurityService.GetAllowedApplicationFeatures(rolesFromUserRolesToDelete)
            .Where(af => af.IsAdministrationSecurityFeature).ToList();

        ///If there is no security features for the user,return true;
        if (!applicationFeatures.Any())
        {
            return true;
        }

        var users = _userService.GetAllActiveUsers().ToList();

        //Find all userRoles for other user than the user that will be delete
        var userRoles = _userRoleService.GetAll().Where(x => !userRolesIdsToDelete.Contains(x.Id.Value));

        //Find all securityFeatures for other user than the user that will be delete
        // Each remaining user-role row counts with its own role and the roles its user holds
        // through visible groups, not with the rows being removed.
        var securityFeaturesOnOtherUsers = users.Join(userRoles, user => user.Id, userRole => userRole.UserId, (user, userRole) => new { user, userRole })
            .Select(a => new { a, roles = _userRoleService.GetRolesIds(new[] { a.userRole.Id.Value })
                .Concat(_userService.GetById(a.user.Id.Value, false, true).UserInUserGroups.Where(ug => ug.UserGroup.IsVisible)
                    .SelectMany(ug => _userSecurityService.GetOwnedRolesAndDomainsForUserGroup(ug.UserGroupId.Value)).Select(rd => rd.RoleId.Value)).ToList() })
            .SelectMany(a => _userSecurityService.GetAllowedApplicationFeatures(a.roles)
                .Where(af => af.IsAdministrationSecurityFeature)
                .Select(securityApplicationFeature => securityApplicationFeature)).Distinct().ToList();

        // Same rule as CheckIfOtherUsersHaveSameSecurityAccess: true only if every administration
        // feature granted by the roles being removed is still held by some remaining user.
        return applicationFeatures.All(af => securityFeaturesOnOtherUsers.Contains(af));
    }
}
