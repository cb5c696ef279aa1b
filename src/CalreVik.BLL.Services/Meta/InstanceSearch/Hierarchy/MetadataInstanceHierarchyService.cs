/*
 * Builds trees of metadata instances linked through association instances, starting either from
 * one instance or from every instance of a type. GetHierarchyForMetadataInstance calls Prepare,
 * which sets instance fields: the link terminations to follow, all association definitions by id,
 * allowed states and user rights. Prepare also clears two per-search caches. The build then
 * recurses through GetNestedMetadataInstances, fanning out with Parallel.ForEach and locking
 * Subnodes while adding to it. The portal hierarchy instead walks a dictionary of simplified
 * associations loaded up front. Other public methods compare "Child"-terminated ancestries,
 * flatten a tree into rights-filtered levels, and collect deleted instances to restore along
 * parent-child links.
 */
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Extensions;
using NLog;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using static CalreVik.BLL.Core.Collections.Extends.AssociationInstanceElementEnumerableExtensions;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy
{
    public class MetadataInstanceHierarchyService : IMetadataInstanceHierarchyService
    {
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IAssociationInstanceElementService _associationInstanceElementService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        /// <summary>
        /// Terminations from which a node's associations are followed, chosen by
        /// GetStartTerminations in Prepare; it stays null until Prepare has run once, and each
        /// Prepare replaces it for every later read.
        /// </summary>
        private List<AssociationLinkTermination> _linkTerminations;
        /// <summary>
        /// All association definitions keyed by id, loaded in Prepare; GetNestedMetadataInstances
        /// indexes it directly, so an association whose definition id is not in it throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<long, AssociationDefinition> _allAssociationDefinitions;

        /// <summary>
        /// Caches the accessible domains for each domain, intersected with the criteria domains.
        /// Prepare clears it because the answer depends on the criteria.
        /// </summary>
        private readonly ConcurrentDictionary<long, List<long>> _allAccessibleDomainsByDomainAcrossDomainGroup = new();
        /// <summary>
        /// Per metadata type id, whether any association definition can link that type through
        /// _linkTerminations under the current criteria; ExistingAssociationDefinition fills it and
        /// Prepare clears it.
        /// </summary>
        private readonly ConcurrentDictionary<long, bool> _existingAssociationDefinitionForType = new();
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly IStateService _stateService;

        /// <summary>
        /// State ids copied from the criteria in Prepare and read by IsAccessibleByUser; an
        /// instance with no state passes without being checked against it.
        /// </summary>
        private List<long> _allowedStates;
        /// <summary>
        /// Read rights narrowed to the criteria's domains and roles; Prepare assigns it only when
        /// ConsiderationOfRights is set, which is also the only case in which IsAccessibleByUser is
        /// reached.
        /// </summary>
        private List<DomainRoleMetadataRights> _userRights;
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Only five of the ten dependencies are checked for null here; the others are stored as
        /// given, so a null one surfaces only when a method first uses it.
        /// </summary>
        public MetadataInstanceHierarchyService(IAssociationInstanceSearchService associationInstanceSearchService, IAssociationLinkTypeService associationLinkTypeService, IMetadataInstanceService metadataInstanceService, IAssociationLinkTerminationService associationLinkTerminationService, IAssociationDefinitionSearchService associationDefinitionSearchService, IAssociationInstanceService associationInstanceService, IAssociationInstanceElementService associationInstanceElementService, IAssociationDefinitionService associationDefinitionService, IStateService stateService, IDomainInDomainGroupService domainInDomainGroupService)
        {
            _associationInstanceSearchService = associationInstanceSearchService ?? throw new ArgumentNullException(nameof(associationInstanceSearchService));
            _associationLinkTypeService = associationLinkTypeService ?? throw new ArgumentNullException(nameof(associationLinkTypeService));
            _metadataInstanceService = metadataInstanceService;
            _associationLinkTerminationService = associationLinkTerminationService ?? throw new ArgumentNullException(nameof(associationLinkTerminationService));
            _associationDefinitionSearchService = associationDefinitionSearchService ?? throw new ArgumentNullException(nameof(associationDefinitionSearchService));
            _associationInstanceService = associationInstanceService;
            _associationInstanceElementService = associationInstanceElementService;
            _associationDefinitionService = associationDefinitionService;
            _stateService = stateService;
            _domainInDomainGroupService = domainInDomainGroupService;
        }

        /// <summary>
        /// Builds one root node per instance of the type, each expanded through the given
        /// definition's associations from the parent/source side to the other side. With no
        /// definition, the association dictionary stays empty and maxDeepness is 0, so every node
        /// is a lone root. With a definition, depth is unlimited and only already-visited instances
        /// stop the recursion. Root order in the result follows worker completion, not the input
        /// order.
        /// </summary>
        public MetadataInstanceHierarchy<SimplifyAssociationInstance> GetPortalHierarchyMetadataInstanceForMetadataType(MetadataType metadataType, AssociationDefinition? associationDefinition)
        {
            var metadataInstanceHierarchy = new MetadataInstanceHierarchy<SimplifyAssociationInstance> { InitialMetadataType = metadataType };
            // A ConcurrentBag is used because roots are added from parallel workers.
            var nodes = new ConcurrentBag<MetadataInstanceHierarchyNode<SimplifyAssociationInstance>>();
            var portalMenuAssociations = new List<SimplifyAssociationInstance>();
            var allAssociationsIdDictionary = new Dictionary<long, List<SimplifyAssociationInstance>>();

            if (associationDefinition != null)
            {
                // Each association is reduced to MetadataFrom, the element whose definition
                // IsParentOrSource, and MetadataTo, the first other element; First throws if an
                // association lacks either side.
                portalMenuAssociations = _associationInstanceService.GetAllForAssociationDefinition(associationDefinition)
                    .Select(a => new SimplifyAssociationInstance
                    {
                        Id = a.Id!.Value,
                        MetadataFrom = a.InstanceElements.First(ae => ae.ElementDefinition.IsParentOrSource).MetadataId!.Value,
                        MetadataTo = a.InstanceElements.First(ae => !ae.ElementDefinition.IsParentOrSource).MetadataId!.Value,
                    })
                    .ToList();

                // Grouping by MetadataFrom lets the recursion find a node's outgoing links with
                // one lookup. Example: associations 10→20 and 10→30 give {10: [10→20, 10→30]}.
                allAssociationsIdDictionary = portalMenuAssociations.GroupBy(a => a.MetadataFrom).ToDictionary(g => g.Key, g => g.ToList());
            }

            // Loaded once and shared by all workers; the recursion resolves MetadataTo ids only
            // against this list, so a target that is not an instance of this type is dropped.
            var allMetadataInstances = _metadataInstanceService.GetAllForMetadataType(metadataType.Id!.Value, true).ToList();
            int? maxDeepness = associationDefinition == null ? 0 : null;

            // At most five roots are built at once; each root's subtree is then built sequentially
            // by its own worker with its own visited-id list.
            Parallel.ForEach(allMetadataInstances, new ParallelOptions { MaxDegreeOfParallelism = 5 }, (metadataInstance) =>
            {
                var metadataInstanceHierarchyNode = GetNestedMetadataInstancesForPortal(maxDeepness, metadataInstance, null, null, new ThreadSafeList<long>(), allMetadataInstances, allAssociationsIdDictionary);
                nodes.Add(metadataInstanceHierarchyNode);
            });
            metadataInstanceHierarchy.Nodes = nodes.ToList();
            return metadataInstanceHierarchy;
        }

        /// <summary>
        /// A MaxDeepness of 0 returns a lone root without calling Prepare, so no instance field
        /// changes. Any other value resets the per-search state in Prepare before the recursive
        /// build.
        /// </summary>
        public MetadataInstanceHierarchyNode<AssociationInstance> GetHierarchyForMetadataInstance(MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria, MetadataInstance metadataInstance, bool forNewImpactAnalysis = false)
        {
            // Null means unlimited: in GetNestedMetadataInstances, comparing Depth with a null
            // MaxDeepness gives false, so expansion never stops on depth.
            var maxDeepness = metadataInstanceHierarchyCriteria.MaxDeepness == null ? (int?)null : metadataInstanceHierarchyCriteria.MaxDeepness;

            if (maxDeepness == 0)
            {
                var emptyMetadataInstanceHierarchyNode = new MetadataInstanceHierarchyNode<AssociationInstance> { MetadataInstance = metadataInstance, Parent = null, Depth = 0, AssociationInstance = null };
                // For impact analysis, even the lone root gets its neighbour keys and its
                // personal, KPI, reference and ranking fields.
                if (forNewImpactAnalysis == true)
                {
                    // The flags record neighbour keys only and load nothing, so
                    // FindParentAndAllThoseChilds is not reached from this call.
                    GetAllLinkPossible(emptyMetadataInstanceHierarchyNode, metadataInstanceHierarchyCriteria, true, false, true, false);
                    emptyMetadataInstanceHierarchyNode.IsPersonalData = metadataInstance.FieldValues.GetPersonalDataFieldValue();
                    emptyMetadataInstanceHierarchyNode.IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();
                    // Reference data needs both the type-level flag and the instance's field
                    // value; either one being false gives false.
                    emptyMetadataInstanceHierarchyNode.IsReferenceData = metadataInstance.MetadataType.IsReferenceData && metadataInstance.FieldValues.GetReferenceDataFieldValue();
                    // RankingId is read only when the type enables ranking; otherwise it is null.
                    emptyMetadataInstanceHierarchyNode.RankingId = metadataInstance.MetadataType.EnableRanking == true ? metadataInstance.FieldValues.GetRankingId() : null;
                }
                return emptyMetadataInstanceHierarchyNode;
            }

            // Must precede the build, because GetNestedMetadataInstances reads _linkTerminations,
            // _allAssociationDefinitions, _userRights and the caches that Prepare sets.
            Prepare(metadataInstanceHierarchyCriteria);
            // The build starts from a fresh visited-id list; it is shared by the whole recursion
            // that follows.
            return GetNestedMetadataInstances(metadataInstanceHierarchyCriteria, metadataInstance, null, null, new ThreadSafeList<long>(), false, forNewImpactAnalysis: forNewImpactAnalysis);
        }

        /// <summary>
        /// Keeps the candidates whose set of parent ids equals that of metadataInstance. A parent
        /// is the other element of an association in which the instance holds the "Child"
        /// termination. Example: if the reference has parents {5,7}, a candidate with {7,5} is
        /// kept, while one with {5} or {5,7,9} is not. Two instances with no parents at all also
        /// match.
        /// </summary>
        public List<MetadataInstance> CompareParentsBetweenMetadataInstances(MetadataInstance metadataInstance, List<MetadataInstance> metadataInstancesToCompare)
        {
            var metadataInstancesWithEqualParents = new List<MetadataInstance>();
            var linkTerminaisonChild = _associationLinkTerminationService.GetByName("Child");
            // The search covers only the reference instance, so each returned association's
            // non-Child element is one of its parents; ids are turned into strings for the set
            // comparison below.
            var ids = GetAssociationsAncestries(new List<MetadataInstance>() { metadataInstance }).Select(a => a.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId != linkTerminaisonChild.Id).MetadataId.ToString()).ToList();
            // One search covers all candidates; the loop then picks out each candidate's own
            // associations from this shared result.
            var associationsDefinitions = GetAssociationsAncestries(metadataInstancesToCompare);
            foreach (var metadataInstanceToCompare in metadataInstancesToCompare)
            {
                // Selects associations where this candidate holds the Child termination, then
                // takes the non-Child element of each as a parent id.
                var idsToCompare = associationsDefinitions.Where(a => a.InstanceElements.Any(ie => ie.MetadataId == metadataInstanceToCompare.Id && ie.ElementDefinition.AssociationLinkTerminationId == linkTerminaisonChild.Id))
                                        .Select(a => a.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId != linkTerminaisonChild.Id).MetadataId.ToString())
                                        .ToList();
                // Except works on distinct values in both directions, so duplicate parent ids
                // never change the outcome; both differences must be empty for a match.
                var missingElements = ids.Except(idsToCompare, StringComparer.OrdinalIgnoreCase);
                var missingElementsToCompare = idsToCompare.Except(ids, StringComparer.OrdinalIgnoreCase);
                if (!missingElements.Any() && !missingElementsToCompare.Any())
                    metadataInstancesWithEqualParents.Add(metadataInstanceToCompare);
            }
            return metadataInstancesWithEqualParents;
        }

        /// <summary>
        /// Runs one association search for all given instances, restricted to the "Child" link
        /// termination; callers read the other element of each result as a parent.
        /// </summary>
        public IList<AssociationInstance> GetAssociationsAncestries(List<MetadataInstance> metadataInstances)
        {
            var linkTerminaisonChild = _associationLinkTerminationService.GetByName("Child");
            var criteria = new AssociationInstanceSearchCriteria
            {
                MetadataInstances = metadataInstances,
                AssociationLinkTerminations = new List<AssociationLinkTermination> { linkTerminaisonChild }
            };
            return _associationInstanceSearchService.GetAllForCriteria(criteria);
        }

        /// <summary>
        /// Keeps the candidates that list parentId among their parents, using the same ancestry
        /// search as CompareParentsBetweenMetadataInstances. parentId is matched against the string
        /// form of each parent's metadata id with List.Contains, so it must be formatted the same
        /// way.
        /// </summary>
        public List<MetadataInstance> GetMetadataInstancesWithParentSpecified(string parentId, List<MetadataInstance> metadataInstancesToCompare)
        {
            var metadataInstancesWithParentSpecified = new List<MetadataInstance>();
            var linkTerminaisonChild = _associationLinkTerminationService.GetByName("Child");
            var associationsDefinitions = GetAssociationsAncestries(metadataInstancesToCompare);
            foreach (var metadataInstanceToCompare in metadataInstancesToCompare)
            {
                var idsToCompare = associationsDefinitions.Where(a => a.InstanceElements.Any(ie => ie.MetadataId == metadataInstanceToCompare.Id && ie.ElementDefinition.AssociationLinkTerminationId == linkTerminaisonChild.Id))
                                        .Select(a => a.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId != linkTerminaisonChild.Id).MetadataId.ToString())
                                        .ToList();
                if (idsToCompare.Contains(parentId))
                    metadataInstancesWithParentSpecified.Add(metadataInstanceToCompare);
            }
            return metadataInstancesWithParentSpecified;
        }

        /// <summary>
        /// Builds a node for childMetadataInstance. Unless a depth or child limit stops it, the
        /// method loads the associations reachable through _linkTerminations, resolves the other
        /// side of each, and filters by rights and domain group before recursing. parentMetadataIds
        /// is shared by the whole build and never shrinks. It therefore holds every instance
        /// visited so far, not only ancestors, and reaching a visited instance by another path
        /// gives a leaf with LoopDetected. Since siblings run in parallel, which path gets the full
        /// expansion depends on thread timing.
        /// </summary>
        private MetadataInstanceHierarchyNode<AssociationInstance> GetNestedMetadataInstances(MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria, MetadataInstance childMetadataInstance, MetadataInstanceHierarchyNode<AssociationInstance>? parent, AssociationInstance? association, ThreadSafeList<long> parentMetadataIds, bool forPortalMenu, bool forNewImpactAnalysis = false, bool orderingByMainLabel = true)
        {
            var metadataInstanceHierarchyNode = new MetadataInstanceHierarchyNode<AssociationInstance>
            {
                MetadataInstance = childMetadataInstance,
                Parent = parent,
                Depth = parent == null ? (short)0 : (short)(parent.Depth + 1),
                AssociationInstance = association,
            };

            if (!forPortalMenu)
            {
                if (forNewImpactAnalysis)
                {
                    GetAllLinkPossible(metadataInstanceHierarchyNode, metadataInstanceHierarchyCriteria, true, false, true, false);
                    metadataInstanceHierarchyNode.IsPersonalData = childMetadataInstance.FieldValues.GetPersonalDataFieldValue();
                    metadataInstanceHierarchyNode.IsKpiData = childMetadataInstance.FieldValues.GetKpiDataFieldValue();
                    metadataInstanceHierarchyNode.IsReferenceData = childMetadataInstance.MetadataType.IsReferenceData && childMetadataInstance.FieldValues.GetReferenceDataFieldValue();
                    metadataInstanceHierarchyNode.RankingId = childMetadataInstance.MetadataType.EnableRanking == true ? childMetadataInstance.FieldValues.GetRankingId() : null;
                }
            }
            // Added before any child is processed, so every descendant treats this instance as
            // already visited.
            parentMetadataIds.Add(childMetadataInstance.Id.GetValueOrThrow());
            // At the depth limit, children are not loaded. For non-portal builds, one search
            // records in AuthorizedDeployment whether the node has any matching association.
            // Example: with MaxDeepness 2, nodes at depths 0 and 1 expand, and depth-2 nodes only
            // get this flag.
            if (metadataInstanceHierarchyNode.Depth >= metadataInstanceHierarchyCriteria.MaxDeepness)
            {
                if (!forPortalMenu)
                {
                    var  criteria = new AssociationInstanceSearchCriteria
                        {
                            AssociationDefinitions = metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions,
                            AssociationLinkTerminations = _linkTerminations,
                            MetadataInstances = new List<MetadataInstance> { childMetadataInstance },
                            ExclusiveMetadataTypes = metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes,
                        };
                    metadataInstanceHierarchyNode.AuthorizedDeployment =
                        _associationInstanceSearchService.GetAllForCriteria(criteria).Any();
                    Logger.Debug("Skipping metadata instance retrieval due to deepness exceeding limit value. Max deepness : " + metadataInstanceHierarchyCriteria.MaxDeepness + " | ParentDepth : " + metadataInstanceHierarchyNode.Depth);
                }
            }
            else if (metadataInstanceHierarchyCriteria.LimitChildren != null && parent?.Subnodes.Count() > metadataInstanceHierarchyCriteria.LimitChildren)
            {
                Logger.Debug("Skip metadata instance search due to too much child metadata. Max children accepted : " + metadataInstanceHierarchyCriteria.LimitChildren + " | Number of children : " + parent.Subnodes.Count);
                // Returning here also skips the main-label ordering at the end.
                return metadataInstanceHierarchyNode;
            }
            else if (ExistingAssociationDefinition(metadataInstanceHierarchyCriteria, childMetadataInstance.MetadataTypeId.GetValueOrThrow("MetadataType ID is null : " + childMetadataInstance.MetadataType.InternalName)))
            {
                // Non-portal path: finds element rows for this instance on the chosen terminations
                // and loads their distinct associations with the instance's DeletionId. It keeps
                // an association only if its definition is visible, is in
                // ExclusiveAssociationDefinitions when that list is non-empty, and has every
                // element type in ExclusiveMetadataTypes when that list is non-empty. Grouping by
                // definition makes LimitChildren apply per definition.
                var associationGroups = forPortalMenu ?
                _associationInstanceService.GetForPortalMenu(metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions.Select(a => a.Id!.Value).ToList(), _linkTerminations.Select(l => l.Id!.Value).ToList(), new List<long> { childMetadataInstance.Id!.Value }, metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes.Select(m => m.Id!.Value).ToList()).GroupBy(ai => ai.AssociationDefinitionId)
                        :
                _associationInstanceService.GetByIdsFromDataBase(
                    _associationInstanceElementService.GetByMetadataIdsAndLinkTerminationIds(new List<long> { childMetadataInstance.Id!.Value }, _linkTerminations.Select(l => l.Id!.Value).ToList())
                        .Select(ai => ai.AssociationId!.Value).Distinct().ToList(), childMetadataInstance.DeletionId)
                        .Where(ai => _allAssociationDefinitions[ai.AssociationDefinitionId!.Value].IsVisible)
                        .Where(ai => !metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions.Any() || metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions.Select(ad => ad.Id).Contains(ai.AssociationDefinitionId))
                        .Where(ai => !metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes.Any() || ai.InstanceElements.All(ie => metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes.Select(mt => mt.Id).Contains(ie.ElementDefinition.MetadataTypeId)))
                        .GroupBy(ai => ai.AssociationDefinitionId);

                // This query is lazy: it runs here to collect ids and again inside the loop for
                // each association.
                var otherAssociationElements = associationGroups.SelectMany(aig => aig.SelectMany(ai => ai.InstanceElements.FindOtherMetadata(childMetadataInstance)));
                var otherMetadataIds = otherAssociationElements.Select(ie => ie.MetadataId!.Value).ToList();
                // Other-side instances are loaded in one call; the dictionary lookups below throw
                // if an id from the associations is not returned.
                var metadataInstancesDictionary = _metadataInstanceService.GetByIdsFromDataBase(otherMetadataIds).ToDictionary(k => k.Id!.Value, m => m);
                // Computed once per node, from this node's domain and not the child's, and cached
                // per domain until the next Prepare.
                var accessibleDomainsAccrossDomainGroup = GetAccessibleDomainAccrossDomainGroups(childMetadataInstance, metadataInstanceHierarchyCriteria.Domains);

                // Groups run in parallel, and so do the associations inside each group; subnodes
                // are therefore added under a lock, in no fixed order.
                Parallel.ForEach(associationGroups, (associationGroup) =>
                {
                    // Ids of live reference-data instances on the other side, reached through
                    // definitions that are not data-quality ones. They are subtracted from the
                    // group size, so they do not count against LimitChildren, and they are always
                    // expanded. Example: a group of 12 with 3 such children and LimitChildren 10
                    // gives 9 < 10, so every child expands.
                    var referenceData = associationGroup
                        .Where(ai => !ai.AssociationDefinition.IsDataQuality)
                        .SelectMany(ai => ai.InstanceElements.FindOtherMetadata(childMetadataInstance))
                        .Select(ie => metadataInstancesDictionary[ie.MetadataId!.Value])
                        .Where(mi => !mi.IsDeleted && mi.MetadataType.IsReferenceData && mi.FieldValues.GetReferenceDataFieldValue())
                        .Select(mi => mi.Id)
                        .ToList();

                    Parallel.ForEach(associationGroup, (associationInstance) =>
                    {
                        // The association that led to this node is skipped, so a neutral link is
                        // not walked straight back to the instance it came from.
                        if (metadataInstanceHierarchyNode.AssociationInstance != null && metadataInstanceHierarchyNode.AssociationInstance.Id == associationInstance.Id)
                        {
                            Logger.Debug("Skipping metadata instance retrieval due to loop on neutral link. parent AssociationInstance : " + metadataInstanceHierarchyNode.AssociationInstance?.Id + " | child AssociationInstance : " + associationInstance.Id);
                            return;
                        }

                        // Exactly one other element is required; associations with zero or several
                        // other elements add no subnode.
                        var foundElements = otherAssociationElements.Where(aie => aie.AssociationId == associationInstance.Id).ToList();

                        if (foundElements.Count == 1)
                        {
                            var foundElement = foundElements.First();
                            var childFound = metadataInstancesDictionary[foundElement.MetadataId!.Value];
                            var isLoop = parentMetadataIds.Contains(childFound.Id.GetValueOrThrow());

                            // With rights enabled, a child whose type and domain have no read
                            // right, or whose state is not allowed, is dropped without a node.
                            if (metadataInstanceHierarchyCriteria.ConsiderationOfRights && !IsAccessibleByUser(childFound))
                                return;

                            // Children outside the accessible domain list are dropped;
                            // GetDomainId().Value throws if the child has no domain.
                            if (!accessibleDomainsAccrossDomainGroup.Contains(childFound.GetDomainId()!.Value))
                                return;

                            // The association's own reference-data flag needs both the definition
                            // flag and the association's field value.
                            var referenceDataFromAssociation = associationInstance.AssociationDefinition.IsReferenceData && associationInstance.FieldValues.GetReferenceDataFieldValue();
                            // A child is expanded when any of these holds: no limit is set, the
                            // association is reference data, the group minus reference data is
                            // below the limit, DetectGroupOfOneElement picks it, or the child is
                            // itself reference data. Otherwise it becomes an unexpanded leaf.
                            var expandChild = !metadataInstanceHierarchyCriteria.LimitChildren.HasValue || referenceDataFromAssociation || associationGroup.Count() - referenceData.Count < metadataInstanceHierarchyCriteria.LimitChildren || DetectGroupOfOneElement(metadataInstanceHierarchyCriteria, associationGroup, associationInstance) || referenceData.Contains(childFound.Id);

                            MetadataInstanceHierarchyNode<AssociationInstance> metadataInstanceHierarchyNodeToAdd;
                            // Visited instances and unexpanded children both become leaves at
                            // depth + 1; LoopDetected is true only in the visited case.
                            if (expandChild && !isLoop)
                            {
                                metadataInstanceHierarchyNodeToAdd = GetNestedMetadataInstances(metadataInstanceHierarchyCriteria, childFound, metadataInstanceHierarchyNode, associationInstance, parentMetadataIds, forPortalMenu, forNewImpactAnalysis: forNewImpactAnalysis);
                            }
                            else
                            {
                                metadataInstanceHierarchyNodeToAdd = new MetadataInstanceHierarchyNode<AssociationInstance>
                                {
                                    MetadataInstance = childFound,
                                    Parent = metadataInstanceHierarchyNode,
                                    Depth = (short)(metadataInstanceHierarchyNode.Depth + 1),
                                    AssociationInstance = associationInstance,
                                    LoopDetected = isLoop
                                };
                            }
                            // Set on both recursed nodes and leaves, after the node is built, so
                            // it overrides nothing set inside the recursion.
                            metadataInstanceHierarchyNodeToAdd.IsReferenceDataFromAssociation = referenceDataFromAssociation;
                            metadataInstanceHierarchyNodeToAdd.AssociationLinkTerminationId = foundElement.ElementDefinition.AssociationLinkTerminationId;

                            // Siblings from both parallel loops add to the same list, so the add
                            // is locked on that list.
                            lock (metadataInstanceHierarchyNode.Subnodes)
                                metadataInstanceHierarchyNode.Subnodes.Add(metadataInstanceHierarchyNodeToAdd);
                        }
                    });
                });
            }
            // Sorting by main label replaces the list after all workers finish; without it, order
            // follows thread completion.
            if (metadataInstanceHierarchyCriteria.MainLabelOrdered)
                metadataInstanceHierarchyNode.Subnodes = metadataInstanceHierarchyNode.Subnodes.OrderBy(n => n.MetadataInstance.GetMainLabel()).ToList();

            return metadataInstanceHierarchyNode;
        }

        /// <summary>
        /// Cached by the child's domain id for the current search, and GetDomainId throws through
        /// .Value when it is null.
        /// </summary>
        private List<long> GetAccessibleDomainAccrossDomainGroups(MetadataInstance childMetadataInstance, IEnumerable<long> criteriaDomains)
        {
            var domainId = childMetadataInstance.GetDomainId();
            if (!_allAccessibleDomainsByDomainAcrossDomainGroup.TryGetValue(domainId.Value, out List<long>? domainsAccrossDomainGroup))
            {
                domainsAccrossDomainGroup = _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId.Value);
                // An empty criteria list means no restriction; otherwise the group's domains are
                // intersected with it. Example: group {1,2,3} and criteria {2,4} give {2}.
                if (criteriaDomains.Any())
                {
                    domainsAccrossDomainGroup = domainsAccrossDomainGroup.Intersect(criteriaDomains).ToList();
                }
                // If two threads miss at the same time, both compute the list and the first stored
                // value is kept; each caller returns its own, equal list.
                _allAccessibleDomainsByDomainAcrossDomainGroup.TryAdd(domainId.Value, domainsAccrossDomainGroup);
            }

            return domainsAccrossDomainGroup;
        }

        /// <summary>
        /// Returns true only for the last association of a group whose size is at least
        /// LimitChildren and leaves a remainder of 1 when divided by it. Example: with
        /// LimitChildren 5 and a group of 11, 11 % 5 = 1, so only the eleventh association is
        /// expanded; with 10 or 12 none is. It is reached only when LimitChildren has a value.
        /// </summary>
        private bool DetectGroupOfOneElement(MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria, IGrouping<long?, AssociationInstance> associationGroup, AssociationInstance associationInstance)
        {
            if (associationGroup.Count() >= metadataInstanceHierarchyCriteria.LimitChildren)
            {
                var countAssociations = associationGroup.Count();
                // Create new group
                if (countAssociations % metadataInstanceHierarchyCriteria.LimitChildren == 1)
                {
                    // Check last association
                    if (associationGroup.ToList().Last() == associationInstance)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sequential portal recursion that follows only MetadataFrom→MetadataTo, so links are
        /// walked from the parent/source side outward. maxDeepness null means unlimited, and 0
        /// allows only the root. The visited-id list belongs to one root and is never pruned, so a
        /// second path to an instance gives a loop leaf.
        /// </summary>
        private MetadataInstanceHierarchyNode<SimplifyAssociationInstance> GetNestedMetadataInstancesForPortal(int? maxDeepness, MetadataInstance childMetadataInstance, MetadataInstanceHierarchyNode<SimplifyAssociationInstance>? parent, SimplifyAssociationInstance? association, ThreadSafeList<long> parentMetadataIds, List<MetadataInstance> existingMetadata, Dictionary<long, List<SimplifyAssociationInstance>> allAssociations)
        {
            var metadataInstanceHierarchyNode =
                    new MetadataInstanceHierarchyNode<SimplifyAssociationInstance>
                    {
                        MetadataInstance = childMetadataInstance,
                        Parent = parent,
                        Depth = parent == null ? (short)0 : (short)(parent.Depth + 1),
                        AssociationInstance = association,
                    };
            parentMetadataIds.Add(childMetadataInstance.Id.GetValueOrThrow());

            if (!maxDeepness.HasValue || metadataInstanceHierarchyNode.Depth < maxDeepness)
            {
                if (allAssociations.TryGetValue(childMetadataInstance.Id!.Value, out List<SimplifyAssociationInstance>? associations))
                {
                    foreach (var association_ in associations)
                    {
                        // The association that led here is skipped, so the node does not link back
                        // through it.
                        if (metadataInstanceHierarchyNode.AssociationInstance != null && metadataInstanceHierarchyNode.AssociationInstance.Id == association_.Id)
                        {
                            Logger.Debug("Skipping metadata instance retrieval due to loop on neutral link. parent AssociationInstance : " + metadataInstanceHierarchyNode.AssociationInstance?.Id + " | child AssociationInstance : " + association_.Id);
                            continue;
                        }

                        var metadataInstanceId = association_.MetadataTo;
                        // Linear search over the preloaded instances per association; targets not
                        // in that list add no subnode.
                        var childFound = existingMetadata.FirstOrDefault(mi => mi.Id == metadataInstanceId);
                        if (childFound != null)
                        {
                            var isLoop = parentMetadataIds.Contains(childFound.Id.GetValueOrThrow());

                            MetadataInstanceHierarchyNode<SimplifyAssociationInstance> metadataInstanceHierarchyNodeToAdd;
                            if (!isLoop)
                            {
                                metadataInstanceHierarchyNodeToAdd = GetNestedMetadataInstancesForPortal(maxDeepness, childFound, metadataInstanceHierarchyNode, association_, parentMetadataIds, existingMetadata, allAssociations);
                            }
                            else
                            {
                                metadataInstanceHierarchyNodeToAdd = new MetadataInstanceHierarchyNode<SimplifyAssociationInstance>
                                {
                                    MetadataInstance = childFound,
                                    Parent = metadataInstanceHierarchyNode,
                                    Depth = (short)(metadataInstanceHierarchyNode.Depth + 1),
                                    AssociationInstance = association_,
                                    LoopDetected = isLoop
                                };
                            }

                            // No lock is needed, because each root's subtree is built by a single
                            // worker.
                            metadataInstanceHierarchyNode.Subnodes.Add(metadataInstanceHierarchyNodeToAdd);
                        }
                    }
                }
            }

            return metadataInstanceHierarchyNode;
        }

        /// <summary>
        /// Finds every association of the node's instance over all terminations, restricted to the
        /// criteria's exclusive definitions. Each neighbour that passes the state and domain
        /// filters is handled in one of two ways. Its key is recorded in MetadataPrevious
        /// (parent/source side) or MetadataAfter (other side). For a Parent or Child link with
        /// loading enabled, FindParentAndAllThoseChilds builds nodes instead. load* takes
        /// precedence over retrieve*, and links that are neither Parent nor Child are always
        /// recorded.
        /// </summary>
        private void GetAllLinkPossible(MetadataInstanceHierarchyNode<AssociationInstance> node, MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria, bool retrieveParent = true, bool loadParent = true, bool retrieveChilds = true, bool loadChilds = true)
        {
            var criteria = new AssociationInstanceSearchCriteria
                {
                    AssociationDefinitions = metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions,
                    AssociationLinkTerminations = _associationLinkTerminationService.GetAll(),
                    MetadataInstances = new List<MetadataInstance> { node.MetadataInstance },
                };
            var associationInstances = _associationInstanceSearchService.GetAllForCriteria(criteria);

            // Takes each association's first element pointing at another instance; an association
            // whose every element is this instance yields null and is dropped.
            var metadataIds = associationInstances
                .Select(a => a.InstanceElements.FirstOrDefault(ie => ie.MetadataId != node.MetadataInstance.Id))
                .Where(ae => ae != null)
                .Select(ie => ie.MetadataId.GetValueOrThrow()).ToList();

            // Neighbours missing from this result are skipped by the ContainsKey check below.
            var metadataFromAssociations = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true).ToDictionary(m => m.Id.GetValueOrThrow());

            Parallel.ForEach(associationInstances.GroupBy(ai => ai.AssociationDefinitionId), (associationGroup =>
            {
                Parallel.ForEach(associationGroup, (associationInstance =>
                {
                    // Only associations with exactly one other element are used.
                    var foundElements = associationInstance.InstanceElements.FindOtherMetadata(node.MetadataInstance).ToList();
                    if (foundElements.Count == 1)
                    {
                        var foundElement = foundElements.First();
                        var foundMetadataId = foundElement.MetadataId.GetValueOrThrow();

                        if (metadataFromAssociations.ContainsKey(foundMetadataId))
                        {
                            var mifa = metadataFromAssociations[foundMetadataId];
                            var mifaDomainId = mifa.GetDomainId();
                            // A neighbour passes when it has no state or an allowed one, and when
                            // criteria Domains is empty or contains its domain. The .Value on its
                            // domain runs only when Domains is non-empty.
                            if (
                                (!mifa.StateId.HasValue || metadataInstanceHierarchyCriteria.AllowedStateIds.Contains(mifa.StateId.GetValueOrThrow()))
                                &&
                                (metadataInstanceHierarchyCriteria.Domains.Count() == 0 || metadataInstanceHierarchyCriteria.Domains.Contains(mifaDomainId.Value)))
                            {
                                // Key format is M{metadata id}_T{type id}_D{domain id}, for
                                // example M42_T7_D3; a null domain id interpolates as empty,
                                // giving M42_T7_D.
                                var mix = $"M{foundElement.MetadataId}_T{mifa.MetadataTypeId}_D{mifaDomainId}";

                                // The neighbour's side decides the list: parent/source elements go
                                // to MetadataPrevious and the rest to MetadataAfter.
                                if (foundElement.ElementDefinition.IsParentOrSource)
                                {
                                    if (foundElement.ElementDefinition.AssociationLinkTermination.InternalName == "Parent")
                                    {
                                        if (loadParent)
                                        {
                                            // The neighbour is passed as the parent, so a separate
                                            // parent node with its other children is built under
                                            // this node.
                                            FindParentAndAllThoseChilds(node, mifa, associationInstance, metadataInstanceHierarchyCriteria);
                                        }
                                        else
                                        {
                                            // Parallel workers share these lists, so additions are
                                            // locked.
                                            if (retrieveParent)
                                                lock (node.MetadataPrevious)
                                                    node.MetadataPrevious.Add(mix);
                                        }
                                    }
                                    else
                                    {
                                        lock (node.MetadataPrevious)
                                            node.MetadataPrevious.Add(mix);
                                    }
                                }
                                else
                                {
                                    if (foundElement.ElementDefinition.AssociationLinkTermination.InternalName == "Child")
                                    {
                                        if (loadChilds)
                                        {
                                            // This node's own instance is passed as the parent, so
                                            // FindParentAndAllThoseChilds works on this node
                                            // itself rather than on a new one.
                                            FindParentAndAllThoseChilds(node, node.MetadataInstance, associationInstance, metadataInstanceHierarchyCriteria);
                                        }
                                        else
                                        {
                                            if (retrieveChilds)
                                                lock (node.MetadataAfter)
                                                    node.MetadataAfter.Add(mix);
                                        }
                                    }
                                    else
                                    {
                                        lock (node.MetadataAfter)
                                            node.MetadataAfter.Add(mix);
                                    }
                                }

                            }
                        }

                    }
                }));
            }));
        }

        /// <summary>
        /// Builds a one-level family around parent. Its root is a new node for parent, or node
        /// itself when parent is node's instance, with only keys recorded on it. For each
        /// association in which parent holds the "Parent" termination, a depth-1 sibling node with
        /// child-side keys is added to node.Subnodes. When the child found is node's own instance,
        /// node is linked under the parent node instead. Finally the parent node is added to
        /// node.Subnodes.
        /// </summary>
        private void FindParentAndAllThoseChilds(MetadataInstanceHierarchyNode<AssociationInstance> node, MetadataInstance parent, AssociationInstance association, MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria)
        {
            var parentMetadataInstanceHierarchyNode = node.MetadataInstance != parent
                ?
            new MetadataInstanceHierarchyNode<AssociationInstance>
            {
                MetadataInstance = parent,
                Parent = null,
                Depth = 0,
                AssociationInstance = association,
            }
                :
            node;

            // Only keys are recorded and nothing is loaded, so the mutual recursion with
            // GetAllLinkPossible ends here; "Child" keys are left out because retrieveChilds is
            // false.
            GetAllLinkPossible(parentMetadataInstanceHierarchyNode, metadataInstanceHierarchyCriteria, true, false, false, false);
            parentMetadataInstanceHierarchyNode.IsPersonalData = parentMetadataInstanceHierarchyNode.MetadataInstance.FieldValues.GetPersonalDataFieldValue();
            parentMetadataInstanceHierarchyNode.IsKpiData = parentMetadataInstanceHierarchyNode.MetadataInstance.FieldValues.GetKpiDataFieldValue();
            // Here reference data and ranking come from field values alone, without the type-level
            // IsReferenceData and EnableRanking checks used in GetNestedMetadataInstances.
            parentMetadataInstanceHierarchyNode.IsReferenceData = parentMetadataInstanceHierarchyNode.MetadataInstance.FieldValues.GetReferenceDataFieldValue();
            parentMetadataInstanceHierarchyNode.RankingId = parentMetadataInstanceHierarchyNode.MetadataInstance.FieldValues.GetRankingId();

            // Searches the parent's associations where it holds the "Parent" termination, limited
            // by the criteria's exclusive definitions and types.
            var criteria = new AssociationInstanceSearchCriteria
                {
                    AssociationDefinitions = metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions,
                    AssociationLinkTerminations = new List<AssociationLinkTermination> { _associationLinkTerminationService.GetByName("Parent") },
                    MetadataInstances = new List<MetadataInstance> { parent },
                    ExclusiveMetadataTypes = metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes,
                };
            var associationInstances = _associationInstanceSearchService.GetAllForCriteria(criteria);
            Parallel.ForEach(associationInstances.GroupBy(ai => ai.AssociationDefinitionId), (associationGroup =>
            {
                Parallel.ForEach(associationGroup, (associationInstance =>
                {
                    var foundChilds = associationInstance.InstanceElements.FindOtherMetadata(parentMetadataInstanceHierarchyNode.MetadataInstance).ToList();

                    if (foundChilds.Count == 1)
                    {
                        var foundChild = foundChilds.First();
                        // Each child is loaded individually by id, one call per association.
                        var firstChild = _metadataInstanceService.GetById(foundChild.MetadataId.GetValueOrThrow());
                        // Children other than node's own instance become sibling nodes; when the
                        // child is node's instance, the code after this block links node under the
                        // parent instead.
                        if (firstChild != node.MetadataInstance)
                        {
                            var firstChildNode = new MetadataInstanceHierarchyNode<AssociationInstance>
                            {
                                MetadataInstance = firstChild,
                                Parent = parentMetadataInstanceHierarchyNode,
                                Depth = 1,
                                AssociationInstance = associationInstance,
                            };

                            // Records only the sibling's child-side keys and loads nothing
                            // further.
                            GetAllLinkPossible(firstChildNode, metadataInstanceHierarchyCriteria, false, false, true, false);
                            firstChildNode.IsPersonalData = firstChild.FieldValues.GetPersonalDataFieldValue();
                            firstChildNode.IsKpiData = firstChild.FieldValues.GetKpiDataFieldValue();
                            firstChildNode.IsReferenceData = firstChild.FieldValues.GetReferenceDataFieldValue();
                            firstChildNode.RankingId = firstChild.FieldValues.GetRankingId();
                            firstChildNode.AssociationLinkTerminationId = foundChild.ElementDefinition.AssociationLinkTerminationId;
                            // Siblings are added from parallel workers, so the list is locked.
                            lock (node.Subnodes)
                                node.Subnodes.Add(firstChildNode);
                            return;
                        }

                        node.Parent = parentMetadataInstanceHierarchyNode;
                        node.AssociationLinkTerminationId = foundChild.ElementDefinition.AssociationLinkTerminationId;
                    }
                }));
            }));

            // Runs after both parallel loops have finished, so the parent node comes after every
            // sibling in node.Subnodes.
            node.Subnodes.Add(parentMetadataInstanceHierarchyNode);
        }

        /// <summary>
        /// Requires a read right from _userRights matching both the instance's type and its domain,
        /// then a null or allowed state. Relies on Prepare having run with ConsiderationOfRights,
        /// since _userRights is set only then.
        /// </summary>
        private bool IsAccessibleByUser(MetadataInstance metadataInstance)
        {
            var foundUserRight =
                _userRights.Any(drmr =>
                    metadataInstance.MetadataTypeId == drmr.MetadataTypeId &&
                    metadataInstance.GetDomainId() == drmr.DomainId);

            if (foundUserRight)
            {
                return !metadataInstance.StateId.HasValue || _allowedStates.Contains(metadataInstance.StateId.GetValueOrThrow());
            }

            return false;
        }

        /// <summary>
        /// Candidate definitions are the criteria's exclusive ones, or all definitions when none
        /// are given. A definition counts when one of its elements has this type on one of
        /// _linkTerminations. When ExclusiveMetadataTypes is non-empty, all of its elements' types
        /// must also be in that list. The result is cached per type until the next Prepare.
        /// </summary>
        private bool ExistingAssociationDefinition(MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria, long metadataTypeId)
        {
            // Check and read are separate steps on a concurrent dictionary, so two threads may
            // compute the same type; both store the same answer.
            if (_existingAssociationDefinitionForType.Keys.Contains(metadataTypeId))
            {
                return _existingAssociationDefinitionForType[metadataTypeId];
            }

            var allAssociationDefinition = metadataInstanceHierarchyCriteria.ExclusiveAssociationDefinitions.ToList();

            if (!allAssociationDefinition.Any())
            {
                allAssociationDefinition = _associationDefinitionSearchService.GetAllAssociationDefinitions().ToList();
            }

            allAssociationDefinition = allAssociationDefinition.Where(ad =>
                ad.ElementDefinitions.Any(ed =>
                    ed.MetadataType.Id == metadataTypeId &&
                    _linkTerminations.Contains(ed.AssociationLinkTermination)
                )
            ).ToList();

            if (allAssociationDefinition.Any() && metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes.Any())
            {
                allAssociationDefinition = allAssociationDefinition.Where(ad =>
                    ad.ElementDefinitions.All(ed =>
                        metadataInstanceHierarchyCriteria.ExclusiveMetadataTypes.Contains(ed.MetadataType)
                    )
                ).ToList();
            }

            _existingAssociationDefinitionForType[metadataTypeId] = allAssociationDefinition.Any();

            return allAssociationDefinition.Any();
        }

        /// <summary>
        /// Picks the terminations from which links are followed. Top-down uses Parent and/or
        /// Source, bottom-up uses Child and/or Target, each only when its Enable flag is set, and
        /// Neutral is added when EnableNeutral is set. Example: TopToBottom with parent-child and
        /// neutral enabled yields [Parent, Neutral]. With every flag off the list is empty, so
        /// ExistingAssociationDefinition returns false and no children load.
        /// </summary>
        private IEnumerable<AssociationLinkTermination> GetStartTerminations(MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria)
        {
            switch (metadataInstanceHierarchyCriteria.SearchDirection)
            {
                case Associations.AssociationHierarchy.AssociationHierarchySearchDirection.TopToBottom:
                    if (metadataInstanceHierarchyCriteria.EnableParentToChild)
                    {
                        yield return _associationLinkTerminationService.GetByName("Parent");
                    }

                    if (metadataInstanceHierarchyCriteria.EnableSourceToTarget)
                    {
                        yield return _associationLinkTerminationService.GetByName("Source");
                    }
                    break;
                case Associations.AssociationHierarchy.AssociationHierarchySearchDirection.BottomToTop:
                    if (metadataInstanceHierarchyCriteria.EnableParentToChild)
                    {
                        yield return _associationLinkTerminationService.GetByName("Child");
                    }

                    if (metadataInstanceHierarchyCriteria.EnableSourceToTarget)
                    {
                        yield return _associationLinkTerminationService.GetByName("Target");
                    }
                    break;
                default:
                    // As an iterator, this throws only when enumerated, which happens in Prepare's
                    // ToList.
                    throw new ArgumentOutOfRangeException("sourceDirection");
            }

            if (metadataInstanceHierarchyCriteria.EnableNeutral)
            {
                yield return _associationLinkTerminationService.GetByName("Neutral");
            }
        }

        /// <summary>
        /// Must run before each recursive build. It sets the shared fields and clears the caches,
        /// and it writes default Domains and Roles into the caller's criteria object.
        /// </summary>
        private void Prepare(MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria)
        {
            _linkTerminations = GetStartTerminations(metadataInstanceHierarchyCriteria).ToList();
            _allAssociationDefinitions = _associationDefinitionSearchService.GetAllAssociationDefinitions().ToDictionary(k => k.Id!.Value);
            _allowedStates = metadataInstanceHierarchyCriteria.AllowedStateIds.ToList();

            // With no domains given, the distinct domains of all supplied rights are used.
            // Example: rights on domains 3, 3 and 5 give [3, 5]. GetValueOrThrow fails on a right
            // without a domain.
            if (!metadataInstanceHierarchyCriteria.Domains.Any())
            {
                metadataInstanceHierarchyCriteria.Domains =
                    metadataInstanceHierarchyCriteria.DomainRoleMetadataRights
                        .Select(drmr => drmr.DomainId.GetValueOrThrow()).Distinct().ToList();
            }

            if (!metadataInstanceHierarchyCriteria.Roles.Any())
            {
                metadataInstanceHierarchyCriteria.Roles =
                    metadataInstanceHierarchyCriteria.DomainRoleMetadataRights
                        .Select(drmr => drmr.RoleId.GetValueOrThrow()).Distinct().ToList();
            }

            if (metadataInstanceHierarchyCriteria.ConsiderationOfRights)
            {
                // Keeps only read rights whose domain and role are both in the criteria lists,
                // which may themselves have just been derived from these rights.
                _userRights = metadataInstanceHierarchyCriteria.DomainRoleMetadataRights.Where(drmr =>
                    drmr.AllowRead &&
                    metadataInstanceHierarchyCriteria.Domains.Contains(drmr.DomainId!.Value) &&
                    metadataInstanceHierarchyCriteria.Roles.Contains(drmr.RoleId!.Value)
                ).ToList();
            }

            // Both caches depend on the terminations and criteria set above, so they are emptied
            // for every new search.
            _existingAssociationDefinitionForType.Clear();
            _allAccessibleDomainsByDomainAcrossDomainGroup.Clear();
        }

        /// <summary>
        /// Flattens a hierarchy into levels: level 0 holds item's direct subnodes, level 1 their
        /// subnodes, and so on. For each level it then keeps the distinct, non-deleted instances
        /// the given roles may read.
        /// </summary>
        public Dictionary<int, List<MetadataInstance>> GetMetadataInstanceParentsWithLevel(MetadataInstanceHierarchyNode<AssociationInstance> item, List<DomainRoleMetadataRights> domainRoleMetadataRights, List<long> roleIds)
        {
            Dictionary<int, List<MetadataInstanceHierarchyNode<AssociationInstance>>> metadataInstanceParentsNodesWithLevel = GetAllChildrenWithLevel(item, 0);

            return GetAllMetadataInstanceWithLevelFilterWithCurrentContext(metadataInstanceParentsNodesWithLevel, domainRoleMetadataRights, roleIds);
        }

        /// <summary>
        /// A leaf returns an empty dictionary, and lists from sibling subtrees are merged per level
        /// by concatenation. Example: root with subnodes A and B, where A has A1 and B has B1 and
        /// B2, gives {0:[A,B], 1:[A1,B1,B2]}. Merging creates new lists, so the nodes' Subnodes are
        /// never modified.
        /// </summary>
        private Dictionary<int, List<MetadataInstanceHierarchyNode<AssociationInstance>>> GetAllChildrenWithLevel(MetadataInstanceHierarchyNode<AssociationInstance> item, int level)
        {
            var metadataInstanceParentsNodesWithLevel = new Dictionary<int, List<MetadataInstanceHierarchyNode<AssociationInstance>>>();
            if (item.Subnodes.Count == 0)
            {
                return metadataInstanceParentsNodesWithLevel;
            }

            metadataInstanceParentsNodesWithLevel.Add(level, item.Subnodes);
            level += 1;
            foreach (var subNode in item.Subnodes)
            {
                foreach (var metadataInstanceParentWithLevel in GetAllChildrenWithLevel(subNode, level))
                {
                    if (metadataInstanceParentsNodesWithLevel.ContainsKey(metadataInstanceParentWithLevel.Key))
                    {
                        metadataInstanceParentsNodesWithLevel[metadataInstanceParentWithLevel.Key] = metadataInstanceParentsNodesWithLevel[metadataInstanceParentWithLevel.Key].Concat(metadataInstanceParentWithLevel.Value).ToList();
                    }
                    else
                    {
                        metadataInstanceParentsNodesWithLevel.Add(metadataInstanceParentWithLevel.Key, metadataInstanceParentWithLevel.Value);
                    }
                }
            }

            return metadataInstanceParentsNodesWithLevel;
        }

        /// <summary>
        /// Each level is deduplicated by id, filtered to non-deleted instances, then filtered by
        /// rights. A level whose instances all drop out still appears with an empty list.
        /// </summary>
        private Dictionary<int, List<MetadataInstance>> GetAllMetadataInstanceWithLevelFilterWithCurrentContext(Dictionary<int, List<MetadataInstanceHierarchyNode<AssociationInstance>>> metadataInstanceParentsNodesWithLevel, List<DomainRoleMetadataRights> domainRoleMetadataRights, List<long> roleIds)
        {
            var metadataInstancesWithLevel = new Dictionary<int, List<MetadataInstance>>();
            foreach (var parentsOfChildWithLevel in metadataInstanceParentsNodesWithLevel)
            {
                var parentMetadataInstances = parentsOfChildWithLevel.Value
                    .Select(m => m.MetadataInstance)
                    .DistinctBy(x => x.Id)
                    .ToList();

                parentMetadataInstances = parentMetadataInstances.Where(m => !m.IsDeleted).ToList();
                if (parentMetadataInstances.Any())
                {
                    parentMetadataInstances = FilterParentsForUserAccess(parentMetadataInstances, domainRoleMetadataRights, roleIds);
                }

                metadataInstancesWithLevel.Add(parentsOfChildWithLevel.Key, parentMetadataInstances);
            }

            return metadataInstancesWithLevel;
        }

        /// <summary>
        /// Keeps instances for which some right with one of the selected roles and AllowRead
        /// matches both type and domain; states are not checked here.
        /// </summary>
        private List<MetadataInstance> FilterParentsForUserAccess(List<MetadataInstance> parentMetadataInstances, List<DomainRoleMetadataRights> domainRoleMetadataRights, List<long> selectedRolesIds)
        {
            domainRoleMetadataRights = domainRoleMetadataRights.Where(drmr => selectedRolesIds.Contains(drmr.RoleId!.Value) && drmr.AllowRead).ToList();

            return parentMetadataInstances.Where(m =>
                domainRoleMetadataRights.Any(drmr =>
                    m.MetadataTypeId == drmr.MetadataTypeId &&
                    m.GetDomainId() == drmr.DomainId)).ToList();
        }

        /// <summary>
        /// Returns the given instances plus their parent-child descendants that were deleted in the
        /// same batch, each once. Instances are grouped by DeletionId, which must be set. For each
        /// batch, the method loads the associations of non-deleted ParentChild definitions and all
        /// instances carrying that deletion id, then walks down from the given ids.
        /// </summary>
        public List<MetadataInstance> GetAllMetadataToRestoreWithDescending(List<MetadataInstance> metadataToRestore)
        {
            var metadataInstancesWithDescending = new Dictionary<long, MetadataInstance>();
            var metadataToRestoreByDeletionId = metadataToRestore.GroupBy(m => m.DeletionId!.Value).ToDictionary(g => g.Key, g => g.ToList());
            var parentChildLinkType = _associationLinkTypeService.GetByName("ParentChild");
            var parentChildAssociationDefinitionIds = _associationDefinitionService.GetAll().Where(ad => !ad.IsDeleted && ad.AssociationLinkTypeId == parentChildLinkType.Id).Select(ad => ad.Id!.Value).ToList();

            foreach (var keyValuePair in metadataToRestoreByDeletionId)
            {
                var deletionId = keyValuePair.Key;
                var metadataIds = keyValuePair.Value.Select(m => m.Id!.Value);
                var associationsByDeletionIdAndAssociationDefinitionIds = _associationInstanceService.GetByAssociationDefinitionsAndDeletionId(parentChildAssociationDefinitionIds, deletionId);
                var metadataIdsByDeletionId = _metadataInstanceService.GetByDeletionId(deletionId).ToDictionary(m => m.Id!.Value);
                // Maps each parent-side metadata id to its child ids. Example: associations 1→2
                // and 1→3 give {1: [2, 3]}. First throws if an association lacks either side.
                var parentChildAssociationsDictionnary = associationsByDeletionIdAndAssociationDefinitionIds.GroupBy(a => a.InstanceElements.First(ie => ie.ElementDefinition.IsParentOrSource).MetadataId!.Value).ToDictionary(g => g.Key, g => g.Select(a => a.InstanceElements.First(ie => !ie.ElementDefinition.IsParentOrSource).MetadataId!.Value).ToList());
                TopDownParentChildTraversal(metadataIds, metadataIdsByDeletionId, metadataInstancesWithDescending, parentChildAssociationsDictionnary);
            }
            return metadataInstancesWithDescending.Select(m => m.Value).ToList();
        }

        /// <summary>
        /// Depth-first walk down the parent→children map. An id found in the deletion map is added
        /// once, and a repeat visit is skipped before descending, which stops cycles among such
        /// ids. An id absent from the map is not added, but its children are still visited.
        /// </summary>
        private void TopDownParentChildTraversal(IEnumerable<long> metadataIds, Dictionary<long, MetadataInstance> metadataIdsForDeletionIds, Dictionary<long, MetadataInstance> metadataInstancesWithDescending, Dictionary<long, List<long>> parentChildrenDictionary)
        {
            foreach (var metadataId in metadataIds)
            {
                if (metadataIdsForDeletionIds.TryGetValue(metadataId, out MetadataInstance? metadataInstance))
                {
                    if (metadataInstancesWithDescending.ContainsKey(metadataId))
                    {
                        continue;
                    }
                    else
                    {
                        metadataInstancesWithDescending.Add(metadataId, metadataInstance);
                    }
                }

                if (parentChildrenDictionary.ContainsKey(metadataId))
                {
                    var nextLevelMetadataIds = parentChildrenDictionary[metadataId];
                    TopDownParentChildTraversal(nextLevelMetadataIds, metadataIdsForDeletionIds, metadataInstancesWithDescending, parentChildrenDictionary);
                }
            }
        }

        /// <summary>
        /// Overwrites the criteria's AllowedStateIds with every known state, so state never
        /// excludes anything. It then builds the hierarchy in the direction set by the criteria and
        /// returns the distinct node instances followed by the starting one. If the start already
        /// appears in the tree, DistinctBy keeps that earlier entry.
        /// </summary>
        public List<MetadataInstance> GetTopDownMetadataInstances(MetadataInstanceHierarchyCriteria criteria, MetadataInstance metadataInstance)
        {
            criteria.AllowedStateIds = _stateService.GetAll().Select(s => s.Id.GetValueOrThrow()).ToList();

            var metadataInstanceHierarchyNode = GetHierarchyForMetadataInstance(criteria, metadataInstance);
            var allChildren = GetAllChildren(metadataInstanceHierarchyNode).Select(x => x.MetadataInstance).ToList();
            allChildren = allChildren.DistinctBy(x => x.Id!).ToList();

            allChildren.Add(metadataInstance);

            return allChildren.DistinctBy(m => m.Id!).ToList();
        }

        /// <summary>
        /// Lazy traversal that yields a node's direct subnodes first and then each subnode's
        /// descendants. Example: root with A (having A1) and B yields A, B, A1.
        /// </summary>
        private IEnumerable<MetadataInstanceHierarchyNode<AssociationInstance>> GetAllChildren(MetadataInstanceHierarchyNode<AssociationInstance> item)
        {
            return item.Subnodes.Concat(
                    item.Subnodes.SelectMany(x => GetAllChildren(x))
                );
        }

    }
}
