using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Globalization;
using NLog;

namespace CalreVik.BLL.Services.Security.UserGroupManagement;

/// <inheritdoc />
public class UserGroupManagementService : IUserGroupManagementService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IUserGroupService _userGroupService;
    private readonly IUserInUserGroupService _userInUserGroupService;
    private readonly IUserGroupRoleService _userGroupRoleService;
    private readonly IUserGroupInUserGroupService _userGroupInUserGroupService;
    private readonly ITranslationUpdateService _translationUpdateService;

    public UserGroupManagementService(IUserGroupService userGroupService, IUserInUserGroupService userInUserGroupService,
        IUserGroupRoleService userGroupRoleService, IUserGroupInUserGroupService userGroupInUserGroupService,
        ITranslationUpdateService translationUpdateService)
    {
        _translationUpdateService = translationUpdateService;
        _userGroupService = userGroupService;
        _userInUserGroupService = userInUserGroupService;
        _userGroupRoleService = userGroupRoleService;
        _userGroupInUserGroupService = userGroupInUserGroupService;
    }

    /// <summary>
    /// A group that is not user deletable is the default application group and stays. Otherwise its user, role
    /// and nesting links are removed, then the group itself.
    /// </summary>
    public UserGroupManageResult UserGroupDelete(long id)
    {
        var result = new UserGroupManageResult { UserGroupId = id };
        try
        {
            var userGroup = _userGroupService.GetById(id, true);
            if (userGroup == null)
            {
                result.ActionStatus = UserGroupManageResultEnum.DeleteError;
                return result;
            }
            result.UserGroupName = userGroup.GetLabel();
            if (!userGroup.UserDeletable)
            {
                result.ActionStatus = UserGroupManageResultEnum.DefaultApplication;
                return result;
            }

            _userInUserGroupService.DeleteListPhysical(_userInUserGroupService.GetByUserGroupId(id).ToList());
            _userGroupRoleService.DeleteListPhysical(_userGroupRoleService.GetForUserGroup(id).ToList());
            _userGroupInUserGroupService.DeleteListPhysical(_userGroupInUserGroupService.GetByParentId(id)
                .Concat(_userGroupInUserGroupService.GetByChildId(id)).ToList());
            _userGroupService.DeletePhysical(userGroup);
            result.ActionStatus = UserGroupManageResultEnum.DeleteSuccess;
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error while deleting user group " + id);
            result.ActionStatus = UserGroupManageResultEnum.DeleteError;
        }
        return result;
    }

    /// <summary>
    /// Each group is deleted on its own; one failure does not stop the others.
    /// </summary>
    public IEnumerable<UserGroupManageResult> UserGroupsDelete(List<long> listId)
    {
        return listId.Select(UserGroupDelete).ToList();
    }

    /// <summary>
    /// A group without id is added, else updated; a name already used by another group saves nothing.
    /// </summary>
    public UserGroupManageResult Update(UserGroup userGroup)
    {
        var result = new UserGroupManageResult();
        if (userGroup == null)
        {
            result.ActionStatus = UserGroupManageResultEnum.Error;
            return result;
        }
        result.UserGroupName = userGroup.InternalName;
        if (_userGroupService.Exists(userGroup.InternalName, userGroup.Id))
        {
            result.UserGroupId = userGroup.Id;
            result.ActionStatus = UserGroupManageResultEnum.AlreadyExist;
            return result;
        }
        result.ActionStatus = userGroup.Id.HasValue ? UserGroupManageResultEnum.UpdateSuccess : UserGroupManageResultEnum.AddSuccess;
        // A group made here is visible (its roles are granted to its users) and deletable, as a role made on its page; an
        // edited group keeps what it was stored with.
        var stored = userGroup.Id.HasValue ? _userGroupService.GetById(userGroup.Id.Value) : null;
        userGroup.IsVisible = stored?.IsVisible ?? true;
        userGroup.UserDeletable = stored?.UserDeletable ?? true;
        _userGroupService.Save(userGroup);
        // The group's label and description are read from its translation, as a role's.
        _translationUpdateService.UpdateEntityTranslation(userGroup, new TranslationLabelValueHolder { MainLabel = userGroup.InternalName, Description = userGroup.InternalDescription });
        result.UserGroupId = userGroup.Id;
        return result;
    }
}
