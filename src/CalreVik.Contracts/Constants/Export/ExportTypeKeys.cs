/*
 * Holds the single export type key as a string constant.
 */
namespace CalreVik.Contracts.Constants.Export;

public static class ExportTypeKeys
{
    public const string ExtractSelectedItems = "ExtractSelectedItems";
}
