namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Update a workflow locked field value if the trigger is an update
/// </summary>
[DebuggerDisplay("UpdateWorkflowFieldValueDTO Id={Id}")]
[DataContract(Name = "UpdateWorkflowFieldValue")]
public class UpdateWorkflowFieldValueDTO
{
    /// <summary>
    /// Unique identifier of the UpdateWorkflowFieldValue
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
    /// Gets or sets the FieldValueId property value
    /// </summary>
    [DataMember]
    public Nullable<long> FieldValueId { get; set; }
}
