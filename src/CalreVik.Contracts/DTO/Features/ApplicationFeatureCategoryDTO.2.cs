using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Features;

/// <summary>
/// Transfer object model for ApplicationFeatureCategory entities.
/// </summary>
[DebuggerDisplay("ApplicationFeatureCategoryDTO Id={Id}")]
[DataContract(Name = "ApplicationFeatureCategory")]
public class ApplicationFeatureCategoryDTO
{
    #region attributes

    /// <summary>
    /// ApplicationFeatureCategory identifier.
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
    /// Key for displaying an application feature category icon.
    /// </summary>
    [DataMember]
    public String PictureKey { get; set; }

    /// <summary>
    /// Indicates display order for the element.
    /// </summary>
    [DataMember]
    public Int32? DisplayOrder { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of ApplicationFeatureCategoryDTO.
    /// </summary>
    public ApplicationFeatureCategoryDTO()
    {
    }

    #endregion constructors
}
