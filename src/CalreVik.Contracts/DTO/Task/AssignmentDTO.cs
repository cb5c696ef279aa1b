/*
 * Serializes a task assignment under the contract name "Assignment". It links a task by nullable
 * ids to a user and a role, and adds a comment and creation and deletion stamps.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Task;

[DebuggerDisplay("AssignmentDTO Id={Id}")]
[DataContract(Name = "Assignment")]
public class AssignmentDTO
{
    [DataMember] public long?    Id             { get; set; }
    [DataMember] public long?    TaskId         { get; set; }
    [DataMember] public long?    UserId         { get; set; }
    /// <summary>
    /// UserId and RoleId are both nullable, and nothing here requires exactly one of them to be
    /// set.
    /// </summary>
    [DataMember] public long?    RoleId         { get; set; }
    [DataMember] public string   Comment        { get; set; }        
    [DataMember] public DateTime?CreationTime   { get; set; }
    [DataMember] public long?    CreationUserId { get; set; }
    [DataMember] public DateTime?DeleteTime     { get; set; }
    [DataMember] public long?    DeleteUserId   { get; set; }
}
