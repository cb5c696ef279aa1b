/*
 * Builds a tree of association definitions reachable from a metadata type. Each node is a
 * definition found with the current type at the start termination. Its children are found
 * recursively from the metadata types of the definition's other elements. The Source and Target
 * terminations are looked up by name on first use and kept in fields for later calls on the same
 * instance. Only top-to-bottom search with source-to-target enabled is supported. Any other
 * criteria throw NotImplementedException when the top-level nodes are listed.
 */
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Collections.Extends;

namespace CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationDefinitionHierarchies
{
    public class AssociationDefinitionHierarchyService : IAssociationDefinitionHierarchyService
    {
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        /// <summary>
        /// Both fields are filled by Prepare and read by GetStartTermination and GetEndTermination.
        /// Every public entry point calls Prepare before building.
        /// </summary>
        private AssociationLinkTermination _sourceTermination;
        private AssociationLinkTermination _targetTermination;

        public AssociationDefinitionHierarchyService(
            IAssociationDefinitionSearchService associationDefinitionSearchService, 
            IAssociationInstanceSearchService associationInstanceSearchService,
            IAssociationLinkTerminationService associationLinkTerminationService)
        {
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationLinkTerminationService = associationLinkTerminationService;
        }

        /// <summary>
        /// Création d'un arbre de définition d'associations partant de la racine portail (Annuaire des données)
        /// </summary>
        /// <param name="metadataType">MetadataType initial</param>
        /// <returns>Hiérarchie de définition d'association</returns>
        public AssociationDefinitionHierarchy GetHierarchyDefinitionForPortal(MetadataType metadataType)
        {
            Prepare();

            // SearchDirection is not set here, so it keeps the enum's default value. The
            // start-termination check then decides whether the build proceeds.
            var builderCriteria = new AssociationDefinitionHierarchyCriteria();
            builderCriteria.MetadataType = metadataType;
            builderCriteria.OnlyVisibleInPortal = true;
            builderCriteria.EnableSourceToTarget = true;
            // With 255, nodes exist at depths 0 to 255, and nodes at depth 255 get no children.
            builderCriteria.MaxDeepness = 255;

            return GetHierarchyDefinitionFor(builderCriteria);
        }

        /// <summary>
        /// Hiérarchie de définition d'association partant d'un métadonnée source jusqu'à une/des cible(s)
        /// </summary>
        /// <param name="associationHierarchyCriteria">Critere de filtrage des associations possible</param>
        /// <returns>Arbre de définition d'association</returns>
        public AssociationDefinitionHierarchy GetHierarchyDefinitionFor(AssociationDefinitionHierarchyCriteria associationHierarchyCriteria)
        {
            Prepare();
            return new AssociationDefinitionHierarchy()
            {
                InitialMetadataType = associationHierarchyCriteria.MetadataType,
                Nodes = GetNestedNodes(associationHierarchyCriteria, associationHierarchyCriteria.MetadataType, null).ToList()
            };
        }
        
