using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Security.UserGroupManagement;

/// <summary>
/// Deleting a list returns one result per user group, so one failure does not hide the others.
/// </summary>
public interface IUserGroupManagementService
{

    /// <summary>
    /// Function to delete an user group by id
    /// </summary>
    /// <param name="id">id of user group</param>
    UserGroupManageResult UserGroupDelete(long id);

    /// <summary>
    /// Function to delete a list of user group
    /// </summary>
    /// <param name="listId">id of the user group list</param>
    IEnumerable<UserGroupManageResult> UserGroupsDelete(List<long> listId);

    /// <summary>
    /// Both add and update go through this, and it reports AddSuccess or UpdateSuccess.
    /// </summary>
    UserGroupManageResult Update(UserGroup userGroup);

}

/// <summary>
/// DefaultApplication is returned when the delete targets the default application group, which
/// cannot be deleted.
/// </summary>
public enum UserGroupManageResultEnum
{
    /// <summary>
    /// User group removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsDelete","deleteUserGroupSuccess")]
    DeleteSuccess = 0,
    /// <summary>
    /// UserGroups list removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsDelete","deleteUserGroupsSuccess")]
    DeleteSuccessMultiple = 1,
    /// <summary>
    /// A user group already exists or has been deleted but is still in the database.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsCreate","userGroupExist")]
    AlreadyExist = 2,
    /// <summary>
    /// Something wrong happened during user group removal.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsDelete","deleteUserGroupError")]
    DeleteError = 3,
    /// <summary>
    /// Something wrong happened during user groups removal.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsDelete","deleteUserGroupsError")]
    DeleteErrorMultiple = 4,

    /// <summary>
    /// A user group has been added successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsCreate","addSuccess")]
    AddSuccess = 5,

    /// <summary>
    /// A user group has been updated successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsCreate","updateSuccess")]
    UpdateSuccess = 6,
    
    /// <summary>
    /// The user group is the default application user group so it can't be deleted.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsDelete","defaultApplication")]
    DefaultApplication = 7,

    /// <summary>
    /// Something wrong happened during user group delete.
    /// </summary>
    [LocalizedDescription("UI.Administration.UsersGroupsDelete","error")]
    Error = 8,
}
