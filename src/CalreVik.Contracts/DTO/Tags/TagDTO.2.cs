using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Tags;

/// <summary>
/// Transfer object model for Tag entities.
/// </summary>
[DebuggerDisplay("TagDTO Id={Id}")]
[DataContract(Name = "Tag")]
public class TagDTO
{
    #region attributes

    /// <summary>
    /// Tag identifier.
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Tag category identifier.
    /// </summary>
    [DataMember]
    public Int64? TagCategoryId { get; set; }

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
    /// Key for displaying a tag icon.
    /// </summary>
    [DataMember]
    public String PictureKey { get; set; }

    /// <summary>
    /// Indicates database color string representation for the element.
    /// </summary>
    [DataMember]
    public String Color { get; set; }

    /// <summary>
    /// Indicates tag priority used to define if it can be assigned to a metadata once more that one tags have been associated with this one.
    /// </summary>
    [DataMember]
    public Int32 Priority { get; set; }

    /// <summary>
    /// Indicates visible tag flag.
    /// </summary>
    [DataMember]
    public Boolean IsVisible { get; set; }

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
    /// Indicates date when current instance was updated.
    /// </summary>
    [DataMember]
    public DateTime? UpdateTime { get; set; }

    /// <summary>
    /// Forms foreign key, for an user update identification purposes
    /// </summary>
    [DataMember]
    public Int64? UpdateUserId { get; set; }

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
    /// Creates an empty instance of TagDTO.
    /// </summary>
    public TagDTO()
    {
    }

    #endregion constructors
}
