/*
 * Translated text for one item: five settable label strings, with GetLabelValue picking one of
 * them by a TranslationLabelTypes value.
 */
using CalreVik.Contracts.Constants.Globalization;

namespace CalreVik.BLL.Core.Entities.Globalization.Abstractions;

public interface ITranslationValues
{
    string MainLabel { get; set; }
    string LongLabel { get; set; }
    string Tooltip { get; set; }
    string Description { get; set; }
    string Abbreviation { get; set; }

    string GetLabelValue(TranslationLabelTypes labelType);
}
