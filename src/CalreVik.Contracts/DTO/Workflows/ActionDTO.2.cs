using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for Action entities.
/// </summary>
[DebuggerDisplay("ActionDTO Id={Id}")]
[DataContract(Name = "Action")]
public class ActionDTO
{
    #region attributes

    /// <summary>
    /// Action identifier.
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
    /// ActionCategory foreign key
    /// </summary>
    [DataMember]
    public Int64 ActionCategoryId { get; set; }

    /// <summary>
    /// Indicates display order for the element.
    /// </summary>
    [DataMember]
    public Int32? DisplayOrder { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of ActionDTO.
    /// </summary>
    public ActionDTO()
    {
    }

    #endregion constructors
}
