/*
 * Maps the record tying a user group to a role within a domain, copying the record id, group id,
 * role id and domain id unchanged in both directions.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
using CalreVik.BLL.Core.Entities.Security.Associations;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserGroupRoleBLLToDTOMapper : BaseMapper<UserGroupRole, UserGroupRoleDTO>
{
   
    public override UserGroupRoleDTO Map(UserGroupRole source)
    {
        UserGroupRoleDTO entity = new UserGroupRoleDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserGroupRole ReverseMap(UserGroupRoleDTO source)
    {
        // The entity has a parameterless constructor, unlike the user role and group membership
        // entities, so no service has to be injected here.
        UserGroupRole entity = new UserGroupRole();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserGroupRole source, UserGroupRoleDTO target)
    {
        target.Id = source.Id;
        target.UserGroupId = source.UserGroupId;
        target.RoleId = source.RoleId;
        target.DomainId = source.DomainId;
       
    }
    public override void ReverseMapToInstance(UserGroupRoleDTO source, UserGroupRole target)
    {
        target.Id = source.Id;
        // Ids are assigned directly in both directions with no conversion, unlike the user role
        // mapper, which reads its entity ids through Value.
        target.UserGroupId = source.UserGroupId;
        target.RoleId = source.RoleId;
        target.DomainId = source.DomainId;
       
    }
}
