/*
 * Joins one metadata type to one menu through MetadataTypeId and MenuId, with both records exposed
 * as navigation properties.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("MetadataTypeMenusRecord Id={MetadataTypeMenuId}")]
public class MetadataTypeMenusRecord : IKeyedEntity
{
    public long MetadataTypeMenuId { get; set; }

    public long MetadataTypeId { get; set; }

    public long MenuId { get; set; }

    public virtual MenusRecord Menus { get; set; }

    public virtual MetadataTypesRecord MetadataTypes { get; set; }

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
            // A zero key reads as null here, which is what makes IsNew true before an id is
            // assigned.
            return this.MetadataTypeMenuId == 0 ? (long?)null : this.MetadataTypeMenuId;
        }
    }
}
