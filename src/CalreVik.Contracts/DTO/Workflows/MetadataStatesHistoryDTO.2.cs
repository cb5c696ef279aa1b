using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for MetadataStatesHistory entities.
/// </summary>
[DebuggerDisplay("MetadataStatesHistoryDTO Id={Id}")]
[DataContract(Name = "MetadataStatesHistory")]
public class MetadataStatesHistoryDTO
{
    #region attributes

    /// <summary>
    /// MetadataStatesHistory identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// State foreign key
    /// </summary>
    [DataMember]
    public Int64? StateId { get; set; }

    /// <summary>
    /// Metadata foreign key, used when the metadata instance is deleted
    /// </summary>
    [DataMember]
    public Int64? MetadataId { get; set; }

    /// <summary>
    /// Metadata association foreign key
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

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of MetadataStatesHistoryDTO.
    /// </summary>
    public MetadataStatesHistoryDTO()
    {
    }

    #endregion constructors
}
