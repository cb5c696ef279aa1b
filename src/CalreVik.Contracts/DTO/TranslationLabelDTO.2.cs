/*
 * Carries one 'TranslationLabel' row under the default contract name "TranslationLabelDTO". It
 * holds a nested item, a language id and four text variants.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'TranslationLabel'.
    /// </summary>
    [DebuggerDisplay("TranslationLabelDTO Id={Id}")]
    [DataContract]
    public class TranslationLabelDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// Embedding the item, which embeds its group, means one label serializes a three-level
        /// chain: label, item, group.
        /// </summary>
        [DataMember]
        public TranslationItemDTO TranslationItem { get; set; }
        /// <summary>
        /// LanguageId is non-nullable, so it defaults to 0 if absent.
        /// </summary>
        [DataMember]
        public Int64 LanguageId { get; set; }
        [DataMember]
        public String MainLabel { get; set; }
        [DataMember]
        public String LongLabel { get; set; }
        [DataMember]
        public String Tooltip { get; set; }
        [DataMember]
        public String Description { get; set; }
    }
}
