/*
 * Declares a contract for resolving the display labels of translatable entities within a
 * translation context that callers can read and replace.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Contracts.Constants.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;

public interface IEntityTranslationProvider
{
    ITranslationContext TranslationContext { get; set; }

    string GetLabel(ITranslatableEntity entity, string fallbackValue = null, ILanguage language = null);
    /// <summary>
    /// This overload adds a TranslationLabelTypes value. Both overloads take an optional fallback
    /// and language, each defaulting to null.
    /// </summary>
    string GetLabel(ITranslatableEntity entity, TranslationLabelTypes labelType, string fallbackValue = null, ILanguage language = null);
}
