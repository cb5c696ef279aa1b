/*
 * Serializes a user session under the contract name "Session". It holds the user id, the role ids
 * as one string, the creation and last API use times, a non-nullable duration, and API and
 * extension flags.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Statistic;

[DebuggerDisplay("SessionDTO Id={Id}")]
[DataContract(Name = "Session")]
public class SessionDTO
{
    [DataMember] public long?    Id                { get; set; }
    [DataMember] public long     UserId            { get; set; }
    [DataMember] public string   RoleIds           { get; set; }         
    [DataMember] public DateTime?CreationTime      { get; set; }     
    [DataMember] public TimeSpan Duration          { get; set; }             
    [DataMember] public DateTime?LastApiUseTime    { get; set; }
    [DataMember] public bool     IsApiSession      { get; set; }
    [DataMember] public bool     ExtensionUsage    { get; set; }
}
