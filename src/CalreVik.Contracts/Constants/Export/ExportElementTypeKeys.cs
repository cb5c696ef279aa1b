/*
 * Names the three kinds of element an export can hold, as nameof strings.
 */
namespace CalreVik.Contracts.Constants.Export;

public static class ExportElementTypeKeys
{
	public const string MetadataList = nameof(MetadataList);

	public const string AssociationList = nameof(AssociationList);

	public const string OssieModel = nameof(OssieModel);
}
