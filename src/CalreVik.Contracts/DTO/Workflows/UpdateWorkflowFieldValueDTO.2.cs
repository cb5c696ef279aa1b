using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for UpdateWorkflowFieldValue entities.
/// </summary>
[DebuggerDisplay("UpdateWorkflowFieldValueDTO Id={Id}")]
[DataContract(Name = "UpdateWorkflowFieldValue")]
public class UpdateWorkflowFieldValueDTO
{
    #region attributes

    /// <summary>
    /// UpdateWorkflowFieldValues identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Workflow foreign key
    /// </summary>
    [DataMember]
    public Int64? WorkflowId { get; set; }

    /// <summary>
    /// Event trigger foreign key.
    /// </summary>
    [DataMember]
    public Int64? EventTriggerId { get; set; }

    /// <summary>
    /// Field value foreign key.
    /// </summary>
    [DataMember]
    public Int64? FieldValueId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of UpdateWorkflowFieldValueDTO.
    /// </summary>
    public UpdateWorkflowFieldValueDTO()
    {
    }

    #endregion constructors
}
