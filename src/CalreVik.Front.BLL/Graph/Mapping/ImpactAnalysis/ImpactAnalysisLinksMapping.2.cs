/*
 * Turns impact-analysis associations into graph link models whose endpoints are string node ids:
 * "M" plus a metadata id for a single node, or "G" plus a sorted, "|"-joined id list for a group
 * of nodes. GetAssociationInstanceLink maps one association instance and, when it carries
 * reference data, records which element's metadata holds it. GetNodeGroupLink joins a parent node
 * to a group of its children, with the direction set by the search direction. Both methods finish
 * by passing the model and link type to the shared customiser, after their own fields are set.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Graph.Mapping.Common;
using CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;
using CalreVik.Front.BLL.Graph.Mapping.Parameters;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Framework.Extensions;


namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis
{
    public class ImpactAnalysisLinksMapping : IImpactAnalysisLinksMapping
    {
        private readonly IGraphLinksCustomiserMapping _graphLinksCustomiserMapping;

        public ImpactAnalysisLinksMapping(IGraphLinksCustomiserMapping graphLinksCustomiserMapping)
        {
            _graphLinksCustomiserMapping = graphLinksCustomiserMapping;
        }

        /// <summary>
        ///  Retourne les données des liens d'association des noeuds
        /// </summary>
        /// <param name="from">Id du metadatatype d'origine </param>
        /// <param name="to">Id du metadatatype à atteindre</param>
        /// <param name="associationLinkType">Le type de lien d'association.</param>
        /// <param name="associationInstance">L'instance d'association</param>
        /// <returns>Le modèle de lien</returns>
        public GraphLinkModel GetAssociationInstanceLink(long from, long to, AssociationLinkType associationLinkType, AssociationInstance associationInstance)
        {
            // Endpoints use the same "M" prefix as the ids built in GetMetadataTypeNode, so from =
            // 42 gives "M42".
            GraphLinkModel model = new GraphLinkModel()
            {
                From = "M" + from.ToString(),
                To = "M" + to.ToString(),
                IsRegroup = associationInstance.AssociationDefinition.RegroupInImpactAnalysis
            };

            // Load is called before IsReferenceData is assigned, so the value computed from the
            // field values below is the one kept.
            model.Load(associationInstance);

            model.IsReferenceData = associationInstance.FieldValues.GetReferenceDataFieldValue();
            if (model.IsReferenceData)
            {
                LoadMetadataReferenceDataFromAssociation(model, associationInstance);
            }
            

            // The customiser is applied last, so any field it sets for the link type takes
            // precedence over the fields set above.
            _graphLinksCustomiserMapping.LoadFromAssociationLinkType(model, associationLinkType);

            return model;
        }

        /// <summary>
        /// Finds the element definition whose link termination is the one the definition marks for
        /// reference data, then the instance element built from that definition, and points
        /// MetadataReferenceData at its metadata node (MetadataId 7 gives "M7"). Only the first
        /// match counts at each step, and if either lookup finds nothing the model is left
        /// unchanged.
        /// </summary>
        private void LoadMetadataReferenceDataFromAssociation(GraphLinkModel model, AssociationInstance associationInstance)
        {
            long? linkTermination = associationInstance.AssociationDefinition.ReferenceDataLinkTerminationId;
            AssociationElementDefinition? elementDefinitionTaggedAsReferenceData = associationInstance.AssociationDefinition.ElementDefinitions.FirstOrDefault(x => x.AssociationLinkTerminationId == linkTermination);

            if (elementDefinitionTaggedAsReferenceData != null)
            {
                AssociationInstanceElement? instanceWithReferenceData = associationInstance.InstanceElements.FirstOrDefault(x => x.AssociationElementDefinitionId == elementDefinitionTaggedAsReferenceData.Id);

                if (instanceWithReferenceData != null)
                {
                    model.MetadataReferenceData = "M" + instanceWithReferenceData.MetadataId.ToString();
                }
            }
        }


        /// <summary>
        /// Retourne les données d'un lien du père à l'association ou de l'association à l'instance de metadata sous le père.
        /// </summary>
        /// <param name="nodeGroup"></param>
        /// <param name="searchDirection"></param>
        /// <param name="associationLinkType"></param>
        /// <returns></returns>
        public GraphLinkModel GetNodeGroupLink(List<MetadataInstanceHierarchyNode> nodeGroup, AssociationHierarchySearchDirection searchDirection, AssociationLinkType associationLinkType)
        {
            string from;
            string to;
            // An ascending search links the parent to the group; otherwise the group links to the
            // parent. The parent is taken from the first node, so all nodes are expected to share
            // it, and an empty group makes First throw.
            if (searchDirection == AssociationHierarchySearchDirection.Ascending)
            {
                from = "M" + nodeGroup.First().Parent!.MetadataInstance.Id.GetValueOrThrow();
                List<long> ids = nodeGroup.Select(n => n.MetadataInstance.Id.GetValueOrThrow()).ToList();
                // Sorting makes the group id independent of the order in which nodes arrive: ids
                // 9, 3 and 5 become "G3|5|9" either way.
                ids.Sort();
                to = "G" + string.Join("|", ids);
            }
            else
            {
                List<long> ids = nodeGroup.Select(n => n.MetadataInstance.Id.GetValueOrThrow()).ToList();
                ids.Sort();
                from = "G" + string.Join("|", ids);
                to = "M" + nodeGroup.First().Parent!.MetadataInstance.Id.GetValueOrThrow();
            }

            // A group link stands for no single association, so its label comes from the link type
            // and the association name and id are set to null and 0. The regroup flag is read from
            // the first node's association definition.
            GraphLinkModel model = new()
            {
                From = from,
                To = to,
                LinkTypeLabel = associationLinkType.GetLabel(),
                AssociationLabelName = null,
                AssociationId = 0,
                IsRegroup = nodeGroup.First().AssociationInstance.AssociationDefinition.RegroupInImpactAnalysis
            };

            _graphLinksCustomiserMapping.LoadFromAssociationLinkType(model, associationLinkType);

            return model;
        }
    }
}
