/*
 * Outcome of handling a cartography element: no error, a parsing error, or unknown.
 */
namespace CalreVik.Connectivity.Common.Enums
{
    public enum CartographyElementErrorEnum
    {
        NoError,
        ParsingError,
        Unknown
    }
}
