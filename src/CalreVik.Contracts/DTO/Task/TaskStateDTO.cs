/*
 * Serializes a task state under the contract name "TaskState", with a display color, a display
 * order, and nullable start and final flags.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Task;

[DebuggerDisplay("TaskStateDTO Id={Id}")]
[DataContract(Name = "TaskState")]
public class TaskStateDTO
{
    [DataMember] public long? Id                  { get; set; }
    [DataMember] public string InternalName        { get; set; }
    [DataMember] public string InternalDescription { get; set; }    
    [DataMember] public string DisplayColor        { get; set; }        
    [DataMember] public int?   DisplayOrder        { get; set; }        
    /// <summary>
    /// IsStart and IsFinal are bool?, so null stays distinct from false.
    /// </summary>
    [DataMember] public bool?  IsStart             { get; set; }
    [DataMember] public bool?  IsFinal             { get; set; }        
}
