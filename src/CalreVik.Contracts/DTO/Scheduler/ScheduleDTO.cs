/*
 * Serializes a schedule under the contract name "Schedule". It ties the schedule by id to a user,
 * trigger, technology, domain, agent and connector, and adds a priority, a pause flag and a
 * deletion stamp.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler;

[DebuggerDisplay("ScheduleDTO Id={Id}")]
[DataContract(Name = "Schedule")]
public class ScheduleDTO
{
    [DataMember] public long?    Id                   { get; set; }
    /// <summary>
    /// UserId and ScheduleTriggerId are non-nullable longs, so an unset value reads as 0 rather
    /// than null, unlike the optional links around them.
    /// </summary>
    [DataMember] public long     UserId               { get; set; }    
    [DataMember] public long?    ScheduleTechnologyId { get; set; }    
    [DataMember] public long     ScheduleTriggerId    { get; set; }    
    [DataMember] public long?    DomainId             { get; set; }        
    [DataMember] public string   Alias                { get; set; }
    [DataMember] public string   Description          { get; set; }            
    [DataMember] public int      Priority             { get; set; }                
    [DataMember] public long?    ScheduleAgentId      { get; set; }                
    [DataMember] public bool     IsPaused             { get; set; }                    
    [DataMember] public long?    ScheduleConnectorId  { get; set; }                                            
    [DataMember] public DateTime?DeleteTime           { get; set; }
    [DataMember] public long?    DeleteUserId         { get; set; }
}
