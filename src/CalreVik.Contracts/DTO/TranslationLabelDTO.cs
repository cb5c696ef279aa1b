namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Translation of the label
/// </summary>
[DebuggerDisplay("TranslationLabelDTO Id={Id}")]
[DataContract]
public class TranslationLabelDTO
{
    /// <summary>
    /// Automatic identifier of the TranslationLabel
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// TranslationItem performed
    /// </summary>
    [DataMember]
    public CalreVik.Contracts.DTO.TranslationItemDTO TranslationItem { get; set; }
    /// <summary>
    /// Gets or sets the LanguageId property value
    /// </summary>
    [DataMember]
    public long LanguageId { get; set; }
    /// <summary>
    /// Gets or sets the MainLabel property value
    /// </summary>
    [DataMember]
    public string MainLabel { get; set; }
    /// <summary>
    /// Gets or sets the LongLabel property value
    /// </summary>
    [DataMember]
    public string LongLabel { get; set; }
    /// <summary>
    /// Gets or sets the Tooltip property value
    /// </summary>
    [DataMember]
    public string Tooltip { get; set; }
    /// <summary>
    /// Gets or sets the Description property value
    /// </summary>
    [DataMember]
    public string Description { get; set; }
    /// <summary>
    /// Gets or sets the Abbreviation property value
    /// </summary>
    [DataMember]
    public string Abbreviation { get; set; }
}
