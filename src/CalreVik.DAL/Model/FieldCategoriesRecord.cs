/*
 * Stores a field category with display flags, ordering, a picture key, and creation and deletion
 * audit values, and holds the fields and role-right metadata that refer to it. It implements
 * ILogicalDeleteEntity next to the nullable DeleteTime and DeleteUserId pair, which stay null on a
 * row that has not been deleted.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("FieldCategoriesRecord Id={FieldCategoryId}")]
public class FieldCategoriesRecord : IKeyedEntity, ILogicalDeleteEntity
{
    public FieldCategoriesRecord()
    {
        this.Fields = new HashSet<FieldsRecord>();
        this.RoleRightMetadata = new HashSet<RoleRightMetadataRecord>();
    }

    public long FieldCategoryId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public bool UserUpdatable { get; set; }
    public bool IsVisible { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public string PictureKey { get; set; }
    public bool UserDeletable { get; set; }
    public bool Gather { get; set; }
    public DateTime CreationTime { get; set; }
    public Nullable<long> CreationUserId { get; set; }
    public Nullable<DateTime> DeleteTime { get; set; }
    public Nullable<long> DeleteUserId { get; set; }

    /// <summary>
    /// Users and Users1 are two distinct UsersRecord navigations alongside the user id properties
    /// above.
    /// </summary>
    public virtual UsersRecord Users { get; set; }
    public virtual UsersRecord Users1 { get; set; }
    public virtual ICollection<FieldsRecord> Fields { get; set; }
    public virtual ICollection<RoleRightMetadataRecord> RoleRightMetadata { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => FieldCategoryId != default ? FieldCategoryId : null;
}
