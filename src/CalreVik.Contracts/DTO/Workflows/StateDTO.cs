namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// A Metadata state in a process. Can have transitions to other states
/// </summary>
[DebuggerDisplay("StateDTO Id={Id}")]
[DataContract(Name = "State")]
public class StateDTO
{
    /// <summary>
    /// Unique identifier of the State
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the WorkflowId property value
    /// </summary>
    [DataMember]
    public long WorkflowId { get; set; }
    /// <summary>
    /// Gets or sets the ExpirationTransitionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ExpirationTransitionId { get; set; }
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
    /// Gets or sets the DisplayColor property value
    /// </summary>
    [DataMember]
    public string DisplayColor { get; set; }
    /// <summary>
    /// Gets or sets the DaysBeforeExpiration property value
    /// </summary>
    [DataMember]
    public Nullable<int> DaysBeforeExpiration { get; set; }
    /// <summary>
    /// Gets or sets the IsStart property value
    /// </summary>
    [DataMember]
    public bool IsStart { get; set; }
    /// <summary>
    /// Gets or sets the IsFinal property value
    /// </summary>
    [DataMember]
    public bool IsFinal { get; set; }
    /// <summary>
    /// Gets or sets the CreationTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> CreationTime { get; set; }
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
