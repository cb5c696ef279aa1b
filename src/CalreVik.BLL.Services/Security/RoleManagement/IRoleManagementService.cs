using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Security.RoleManagement;

/// <summary>
/// Role deletion records the requesting user; the list delete returns one result per role.
/// </summary>
public interface IRoleManagementService
{

    /// <summary>
    /// Function to delete a role
    /// </summary>
    /// <param name="id">id of role</param>
    /// <param name="userId">user requesting the deletion</param>
    /// <returns>return the result of the delete</returns>
    RolesManageResult RoleDelete(long id, long userId);

    /// <summary>
    /// Function to delete multiple roles
    /// </summary>
    /// <param name="listId">list of id of roles to delete</param>
    /// <param name="userId">user requesting the deletion</param>
    IEnumerable<RolesManageResult> RolesDelete(List<long> listId, long userId);

    /// <summary>
    /// The same model is used for both add and update, and the result reports which one took place.
    /// </summary>
    RolesManageResult Update(IParameterElementModel roleActionViewModel);
    
}

/// <summary>
/// DeleteErrorFeature and DeleteErrorNonDeletable tell apart why a delete was refused. Error has no
/// LocalizedDescription, so it carries no localized message. Keep the explicit values stable.
/// </summary>
public enum RoleManageResultEnum {
    /// <summary>
    /// Role removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesDelete", "deleteRoleSuccess")]
    DeleteSuccess = 0,

    /// <summary>
    /// Roles list removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesDelete", "deleteRolesSuccess")]
    DeleteSuccessMultiple = 1,

    /// <summary>
    /// A role has been added successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesCreate", "addSuccess")]
    AddSuccess = 2,

    /// <summary>
    /// A role has been updated successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesCreate", "updateSuccess")]
    UpdateSuccess = 3,

    /// <summary>
    /// Something wrong happened during role removal.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesDelete", "deleteRoleError")]
    DeleteError = 4,
        
    /// <summary>
    /// Something wrong happened during role removal.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesDelete", "DeleteErrorFeature")]
    DeleteErrorFeature = 5,

    /// <summary>
    /// Something wrong happened during roles removal.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesDelete", "DeleteErrorMultiple")]
    DeleteErrorMultiple = 6,

    /// <summary>
    /// The role can't be deleted.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesDelete", "DeleteErrorNonDeletable")]
    DeleteErrorNonDeletable = 7,

    /// <summary>
    /// Something wrong happened during the communication with DB.
    /// </summary>
    Error = 8,

    /// <summary>
    /// A role already exists or has been deleted but is still in the database.
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesCreate", "roleExist")]
    AlreadyExist =9,

    /// <summary>
    /// The role is already deleted but is still in the database
    /// </summary>
    [LocalizedDescription("UI.Administration.RolesDelete", "roleAlreadyDeleted")]
    IsDeleted =10


}
