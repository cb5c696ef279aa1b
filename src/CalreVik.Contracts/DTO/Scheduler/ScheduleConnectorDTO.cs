/*
 * Serializes a schedule connector under the contract name "ScheduleConnector". It links by
 * nullable id to a schedule technology and an agent. Its creation and update stamps each pair a
 * nullable time with a user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler;

[DebuggerDisplay("ScheduleConnectorDTO Id={Id}")]
[DataContract(Name = "ScheduleConnector")]
public class ScheduleConnectorDTO
{
    [DataMember] public long?    Id                   { get; set; }
    /// <summary>
    /// DomainIds is a single string, not a collection, and nothing here splits or checks it.
    /// </summary>
    [DataMember] public string   DomainIds            { get; set; }    
    [DataMember] public long?    ScheduleTechnologyId { get; set; }    
    [DataMember] public long?    AgentId              { get; set; }    
    [DataMember] public string   Name                 { get; set; }    
    [DataMember] public string   Description          { get; set; }    
    [DataMember] public bool     IsShared             { get; set; }    
    [DataMember] public DateTime?CreationTime         { get; set; }    
    [DataMember] public long?    CreationUserId       { get; set; }    
    [DataMember] public DateTime?UpdateTime           { get; set; }    
    [DataMember] public long?    UpdateUserId         { get; set; }
}
