using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Features;

/// <summary>
/// Transfer object model for ApplicationFeature entities.
/// </summary>
[DebuggerDisplay("ApplicationFeatureDTO Id={Id}")]
[DataContract(Name = "ApplicationFeature")]
public class ApplicationFeatureDTO
{
    #region attributes

    /// <summary>
    /// ApplicationFeature identifier.
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Define elements description, for internal purposes.
    /// </summary>
    [DataMember]
    public String InternalDescription { get; set; }

    /// <summary>
    /// Internal element name
    /// </summary>
    [DataMember]
    public String InternalName { get; set; }

    /// <summary>
    /// ApplicationFeatureCategory foreign key
    /// </summary>
    [DataMember]
    public Int64? ApplicationFeatureCategoryId { get; set; }

    /// <summary>
    /// Key for displaying an application feature icon.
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
    /// Creates an empty instance of ApplicationFeatureDTO.
    /// </summary>
    public ApplicationFeatureDTO()
    {
    }

    #endregion constructors
}
