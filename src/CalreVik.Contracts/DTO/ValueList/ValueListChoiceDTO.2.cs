using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ValueList;

/// <summary>
/// Transfer object model for ValueListChoice entities.
/// </summary>
[DebuggerDisplay("ValueListChoiceDTO Id={ValueListChoiceId}")]
[DataContract(Name = "ValueListChoice")]
public class ValueListChoiceDTO
{
    #region attributes

    /// <summary>
    /// ValueListChoice identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? ValueListChoiceId { get; set; }

    /// <summary>
    /// ValueList foreign key
    /// </summary>
    [DataMember]
    public Int64 ValueListId { get; set; }

    /// <summary>
    /// Internal element name
    /// </summary>
    [DataMember]
    public String InternalName { get; set; }

    /// <summary>
    /// Indicator that establishes if this value corresponds to the default for its related ValueList (for single choice list only).
    /// </summary>
    [DataMember]
    public Boolean IsDefault { get; set; }

    /// <summary>
    /// Indicator that signalizes if current element name is candidate for translation. If value is set to false, element name will be always shown with its original value.
    /// </summary>
    [DataMember]
    public Boolean IsTranslatable { get; set; }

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
    /// Creates an empty instance of ValueListChoiceDTO.
    /// </summary>
    public ValueListChoiceDTO()
    {
    }

    #endregion constructors
}
