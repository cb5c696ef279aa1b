namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// TranslationItem
/// </summary>
[DebuggerDisplay("TranslationItemDTO Id={Id}")]
[DataContract]
public class TranslationItemDTO
{
    /// <summary>
    /// Unique identifier of the TranslationItem
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// TranslationGroup performed
    /// </summary>
    [DataMember]
    public CalreVik.Contracts.DTO.TranslationGroupDTO TranslationGroup { get; set; }
    /// <summary>
    /// Gets or sets the ElementId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ElementId { get; set; }
    /// <summary>
    /// Gets or sets the ElementStringKey property value
    /// </summary>
    [DataMember]
    public string ElementStringKey { get; set; }
    /// <summary>
    /// Gets or sets the InternalDescription property value
    /// </summary>
    [DataMember]
    public string InternalDescription { get; set; }
    /// <summary>
    /// Gets or sets the UserUpdatable property value
    /// </summary>
    [DataMember]
    public bool UserUpdatable { get; set; }
}
