/*
 * Maps a role assigned to a user in a domain between entity and DTO, carrying the record id and
 * the user, role and domain ids. The entity is constructed with the role and domain services,
 * which this mapper takes in its constructor and passes only to the entities ReverseMap creates.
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

public class UserRoleBLLToDTOMapper : BaseMapper<UserRole, UserRoleDTO>
{
    private readonly IRoleService _roleService;
    private readonly IDomainService _domainService;

    public UserRoleBLLToDTOMapper(
                                  IRoleService roleService,
                                  IDomainService domainService)
    {
        _roleService = roleService;
        _domainService = domainService;
    }

    public override UserRoleDTO Map(UserRole source)
    {
        UserRoleDTO entity = new UserRoleDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserRole ReverseMap(UserRoleDTO source)
    {
        UserRole entity = new UserRole(_roleService, _domainService);
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserRole source, UserRoleDTO target)
    {
        target.Id = source.Id;
        // The entity ids are read through Value while the DTO takes plain values, so forward
        // mapping relies on user, role and domain each being set; the reverse direction assigns
        // them back directly.
        target.UserId = source.UserId.Value;
        target.RoleId = source.RoleId.Value;
        target.DomainId = source.DomainId.Value;
    }
    public override void ReverseMapToInstance(UserRoleDTO source, UserRole target)
    {
        target.Id = source.Id;
        target.UserId = source.UserId;
        target.RoleId = source.RoleId;
        target.DomainId = source.DomainId;

    }
}
