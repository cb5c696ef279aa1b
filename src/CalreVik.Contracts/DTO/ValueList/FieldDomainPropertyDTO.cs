namespace CalreVik.Contracts.DTO.ValueList;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Link a Field to a Domain and/or a ValueList
/// </summary>
[DebuggerDisplay("FieldDomainPropertyDTO Id={FieldDomainPropertyId}")]
[DataContract(Name = "FieldDomainProperty")]
public class FieldDomainPropertyDTO
{
    /// <summary>
    /// Gets or sets the FieldDomainPropertyId property value
    /// </summary>
    [DataMember]
    public Nullable<long> FieldDomainPropertyId { get; set; }
    /// <summary>
    /// Gets or sets the FieldId property value
    /// </summary>
    [DataMember]
    public long FieldId { get; set; }
    /// <summary>
    /// Gets or sets the DomainId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DomainId { get; set; }
    /// <summary>
    /// Gets or sets the ValueListId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ValueListId { get; set; }
}
