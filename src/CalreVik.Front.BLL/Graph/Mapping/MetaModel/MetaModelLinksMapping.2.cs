/*
 * Maps a meta-model association definition to a single link between two metadata type nodes, or to
 * null when no such pair exists. The link runs from the type of the first element whose
 * termination is Parent, Source or Neutral to the first element of a different type. The shared
 * customiser then styles the link by the definition's link type.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Front.BLL.Graph.Mapping.Common;
using CalreVik.Front.BLL.Graph.Mapping.MetaModel;
using CalreVik.Front.BLL.Graph.Model.Common;


namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel
{
  public  class MetaModelLinksMapping : IMetaModelLinksMapping
    {
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly IGraphLinksCustomiserMapping _graphLinksCustomiserMapping;

        public MetaModelLinksMapping(IAssociationLinkTerminationService associationLinkTerminationService, IGraphLinksCustomiserMapping graphLinksCustomiserMapping)
        {
            _associationLinkTerminationService = associationLinkTerminationService;
            _graphLinksCustomiserMapping = graphLinksCustomiserMapping;
        }

        /// <summary>
        /// Retourne les données des liens  des métadonnées
        /// </summary>
        /// <param name="associationDefinition">Définition de l'association</param>
        /// <returns>Le modèle de lien</returns>
        public GraphLinkModel? GetAssociationDefinitionLink(AssociationDefinition associationDefinition)
        {
            // The three termination ids are looked up by name on each call, before the element
            // check, so the lookups run even for definitions that end up returning null.
            var terminationParentId = _associationLinkTerminationService.GetByName("Parent")!.Id;
            var terminationSourceId = _associationLinkTerminationService.GetByName("Source")!.Id;
            var terminationNeutralId = _associationLinkTerminationService.GetByName("Neutral")!.Id;

            if (associationDefinition.ElementDefinitions.Any())
            {
                // First throws when elements exist but none has one of the three terminations.
                // When several elements match, the earliest one in ElementDefinitions sets the
                // source type.
                long? from = associationDefinition.ElementDefinitions.First(aed => aed.AssociationLinkTerminationId == terminationParentId || aed.AssociationLinkTerminationId == terminationSourceId || aed.AssociationLinkTerminationId == terminationNeutralId).MetadataTypeId;
                // Takes the first element whose type differs from the source, so a definition
                // whose elements all share one type yields no link.
                var to = associationDefinition.ElementDefinitions.FirstOrDefault(aed => aed.MetadataTypeId != from);

                // For example, a Parent element on type 3 and another element on type 8 give a
                // link from "M3" to "M8".
                if (from != null && to != null)
                {
                    GraphLinkModel link = new()
                    {
                        From = "M" + from.ToString(),
                        To = "M" + to.MetadataTypeId.ToString()
                    };

                    _graphLinksCustomiserMapping.LoadFromAssociationLinkType(link, associationDefinition.AssociationLinkType);

                    return link;
                }
            }

            return null;
        }
    }
}
