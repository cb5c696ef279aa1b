using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for Workflow entities.
/// </summary>
[DebuggerDisplay("WorkflowDTO Id={Id}")]
[DataContract(Name = "Workflow")]
public class WorkflowDTO
{
    #region attributes

    /// <summary>
    /// Workflow identifier, internal purpose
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
    /// Indicates if element may be used on enabled states.
    /// </summary>
    [DataMember]
    public Boolean Enabled { get; set; }

    /// <summary>
    /// Indicates the default transition id foreign key, relatedd to each workflow
    /// </summary>
    [DataMember]
    public Int64? DefaultTransitionId { get; set; }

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
    /// Creates an empty instance of WorkflowDTO.
    /// </summary>
    public WorkflowDTO()
    {
    }

    #endregion constructors
}
