/*
 * Two semicolon-separated CSV header lines with five columns each; they differ only in the second
 * column, TranslationItemKey against ElementId.
 */
namespace CalreVik.Contracts.Constants.FileFormats;

public static class TranslationsConsts
{
    public const string ReferenceHeaderKeyedElementCsvLine = "TranslationGroupKey;TranslationItemKey;Label type;Translation in reference language;Translation to create or update";

    public const string ReferenceHeaderEntityCsvLine = "TranslationGroupKey;ElementId;Label type;Translation in reference language;Translation to create or update";
}