        private IEnumerable<AssociationDefinitionHierarchyNode> GetNestedNodes(
            AssociationDefinitionHierarchyCriteria associationHierarchyCriteria,
            MetadataType metadataType,
            AssociationDefinitionHierarchyNode? parent)
        {
            // At the top level the parent is null, so the lifted comparison is false and top-level
            // nodes are always built. For example, with MaxDeepness 0, the nested call for a
            // depth-0 node stops, leaving one level. With 2, depths 0, 1 and 2 appear.
            if (parent?.Depth >= associationHierarchyCriteria.MaxDeepness) { yield break; }

            AssociationLinkTermination linkTermination = GetStartTermination(associationHierarchyCriteria);
            var associationDefinitions = GetAssociationDefinitions(metadataType, associationHierarchyCriteria).ToList();        
            foreach (var associationDefinition in associationDefinitions)
            {
                var associationDefinitionHierarchyNode = new AssociationDefinitionHierarchyNode();
                // Top-level nodes get depth 0 and each nested level adds one. The depth check
                // above reads this value.
                associationDefinitionHierarchyNode.Depth = parent is null ? (short)0 : (short)(parent.Depth + 1);
                associationDefinitionHierarchyNode.AssociationDefinition = associationDefinition;
                associationDefinitionHierarchyNode.Parent = parent;
                // Records the type the definition was searched from, not the type at its other
                // end. ParentsContain compares against this value.
                associationDefinitionHierarchyNode.InitialMetadataType = metadataType;

                // The elements returned for the definition relative to the start termination. Each
                // one's metadata type becomes the starting type of a nested search.
                var otherElements = associationDefinition.ElementDefinitions.FindOtherTerminations(linkTermination);
                foreach (var otherElement in otherElements)
                {
                    var otherMetadataType = otherElement.MetadataType;
                    // Skips the type currently being expanded, which leaves self-associations
                    // without children. It also skips any type already expanded by an ancestor
                    // node. Without this, two types linked to each other would recurse until
                    // MaxDeepness.
                    if (otherMetadataType != metadataType /* On évite les doublons */
                        && !associationDefinitionHierarchyNode.ParentsContain(otherMetadataType) /* On évite les boucles infinies */)
                    {
                        // ToList runs the nested search now, so the node's subtree is complete
                        // before the node is yielded.
                        var nested = GetNestedNodes(associationHierarchyCriteria, otherMetadataType, associationDefinitionHierarchyNode).ToList();
                        // When a definition has several other elements, the subtrees of all of
                        // them are appended to the same Subnodes list, in element order.
                        associationDefinitionHierarchyNode.Subnodes.AddRange(nested);
                    }
                }

                // Yielded only after its subnodes are filled, so callers never see a partly built
                // node.
                yield return associationDefinitionHierarchyNode;
            }
        }

        /// <summary>
        /// Searches for definitions that have the given metadata type at the start termination. It
        /// passes along the portal-visibility and self-association filters from the hierarchy
        /// criteria.
        /// </summary>
        private IEnumerable<AssociationDefinition> GetAssociationDefinitions(
           MetadataType startMetadataType,
           AssociationDefinitionHierarchyCriteria associationDefinitionHierarchyCriteria)
        {
            var fromTermination = GetStartTermination(associationDefinitionHierarchyCriteria);
            var targetTermination = GetEndTermination(associationDefinitionHierarchyCriteria);

            var associationDefinitionCriteria = new AssociationDefinitionCriteria();
            associationDefinitionCriteria.OnlyVisibleInPortalPage = associationDefinitionHierarchyCriteria.OnlyVisibleInPortal;
            associationDefinitionCriteria.AddElement(new AssociationDefinitionElementCriteria(startMetadataType, fromTermination, null, null));
            associationDefinitionCriteria.SelfAssociationsOnly = associationDefinitionHierarchyCriteria.SelfAssociationsOnly;

            // Materialised so the search service is queried once per call, not once per
            // enumeration.
            return _associationDefinitionSearchService.FindAssociationDefinitions(associationDefinitionCriteria).ToList();
        }

        /// <summary>
        /// Returns the cached Source termination for the one supported combination. Any other
        /// combination throws, with the EnableSourceToTarget property name as the message.
        /// </summary>
        private AssociationLinkTermination GetStartTermination(AssociationDefinitionHierarchyCriteria associationDefinitionHierarchyCriteria)
        {
            if (associationDefinitionHierarchyCriteria.EnableSourceToTarget && associationDefinitionHierarchyCriteria.SearchDirection == AssociationHierarchySearchDirection.TopToBottom)
            {
                return _sourceTermination;
            }
            throw new NotImplementedException(nameof(associationDefinitionHierarchyCriteria.EnableSourceToTarget));
        }

        private AssociationLinkTermination GetEndTermination(AssociationDefinitionHierarchyCriteria associationDefinitionHierarchyCriteria)
        {
            if (associationDefinitionHierarchyCriteria.EnableSourceToTarget && associationDefinitionHierarchyCriteria.SearchDirection == AssociationHierarchySearchDirection.TopToBottom)
            {
                return _targetTermination;
            }
            throw new NotImplementedException(nameof(associationDefinitionHierarchyCriteria.EnableSourceToTarget));
        }

        /// <summary>
        /// Loads both terminations together whenever either field is null. A lookup that leaves a
        /// field null causes both to be fetched again on the next call.
        /// </summary>
        private void Prepare()
        {
            if (_sourceTermination is null || _targetTermination is null)
            {
                _sourceTermination = _associationLinkTerminationService.GetByName("Source");
                _targetTermination = _associationLinkTerminationService.GetByName("Target");
            }
        }        
    }
}
