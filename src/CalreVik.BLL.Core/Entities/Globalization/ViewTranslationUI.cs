/*
 * Gives the row shape of a translation view for interface elements, with data annotation
 * parameters and tag helper text added, and every field nullable.
 */
using CalreVik.BLL.Core.Entities.Globalization.Abstractions;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    [DebuggerDisplay("ViewTranslationUI Id={Id}")]
    public class ViewTranslationUI : IViewTranslationRow
    {
        public long? Id { get; set; }
        public string? TranslationGroupKey { get; set; }
        /// <summary>
        /// A string key here, where the entity view uses a numeric ElementId.
        /// </summary>
        public string? ElementStringKey { get; set; }
        public string? TranslationPath { get; set; }
        public string? MainLabel { get; set; }
        public string? LanguageName { get; set; }
        public int? LanguageOrder { get; set; }
        public string? DataAnnotationParameters { get; set; }
        public string? TagHelper { get; set; }
    }
}
