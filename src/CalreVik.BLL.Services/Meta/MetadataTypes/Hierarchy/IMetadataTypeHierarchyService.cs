using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy
{
    /// <summary>
    /// A service to get MetadataTypes hierarchy structure
    /// </summary>
    public interface IMetadataTypeHierarchyService
    {
        /// <summary>
        /// Either on simple or composite associations
        /// Go up in the hierarchy, i.e. "Dataset belongs to Project", or "ProcessusItem belongs to Processus belongs to ProcessusLibrary"
        /// </summary>
        MetadataTypeHierarchy GetParentAncestry(long metadataTypeId, List<long> allowedMetadataTypeIds, bool allowedAutoAssociation = false);

        /// <summary>
        /// Only simple Associations
        /// Go down in the hierarchy, i.e. "Project have Datasets", or "ProcessusLibrary have Processus have ProcessusItem"
        /// </summary>
        MetadataTypeHierarchy GetChildDescendants(long metadataTypeId, List<long> allowedMetadataTypeIds, bool allowedAutoAssociations);

        /// <summary>
        /// The same as GetParentAncestry() but add rights and other filtering
        /// </summary>
        MetadataTypeHierarchy GetParentAncestryWithRights(MetadataType metadataType, List<long> authorizedDomainIds, INavigationRightsCache navigationRights, INavigationContextManager navigationContext, bool allowedAutoAssociation = false);

        /// <summary>
        /// Compute if a metadata type is allowed by the company view restrictions
        /// The algorithm is the same as GetParentAncestry()
        /// </summary>
        bool CheckMetadataAncestryWithRights(MetadataType metadataType, List<long> authorizedDomainIds, INavigationRightsCache navigationRights, INavigationContextManager navigationContext, bool allowedAutoAssociation = false);

        /// <summary>
        /// Get all simple association descending association definitions descending tree
        /// </summary>
        List<AssociationDefinition> GetAllDescendingAssociationDefinitions(MetadataType metadataType);
    }
}
