using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for EventTrigger entities.
/// </summary>
[DebuggerDisplay("EventTriggerDTO Id={Id}")]
[DataContract(Name = "EventTrigger")]
public class EventTriggerDTO
{
    #region attributes

    /// <summary>
    /// EventTrigger identifier.
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// MetadataCreationOrigin foreign key
    /// </summary>
    [DataMember]
    public Int64? MetadataCreationOriginId { get; set; }

    /// <summary>
    /// Metadata creation origin reference.
    /// </summary>
    [DataMember]
    public MetadataCreationOriginDTO MetadataCreationOrigin { get; set; }

    /// <summary>
    /// MetadataOperation foreign key
    /// </summary>
    [DataMember]
    public Int64? MetadataOperationId { get; set; }

    /// <summary>
    /// Metadata operation reference.
    /// </summary>
    [DataMember]
    public MetadataOperationDTO MetadataOperation { get; set; }

    /// <summary>
    /// Internal element name
    /// </summary>
    [DataMember]
    public String InternalName { get; set; }

    /// <summary>
    /// Define elements description, for internal purposes.
    /// </summary>
    [DataMember]
    public String InternalDescription { get; set; }

    /// <summary>
    /// Indicates display order for the element.
    /// </summary>
    [DataMember]
    public Int32? DisplayOrder { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of EventTriggerDTO.
    /// </summary>
    public EventTriggerDTO()
    {
    }

    #endregion constructors
}
