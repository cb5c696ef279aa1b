/*
 * Builds impact-analysis graph models (nodes, links and an optional legend) around metadata
 * instances for a front-end graph view. GetGraph resolves the type ids and hands off to LoadGraph,
 * which walks the association hierarchy top-to-bottom, bottom-to-top or both, through
 * LoadNodesAndLinksFromHierarchy. The recursion runs through CreateNodesAndLinksForHierarchy,
 * ManageLimitChildrenNodeGroup and CreateNodeAndLinks: each node is emitted once, and siblings
 * over the children limit are folded into group nodes. Two instance fields, a vertical row counter
 * and a list of deferred links, are shared by that recursion and reset by LoadGraph.
 * GetNodeAndLinksForMetadataGroupNode separately builds the nodes and links for a set of instances
 * that were folded into one group node.
 */
using CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;
using CalreVik.Front.BLL.Graph.Model.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using NLog;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Core.Authentication;

namespace CalreVik.Front.BLL.Graph.Services
{
    public class ImpactAnalysisGraphLoadingService : IImpactAnalysisGraphLoadingService
    {
        private readonly IImpactAnalysisLegendMapping _impactAnalysisLegendMapping;
        private readonly IImpactAnalysisNodesMapping _impactAnalysisNodesMapping;
        private readonly IImpactAnalysisLinksMapping _impactAnalysisLinksMapping;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IWorkflowEngine _workflowEngine;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Row counter passed to the node mappings as a vertical position. CreateNodeAndLinks
        /// advances it for each leaf and ManageLimitChildrenNodeGroup for each group node.
        /// LoadGraph sets it back to 0 before each direction, so both halves of the graph start at
        /// row 0.
        /// </summary>
        long _yPosition;
        /// <summary>
        /// Holds links to nodes that lie deeper than maxDeepness. LoadGraph adds them only if both
        /// of their ends ended up as nodes. It is cleared at the start of each LoadGraph, so it
        /// only carries state within one load.
        /// </summary>
        private readonly List<GraphLinkModel> _deployableLink = new List<GraphLinkModel>();

        public ImpactAnalysisGraphLoadingService(IImpactAnalysisLegendMapping impactAnalysisLegendMapping,
            IImpactAnalysisNodesMapping impactAnalysisNodesMapping,
            IImpactAnalysisLinksMapping impactAnalysisLinksMapping,
            IMetadataTypeService metadataTypeService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IMetadataInstanceService metadataInstanceService,
            IAssociationLinkTypeService associationLinkTypeService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IActiveUserRightsProvider activeUserRightsProvider,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            INavigationContextManager navigationContextManager,
            IWorkflowEngine workflowEngine)
        {
            _impactAnalysisLegendMapping = impactAnalysisLegendMapping;
            _impactAnalysisNodesMapping = impactAnalysisNodesMapping;
            _impactAnalysisLinksMapping = impactAnalysisLinksMapping;
            _metadataTypeService = metadataTypeService;
            _metadataInstanceHierarchyService = metadataInstanceHierarchyService;
            _metadataInstanceService = metadataInstanceService;
            _associationLinkTypeService = associationLinkTypeService;
            _associationLinkTerminationService = associationLinkTerminationService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _navigationContextManager = navigationContextManager;
            _workflowEngine = workflowEngine;
        }

        /// <summary>
        /// Turns each type id into a MetadataType with one GetById call apiece, then loads the
        /// graph with no explicit association definitions. LoadNodesAndLinksFromHierarchy then
        /// derives those definitions from the types. A null searchDirection loads both directions.
        /// </summary>
        public GraphModel GetGraph(MetadataInstance metadataInstance, List<long> metadataTypeIds, IUserExtendedInfos user, IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage = null, long? fallbackLanguageId = null, string searchDirection = null, short deepness = 5, bool displayLegend = true, short? limitChildren = null, bool isNewImpactAnalysis = false)
        {
            List<MetadataType> metadataTypes =
                metadataTypeIds.Select(mti => _metadataTypeService.GetById(mti)).ToList();

            return LoadGraph(metadataInstance, metadataTypes, searchDirection, deepness, user, fieldValueEvaluator, targetLanguage, fallbackLanguageId, null, displayLegend, limitChildren, isNewImpactAnalysis);
        }

