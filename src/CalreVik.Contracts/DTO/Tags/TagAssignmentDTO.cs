/*
 * Serializes a link from a tag to a metadata item or association under the contract name
 * "TagAssignment". Its creation and deletion stamps each pair a nullable time with a user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Tags;

[DebuggerDisplay("TagAssignmentDTO Id={Id}")]
[DataContract(Name = "TagAssignment")]
public class TagAssignmentDTO
{    
    [DataMember] public long?    Id             { get;set; }                
    [DataMember] public long?    TagId          { get;set; }            
    [DataMember] public long?    MetadataId     { get;set; }          
    [DataMember] public long?    AssociationId  { get;set; }        
    [DataMember] public DateTime?CreationTime   { get;set; }            
    [DataMember] public long?    CreationUserId { get;set; }     
    [DataMember] public DateTime?DeleteTime     { get;set; }        
    [DataMember] public long?    DeleteUserId   { get;set; }    
    /// <summary>
    /// DeletionId is a separate nullable id kept alongside DeleteTime and DeleteUserId.
    /// </summary>
    [DataMember] public long?    DeletionId     { get; set; }
}
