/*
 * Holds one event trigger row: its key, the ids of its creation origin and operation, naming and
 * ordering text, and five navigation collections. The constructor creates those collections empty
 * so callers can add to them right away. IsNew and EntityId both derive from EventTriggerId,
 * treating the value 0 as not yet assigned.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("EventTriggersRecord Id={EventTriggerId}")]
public class EventTriggersRecord : IKeyedEntity
{
    /// <summary>
    /// Each collection starts as an empty HashSet rather than null, so a fresh record can be
    /// enumerated or added to without a null check.
    /// </summary>
    public EventTriggersRecord()
    {
        this.Associations = new HashSet<AssociationsRecord>();
        this.Metadata = new HashSet<MetadataRecord>();
        this.MetadataStatesHistories = new HashSet<MetadataStatesHistoriesRecord>();
        this.MetadataTypesWorkflows = new HashSet<MetadataTypesWorkflowsRecord>();
        this.UpdateWorkflowFieldValues = new HashSet<UpdateWorkflowFieldValuesRecord>();
    }

    public long EventTriggerId { get; set; }
    public long MetadataCreationOriginId { get; set; }
    public long MetadataOperationId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public Nullable<int> DisplayOrder { get; set; }

    public virtual MetadataCreationOriginsRecord MetadataCreationOrigins { get; set; }
    public virtual MetadataOperationsRecord MetadataOperations { get; set; }
    public virtual ICollection<AssociationsRecord> Associations { get; set; }
    public virtual ICollection<MetadataRecord> Metadata { get; set; }
    public virtual ICollection<MetadataStatesHistoriesRecord> MetadataStatesHistories { get; set; }
    public virtual ICollection<MetadataTypesWorkflowsRecord> MetadataTypesWorkflows { get; set; }
    public virtual ICollection<UpdateWorkflowFieldValuesRecord> UpdateWorkflowFieldValues { get; set; }

    public bool IsNew => !EntityId.HasValue;

    /// <summary>
    /// Maps the default key 0 to null: an EventTriggerId of 0 gives null and IsNew true, while 42
    /// gives 42 and IsNew false.
    /// </summary>
    public long? EntityId => EventTriggerId != default ? EventTriggerId : null;
}
