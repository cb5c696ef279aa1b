/*
 * Serializes a value list under the contract name "ValueList", keyed by ValueListId. It carries an
 * optional parent choice id, and flags for user-added values, pictures, alphabetical sorting and
 * protection. It also holds a selection limit and creation and deletion stamps.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ValueList;

[DebuggerDisplay("ValueListDTO Id={ValueListId}")]
[DataContract(Name = "ValueList")]
public class ValueListDTO
{
    [DataMember] public long?    ValueListId               { get; set; }
    /// <summary>
    /// ValueListChoiceParentId is nullable, so a list can carry no parent.
    /// </summary>
    [DataMember] public long?    ValueListChoiceParentId   { get; set; }
    [DataMember] public string   InternalName              { get; set; }
    [DataMember] public bool     UserCanAddValues          { get; set; }
    [DataMember] public string   InternalDescription       { get; set; }
    [DataMember] public int?     DisplayOrder              { get; set; }
    [DataMember] public bool     IsPictureList             { get; set; }
    [DataMember] public bool     AlphabeticalSort          { get; set; }
    /// <summary>
    /// MaxSelectionCount is nullable, and nothing here ties it to positive values or to the number
    /// of choices.
    /// </summary>
    [DataMember] public int?     MaxSelectionCount         { get; set; }
    [DataMember] public bool     IsProtected               { get; set; }
    [DataMember] public DateTime?CreationTime              { get; set; }
    [DataMember] public long?    CreationUserId            { get; set; }
    [DataMember] public DateTime?DeleteTime                { get; set; }
    [DataMember] public long?    DeleteUserId              { get; set; }
}
