/*
 * Declares two ways to get an AssociationDefinitionHierarchy: from a criteria object, or for the
 * portal from a MetadataType.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationDefinitionHierarchies
{
    public interface IAssociationDefinitionHierarchyService
    {
        AssociationDefinitionHierarchy GetHierarchyDefinitionFor(AssociationDefinitionHierarchyCriteria hierarchyCriteria);
        AssociationDefinitionHierarchy GetHierarchyDefinitionForPortal(MetadataType metadataType);
    }
}
