/*
 * Combines field association, value access, identity, logical deletion, validation and creation
 * tracking into one field value, tied to a metadata instance by nullable MetadataId and to an
 * association by AssociationId.
 */
using CalreVik.BLL.Core.Entities.Abstractions;

namespace CalreVik.BLL.Core.Entities.Meta.Abstractions
{
    public interface IFieldValue : IFieldValueAssociatedElement,
                                   IFieldValueValue,
                                   IIdentifiable,
                                   ILogicalDelete,
                                   IValidatable,
                                   ICreationTracking
    {
        long? MetadataId { get; set; }
        MetadataInstance Metadata { get; }
        long? AssociationId { get; set; }
    }
}
