/*
 * CSV header lines for translation files. Both have five semicolon-separated columns and differ
 * only in the second column, which is an item key in one and an element id in the other.
 */
namespace CalreVik.Contracts.Constants.FileFormats;

public static class TranslationsConsts
{
	public const string ReferenceHeaderKeyedElementCsvLine = "TranslationGroupKey;TranslationItemKey;Label type;Translation in reference language;Translation to create or update";

	public const string ReferenceHeaderEntityCsvLine = "TranslationGroupKey;ElementId;Label type;Translation in reference language;Translation to create or update";
}
