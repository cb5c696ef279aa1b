namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// The trigger contains all the possible trigger we could take actions based upon.
/// </summary>
[DebuggerDisplay("EventTriggerDTO Id={Id}")]
[DataContract(Name = "EventTrigger")]
public class EventTriggerDTO
{
    /// <summary>
    /// Unique identifier of the EventTrigger
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Identifier for the relation MetadataCreationOrigin
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataCreationOriginId { get; set; }
    /// <summary>
    /// MetadataCreationOrigin performed
    /// </summary>
    [DataMember]
    public CalreVik.Contracts.DTO.MetadataCreationOriginDTO MetadataCreationOrigin { get; set; }
    /// <summary>
    /// Identifier for the relation MetadataOperation
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataOperationId { get; set; }
    /// <summary>
    /// MetadataOperation performed
    /// </summary>
    [DataMember]
    public CalreVik.Contracts.DTO.Workflows.MetadataOperationDTO MetadataOperation { get; set; }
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
    /// Gets or sets the DisplayOrder property value
    /// </summary>
    [DataMember]
    public Nullable<int> DisplayOrder { get; set; }
}
