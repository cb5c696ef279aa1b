namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Links a workflow with a trigger and its state machine with a MetadataType or an AssociationDefinition
/// </summary>
[DebuggerDisplay("MetadataTypesWorkflowDTO Id={Id}")]
[DataContract(Name = "MetadataTypesWorkflow")]
public class MetadataTypesWorkflowDTO
{
    /// <summary>
    /// Unique identifier of the MetadataTypesWorkflow
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the WorkflowId property value
    /// </summary>
    [DataMember]
    public Nullable<long> WorkflowId { get; set; }
    /// <summary>
    /// Gets or sets the EventTriggerId property value
    /// </summary>
    [DataMember]
    public Nullable<long> EventTriggerId { get; set; }
    /// <summary>
    /// Gets or sets the MetadataTypeId property value
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataTypeId { get; set; }
    /// <summary>
    /// Gets or sets the AssociationDefinitionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> AssociationDefinitionId { get; set; }
}
