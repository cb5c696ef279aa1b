/*
 * Serializes a tracking context under the contract name "Context": an id, an internal name and a
 * display order that may be null.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Statistic;

[DebuggerDisplay("ContextDTO Id={Id}")]
[DataContract(Name = "Context")]
public class ContextDTO
{        
    [DataMember] public long?   Id                { get; set; }     
    [DataMember] public string  InternalName      { get; set; }    
    [DataMember] public int?    DisplayOrder      { get; set; }     
}
