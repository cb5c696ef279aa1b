using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for Transition entities.
/// </summary>
[DebuggerDisplay("TransitionDTO Id={Id}")]
[DataContract(Name = "Transition")]
public class TransitionDTO
{
    #region attributes

    /// <summary>
    /// Transition identifier.
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// State foreign key
    /// </summary>
    [DataMember]
    public Int64? ArrivalStateId { get; set; }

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
    /// Marks a start transition. It defaults to false when the member is omitted. This type has no
    /// departure state key; start states are linked through TransitionsStartStateDTO, and only the
    /// arrival state is held here.
    /// </summary>
    [DataMember]
    public Boolean IsStart { get; set; }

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
    /// Creates an empty instance of TransitionDTO.
    /// </summary>
    public TransitionDTO()
    {
    }

    #endregion constructors
}
