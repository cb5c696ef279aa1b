/*
 * Converts between the stored user-role association record and the business UserRole, in both
 * directions. Map and ReverseMap each create a fresh object and hand the field copying to
 * MapToInstance or ReverseMapToInstance, so those two methods are where field handling changes.
 * Each UserRole built by Map receives the role and domain services this mapper was constructed
 * with.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

/// <summary>
/// Mapper for <see cref="UserRole"/>.
/// </summary>
public class UserRolesRecordDALToBLLMapper : BaseMapper<UserRolesRecord, UserRole>
{
    private readonly IRoleService _roleService;
    private readonly IDomainService _domainService;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserRolesRecordDALToBLLMapper"/> class.
    /// </summary>
    /// <param name="roleService">Role service.</param>
    /// <param name="domainService">Domain service.</param>
    public UserRolesRecordDALToBLLMapper(
        IRoleService roleService,
        IDomainService domainService)
    {
        _roleService = roleService;
        _domainService = domainService;
    }

    /// <inheritdoc />
    public override UserRole Map(UserRolesRecord source)
    {
        var instance = new UserRole(_roleService, _domainService);
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override UserRolesRecord ReverseMap(UserRole source)
    {
        UserRolesRecord target = new UserRolesRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(UserRolesRecord source, UserRole target)
    {
        target.Id = source.UserRoleId;
        target.UserId = source.UserId;
        target.RoleId = source.RoleId;
        target.DomainId = source.DomainId;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(UserRole source, UserRolesRecord target)
    {
        // The key is copied only when the entity has one, so an unsaved entity leaves the record's
        // UserRoleId at its default.
        if (source.Id.HasValue)
        {
            target.UserRoleId = source.Id.Value;
        }

        // Unlike Id, these three ids are read through .Value with no HasValue check, so each must
        // be set before reverse mapping.
        target.UserId = source.UserId.Value;
        target.RoleId = source.RoleId.Value;
        target.DomainId = source.DomainId.Value;
    }
}
