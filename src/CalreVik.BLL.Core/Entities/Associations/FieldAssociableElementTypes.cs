/*
 * Two values, numbered 0 and 1 by default, for metadata types and association definitions.
 */
namespace CalreVik.BLL.Core.Entities.Associations
{
    public enum FieldAssociableElementTypes
    {
        MetadataType,
        AssociationDefinition
    }
}
