/*
 * Represents one exported association. For each instance element it records the metadata id under
 * its element definition id, in an order fixed per association definition. That order is computed
 * once and stored in a dictionary that callers share across associations.
 */
using CalreVik.BLL.Services.Associations.Security;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Export.Entities;

public class AssociationExport : ElementExportBase
{
    public long AssociationId { get; set; }
    public long AssociationDefinitionId { get; set; }
    public List<MetadataExport> MetadataInstancesAssociated { get; set; }
    public Dictionary<long, long> SortedMetadataWithElementDefinition { get; set; }

    public AssociationExport()
    {
        MetadataInstancesAssociated = [];
        SortedMetadataWithElementDefinition = [];
    }

    /// <summary>
    /// Builds SortedMetadataWithElementDefinition, replacing any previous content. Element
    /// definitions are ordered by AssociationLinkTerminationId and then by Id. Instance elements
    /// are sorted by their definition's position in that list, and entries are added in that order.
    /// </summary>
    public void LoadSortedElementDefinition(AssociatedMetadata associatedMetadata, ref Dictionary<long, List<long>> dicOrderedElementDefinitionForAssociationDefinition)
    {
        List<long> orderedElementDefinition = new List<long>();
        // On a cache hit, the stored order is reused. On a miss, the order is computed and stored,
        // so later associations with the same definition skip the sort.
        if (dicOrderedElementDefinitionForAssociationDefinition.ContainsKey(associatedMetadata.Association.AssociationDefinitionId!.Value))
        {
            orderedElementDefinition = dicOrderedElementDefinitionForAssociationDefinition[associatedMetadata.Association.AssociationDefinitionId!.Value];
        }
        else
        {
            orderedElementDefinition = associatedMetadata.Association.AssociationDefinition.ElementDefinitions.OrderBy(ed => ed.AssociationLinkTerminationId)
                .ThenBy(ed => ed.Id).Select(ed => ed.Id!.Value).ToList();
            dicOrderedElementDefinitionForAssociationDefinition[associatedMetadata.Association.AssociationDefinitionId!.Value] = orderedElementDefinition;
        }
        List<CalreVik.BLL.Core.Entities.Associations.AssociationInstanceElement> orderedAssociationInstanceElements =
            associatedMetadata.Association.InstanceElements.OrderBy(ie => orderedElementDefinition.IndexOf(ie.AssociationElementDefinitionId!.Value)).ToList();
        // ToDictionary throws if two instance elements share an element definition id. A missing
        // element definition id or metadata id throws when .Value is read.
        SortedMetadataWithElementDefinition =
            orderedAssociationInstanceElements.ToDictionary(ie => ie.AssociationElementDefinitionId!.Value, ie => ie.MetadataId!.Value);
    }
}
