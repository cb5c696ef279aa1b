/*
 * String keys for three element types. Each key equals its member name through nameof, so renaming
 * a member changes the key.
 */
namespace CalreVik.Contracts.Constants.ElementType;

public static class ElementTypeKeys
{
	public const string MetadataType = nameof(MetadataType);

	public const string AssociationDefinition = nameof(AssociationDefinition);

	public const string MetadataList = nameof(MetadataList);
}
