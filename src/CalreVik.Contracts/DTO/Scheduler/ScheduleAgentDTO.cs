/*
 * Carries a schedule agent record across a DataContract boundary under the contract name
 * "ScheduleAgent". Every property is serialized, and the debugger view shows only Id. Port is a
 * non-nullable int, so a payload that omits it reads as 0.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler;

[DebuggerDisplay("ScheduleAgentDTO Id={Id}")]
[DataContract(Name = "ScheduleAgent")]
public class ScheduleAgentDTO
{
    [DataMember] public long?   Id                  { get; set; }    
    [DataMember] public string  InternalName        { get; set; }    
    [DataMember] public string  InternalDescription { get; set; }    
    [DataMember] public string  Url                 { get; set; }    
    [DataMember] public int     Port                { get; set; }    
    [DataMember] public string  Login               { get; set; }    
    [DataMember] public string  Password            { get; set; }    
}
