using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for MetadataTypesWorkflow entities.
/// </summary>
[DebuggerDisplay("MetadataTypesWorkflowDTO Id={Id}")]
[DataContract(Name = "MetadataTypesWorkflow")]
public class MetadataTypesWorkflowDTO
{
    #region attributes

    /// <summary>
    /// MetadataTypesWorkflow identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Workflow foreign key.
    /// </summary>
    [DataMember]
    public Int64? WorkflowId { get; set; }

    /// <summary>
    /// EventTrigger foreign key.
    /// </summary>
    [DataMember]
    public Int64? EventTriggerId { get; set; }

    /// <summary>
    /// Metadata type foreign key
    /// </summary>
    [DataMember]
    public Int64? MetadataTypeId { get; set; }

    /// <summary>
    /// Association defninition foreign key.
    /// </summary>
    [DataMember]
    public Int64? AssociationDefinitionId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of MetadataTypesWorkflowDTO.
    /// </summary>
    public MetadataTypesWorkflowDTO()
    {
    }

    #endregion constructors
}
