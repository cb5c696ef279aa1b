/*
 * Five kinds of translated text, numbered 0 to 4 in declaration order.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public enum TranslationLabelTypes
    {
        MainLabel,
        LongLabel,
        Tooltip,
        Description,
        Abbreviation
    }
}
