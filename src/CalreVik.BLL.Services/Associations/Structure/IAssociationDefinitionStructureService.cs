/*
 * Declares one method that builds an AssociationDefinitionStructure from a single parameters
 * object.
 */
namespace CalreVik.BLL.Services.Associations.Structure;

public interface IAssociationDefinitionStructureService
{
    AssociationDefinitionStructure GetAssociationDefinitionStructure(AssociationDefinitionStructureParameters parameters);
}
