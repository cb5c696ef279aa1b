/*
 * Finds, for a metadata instance or type, the association definitions and instances that the
 * portal shows. The constructor resolves the Source, Target, Parent, Child and Neutral link
 * terminations and the Neutral link type by name and keeps them in fields; the definition searches
 * build their criteria from these fields. GetChildOrTargetElementDefinitionsForPortal combines the
 * portal definition search with a rule that picks, in each definition, the element on the far side
 * from the given type.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Meta.Criteria;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Services.Associations.InstanceSearch;

namespace CalreVik.BLL.Services.Portal
{
    public class PortalPageService : IPortalPageService
    {
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        /// <summary>
        /// Filled by Prepare during construction and only read after that.
        /// </summary>
        private AssociationLinkTermination _sourceTermination;
        private AssociationLinkTermination _targetTermination;
        private AssociationLinkTermination _parentTermination;
        private AssociationLinkTermination _childTermination;
        private AssociationLinkTermination _neutralTermination;
        private AssociationLinkType _neutralLinkType;

        public PortalPageService(IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IAssociationLinkTypeService associationLinkTypeService)
        {
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _associationLinkTerminationService = associationLinkTerminationService;
            _associationLinkTypeService = associationLinkTypeService;
            // Runs during construction, so each new service does the six name lookups before any
            // other method is called.
            Prepare();
        }



        public IEnumerable<AssociationInstance> GetRelatedAssociations(MetadataInstance initialMetadata)
        {
            IEnumerable<AssociationDefinition> associationDefinitionsForPortal =
                _associationDefinitionSearchService.GetAssociationDefinitionsUsedInPortal(initialMetadata.MetadataType);
            // Definitions are reduced to their ids so the found instances can be filtered by
            // definition id.
            return RetrievesAssociations(associationDefinitionsForPortal.Select(ad => ad.Id.Value).ToList(), initialMetadata);
        }




        /// <summary>
        /// Yields lazily, so each association search runs only as the caller enumerates; instances
        /// whose element has no Metadata are skipped.
        /// </summary>
        private IEnumerable<MetadataInstance> RetrievesMetadata(IEnumerable<AssociationDefinition> associationDefinitions, MetadataInstance initialMetadata,
             MetadataRightFilter filterRight)
        {
            foreach (AssociationDefinition associationDefinition in associationDefinitions)
            {
                AssociationInstanceSearchCriteria criteria = new AssociationInstanceSearchCriteria();
                criteria.AddAssociationDefinition(associationDefinition);
                criteria.RightFilter = filterRight;
                criteria.AddMetadataInstance(initialMetadata);

                // One search per definition, each limited to associations that include the initial
                // metadata and narrowed by the given right filter.
                IList<AssociationInstance> associationInstances = _associationInstanceSearchService.GetAllForCriteria(criteria);

                foreach (AssociationInstance associationInstance in associationInstances)
                {
                    // Keeps only the elements of the association that refer to metadata other than
                    // the initial one.
                    List<AssociationInstanceElement> associationInstanceElements = associationInstance.InstanceElements.FindOtherMetadata(initialMetadata).ToList();
                    foreach (AssociationInstanceElement aie in associationInstanceElements)
                    {
                        MetadataInstance metadataInstance = aie.Metadata;
                        if (metadataInstance != null)
                            yield return metadataInstance;
                    }

                }
            }

        }

        private IEnumerable<AssociationInstance> RetrievesAssociations(List<long> associationDefinitionIds, MetadataInstance initialMetadata)
        {
            // Every termination id is passed, so the search is not narrowed by link direction; the
            // narrowing comes from the definition filter below.
            List<long> terminationIds = _associationLinkTerminationService.GetAll().Select(x => x.Id.Value)
                .ToList();
            // The Where is deferred, so the definition filter runs only when the result is
            // enumerated, while the search itself runs at once.
            return _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminations(
                    new List<long>() { initialMetadata.Id.Value }, terminationIds).Where(ai => associationDefinitionIds.Contains(ai.AssociationDefinitionId.Value));
        }

        private void Prepare()
        {
            // The six lookups run when the Source or Parent termination is still unset, which is
            // always the case on the first call from the constructor.
            if (_sourceTermination == null || _parentTermination == null)
            {
                _sourceTermination = _associationLinkTerminationService.GetByName("Source");
                _targetTermination = _associationLinkTerminationService.GetByName("Target");
                _parentTermination = _associationLinkTerminationService.GetByName("Parent");
                _childTermination = _associationLinkTerminationService.GetByName("Child");
                _neutralTermination = _associationLinkTerminationService.GetByName("Neutral");
                _neutralLinkType = _associationLinkTypeService.GetByName("Neutral");
            }
        }

        public IEnumerable<AssociationElementDefinition> GetChildOrTargetElementDefinitionsForPortal(
            MetadataType metadataType)
        {
            // Gives one element definition for each portal association definition, in the order
            // the search returns them.
            return GetAssociationDefinitionsForPortal(metadataType).Select(ad => GetChildOrTargetAssociationElementDefinition(metadataType, ad));
        }

        private AssociationElementDefinition GetChildOrTargetAssociationElementDefinition(MetadataType metadataType,
            AssociationDefinition ad)
        {
            // A neutral link has no direction, so the far side is picked by metadata type rather
            // than by termination.
            if (ad.AssociationLinkTypeId == _neutralLinkType.Id)
            {
                // With element types 5 and 7 and a given type 5, the element for type 7 is
                // returned; when every element has the same type, as in a self-association, the
                // first element is used.
                if (ad.ElementDefinitions.Select(ed => ed.MetadataTypeId).Distinct().Count() > 1)
                {
                    return ad.ElementDefinitions.First(ed => ed.MetadataTypeId != metadataType.Id);
                }
                return ad.ElementDefinitions.First();
            }

            // For directed links, the first element that is neither Source nor Parent is the
            // Target or Child side; First throws InvalidOperationException when no element
            // qualifies.
            return ad.ElementDefinitions.First(ed =>
                ed.AssociationLinkTerminationId != _sourceTermination.Id &&
                ed.AssociationLinkTerminationId != _parentTermination.Id);
        }

        public IEnumerable<AssociationDefinition> GetAssociationDefinitionsForPortal(MetadataType metadataType)
        {
            // Only definitions where the given type sits on the Parent, Source or Neutral side are
            // matched, so the type is the starting end of the link shown on its portal page.
            List<AssociationLinkTermination> Terminations = new List<AssociationLinkTermination>()
            {
                _parentTermination,
                _sourceTermination,
                _neutralTermination
            };
            AssociationDefinitionCriteria searchCriteria = new AssociationDefinitionCriteria
            {
                OnlyVisibleInPortalPage = true,
                ExcludeDataQuality = true,
                ExcludeInvisible = true,
                ExcludeDeletedDefinitions = true
            };
            // The null argument leaves this element criterion without a second restriction, so
            // only the type and terminations narrow it.
            searchCriteria.AddElement(new AssociationDefinitionElementCriteria(metadataType, null, Terminations));
            return _associationDefinitionSearchService.FindAssociationDefinitions(searchCriteria);
        }

        public IEnumerable<AssociationDefinition> GetFunctionalAssociationDefinitions(MetadataType metadataType, bool onlyVisibleInPortal)
        {
            // Unlike the portal search, this list covers both ends of directed links (Parent,
            // Child, Source and Target) and leaves out Neutral.
            List<AssociationLinkTermination> terminaions = new List<AssociationLinkTermination>()
            {
                _parentTermination,
                _childTermination,
                _sourceTermination,
                _targetTermination
            };

            return _associationDefinitionSearchService.GetFuncAssociationDefinitions(metadataType, terminaions, onlyVisibleInPortal);
        }
    }
}
