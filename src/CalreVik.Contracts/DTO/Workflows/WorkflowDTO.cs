namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// A state machine managing a MetadataType or an AssociationDefinition
/// </summary>
[DebuggerDisplay("WorkflowDTO Id={Id}")]
[DataContract(Name = "Workflow")]
public class WorkflowDTO
{
    /// <summary>
    /// Unique identifier of the Workflow
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the InternalName property value
    /// </summary>
    [DataMember]
    public string InternalName { get; set; }
    /// <summary>
    /// Gets or sets the InternalDescription property value
    /// </summary>
    [DataMember]
    public string InternalDescription { get; set; }
    /// <summary>
    /// Gets or sets the Enabled property value
    /// </summary>
    [DataMember]
    public bool Enabled { get; set; }
    /// <summary>
    /// Gets or sets the DefaultTransitionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DefaultTransitionId { get; set; }
    /// <summary>
    /// Gets or sets the CreationTime property value
    /// </summary>
    [DataMember]
    public Nullable<System.DateTime> CreationTime { get; set; }
    /// <summary>
    /// Gets or sets the CreationUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> CreationUserId { get; set; }
    /// <summary>
    /// Gets or sets the DeleteTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> DeleteTime { get; set; }
    /// <summary>
    /// Gets or sets the DeleteUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DeleteUserId { get; set; }
}
