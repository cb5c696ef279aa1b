/*
 * Declares deleting, hiding and saving association definitions; the list methods take ids and
 * return a sequence of results.
 */
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.AssociationDefinitionManagement
{
    public interface IAssociationDefinitionManagementService
    {
        /// <summary>
        /// forceDelete defaults to false here and in the list delete.
        /// </summary>
        AssociationDefinitionResult AssociationDefinitionDelete(long associationDefinitionId, bool forceDelete = false);
        IEnumerable<AssociationDefinitionResult> AssociationDefinitionListDelete(List<long> associationDefinitionIds, bool forceDelete = false);
        /// <summary>
        /// Hiding is only offered for a list of ids.
        /// </summary>
        IEnumerable<AssociationDefinitionResult> AssociationDefinitionListHide(List<long> associationDefinitionIds);
        AssociationDefinitionResult Save(AssociationDefinitionEntry associationDefinitionEntry);
    }
}
