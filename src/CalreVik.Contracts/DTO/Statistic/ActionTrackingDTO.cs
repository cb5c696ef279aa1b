/*
 * Serializes one tracked action under the contract name "ActionTracking". It ties the action by
 * nullable ids to a session, context and metadata item, and stores the search text, action URL and
 * creation time.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Statistic;

[DebuggerDisplay("ActionTrackingDTO Id={Id}")]
[DataContract(Name = "ActionTracking")]
public class ActionTrackingDTO
{
    [DataMember] public long?   Id                { get; set; }    
    [DataMember] public long?   SessionId         { get; set; }
    [DataMember] public long?   ContextId         { get; set; }
    [DataMember] public long?   MetadataId        { get; set; }
    [DataMember] public string  SearchContent     { get; set; }    
    [DataMember] public string  UrlAction         { get; set; }       
    [DataMember] public DateTime?CreationTime     { get; set; }          
}    
