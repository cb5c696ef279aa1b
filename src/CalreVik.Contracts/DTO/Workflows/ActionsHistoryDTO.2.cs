using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for ActionsHistory entities.
/// </summary>
[DebuggerDisplay("ActionsHistoryDTO Id={Id}")]
[DataContract(Name = "ActionsHistory")]
public class ActionsHistoryDTO
{
    #region attributes

    /// <summary>
    /// ActionsHistory identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Reference to Association identifier.
    /// </summary>
    [DataMember]
    public Int64? AssociationId { get; set; }

    /// <summary>
    /// Reference to Metadata identifier, used when the metadata is deleted (or destroy action from Trash bin).
    /// </summary>
    [DataMember]
    public Int64? MetadataId { get; set; }

    /// <summary>
    /// Reference to Action id.
    /// </summary>
    [DataMember]
    public Int64? ActionId { get; set; }

    /// <summary>
    /// Transition action status.
    /// </summary>
    [DataMember]
    public Int32? Status { get; set; }

    /// <summary>
    /// Message reference when it is about executed failed or canceled. 
    /// </summary>
    [DataMember]
    public String Message { get; set; }

    /// <summary>
    /// Indicates date when the history is created.
    /// </summary>
    [DataMember]
    public DateTime? CreationTime { get; set; }

    /// <summary>
    /// User foreign key for the creator; nullable like the other keys of this record.
    /// </summary>
    [DataMember]
    public Int64? CreationUserId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of ActionsHistoryDTO.
    /// </summary>
    public ActionsHistoryDTO()
    {
    }

    #endregion constructors
}
