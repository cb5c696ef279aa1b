/*
 * Serializes a task under the contract name "Task". It has an internal name and description, an
 * optional deadline, a done flag, and creation, update and deletion stamps, each a nullable time
 * with a user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Task;

[DebuggerDisplay("TaskDTO Id={Id}")]
[DataContract(Name = "Task")]
public class TaskDTO
{
    [DataMember] public long?    Id                  { get; set; }
    [DataMember] public string   InternalName        { get; set; }
    [DataMember] public string   InternalDescription { get; set; }    
    [DataMember] public DateTime?DeadLine            { get; set; }
    /// <summary>
    /// Done is a plain bool, so an unset value deserializes as false.
    /// </summary>
    [DataMember] public bool     Done                { get; set; }
    [DataMember] public DateTime?CreationTime        { get; set; }
    [DataMember] public long?    CreationUserId      { get; set; }
    [DataMember] public DateTime?UpdateTime          { get; set; }
    [DataMember] public long?    UpdateUserId        { get; set; }
    [DataMember] public DateTime?DeleteTime          { get; set; }
    [DataMember] public long?    DeleteUserId        { get; set; }
}