        public GraphModel GetNodeAndLinksForMetadataGroupNode(List<long> metadataInstanceIds, List<long> metadataTypeIds,
            string linkType, long attachedMetadataId, string searchDirection, bool gojsImpactAnalysis,
            IUserExtendedInfos user, IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId)
        {
            var metadataTypes = metadataTypeIds.Select(mti => _metadataTypeService.GetById(mti)).ToList();

            GraphModel graphModel = new GraphModel();
            // Index of each node in creation order, passed to GetMetadataNode.
            int i = 0;

            // Workflow states the user may see; instances are filtered on these below.
            var allowedStateIds = _workflowEngine.GetAllowedState(user);

            // Keeps instances that have no workflow state or whose StateId is among the allowed
            // states; the others never become nodes.
            List<MetadataInstance> metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true)
                .Where(m => m.State == null || allowedStateIds.Contains(m.StateId.Value)).ToList();

            // Association definitions are looked up from the first remaining instance's type only.
            // A definition is kept only when every one of its element definitions uses a type
            // listed in metadataTypeIds. With no instances left, mt is null.
            var mt = metadataInstances.FirstOrDefault()?.MetadataType;
            var pAssociationDefinitions = _associationDefinitionSearchService
                .FindAssociationDefinitionsRelatedTo(mt).Where(ad => ad.ElementDefinitions.All(ed => metadataTypeIds.Contains(ed.MetadataTypeId.Value))).ToList();

            AssociationInstanceSearchCriteria searchCriteria = new AssociationInstanceSearchCriteria
            {
                AssociationDefinitions = pAssociationDefinitions,
                AssociationLinkTerminations = _associationLinkTerminationService.GetAll(),
                ExclusiveMetadataTypes = metadataTypes,
                ExcludeDeletedInstances = true,
                MetadataInstances = metadataInstances
            };

            // Link type resolved by name. It is passed to the link mapping, while the association
            // instance for the link is matched on InternalName below.
            var associationLinkType = _associationLinkTypeService.GetByName(linkType);

            IList<AssociationInstance> associationInstances = _associationInstanceSearchService.GetAllForCriteria(searchCriteria);

            // Keeps only associations that do not involve attachedMetadataId at all. These
            // describe each instance's other neighbours and are used to fill its children and
            // parents lists.
            List<AssociationInstance> associationInstancesPerLinkType = associationInstances.Where(a => a.InstanceElements.All(ie => ie.MetadataId != attachedMetadataId)).ToList();

            // Gathers every instance id touched by those associations and loads them all in one
            // call, so the loop can resolve neighbours by dictionary lookup.
            List<long> metadataIds = associationInstancesPerLinkType.SelectMany(a => a.InstanceElements).Select(ie => ie.MetadataId.GetValueOrThrow()).Distinct().ToList();

            var metadataInstancesById = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true).ToDictionary(m => m.Id.GetValueOrThrow(), m => m);

