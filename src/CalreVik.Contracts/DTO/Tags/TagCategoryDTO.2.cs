using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Tags;

/// <summary>
/// Transfer object model for TagCategory entities.
/// </summary>
[DebuggerDisplay("TagCategoryDTO Id={Id}")]
[DataContract(Name = "TagCategory")]
public class TagCategoryDTO
{
    #region attributes

    /// <summary>
    /// TagCategory identifier.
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

    /// <summary>
    /// Visible tag indicator.
    /// </summary>
    [DataMember]
    public Boolean IsVisible { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of TagCategoryDTO.
    /// </summary>
    public TagCategoryDTO()
    {
    }

    #endregion constructors
}
