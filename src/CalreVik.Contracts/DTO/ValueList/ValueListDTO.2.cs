using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ValueList;

/// <summary>
/// Transfer object model for ValueList entities.
/// </summary>
[DebuggerDisplay("ValueListDTO Id={ValueListId}")]
[DataContract(Name = "ValueList")]
public class ValueListDTO
{
    #region attributes

    /// <summary>
    /// ValueList identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? ValueListId { get; set; }

    /// <summary>
    /// ValueListChoice parent Id.
    /// </summary>
    [DataMember]
    public Int64? ValueListChoiceParentId { get; set; }

    /// <summary>
    /// Internal element name
    /// </summary>
    [DataMember]
    public String InternalName { get; set; }

    /// <summary>
    /// Indicates if final users can define new selectable values, for multiple choice value lists only.
    /// </summary>
    [DataMember]
    public Boolean UserCanAddValues { get; set; }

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
    /// Indicates if values must be sorted in alphabetical order.
    /// </summary>
    [DataMember]
    public Boolean AlphabeticalSort { get; set; }

    /// <summary>
    /// Indicates the maximum number of elements that can be selected. By default, there is no maximum (indicates as nullValue).
    /// </summary>
    [DataMember]
    public Int32? MaxSelectionCount { get; set; }

    /// <summary>
    /// Indicates if this record pertains to a protected system list.
    /// </summary>
    [DataMember]
    public Boolean IsProtected { get; set; }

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
    /// Creates an empty instance of ValueListDTO.
    /// </summary>
    public ValueListDTO()
    {
    }

    #endregion constructors
}
