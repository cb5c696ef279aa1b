using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for TransitionsStartState entities.
/// </summary>
[DebuggerDisplay("TransitionsStartStateDTO Id={Id}")]
[DataContract(Name = "TransitionsStartState")]
public class TransitionsStartStateDTO
{
    #region attributes

    /// <summary>
    /// TransitionsStartState identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// State foreign key
    /// </summary>
    [DataMember]
    public Int64? StateId { get; set; }

    /// <summary>
    /// Transition foreign key.
    /// </summary>
    [DataMember]
    public Int64? TransitionId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of TransitionsStartStateDTO.
    /// </summary>
    public TransitionsStartStateDTO()
    {
    }

    #endregion constructors
}
