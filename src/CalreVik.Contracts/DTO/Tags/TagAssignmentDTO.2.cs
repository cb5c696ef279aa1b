using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Tags;

/// <summary>
/// Transfer object model for TagAssignment entities.
/// </summary>
[DebuggerDisplay("TagAssignmentDTO Id={Id}")]
[DataContract(Name = "TagAssignment")]
public class TagAssignmentDTO
{
    #region attributes

    /// <summary>
    /// TagAssignment identifier.
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Tag identifier.
    /// </summary>
    [DataMember]
    public Int64? TagId { get; set; }

    /// <summary>
    /// Metadata identifier, in case of metadata operation.
    /// </summary>
    [DataMember]
    public Int64? MetadataId { get; set; }

    /// <summary>
    /// Association identifier, in case of metadata relationship operation.
    /// </summary>
    [DataMember]
    public Int64? AssociationId { get; set; }

    /// <summary>
    /// Indicates date when current instance was created.
    /// </summary>
    [DataMember]
    public DateTime? CreationTime { get; set; }

    /// <summary>
    /// Forms foreign key, for an user creation identification purposes
    /// </summary>
    [DataMember]
    public Int64? CreationUserId { get; set; }

    /// <summary>
    /// Represents the delete tiime, by defining this values and no null, message will be marked as inactive
    /// </summary>
    [DataMember]
    public DateTime? DeleteTime { get; set; }

    /// <summary>
    /// Forms foreign key, for an user to delete identification purposes
    /// </summary>
    [DataMember]
    public Int64? DeleteUserId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of TagAssignmentDTO.
    /// </summary>
    public TagAssignmentDTO()
    {
    }

    #endregion constructors
}
