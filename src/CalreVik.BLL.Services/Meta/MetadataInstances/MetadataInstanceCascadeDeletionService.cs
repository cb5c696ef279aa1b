/*
 * Builds the search criteria for finding the instances that a cascade deletion of a metadata
 * type's instances must reach. The hierarchy walk runs top to bottom, restricted to the type's
 * descending association definitions and to the metadata types those definitions contain.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;

namespace CalreVik.BLL.Services.Meta.MetadataInstances;

public class MetadataInstanceCascadeDeletionService : IMetadataInstanceCascadeDeletionService
{
    private readonly IMetadataTypeHierarchyService _metadataTypeHierarchyService;

    public MetadataInstanceCascadeDeletionService(IMetadataTypeHierarchyService metadataTypeHierarchyService)
    {
        _metadataTypeHierarchyService = metadataTypeHierarchyService;
    }

    public MetadataInstanceHierarchyCriteria GetHierarchyCriteriaForCascadeDeletion(BLL.Core.Entities.Meta.MetadataType metadataType)
    {
        var metadataInstanceHierarchyCriteria = new MetadataInstanceHierarchyCriteria();
        var associationDefinitions = _metadataTypeHierarchyService.GetAllDescendingAssociationDefinitions(metadataType);
        metadataInstanceHierarchyCriteria.SearchDirection = AssociationHierarchySearchDirection.TopToBottom;
        metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions = associationDefinitions;

        // Collects every element's metadata type across all definitions; Distinct then keeps each
        // once by MetadataType's equality, e.g. elements A, B and B, C give A, B, C.
        IEnumerable<BLL.Core.Entities.Meta.MetadataType> metadataTypes =
            associationDefinitions.SelectMany(ad => ad.ElementDefinitions.Select(ed => ed.MetadataType));
        metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes = metadataTypes.Distinct().ToList();
        metadataInstanceHierarchyCriteria.ActivateParentToChild();
        return metadataInstanceHierarchyCriteria;
    }
}
