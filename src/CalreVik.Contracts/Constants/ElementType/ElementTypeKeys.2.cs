/*
 * String keys for three element kinds; each value equals its member name.
 */
namespace CalreVik.Contracts.Constants.ElementType;

public static class ElementTypeKeys
{
    public const string MetadataType = "MetadataType";
    public const string AssociationDefinition = "AssociationDefinition";
    public const string MetadataList = "MetadataList";
}
