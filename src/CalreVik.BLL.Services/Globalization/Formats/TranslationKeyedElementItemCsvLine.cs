using System.Diagnostics.CodeAnalysis;
using FileHelpers;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;

namespace CalreVik.BLL.Services.Globalization.Formats
{
    /// <summary>
    /// Keyed element item translation CSV file format
    /// </summary>
    [DelimitedRecord(";")]
    [IgnoreEmptyLines]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    public class TranslationKeyedElementItemCsvLine : FlatFileLine, ITranslationCsvLine
    {
        /// <summary>
        /// Key of the item group.
        /// </summary>
        [FieldOrder(0)]
        [FieldTrim(TrimMode.Both)]
        [FieldQuoted(QuoteMode.OptionalForRead, MultilineMode.AllowForRead)]
        public string TranslationGroupKey { get; set; }

        /// <summary>
        /// Reference to the database entity.
        /// </summary>
        [FieldOrder(1)]
        [FieldTrim(TrimMode.Both)]
        [FieldQuoted(QuoteMode.OptionalForRead, MultilineMode.AllowForRead)]
        public string TranslationItemKey { get; set; }

        /// <summary>
        /// Type of label
        /// </summary>
        [FieldOrder(2)]
        [FieldTrim(TrimMode.Both)]
        [FieldQuoted(QuoteMode.OptionalForRead, MultilineMode.AllowForRead)]
        public string LabelType { get; set; }

        /// <summary>
        /// String in the reference language.
        /// </summary>
        /// <remarks>
        /// Third field is ignored for import, but mandatory for file integrity.
        /// </remarks>
        [FieldOrder(3)]
        [FieldTrim(TrimMode.Both)]
        [FieldQuoted(QuoteMode.OptionalForRead, MultilineMode.AllowForRead)]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public string ReferenceString { get; set; }

        /// <summary>
        /// String in the language to be translated.
        /// </summary>
        [FieldOrder(4)]
        [FieldTrim(TrimMode.Both)]
        [FieldQuoted(QuoteMode.OptionalForRead, MultilineMode.AllowForRead)]
        public string TranslatedString { get; set; }
    }
}
