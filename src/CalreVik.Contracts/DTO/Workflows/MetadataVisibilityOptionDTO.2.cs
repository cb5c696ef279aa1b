using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for MetadataVisibilityOption entities.
/// </summary>
[DebuggerDisplay("MetadataVisibilityOptionDTO Id={Id}")]
[DataContract(Name = "MetadataVisibilityOption")]
public class MetadataVisibilityOptionDTO
{
    #region attributes

    /// <summary>
    /// MetadataVisibilityOption identifier.
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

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
    /// Creates an empty instance of MetadataVisibilityOptionDTO.
    /// </summary>
    public MetadataVisibilityOptionDTO()
    {
    }

    #endregion constructors
}
