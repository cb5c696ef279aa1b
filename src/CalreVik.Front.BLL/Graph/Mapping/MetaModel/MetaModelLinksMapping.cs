/*
 * Turns an association definition into one meta-model edge between two metadata types. It picks
 * the element on the Parent, Source or Neutral termination as the start, and another element whose
 * type differs as the end. It returns null when that is not possible.
 */
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Front.BLL.Graph.Mapping.Common;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel;

public class MetaModelLinksMapping : IMetaModelLinksMapping
{
    private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
    private readonly IGraphLinksCustomiserMapping       _graphLinksCustomiserMapping;

    public MetaModelLinksMapping(IAssociationLinkTerminationService associationLinkTerminationService, IGraphLinksCustomiserMapping graphLinksCustomiserMapping)
    {
        _associationLinkTerminationService = associationLinkTerminationService;
        _graphLinksCustomiserMapping       = graphLinksCustomiserMapping;
    }

    public GraphLinkModel GetAssociationDefinitionLink(AssociationDefinition associationDefinition)
    {
        // The three termination ids are looked up by name on every call; they identify which
        // element definition acts as the link's start.
        var terminationParentId  = _associationLinkTerminationService.GetByName("Parent").Id;
        var terminationSourceId  = _associationLinkTerminationService.GetByName("Source").Id;
        var termintationNeutralId = _associationLinkTerminationService.GetByName("Neutral").Id;
        if (associationDefinition.ElementDefinitions.Any())
        {
            // First takes the first element definition on any of the three terminations, and from
            // is that element's metadata type id.
            var from = associationDefinition.ElementDefinitions.First(aed => aed.AssociationLinkTerminationId == terminationParentId || aed.AssociationLinkTerminationId == terminationSourceId || aed.AssociationLinkTerminationId == termintationNeutralId).MetadataTypeId;
            // The end is the first element whose type differs from the start's, so a definition
            // linking a type to itself finds no end and yields no link.
            var to   = associationDefinition.ElementDefinitions.FirstOrDefault(aed => aed.MetadataTypeId != from);

            // From and To use the same "M" plus type id scheme as the meta-model type nodes, so
            // the edge attaches to them.
            if (from.HasValue && to != null)
            {
                var model = new GraphLinkModel
                            {
                                From = "M" + from,
                                To   = "M" + to.MetadataTypeId
                            };

                _graphLinksCustomiserMapping.LoadFromAssociationLinkType(model, associationDefinition.AssociationLinkType);

                return model;
            }
        }

        // Null is returned when there are no element definitions, the start element has no type
        // id, or no element of another type exists.
        return null;
    }
}
