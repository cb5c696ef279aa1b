using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.UncrossedTable
{
    /// <summary>
    /// Centralized UncrossedTable management 
    /// </summary>
    public interface IUncrossedTableManagementService
    {
        /// <summary>
        /// Call when metadaInstances impacted by a transaction
        /// Can contain a list of fieldValues used to declare a referencing
        /// </summary>
        void RecomputeOfMetadataReferencing(List<MetadataInstance> metadataInstances, List<FieldValue> updatedFieldValues);

        /// <summary>
        /// Call during an association save or delete the uncrossedTable linked to the associationRoot
        /// </summary>
        /// <param name="associationInstances">All the instances concerned by this save</param>
        /// <param name="deleteOperation">True on delete operation</param>
        void UpdateUncrossedTableAfterAssociationsSave(IList<AssociationInstance> associationInstances, bool deleteOperation = false);
    }
}
