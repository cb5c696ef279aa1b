namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// An action can be executed on a process depending on the state change
/// </summary>
[DebuggerDisplay("ActionDTO Id={Id}")]
[DataContract(Name = "Action")]
public class ActionDTO
{
    /// <summary>
    /// Automatic identifier of the Action
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the InternalName property value
    /// </summary>
    [DataMember]
    public string InternalName { get; set; }
    /// <summary>
    /// Gets or sets the InternalDescription property value
    /// </summary>
    [DataMember]
    public string InternalDescription { get; set; }
    /// <summary>
    /// Gets or sets the ActionCategoryId property value
    /// </summary>
    [DataMember]
    public long ActionCategoryId { get; set; }
    /// <summary>
    /// Gets or sets the DisplayOrder property value
    /// </summary>
    [DataMember]
    public Nullable<int> DisplayOrder { get; set; }
}
