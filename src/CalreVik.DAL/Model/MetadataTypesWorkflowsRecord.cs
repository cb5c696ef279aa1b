/*
 * Binds a workflow to an event trigger, scoped by two nullable ids, one for a metadata type and
 * one for an association definition, with navigation properties to all four related records.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("MetadataTypesWorkflowsRecord Id={MetadataTypesWorkflowId}")]
public class MetadataTypesWorkflowsRecord : IKeyedEntity
{
    public long MetadataTypesWorkflowId { get; set; }

    public long WorkflowId { get; set; }

    public long EventTriggerId { get; set; }

    /// <summary>
    /// Both scope ids are nullable, and nothing in this class requires exactly one of them to be
    /// set.
    /// </summary>
    public long? MetadataTypeId { get; set; }

    public long? AssociationDefinitionId { get; set; }

    public virtual AssociationDefinitionsRecord AssociationDefinitions { get; set; }

    public virtual EventTriggersRecord EventTriggers { get; set; }

    public virtual MetadataTypesRecord MetadataTypes { get; set; }

    public virtual WorkflowsRecord Workflows { get; set; }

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
            return this.MetadataTypesWorkflowId == 0 ? (long?)null : this.MetadataTypesWorkflowId;
        }
    }
}
