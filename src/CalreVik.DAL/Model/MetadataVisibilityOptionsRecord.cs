/*
 * Lookup row for a metadata visibility option, with a name, description, optional display order
 * and the state links that refer to it.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("MetadataVisibilityOptionsRecord Id={MetadataVisibilityOptionId}")]
public class MetadataVisibilityOptionsRecord : IKeyedEntity
{
    /// <summary>
    /// Starts with an empty set, so StatesMetadataVisibilityOptions can be added to at once without
    /// a null check.
    /// </summary>
    public MetadataVisibilityOptionsRecord()
    {
        StatesMetadataVisibilityOptions = new HashSet<StatesMetadataVisibilityOptionsRecord>();
    }

    public long MetadataVisibilityOptionId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    public int? DisplayOrder { get; set; }

    public virtual ICollection<StatesMetadataVisibilityOptionsRecord> StatesMetadataVisibilityOptions { get; set; }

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
            // Key 0 reads as null, which marks the option as new.
            return this.MetadataVisibilityOptionId == 0 ? (long?)null : this.MetadataVisibilityOptionId;
        }
    }
}
