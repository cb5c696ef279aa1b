/*
 * Serializes one run of a schedule under the contract name "ScheduleExecution". It holds the
 * owning schedule and user, start and end times, a status id, and counters for metadata and
 * association outcomes. Every counter is a nullable int, so a missing count stays null instead of
 * becoming 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler;

[DebuggerDisplay("ScheduleExecutionDTO Id={Id}")]
[DataContract(Name = "ScheduleExecution")]
public class ScheduleExecutionDTO
{
    [DataMember] public long?   Id                               { get; set; }    
    [DataMember] public long?   UserId                           { get; set; }    
    [DataMember] public long?   ScheduleId                       { get; set; }          
    [DataMember] public DateTime?StartTime                        { get; set; }    
    [DataMember] public DateTime?EndTime                          { get; set; }        
    /// <summary>
    /// ScheduleExecutionStatusId is the only non-nullable link in this class, so an unset status
    /// reads as 0.
    /// </summary>
    [DataMember] public long    ScheduleExecutionStatusId        { get; set; }        
    [DataMember] public int?    FinalStatus                      { get; set; }
    /// <summary>
    /// Unlike the long ids around it, this link is a nullable Guid.
    /// </summary>
    [DataMember] public Guid?   ConnectivityFollowUpProcessingId { get; set; }
    [DataMember] public int?    MetadataInError                  { get; set; }
    [DataMember] public int?    MetadataInWarning                { get; set; }
    [DataMember] public int?    MetadataInAdd                    { get; set; }
    [DataMember] public int?    MetadataInUpdate                 { get; set; }
    [DataMember] public int?    MetadataInTotal                  { get; set; }    
    [DataMember] public int?    AssociationInError               { get; set; }
    [DataMember] public int?    AssociationInWarning             { get; set; }
    [DataMember] public int?    AssociationInAdd                 { get; set; }
    [DataMember] public int?    AssociationInUpdate              { get; set; }
    [DataMember] public int?    AssociationInTotal               { get; set; }              
    /// <summary>
    /// AssociationInDelete and MetadataInDelete sit after the totals in source order.
    /// DataContractSerializer orders members without an explicit Order alphabetically, so this
    /// placement does not change the serialized layout.
    /// </summary>
    [DataMember] public int?    AssociationInDelete              { get; set; }           
    [DataMember] public int?    MetadataInDelete                 { get; set; }
    [DataMember] public int?    GeneralError                     { get; set; }
    [DataMember] public int?    GeneralWarning                   { get; set; }
}
