/*
 * Four label kinds, numbered implicitly from MainLabel 0 to Description 3.
 */
namespace CalreVik.Contracts.Constants.Globalization;

public enum TranslationLabelTypes
{
    MainLabel,
    LongLabel,
    Tooltip,
    Description
}
