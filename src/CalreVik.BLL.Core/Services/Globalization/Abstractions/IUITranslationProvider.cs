/*
 * Resolves UI text by group and key. GetLabel takes an optional language and can return null,
 * while the GetLabelFormat overloads fill in args and return a non-null string.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
public interface IUITranslationProvider
{
    string? GetLabel(string translationGroup, string translationKey, ILanguage? language = null);
    string GetLabelFormat(string translationGroup, string translationKey, params object[] args);
    string GetLabelFormat(string translationGroup, string translationKey, ILanguage language, params object[] args);
}
