/*
 * Shape of one translation row, with a nullable id, group key, path, main label, language name and
 * language ordering number, all settable.
 */
namespace CalreVik.BLL.Core.Entities.Globalization.Abstractions
{
    public interface IViewTranslationRow
    {
        long? Id { get; set; }
        string? TranslationGroupKey { get; set; }
        string? TranslationPath { get; set; }
        string? MainLabel { get; set; }
        string? LanguageName { get; set; }
        int? LanguageOrder { get; set; }
    }
}
