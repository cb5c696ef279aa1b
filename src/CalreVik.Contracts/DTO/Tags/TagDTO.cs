/*
 * Serializes a tag under the contract name "Tag". It belongs to a category by nullable id and
 * carries display data: picture key, color, priority and visibility. Its creation, update and
 * deletion stamps each pair a nullable time with a user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Tags;

[DebuggerDisplay("TagDTO Id={Id}")]
[DataContract(Name = "Tag")]
public class TagDTO
{        
    [DataMember] public long?    Id                  { get;set; }    
    [DataMember] public long?    TagCategoryId       { get;set; }    
    [DataMember] public string   InternalName        { get;set; }     
    [DataMember] public string   InternalDescription { get;set; }     
    [DataMember] public string   PictureKey          { get;set; }    
    [DataMember] public string   Color               { get;set; }     
    /// <summary>
    /// Priority is a non-nullable int, so an unset value reads as 0. Color and PictureKey above are
    /// plain strings with no format check here.
    /// </summary>
    [DataMember] public int      Priority            { get;set; }     
    [DataMember] public bool     IsVisible           { get;set; }     
    [DataMember] public DateTime?CreationTime        { get;set; }     
    [DataMember] public long?    CreationUserId      { get;set; }     
    [DataMember] public DateTime?UpdateTime          { get;set; }     
    [DataMember] public long?    UpdateUserId        { get;set; }  
    [DataMember] public DateTime?DeleteTime          { get;set; }     
    [DataMember] public long?    DeleteUserId        { get;set; } 
}
