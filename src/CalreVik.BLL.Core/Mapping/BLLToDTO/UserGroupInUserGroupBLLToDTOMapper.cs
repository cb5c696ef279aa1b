/*
 * Maps the link that nests one user group inside another, carrying only the link id and the parent
 * and child group ids. The entity needs the user group service at construction, so the mapper
 * takes it once through its constructor and passes it into each link that ReverseMap builds; Map
 * and the ...ToInstance methods never touch the service.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserGroupInUserGroupBLLToDTOMapper : BaseMapper<UserGroupInUserGroup, UserGroupInUserGroupDTO>
{
    private readonly IUserGroupService _userGroupService;

    public UserGroupInUserGroupBLLToDTOMapper(IUserGroupService userGroupService)
    {
        _userGroupService = userGroupService;
    }

    public override UserGroupInUserGroupDTO Map(UserGroupInUserGroup source)
    {
        UserGroupInUserGroupDTO entity = new UserGroupInUserGroupDTO();
        MapToInstance(source, entity);
        return entity;
    }

    public override UserGroupInUserGroup ReverseMap(UserGroupInUserGroupDTO source)
    {
        UserGroupInUserGroup entity = new UserGroupInUserGroup(_userGroupService);
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserGroupInUserGroup source, UserGroupInUserGroupDTO target)
    {
        target.Id = source.Id;
        // Parent and child ids keep their roles in both directions; swapping them would reverse
        // the nesting.
        target.ParentUserGroupId = source.ParentUserGroupId;
        target.ChildUserGroupId = source.ChildUserGroupId;
    }

    public override void ReverseMapToInstance(UserGroupInUserGroupDTO source, UserGroupInUserGroup target)
    {
        target.Id = source.Id;
        target.ParentUserGroupId = source.ParentUserGroupId;
        target.ChildUserGroupId = source.ChildUserGroupId;
    }
}
