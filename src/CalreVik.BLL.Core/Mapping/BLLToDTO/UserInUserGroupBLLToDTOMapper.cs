/*
 * Maps a user's membership in a user group, carrying the membership id, user id and group id. The
 * entity is built with the user group service, which the mapper receives in its constructor and
 * forwards to every membership that ReverseMap creates; the forward direction needs no service.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
using CalreVik.BLL.Core.Entities.Security;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserInUserGroupBLLToDTOMapper : BaseMapper<UserInUserGroup, UserInUserGroupDTO>
{
    /// <summary>
    /// Read only when ReverseMap constructs a new UserInUserGroup.
    /// </summary>
    private readonly IUserGroupService _userGroupService;

    public UserInUserGroupBLLToDTOMapper(IUserGroupService userGroupService)
    {
        _userGroupService = userGroupService;
    }
    public override UserInUserGroupDTO Map(UserInUserGroup source)
    {
        UserInUserGroupDTO entity = new UserInUserGroupDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserInUserGroup ReverseMap(UserInUserGroupDTO source)
    {
        UserInUserGroup entity = new UserInUserGroup(_userGroupService);
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserInUserGroup source, UserInUserGroupDTO target)
    {
        target.Id = source.Id;
        target.UserId = source.UserId;
        target.UserGroupId = source.UserGroupId;
    }
    public override void ReverseMapToInstance(UserInUserGroupDTO source, UserInUserGroup target)
    {
        // ReverseMapToInstance overwrites all three ids, so applying it to an existing membership
        // moves it to whatever user and group the DTO names.
        target.Id = source.Id;
        target.UserId = source.UserId;
        target.UserGroupId = source.UserGroupId;
    }
}
