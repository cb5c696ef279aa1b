/*
 * Service contract for AssociationInstanceElement entities. It covers reads by id, by metadata ids
 * or by metadata ids combined with link termination ids, plus single, list and bulk saves and
 * physical deletes.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Associations
{
    [Contract]
    public interface IAssociationInstanceElementService
    {
        IEnumerable<AssociationInstanceElement> GetAll();
        /// <summary>
        /// Unlike the definition services, allowNonExisting defaults to true here and the return
        /// type is nullable, so callers must handle a null result.
        /// </summary>
        AssociationInstanceElement? GetById(long id, bool allowNonExisting = true);

        List<AssociationInstanceElement> GetByMetadataIds(List<long> ids);

        IEnumerable<AssociationInstanceElement> GetByMetadataIdsAndLinkTerminationIds(List<long> metadataIds, List<long> linkTerminationIds);

        void Save(AssociationInstanceElement associationInstanceElement);
        void SaveList(IList<AssociationInstanceElement> associationInstanceElements);

        void DeletePhysical(AssociationInstanceElement associationInstanceElement);
        void DeleteListPhysical(IList<AssociationInstanceElement> associationInstanceElements);

        /// <summary>
        /// BulkSaveList is the only write in this contract that takes a commit flag, and the flag
        /// defaults to true.
        /// </summary>
        void BulkSaveList(IList<AssociationInstanceElement> associationInstanceElements, bool commit = true);
    }
}
