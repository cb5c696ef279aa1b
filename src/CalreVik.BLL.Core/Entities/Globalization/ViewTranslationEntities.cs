/*
 * Gives the row shape of a translation view for entity elements, keyed by group key and numeric
 * element id, with the main label and the language name and order, and every field nullable.
 */
using CalreVik.BLL.Core.Entities.Globalization.Abstractions;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    [DebuggerDisplay("ViewTranslationEntities Id={Id}")]
    public class ViewTranslationEntities : IViewTranslationRow
    {
        public long? Id { get; set; }
        public string? TranslationGroupKey { get; set; }
        public long? ElementId { get; set; }
        public string? TranslationPath { get; set; }
        public string? MainLabel { get; set; }
        public string? LanguageName { get; set; }
        public int? LanguageOrder { get; set; }
    }
}
