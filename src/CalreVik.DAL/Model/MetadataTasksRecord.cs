/*
 * Joins one metadata record to one task through MetadataId and TaskId, with navigation properties
 * for both ends.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("MetadataTasks Id={MetadataTaskId}")]
public class MetadataTasksRecord : IKeyedEntity
{
    public long MetadataTaskId { get; set; }

    public long MetadataId { get; set; }

    public long TaskId { get; set; }

    public virtual MetadataRecord Metadata { get; set; }

    public virtual TasksRecord Tasks { get; set; }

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
            // Key 0 maps to null, so a fresh instance gives EntityId null and IsNew true; key 42
            // gives 42 and IsNew false.
            return this.MetadataTaskId == 0 ? (long?)null : this.MetadataTaskId;
        }
    }
}
