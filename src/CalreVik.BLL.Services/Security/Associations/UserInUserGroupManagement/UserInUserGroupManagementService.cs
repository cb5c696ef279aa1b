/*
 * Removes user-to-user-group association rows in bulk, either for one user, for a list of users,
 * or for one user group. Each method fetches the matching rows from the injected association
 * service and deletes them physically as one list. Any exception is caught and logged as a
 * warning, and the method returns Error instead of DeleteListSuccess. Callers must therefore check
 * the returned result rather than expect an exception.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Security.Associations.UserInUserGroupManagement;

/// <summary>
/// Service that is responsible for deleting and creating userInUserGroups
/// </summary>
public class UserInUserGroupManagementService : IUserInUserGroupManagementService
{
    private readonly IUserInUserGroupService _userInUserGroupService;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserInUserGroupManagementService"/> class.
    /// </summary>
    /// <param name="userInUserGroupService">The userInUserGroupservice.</param>
    public UserInUserGroupManagementService(IUserInUserGroupService userInUserGroupService)
    {
        _userInUserGroupService = userInUserGroupService;
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Remove all userGroups for a user
    /// </summary>
    /// <param name="userId">id of user</param>
    public UserInUserGroupManagementResult RemoveUserFromUserGroups(long userId)
    {
        var result = new UserInUserGroupManagementResult();

        try
        {
            var entries = _userInUserGroupService.GetForUser(userId);
            // The delete runs only after the fetch succeeds, so a failed lookup deletes nothing.
            _userInUserGroupService.DeleteListPhysical(entries);
            result.UserInUserGroupManagementResultEnum = UserInUserGroupManagementResultEnum.DeleteListSuccess;
        }
        catch (Exception e)
        {
            result.UserInUserGroupManagementResultEnum = UserInUserGroupManagementResultEnum.Error;
            // The exception is logged and not rethrown, so the Error value is the caller's only
            // signal of failure.
            Logger.Warn(e, $"Error while trying to delete the UserInUserGroups associations for the user with the Id : {userId}");
        }

        return result;
    }

    /// <summary>
    /// Remove all userGroups for a list of users
    /// </summary>
    /// <param name="userIds">ids of user</param>
    public UserInUserGroupManagementResult RemoveUsersFromUserGroups(List<long> userIds)
    {
        var result = new UserInUserGroupManagementResult();

        try
        {
            // Every association is loaded and then filtered in memory against the id list. An
            // empty userIds list matches no rows, so an empty list reaches the delete.
            var entries = _userInUserGroupService.GetAll().Where(uiug => userIds.Contains(uiug.UserId.GetValueOrThrow())).ToList();
            _userInUserGroupService.DeleteListPhysical(entries);
            result.UserInUserGroupManagementResultEnum = UserInUserGroupManagementResultEnum.DeleteListSuccess;
        }
        catch (Exception e)
        {
            result.UserInUserGroupManagementResultEnum = UserInUserGroupManagementResultEnum.Error;
            // The ids are joined with commas, so ids 3 and 7 are logged as "3,7".
            Logger.Warn(e, "Error while trying to delete the UserInUserGroups associations for the user with the Id : " + string.Join(",", userIds));
        }

        return result;
    }

    /// <summary>
    /// Remove all users for a user group
    /// </summary>
    /// <param name="userGroupId">id of user group</param>
    public UserInUserGroupManagementResult RemoveAllUsersFromUserGroup(long userGroupId)
    {
        var result = new UserInUserGroupManagementResult();

        try
        {
            var userInUserGroup = _userInUserGroupService.GetByUserGroupId(userGroupId);
            // The rows for the group are turned into a list before the delete call, which takes a
            // list.
            _userInUserGroupService.DeleteListPhysical(userInUserGroup.ToList());
            result.UserInUserGroupManagementResultEnum = UserInUserGroupManagementResultEnum.DeleteListSuccess;
        }
        catch (Exception e)
        {
            // A failure in either the lookup or the delete lands here.
            result.UserInUserGroupManagementResultEnum = UserInUserGroupManagementResultEnum.Error;
            Logger.Warn(e, $"Error while trying to delete the UserInUserGroup associations for the userGroup with the Id : {userGroupId}");
        }

        return result;
    }
}
