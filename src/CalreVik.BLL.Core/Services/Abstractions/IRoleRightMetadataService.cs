/*
 * Declares the service for role rights on metadata: reads, cache clearing, saves, physical deletes
 * by entity, id or list, and lookups keyed by field category, metadata type and role.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IRoleRightMetadataService
{
    IEnumerable<RoleRightMetadata> GetAll();
    /// <summary>
    /// allowNonExisting and forceReload both default to false.
    /// </summary>
    RoleRightMetadata GetById(long id, bool allowNonExisting = false, bool forceReload = false);

    void ClearCache();

    void Save(RoleRightMetadata roleRightMetadata);
    void SaveList(IList<RoleRightMetadata> roleRightMetadata);
    void DeletePhysical(RoleRightMetadata roleRightMetadata);
    void DeletePhysical(long roleRightMetadataId);
    void DeleteListPhysical(IList<RoleRightMetadata> roleRightMetadata);

    /// <summary>
    /// Takes the FieldCategory, MetadataType and Role entities rather than their ids, so callers
    /// pass loaded objects and get back a single right.
    /// </summary>
    RoleRightMetadata GetForFieldCategoryMetadataTypeAndRole(FieldCategory fieldCategory, MetadataType type, Role role);
    IEnumerable<RoleRightMetadata> GetForRoleId(long roleId);
    /// <summary>
    /// Returns every right that references the given field category id, across roles.
    /// </summary>
    IEnumerable<RoleRightMetadata> GetForFieldCategoryId(long fieldCategoryId);
}
