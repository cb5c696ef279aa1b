/*
 * Sets one role's rights on one metadata type, narrowed by a field category, as four separate
 * flags for read, edit, extended edit and delete.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("RoleRightMetadataRecord Id={RoleRightMetadataId}")]
public class RoleRightMetadataRecord : IKeyedEntity
{
    public long RoleRightMetadataId { get; set; }

    public long RoleId { get; set; }

    public long MetadataTypeId { get; set; }

    public long FieldCategoryId { get; set; }

    /// <summary>
    /// The flags are independent booleans, so a row may allow delete without allowing read; this
    /// class enforces no relation between them.
    /// </summary>
    public bool AllowRead { get; set; }

    public bool AllowEdition { get; set; }

    public bool AllowExtendedEdition { get; set; }

    public bool AllowDelete { get; set; }

    public virtual FieldCategoriesRecord FieldCategories { get; set; }

    public virtual MetadataTypesRecord MetadataTypes { get; set; }

    public virtual RolesRecord Roles { get; set; }

    public bool IsNew
    {
        get
        {
            return !EntityId.HasValue;
        }
    }

    public long? EntityId
    {
        get
        {
            return this.RoleRightMetadataId == 0 ? (long?)null : this.RoleRightMetadataId;
        }
    }
}
