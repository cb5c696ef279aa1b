/*
 * Defines two translation kinds with default underlying values: KeyedElements is 0 and Entities is
 * 1.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public enum TranslationTypeEnum
    {
        KeyedElements,
        Entities,
    }
}
