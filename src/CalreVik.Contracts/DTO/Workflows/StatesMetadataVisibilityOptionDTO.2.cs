using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for StatesMetadataVisibilityOption entities.
/// </summary>
[DebuggerDisplay("StatesMetadataVisibilityOptionDTO Id={Id}")]
[DataContract(Name = "StatesMetadataVisibilityOption")]
public class StatesMetadataVisibilityOptionDTO
{
    #region attributes

    /// <summary>
    /// StatesMetadataVisibilityOption identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// State foreign key
    /// </summary>
    [DataMember]
    public Int64? StateId { get; set; }

    /// <summary>
    /// Metadata visibility options foreign key.
    /// </summary>
    [DataMember]
    public Int64? MetadataVisibilityOptionId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of StatesMetadataVisibilityOptionDTO.
    /// </summary>
    public StatesMetadataVisibilityOptionDTO()
    {
    }

    #endregion constructors
}
