/*
 * Service contract for AssociationDefinition entities. It offers lookups by one id, by a list of
 * ids or for all, a ClearCache member, and save and physical-delete methods for a single entity or
 * a list.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Associations
{
    [Contract]
    public interface IAssociationDefinitionService
    {
        IEnumerable<AssociationDefinition> GetAll();
        /// <summary>
        /// Both allowNonExisting and forceReload default to false, so a plain GetById(id) call
        /// passes false for each flag.
        /// </summary>
        AssociationDefinition GetById(long id, bool allowNonExisting = false, bool forceReload = false);

        List<AssociationDefinition> GetByIds(List<long> associationDefinitionIds);

        void ClearCache();

        void Save(AssociationDefinition associationDefinition);
        void SaveList(IList<AssociationDefinition> associationDefinitions);

        void DeletePhysical(AssociationDefinition associationDefinition);
        void DeleteListPhysical(IList<AssociationDefinition> associationDefinitions);
    }
}
