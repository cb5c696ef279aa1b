using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for State entities.
/// </summary>
[DebuggerDisplay("StateDTO Id={Id}")]
[DataContract(Name = "State")]
public class StateDTO
{
    #region attributes

    /// <summary>
    /// State identifier.
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Workflow foreign key.
    /// </summary>
    [DataMember]
    public Int64 WorkflowId { get; set; }

    /// <summary>
    /// Transition foreign key.
    /// </summary>
    [DataMember]
    public Int64? ExpirationTransitionId { get; set; }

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
    /// Indicates database color string representation for the element.
    /// </summary>
    [DataMember]
    public String DisplayColor { get; set; }

    /// <summary>
    /// Indicates days count before the expiration notification
    /// </summary>
    [DataMember]
    public Int32? DaysBeforeExpiration { get; set; }

    /// <summary>
    /// Marks a start state of its workflow. As a non-nullable Boolean it reads false when the
    /// member is omitted, so an old client can never set it by leaving it out; the check that a
    /// workflow has a start state is not made in this contract.
    /// </summary>
    [DataMember]
    public Boolean IsStart { get; set; }

    /// <summary>
    /// Marks a final state. Like IsStart it defaults to false when omitted. Nothing here stops a
    /// state from being both start and final, so any rule on that combination must be kept by the
    /// service.
    /// </summary>
    [DataMember]
    public Boolean IsFinal { get; set; }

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
    /// Creates an empty instance of StateDTO.
    /// </summary>
    public StateDTO()
    {
    }

    #endregion constructors
}
