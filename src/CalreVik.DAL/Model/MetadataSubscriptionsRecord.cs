/*
 * Entity for a user's subscription to a metadata row. It holds both foreign keys and both
 * navigations.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("MetadataSubscriptionsRecord Id={MetadataSubscriptionId}")]
public class MetadataSubscriptionsRecord: IKeyedEntity
{
    public long MetadataSubscriptionId { get; set; }
    public long MetadataId { get; set; }
    public long UserId { get; set; }

    public bool IsNew
    {
        get { return !EntityId.HasValue; }
    }

    public long? EntityId
    {
        // A key of 0 means the row has not been saved yet. For example, Id 0 gives null, which
        // makes IsNew true.
        get { return this.MetadataSubscriptionId == 0 ? null : this.MetadataSubscriptionId; }
    }

    public bool IsParentMetadata { get; set; }

    public virtual MetadataRecord Metadata { get; set; }
    public virtual UsersRecord Users { get; set; }
}
