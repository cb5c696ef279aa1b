using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Portal
{
    /// <summary>
    /// Service associated with portal menu creation
    /// </summary>
    public interface IPortalMenuCalculationService
    {
        /// <summary>
        /// Remove portalMenuHierarchy entry for a given type and perform some checking on child types ...
        /// </summary>
        void RemoveMetadataTypeInPortal(long metadataTypeId);

        /// <summary>
        /// Batch form of RemoveMetadataTypeInPortal for several types.
        /// </summary>
        void RemoveMetadataTypesInPortal(List<long> metadataTypeIds);

        /// <summary>
        /// Recomputes the portal menu after the given association definitions have changed.
        /// </summary>
        void ApplyAssociationDefinitionChanges(List<AssociationDefinition> associationDefinitions);

        void UpdateAssociationDefinitionUsedInPortalForMetadataType(MetadataType metadataType);

        void ApplyAssociationInstancesChanges(List<long> associationDefinitionIds);

        /// <summary>
        /// Recomputes the portal menu for the given types; ApplyChangeForType is the single type
        /// form.
        /// </summary>
        void ApplyChangeForTypes(List<long> metadataTypeIds);
        void ApplyChangeForType(long metadataTypeId);

        /// <summary>
        /// The returned bool reports the outcome of the reset.
        /// </summary>
        bool ResetPortalMenuForMetadataTypes(List<long> metadataTypeIds);

        /// <summary>
        /// Compute metadataInstance hierarchy as portal menu
        /// </summary>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        List<MetadataInstanceHierarchyNode<SimplifyAssociationInstance>> GetMetadataInstanceHierarchyForMetadataType(MetadataType metadataType);

        /// <summary>
        /// From the metadataType.MetadataTypesAssociationDefinitionLinkages get the good AssociationDefinition used for the portal
        /// </summary>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        AssociationDefinition GetAutoAssociationUsedForPortalMenu(MetadataType metadataType);
    }
}
