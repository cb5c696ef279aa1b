/*
 * Declares automatic creation of association instances: for one initial metadata from an
 * auto-complete tag value, for a single metadata, or for a list of metadata.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.AutoComplete
{
    public interface IAutoCompleteAssociationManager
    {
        /// <summary>
        /// filterOnNavigationRoles and saveOnDatabase both default to true; only this method offers
        /// saveOnDatabase, and it also takes ids already associated.
        /// </summary>
        IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstances
            (MetadataInstance initialMetadata, List<long> alreadyAssociatedMetadataId, string autoCompleteTagValue,
            long userId, bool filterOnNavigationRoles = true, bool saveOnDatabase = true);
        IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstancesForMetadata(MetadataInstance metadata, long userId, bool filterOnNavigationRoles = true);
        /// <summary>
        /// Takes a sequence of metadata with one user id and returns results as a sequence.
        /// </summary>
        IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstancesForMetadataList(IEnumerable<MetadataInstance> metadataList, long userId, bool filterOnNavigationRoles = true);
    }
}
