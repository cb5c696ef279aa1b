/*
 * Serializes one choice of a value list under the contract name "ValueListChoice". It is keyed by
 * ValueListChoiceId rather than Id, which is also what the debugger shows, and carries its parent
 * list id, display data, and creation and deletion stamps.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ValueList;

[DebuggerDisplay("ValueListChoiceDTO Id={ValueListChoiceId}")]
[DataContract(Name = "ValueListChoice")]
public class ValueListChoiceDTO
{
    [DataMember] public long?    ValueListChoiceId   { get; set; }
    /// <summary>
    /// ValueListId is a non-nullable long, so a choice sent without a parent list reads as 0 rather
    /// than null.
    /// </summary>
    [DataMember] public long     ValueListId         { get; set; }
    [DataMember] public string   InternalName        { get; set; }
    [DataMember] public bool     IsDefault           { get; set; }
    [DataMember] public bool     IsTranslatable      { get; set; }
    [DataMember] public string   InternalDescription { get; set; }
    [DataMember] public int?     DisplayOrder        { get; set; }
    [DataMember] public string   PictureKey          { get; set; }
    [DataMember] public DateTime?CreationTime        { get; set; }
    [DataMember] public long?    CreationUserId      { get; set; }
    [DataMember] public DateTime?DeleteTime          { get; set; }
    [DataMember] public long?    DeleteUserId        { get; set; }
}
