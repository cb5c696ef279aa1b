/*
 * Serializes a tag category under the contract name "TagCategory": internal name and description,
 * a nullable display order, and a visibility flag that reads false when unset.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Tags;

[DebuggerDisplay("TagCategoryDTO Id={Id}")]
[DataContract(Name = "TagCategory")]
public class TagCategoryDTO
{        
    [DataMember] public long?   Id                  { get; set; }   
    [DataMember] public string  InternalName        { get; set; }   
    [DataMember] public string  InternalDescription { get; set; }   
    [DataMember] public int?    DisplayOrder        { get; set; }   
    [DataMember] public bool    IsVisible           { get; set; }   
}