            foreach (var metadataInstance in metadataInstances)
            {
                IEnumerable<AssociationInstance> associationInstancesPerMetadata = associationInstancesPerLinkType
                    .Where(a =>
                        a.InstanceElements.Any(ie => ie.MetadataId == metadataInstance.Id));
                var childrens = new List<string>();
                var parents = new List<string>();
                foreach (var associationInstancePerMetadata in associationInstancesPerMetadata)
                {
                    // The neighbour is the first element whose metadata differs from the current
                    // instance. An association whose elements all point at the current instance
                    // yields null and is skipped.
                    var left = associationInstancePerMetadata.InstanceElements.Where(ie => ie.MetadataId != metadataInstance.Id)
                        .Select(ie => ie.MetadataId).FirstOrDefault();

                    if (left != null)
                    {
                        var leftMetadataInstance = metadataInstancesById[left.GetValueOrDefault()];
                        // Neighbour key such as "M42_T7_D3" for instance 42 of type 7 in domain 3,
                        // the same format that ManageLimitChildrenNodeGroup builds for group
                        // nodes.
                        var unit = string.Format("M{0}_T{1}_D{2}", leftMetadataInstance.Id,
                            leftMetadataInstance.MetadataTypeId, leftMetadataInstance.GetDomainId());
                        // When the current instance's own element is the parent or source side of
                        // the association, the neighbour key goes into parents; otherwise it goes
                        // into children.
                        if (associationInstancePerMetadata.InstanceElements.Any(ie =>
                                ie.MetadataId == metadataInstance.Id && ie.ElementDefinition.IsParentOrSource))
                        {
                            parents.Add(unit);
                        }
                        else
                        {
                            childrens.Add(unit);
                        }
                    }
                }

                // The node is flagged as having a hierarchy when it has at least one neighbour
                // outside the attached metadata.
                bool hasHierarchy = childrens.Count > 0 || parents.Count > 0;

                var metadaNode = _impactAnalysisNodesMapping.GetMetadataNode(metadataInstance, i, hasHierarchy, childrens, parents);

                graphModel.Nodes = graphModel.Nodes.Append(metadaNode);

                i++;

                // Searches the unfiltered association list for the one association of the
                // requested link type that joins this instance to the attached metadata; only that
                // one becomes the node's link.
                var associationInstancePerMetadataInstance = associationInstances.FirstOrDefault(a =>
                    a.AssociationDefinition.AssociationLinkType.InternalName == linkType
                    && a.InstanceElements.Any(ie => ie.MetadataId == attachedMetadataId)
                    && a.InstanceElements.Any(ie => ie.MetadataId == metadataInstance.Id));

                if (associationInstancePerMetadataInstance != null)
                {
                    GraphLinkModel graphLink;

                    // "TopToBottom" draws the link from the attached metadata to this instance;
                    // any other value, including null, draws it the other way.
                    if (searchDirection == "TopToBottom")
                        graphLink = _impactAnalysisLinksMapping.GetAssociationInstanceLink(attachedMetadataId,
                        metadataInstance.Id.GetValueOrThrow(), associationLinkType, associationInstancePerMetadataInstance, fieldValueEvaluator, targetLanguage, fallbackLanguageId);
                    else
                        graphLink = _impactAnalysisLinksMapping.GetAssociationInstanceLink(metadataInstance.Id.GetValueOrThrow(),
                          attachedMetadataId, associationLinkType, associationInstancePerMetadataInstance, fieldValueEvaluator, targetLanguage, fallbackLanguageId);

                    graphModel.Links = graphModel.Links.Append(graphLink);
                }
                else
                {
                    // With no matching association, the node is still kept without a link and a
                    // warning is logged.
                    Logger.Warn(
                        $"Impossible to retrieve the associationInstance on loading between metadata with ids: {attachedMetadataId} and {metadataInstance.Id}.");
                }
            }

            // Ordering is applied once, after all nodes exist, according to the search direction.
            graphModel.SortResultFromNodesLabel(searchDirection);

