using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for TransitionAction entities.
/// </summary>
[DebuggerDisplay("TransitionActionDTO Id={Id}")]
[DataContract(Name = "TransitionAction")]
public class TransitionActionDTO
{
    #region attributes

    /// <summary>
    /// TransitionAction identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Transition foreign key
    /// </summary>
    [DataMember]
    public Int64? TransitionId { get; set; }

    /// <summary>
    /// Action foreign key.
    /// </summary>
    [DataMember]
    public Int64? ActionId { get; set; }

    /// <summary>
    /// Execution order for the related action. 
    /// </summary>
    [DataMember]
    public Int32? ExecutionOrder { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of TransitionActionDTO.
    /// </summary>
    public TransitionActionDTO()
    {
    }

    #endregion constructors
}
