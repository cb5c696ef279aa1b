/*
 * Serializes a start page entry under the contract name "StartPage". It locates the page by area,
 * controller and action strings and carries visibility, default and display-order values.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.StartPages;

[DebuggerDisplay("StartPageDTO Id={Id}")]
[DataContract(Name = "StartPage")]
public class StartPageDTO
{
    [DataMember] public long?   Id                  { get; set; }
    [DataMember] public string  InternalName        { get; set; }   
    [DataMember] public string  InternalDescription { get; set; }   
    [DataMember] public string  Area                { get; set; }   
    [DataMember] public string  Controller          { get; set; }   
    [DataMember] public string  Action              { get; set; }   
    [DataMember] public bool    IsVisible           { get; set; }
    /// <summary>
    /// IsDefault is a per-record flag, and nothing here keeps it unique across entries.
    /// </summary>
    [DataMember] public bool    IsDefault           { get; set; }
    [DataMember] public int?    DisplayOrder        { get; set; }   
}