            return graphModel;
        }

        /// <summary>
        /// Entry for full graph loads. It resets the shared per-load state, runs one or both
        /// hierarchy directions into the same model, then merges duplicates and deferred links.
        /// Passing associationDefinitions restricts the walk to them; null lets each direction
        /// derive them from the metadata types.
        /// </summary>
        private GraphModel LoadGraph(MetadataInstance metadataInstance, List<MetadataType> metadataTypes, string searchDirection, short deepness, IUserExtendedInfos user, IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId, List<AssociationDefinition> associationDefinitions = null, bool displayLegend = true, short? limitChildren = null, bool isNewImpactAnalysis = false)
        {
            var graphModel = new GraphModel();
            _yPosition = 0;
            _deployableLink.Clear();

            // The legend is built from the requested types only, not from what the hierarchy
            // returns.
            if (displayLegend) graphModel.Legend = _impactAnalysisLegendMapping.GetImpactAnalysisLegend(metadataTypes);

            // Null searchDirection runs both branches, first top-to-bottom and then bottom-to-top.
            if (searchDirection == "TopToBottom" || searchDirection == null)
                LoadNodesAndLinksFromHierarchy(graphModel, metadataInstance, metadataTypes, AssociationHierarchySearchDirection.TopToBottom, user, fieldValueEvaluator, targetLanguage, fallbackLanguageId, associationDefinitions, deepness, limitChildren, isNewImpactAnalysis);

            // Reset between directions so the upward half also starts at row 0.
            _yPosition = 0;
            if (searchDirection == "BottomToTop" || searchDirection == null)
                LoadNodesAndLinksFromHierarchy(graphModel, metadataInstance, metadataTypes, AssociationHierarchySearchDirection.BottomToTop, user, fieldValueEvaluator, targetLanguage, fallbackLanguageId, associationDefinitions, deepness, limitChildren, isNewImpactAnalysis);


            // The starting instance, and any instance reached in both directions, appears once per
            // direction. Grouping by Id keeps the first occurrence, which is the top-to-bottom one
            // when both directions ran.
            graphModel.Nodes = graphModel.Nodes.GroupBy(node => node.Id).Select(grp => grp.First());

            var actualNodesIds = graphModel.Nodes.Select(n => n.Id);

            //il faut comparer les liens deja presents au liens en attente et ne garder que ceux identifies comme securisé
            foreach (var link in _deployableLink)
            {
                // A deferred link is added only when both its From and To match node ids and no
                // link with the same From, To and LinkType is already present. For example, with
                // maxDeepness 5, a link to a depth-6 node is kept only if that instance was also
                // placed as a node elsewhere.
                if (actualNodesIds.Any(id => id == link.From)
                    && actualNodesIds.Any(id => id == link.To)
                    && !graphModel.Links.Any(
                        l => l.From == link.From && l.To == link.To && l.LinkType == link.LinkType))
                {
                    graphModel.Links = graphModel.Links.Concat(link.SingleItemAsEnumerable());
                }
            }

            return graphModel;
        }

        /// <summary>
        /// Runs one direction of the hierarchy search and appends its nodes and links to the shared
        /// model. The results are built in a separate GraphModel first so that its links can be
        /// ordered by LinkTypeId before the concatenation.
        /// </summary>
        private void LoadNodesAndLinksFromHierarchy(GraphModel globalGraphModel, MetadataInstance metadataInstance, IEnumerable<MetadataType> metadataTypes, AssociationHierarchySearchDirection searchDirection, IUserExtendedInfos user, IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId, IEnumerable<AssociationDefinition> associationDefinitions = null, short? maxDeepness = null, short? limitChildren = null, bool isNewImpactAnalysis = false)
        {
            var searchCriteria = new MetadataInstanceHierarchyCriteria();

            // Passed to the hierarchy service as well. CreateNodesAndLinksForHierarchy applies the
            // same value again when deciding which nodes to draw.
            searchCriteria.MaxDeepness = maxDeepness;

            if (associationDefinitions != null)
            {
                searchCriteria.ExclusiveAssociationDefinitions = associationDefinitions.ToList();
            }
            else
            {
                // Without explicit definitions, every active association definition qualifies when
                // all of its element definitions use one of the requested types.
                List<long?> authorizedMetadataTypeIds = metadataTypes.Select(mt => mt.Id).ToList();

                searchCriteria.ExclusiveAssociationDefinitions = _associationDefinitionSearchService
                    .GetActiveAssociationDefinition().Where(ad => ad.ElementDefinitions.All(ed => authorizedMetadataTypeIds.Contains(ed.MetadataTypeId))).ToList();
            }

            INavigationRightsCache navigationRights = _activeUserRightsProvider.GetNavigationRights();

            searchCriteria.SearchDirection = searchDirection;
            // All association types are enabled first, so the following call can switch the
            // neutral type back off.
            searchCriteria.ActivateAllAssociationsTypes();
            searchCriteria.ExclusiveMetadataTypes = metadataTypes;
            searchCriteria.LimitChildren = limitChildren;

            // Only the new impact analysis, and only in the bottom-to-top direction, leaves out
            // neutral associations.
            if (isNewImpactAnalysis && searchDirection == AssociationHierarchySearchDirection.BottomToTop)
            {
                searchCriteria.DisableNeutralAssociationType();
            }

            // Applies the user's navigation rights and the allowed workflow states to the search,
            // so the hierarchy holds only what the user may navigate to.
            searchCriteria.LoadRightsForAdvancedAnalysis(_navigationContextManager, navigationRights);
            searchCriteria.AllowedStateIds = _workflowEngine.GetAllowedState(user);
            
            searchCriteria.MainLabelOrdered = true;

            // Returns the root hierarchy node for metadataInstance; its subnodes are walked
            // recursively below.
            var hierarchyResult = _metadataInstanceHierarchyService
                .GetHierarchyForMetadataInstance(searchCriteria, metadataInstance, isNewImpactAnalysis);

            var hierarchyNodeGraphModel = new GraphModel();

            CreateNodesAndLinksForHierarchy(hierarchyNodeGraphModel, hierarchyResult, searchDirection, fieldValueEvaluator, targetLanguage, fallbackLanguageId, limitChildren, maxDeepness, isNewImpactAnalysis);

            globalGraphModel.Nodes = globalGraphModel.Nodes.Concat(hierarchyNodeGraphModel.Nodes);

            globalGraphModel.Links =
                globalGraphModel.Links.Concat(hierarchyNodeGraphModel.Links.OrderBy(x => x.LinkTypeId));
        }

        /// <summary>
        /// Recursive step for one hierarchy node. Within maxDeepness, it adds the link to the
        /// parent and, if the instance is new to the graph, the node itself, then hands its
        /// children, grouped and partitioned, to ManageLimitChildrenNodeGroup. Beyond maxDeepness
        /// it only queues the link in _deployableLink.
        /// </summary>
        private void CreateNodesAndLinksForHierarchy(GraphModel graph, MetadataInstanceHierarchyNode<AssociationInstance> node, AssociationHierarchySearchDirection searchDirection, IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId, short? limitChildren = null, short? maxDeepness = null, bool isNewImpactAnalysis = false)
        {
            // A null maxDeepness places no depth limit. With maxDeepness 3, nodes of depth 0 to 3
            // are drawn and depth-4 nodes fall through to the deferred branch.
            if (maxDeepness == null || maxDeepness >= node.Depth)
            {
                // Ids are taken from graph.Nodes as it stands on entry, before this node is
                // appended.
                var actualNodeIds = graph.Nodes.Select(n => n.Id);

                // Only nodes reached through an association carry a termination id. The node
                // without one, the starting point, gets no link to a parent.
                if (node.AssociationLinkTerminationId.HasValue)
                {
                    var associationLinkType = GetAssociationLinkTypeForTermination(node.AssociationLinkTerminationId.Value);

                    long fromId;
                    long toId;

                    // Top-to-bottom links point from parent to child; bottom-to-top links point
                    // from the hierarchy child back to its parent, so arrows follow the impact
                    // direction in both halves.
                    if (searchDirection == AssociationHierarchySearchDirection.TopToBottom)
                    {
                        fromId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
                        toId = node.MetadataInstance.Id.GetValueOrThrow();
                    }
                    else
                    {
                        fromId = node.MetadataInstance.Id.GetValueOrThrow();
                        toId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
                    }

                    graph.Links = graph.Links.Append(
                        _impactAnalysisLinksMapping.GetAssociationInstanceLink(fromId, toId,
                            associationLinkType, node.AssociationInstance, fieldValueEvaluator, targetLanguage, fallbackLanguageId)
                    );
                }

                // The link above is always added, but the node and its subtree are emitted only
                // the first time an instance id is seen, so an instance reached twice is not
                // expanded again.
                if (!actualNodeIds.Contains("M" + node.MetadataInstance.Id))
                {
                    graph.Nodes = graph.Nodes.Append(
                        _impactAnalysisNodesMapping.GetMetadataNode(node, searchDirection, _yPosition, maxDeepness)
                    );

                    // Children are sorted by category display order, then type display order. This
                    // sorted order decides layout rows and how SplitList cuts groups.
                    node.Subnodes = node.Subnodes.OrderBy(sn => sn.MetadataInstance.MetadataType.MetadataCategory.DisplayOrder)
                        .ThenBy(sn => sn.MetadataInstance.MetadataType.DisplayOrder).ToList();

                    // Children are grouped per association definition. Children without an
                    // association instance share the null key.
                    foreach (var nodeGroupedPerAssociationDefinition in node.Subnodes.GroupBy(s => s.AssociationInstance?.AssociationDefinitionId))
                    {
                        // Plain children, which are neither kind of reference data.
                        var subNodes = nodeGroupedPerAssociationDefinition.Where(n => !n.IsReferenceData && !n.IsReferenceDataFromAssociation);
                        var referenceNodesFromAssociation = nodeGroupedPerAssociationDefinition.Where(n => n.IsReferenceDataFromAssociation);
                        // Reference-data children are kept only when no from-association reference
                        // child shares their association instance, so such an instance is not
                        // drawn twice.
                        var referenceNodes = nodeGroupedPerAssociationDefinition.Where(n =>
                            n.IsReferenceData && referenceNodesFromAssociation.All(rnfa =>
                                rnfa.AssociationInstance.Id != n.AssociationInstance.Id));

                        // Each partition gets its own call, so limitChildren is applied separately
                        // to plain, from-association and other reference children within each
                        // definition.
                        ManageLimitChildrenNodeGroup(graph, node, actualNodeIds, subNodes, searchDirection,
                            fieldValueEvaluator, targetLanguage, fallbackLanguageId, limitChildren, maxDeepness, isNewImpactAnalysis);

                        ManageLimitChildrenNodeGroup(graph, node, actualNodeIds, referenceNodesFromAssociation,
                            searchDirection,
                            fieldValueEvaluator, targetLanguage, fallbackLanguageId, limitChildren, maxDeepness, isNewImpactAnalysis);

                        ManageLimitChildrenNodeGroup(graph, node, actualNodeIds, referenceNodes, searchDirection,
                            fieldValueEvaluator, targetLanguage, fallbackLanguageId, limitChildren, maxDeepness, isNewImpactAnalysis);
                    }
                }

                // Ends the call here so the deferred-link block below runs only for nodes deeper
                // than maxDeepness.
                return;
            }
            //TRICK: securisation pour ne pas creer des liens vers des noeud non crees du fait de la profondeur
            {
                // Reached only past maxDeepness, where the node is always a child and Parent is
                // set. The link is built in the same direction as above but kept aside, since its
                // target node may never be drawn.
                var associationLinkType = GetAssociationLinkTypeForTermination(node.AssociationLinkTerminationId.Value);

                long fromId;
                long toId;

                if (searchDirection == AssociationHierarchySearchDirection.TopToBottom)
                {
                    fromId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
                    toId = node.MetadataInstance.Id.GetValueOrThrow();
                }
                else
                {
                    fromId = node.MetadataInstance.Id.GetValueOrThrow();
                    toId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
                }

                _deployableLink.Add(_impactAnalysisLinksMapping.GetAssociationInstanceLink(fromId, toId, associationLinkType, node.AssociationInstance, fieldValueEvaluator, targetLanguage, fallbackLanguageId));
            }
        }

        /// <summary>
        /// Draws one partition of a node's children. Up to limitChildren children, or with no
        /// limit, each child recurses normally. Larger partitions are cut by SplitList into pieces:
        /// a piece of one child still recurses, while each larger piece becomes a single group node
        /// with one group link and is not expanded further.
        /// </summary>
        private void ManageLimitChildrenNodeGroup(GraphModel graph, MetadataInstanceHierarchyNode<AssociationInstance> node, IEnumerable<string> actualNodeIds, IEnumerable<MetadataInstanceHierarchyNode<AssociationInstance>> nodeGroup, AssociationHierarchySearchDirection searchDirection
            , IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId, short? limitChildren, short? maxDeepness, bool isNewImpactAnalysis)
        {
            if (!limitChildren.HasValue || nodeGroup.Count() <= limitChildren)
            {
                foreach (var subNodeGroup in nodeGroup)
                {
                    CreateNodeAndLinks(graph, subNodeGroup, actualNodeIds.ToList(), searchDirection,
                         fieldValueEvaluator, targetLanguage, fallbackLanguageId, limitChildren, maxDeepness, isNewImpactAnalysis);
                }

                return;
            }

            // The pieces come from the already sorted children in their current order.
            var nodeGroups = nodeGroup.ToList().SplitList((int)limitChildren);

            foreach (var splittedNodeGroup in nodeGroups)
            {
                // A single-child piece gains nothing from grouping, so it is drawn and expanded
                // like an ordinary child.
                if (splittedNodeGroup.Count == 1)
                {
                    CreateNodeAndLinks(graph, splittedNodeGroup.First(), actualNodeIds.ToList(), searchDirection,
                        fieldValueEvaluator, targetLanguage, fallbackLanguageId, limitChildren, maxDeepness, isNewImpactAnalysis);
                }
                else
                {
                    var metadataPrevious = new List<string>();
                    var metadataAfter = new List<string>();
                    // Same "M{id}_T{type}_D{domain}" key format used elsewhere; it names the
                    // parent on the group node's side toward the root.
                    var metadataId = "M" + node.MetadataInstance.Id + "_T" + node.MetadataInstance.MetadataTypeId +
                                     "_D" + node.MetadataInstance.GetDomainId();

                    if (searchDirection == AssociationHierarchySearchDirection.TopToBottom)
                    {
                        metadataPrevious.Add(metadataId);
                        // Top-to-bottom, the parent goes in the previous list and the after list
                        // keeps only the parent's MetadataAfter entries that belong to this piece.
                        // Bottom-to-top mirrors this with MetadataPrevious.
                        metadataAfter = DefineMetadataListForGroup(splittedNodeGroup, node.MetadataAfter);
                    }
                    else
                    {
                        metadataPrevious = DefineMetadataListForGroup(splittedNodeGroup, node.MetadataPrevious);
                        metadataAfter.Add(metadataId);
                    }

                    var nodeGroupModel = _impactAnalysisNodesMapping.GetMetadataGroupNode(splittedNodeGroup, searchDirection, _yPosition, maxDeepness, metadataPrevious, metadataAfter);

                    graph.Nodes = graph.Nodes.Append(nodeGroupModel);

                    // One row is reserved for each group node, in addition to the rows that
                    // CreateNodeAndLinks reserves for leaves.
                    _yPosition++;
                    // The first member's termination decides the link type for the whole piece,
                    // since all members share one association definition. A missing termination
                    // throws with the member described in the message.
                    var terminationId = splittedNodeGroup.First().AssociationLinkTerminationId;
                    var associationLinkType =
                        GetAssociationLinkTypeForTermination(terminationId.GetValueOrThrow(
                            "Impossible to retrieve the association link termination of " +
                            splittedNodeGroup.First()?.ToString()));

                    var linkNodeGroup = _impactAnalysisLinksMapping.GetNodeGroupLink(splittedNodeGroup, searchDirection, associationLinkType);
                    graph.Links = graph.Links.Append(linkNodeGroup);
                }
            }
        }

        /// <summary>
        /// Recurses into one child, then advances the row counter when that child ends a branch: it
        /// sits at maxDeepness, has no subnodes, or all of its subnodes' "M"+id keys are already in
        /// actualNodeIds.
        /// </summary>
        private void CreateNodeAndLinks(GraphModel graph, MetadataInstanceHierarchyNode<AssociationInstance> node, List<string> actualNodeIds, AssociationHierarchySearchDirection searchDirection
            , IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId, short? limitChildren = null, short? maxDeepness = null, bool isNewImpactAnalysis = false)
        {
            // The recursion happens before the row check, so rows used by the child's subtree are
            // counted first.
            CreateNodesAndLinksForHierarchy(graph, node, searchDirection, fieldValueEvaluator, targetLanguage, fallbackLanguageId, limitChildren, maxDeepness, isNewImpactAnalysis);

            if (node.Depth == maxDeepness || !node.Subnodes.Any() ||
                  node.Subnodes.All(sn => actualNodeIds.Contains("M" + sn.MetadataInstance.Id)))
            {
                _yPosition++;
            }
        }

        /// <summary>
        /// Filters a parent's neighbour keys down to those whose instance is a member of the group.
        /// </summary>
        private List<string> DefineMetadataListForGroup(List<MetadataInstanceHierarchyNode<AssociationInstance>> metadataGroup, List<string> metadataListSibling)
        {
            try
            {
                var metadataList = new List<string>();
                foreach (var metadataSibling in metadataListSibling)
                {
                    // Reads the instance id from the first underscore segment without its leading
                    // letter, so "M42_T7_D3" gives "42", which is compared with each member's Id
                    // as a string.
                    var metadataId = metadataSibling.Split('_')[0].Substring(1);
                    if (metadataGroup.Any(m => m.MetadataInstance.Id.ToString() == metadataId))
                    {
                        metadataList.Add(metadataSibling);
                    }
                }

                return metadataList;
            }
            catch (Exception err)
            {
                // Any failure, for example an entry without a leading letter, is rethrown as a
                // plain Exception carrying only the original message.
                throw new Exception(err.Message);
            }
        }

        /// <summary>
        /// Resolves a termination to its link type in two lookups: termination by id, then link
        /// type by the termination's AssociationLinkTypeId.
        /// </summary>
        private AssociationLinkType GetAssociationLinkTypeForTermination(long terminationId)
        {
            var associationLinkTermination = _associationLinkTerminationService.GetById(terminationId);

            var associationLinkType =
                _associationLinkTypeService.GetById(associationLinkTermination.AssociationLinkTypeId.Value);

            return associationLinkType;
        }
    }
}
