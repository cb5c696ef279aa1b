/*
 * Service contract for AssociationElementDefinition entities. It pairs id-based and bulk lookups
 * with ClearCache, saves and physical deletes, each offered for one entity and for a list.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Associations
{
    [Contract]
    public interface IAssociationElementDefinitionService
    {
        IEnumerable<AssociationElementDefinition> GetAll();

        /// <summary>
        /// Filters on two separate id lists, one of metadata type ids and one of link termination
        /// ids. It returns a concrete List rather than the IEnumerable that GetAll returns.
        /// </summary>
        List<AssociationElementDefinition> GetByMetadataTypesAndLinkTerminations(List<long> metadataTypeIds, List<long> linkTerminationIds);

        AssociationElementDefinition GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();

        void Save(AssociationElementDefinition associationElementDefinition);
        void SaveList(IList<AssociationElementDefinition> associationElementDefinitions);

        void DeletePhysical(AssociationElementDefinition associationElementDefinition);
        void DeleteListPhysical(IList<AssociationElementDefinition> associationElementDefinitions);
    }
}
