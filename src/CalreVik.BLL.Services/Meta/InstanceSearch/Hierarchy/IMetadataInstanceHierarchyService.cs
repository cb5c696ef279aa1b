using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy
{
    /// <summary>
    /// Builds association hierarchies of metadata instances, for the portal, impact analysis,
    /// restore and ancestry lookup.
    /// </summary>
    public interface IMetadataInstanceHierarchyService
    {
        /// <summary>
        /// Gets the hierarchy of metadata branches for a given metadata type.
        /// </summary>
        /// <param name="metadataType">A Metadata Type.</param>
        /// <param name="associationDefinition">An association definition</param>
        /// <returns>The hierarchy of metadata instances.</returns>
        MetadataInstanceHierarchy<SimplifyAssociationInstance> GetPortalHierarchyMetadataInstanceForMetadataType(MetadataType metadataType, AssociationDefinition associationDefinition);


        /// <summary>
        /// Gets the hierarchy of children metadata for a given metadata type.
        /// </summary>
        /// <param name="metadataInstanceHierarchyCriteria">The hierarchy criteria to apply</param>
        /// <param name="metadataInstance">The metadata Instance.</param>
        /// <param name="forImpactAnalysis">For impact analysis parameter</param>
        /// <returns>The hierarchy of children metadata.</returns>
        MetadataInstanceHierarchyNode<AssociationInstance> GetHierarchyForMetadataInstance(MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria, MetadataInstance metadataInstance, bool forImpactAnalysis = false);


        /// <summary>
        /// Creates a list of metadata with their sources based on the given input
        /// </summary>
        /// <param name="metadataInstance">Current metadata of the list</param>
        /// <param name="metadataInstancesToCompare">List of all metadata to compare</param>
        /// <returns>List of all metadata for all level of parent</returns>
        List<MetadataInstance> CompareParentsBetweenMetadataInstances(MetadataInstance metadataInstance, List<MetadataInstance> metadataInstancesToCompare);


        /// <summary>
        /// Search all metadata to check for each if they have somewhere a search parentId inside all comma separted parents
        /// </summary>
        /// <param name="parentId">The parentId to search</param>
        /// <param name="metadataInstancesToCompare">List of all metadata to compare</param>
        /// <returns>List of all metadata with the specified parent</returns>
        List<MetadataInstance> GetMetadataInstancesWithParentSpecified(string parentId, List<MetadataInstance> metadataInstancesToCompare);

        /// <summary>
        /// Creates a list of Metadata with their levels of hierarchy from parents hierarchy of a supplied metadata
        /// </summary>
        /// <param name="item">The metadata to get the parents</param>
        /// <param name="domainRoleMetadataRights">The rights</param>
        /// <param name="roleIds">The roles ids</param>
        /// <returns>A list of Metadata with their levels of hierarchy</returns>
        Dictionary<int, List<MetadataInstance>> GetMetadataInstanceParentsWithLevel(MetadataInstanceHierarchyNode<AssociationInstance> item, List<DomainRoleMetadataRights> domainRoleMetadataRights, List<long> roleIds);


        /// <summary>
        /// Creates the list of metadatainstance to restore with all of them parents descending.
        /// </summary>
        /// <param name="metadataToRestore">The actual metadata to restore that need her ancestry.</param>
        /// <returns>A descending list of metadata</returns>
        List<MetadataInstance> GetAllMetadataToRestoreWithDescending(List<MetadataInstance> metadataToRestore);

        /// <summary>
        /// Method that create associations branches. Top down aspect.
        /// </summary>
        /// <param name="criteria">hierarchy criteria</param>
        /// <param name="metadataInstance">base metadata instance</param>
        List<MetadataInstance> GetTopDownMetadataInstances(MetadataInstanceHierarchyCriteria criteria, MetadataInstance metadataInstance);

        /// <summary>
        /// Gets the associations ancestries of metadata by a list of metadata instances.
        /// </summary>
        /// <param name="metadataInstances">A list of metadata instaces</param>
        /// <returns>the list of associations of metadata instances</returns>
        IList<AssociationInstance> GetAssociationsAncestries(List<MetadataInstance> metadataInstances);
    }
}
