/*
 * Builds impact-analysis graph models (nodes, links and an optional legend) around one metadata
 * instance by walking its association hierarchy downward, upward or both. The public GetGraph
 * overloads pick the metadata types and association definitions to follow. LoadGraph then resets
 * the shared row counter and deferred-link list, runs LoadNodesAndLinksFromHierarchy once per
 * direction and merges the results. That method gets a tree from the hierarchy service, and
 * CreateNodesAndLinksForHierarchy and CreateNodeAndLinks walk it recursively, assigning y rows,
 * folding large sibling sets into group nodes and deferring links that go past the maximum depth.
 * GetNodeAndLinksForMetadataGroupNode separately expands one group node into individual nodes
 * linked back to the metadata they hang from.
 */
using CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;
using CalreVik.Front.BLL.Graph.Model.Common;
using NLog;
using System.Collections.Generic;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.Framework.Helpers;
using System;
using System.Linq;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Graph.Services
{
  /// <summary>
  /// Holds mutable per-build state in _yPosition and _deployableLink, so one instance must not
  /// build two graphs at the same time.
  /// </summary>
  public class ImpactAnalysisGraphLoadingService : IImpactAnalysisGraphLoadingService
  {
    readonly IImpactAnalysisLegendMapping _impactAnalysisLegendMapping;
    readonly IImpactAnalysisNodesMapping _impactAnalysisNodesMapping;
    readonly IImpactAnalysisLinksMapping _impactAnalysisLinksMapping;
    readonly IMetadataTypeService _metadataTypeService;
    readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
    readonly IMetadataInstanceService _metadataInstanceService;
    readonly IAssociationLinkTypeService _associationLinkTypeService;
    readonly IAssociationLinkTerminationService _associationLinkTerminationService;
    readonly IActiveUserRightsProvider _activeUserRightsProvider;
    readonly IMetadataFamilyService _metadataFamilyService;
    readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
    readonly IAssociationInstanceSearchService _associationInstanceSearchService;
    readonly INavigationContextManager _navigationContextManager;
    readonly IWorkflowEngine _workflowEngine;
    /// <summary>
    /// Current vertical row for the next node. Reset to 0 before each direction is walked. It is
    /// advanced once per displayed leaf and once per group node, so siblings end up stacked on
    /// successive rows.
    /// </summary>
    long _yPosition;
    /// <summary>
    /// Links whose target node lies beyond the maximum depth. They are collected during the walk
    /// and added by LoadGraph only if both of their ends appear among the final nodes.
    /// </summary>
    readonly List<GraphLinkModel> _deployableLink = new List<GraphLinkModel>();
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public ImpactAnalysisGraphLoadingService(IImpactAnalysisLegendMapping impactAnalysisLegendMapping, IImpactAnalysisNodesMapping impactAnalysisNodesMapping,
      IImpactAnalysisLinksMapping impactAnalysisLinksMapping, IMetadataTypeService metadataTypeService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
      IMetadataInstanceService metadataInstanceService, IAssociationLinkTypeService associationLinkTypeService, IAssociationLinkTerminationService associationLinkTerminationService,
      IActiveUserRightsProvider activeUserRightsProvider, IMetadataFamilyService metadataFamilyService,
      IAssociationDefinitionSearchService associationDefinitionSearchService, IAssociationInstanceSearchService associationInstanceSearchService,
      IAssociationDefinitionService associationDefinitionService, INavigationContextManager navigationContextManager, IWorkflowEngine workflowEngine)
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
      _metadataFamilyService = metadataFamilyService;
      _associationDefinitionSearchService = associationDefinitionSearchService;
      _associationInstanceSearchService = associationInstanceSearchService;
      _navigationContextManager = navigationContextManager;
      _workflowEngine = workflowEngine;
    }

    /// <summary>
    /// Resolves each requested type id through the type service and builds the graph restricted to
    /// those types. The association definitions are derived from the types, because null is passed
    /// for them.
    /// </summary>
    public GraphModel GetGraph(long metadataId, List<long> metadataTypeIds, IUserExtendedInfos user, string searchDirection = null, short deepness = 5, bool displayLegend = true,
      short? limitChildren = null, bool isNewImpactAnalysis = false)
    {
      var metadataTypes = metadataTypeIds.Select(mdi => _metadataTypeService.GetById(mdi)).ToList();
      return LoadGraph(metadataId, metadataTypes, searchDirection, deepness, user, null, displayLegend, limitChildren, isNewImpactAnalysis);
    }

    /// <summary>
    /// Portal variant: it follows only association definitions flagged visible in the portal page.
    /// It keeps only the user's navigable metadata types whose category belongs to the family named
    /// "Functional". A null direction makes LoadGraph walk both down and up.
    /// </summary>
    public GraphModel GetGraph(long metadataId, short deepness, IUserExtendedInfos user, bool displayLegend = true)
    {
      AssociationDefinitionCriteria criteria = new AssociationDefinitionCriteria
      {
        OnlyVisibleInPortalPage = true
      };

      List<CalreVik.BLL.Core.Entities.Associations.AssociationDefinition> associationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitions(criteria).ToList();

      // Id is nullable, so the comparison on the next line matches a category's family id only
      // when both values are present and equal.
      long? functionalFamilyId = _metadataFamilyService.GetByName("Functional").Id;
      List<MetadataType> metadataTypes = _activeUserRightsProvider.GetNavigationRights(false).CurrentMetadataTypeRights.Select(mti => _metadataTypeService.GetById(mti)).Where(mt => mt.MetadataCategory.MetadataFamilyId == functionalFamilyId).ToList();

      return LoadGraph(metadataId, metadataTypes, null, deepness, user, associationDefinitions, displayLegend);
    }

    /// <summary>
    /// Expands a group node into one node per metadata instance. Each node carries the node ids of
    /// its neighbours before and after it. Each instance is also linked to the attached metadata,
    /// with an association of the given link type, in the direction set by searchDirection.
    /// </summary>
    public GraphModel GetNodeAndLinksForMetadataGroupNode(List<long> metadataInstanceIds, List<long> metadataTypeIds, string linkType, long attachedMetadataId, string searchDirection, bool gojsImpactAnalysis,
      IUserExtendedInfos user)
    {
      var metadataTypes = metadataTypeIds.Select(mti => _metadataTypeService.GetById(mti)).ToList();
      var graphModel = new GraphModel();

      int count = 0;
      // Instances without a state are always kept. Those with a state must be in the workflow
      // states this user is allowed to see.
      var allowedStateIds = _workflowEngine.GetAllowedState(user);
      var metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true)
          .Where(m => m.State != null ? allowedStateIds.Contains(m.StateId.Value) : true).ToList();


      // The related association definitions come from the first instance's type only. A definition
      // is kept only if every one of its element types is among the requested types.
      MetadataType metadataType = metadataInstances.FirstOrDefault()?.MetadataType;
      //We launch the search on interface association only if the metadata instance is a interface definition
      List<CalreVik.BLL.Core.Entities.Associations.AssociationDefinition>? associationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitionsRelatedTo(metadataType, true, true, true)
        .Where(ad => ad.ElementDefinitions.All(ed => metadataTypeIds.Contains(ed.MetadataTypeId.Value))).ToList();

      AssociationInstanceSearchCriteria associationInstanceSearchCriteria = new AssociationInstanceSearchCriteria
      {
        AssociationDefinitions = associationDefinitions,
        AssociationLinkTerminations = _associationLinkTerminationService.GetAll(),
        ExclusiveMetadataTypes = metadataTypes,
        ExcludeDeletedInstances = true,
        MetadataInstances = metadataInstances
      };

      var associationLinkType = _associationLinkTypeService.GetByName(linkType);
      var associationInstances = _associationInstanceSearchService.GetAllForCriteria(associationInstanceSearchCriteria);

      // Drops associations that touch the attached metadata. The link back to it is built
      // separately below, so the before and after lists describe only the other neighbours.
      var associationsWithThisPcb = associationInstances.Where(a => a.InstanceElements.All(ie => ie.MetadataId != attachedMetadataId)).ToList();
      var metadataWithThisAssociationInstance = associationsWithThisPcb.SelectMany(a => a.InstanceElements)
        .Select(ie => ie.MetadataId.GetValueOrThrow()).Distinct().ToList();

      // Loads every neighbour once up front and indexes it by id, so the loop below looks them up
      // instead of querying per association.
      var metadataWithThisAssociationInstanceById = _metadataInstanceService.GetByIdsFromDataBase(metadataWithThisAssociationInstance, true)
        .ToDictionary(m => m.Id.GetValueOrThrow());

      foreach (var metadataInstance in metadataInstances)
      {
        //Retrieve the association instance
        var associationsInstancesForPcb = associationsWithThisPcb.Where(m => m.InstanceElements.Any(ie => ie.MetadataId == metadataInstance.Id));
        List<string> metadataListBefore = new List<string>();
        List<string> metadataListAfter = new List<string>();

        foreach (var association in associationsInstancesForPcb)
        {
          // on récupère l'id du PCB porteur de VI associé au PCB dans la liste
          var metadata = association.InstanceElements.Where(ie => ie.MetadataId != metadataInstance.Id).Select(ie => ie?.MetadataId.GetValueOrThrow()).FirstOrDefault();

          if (metadata != null)
          {
            var metadataInstanceAssociated = metadataWithThisAssociationInstanceById[metadata.Value];
            // Neighbour node id in the form M{instance id}_T{type id}_D{domain id}. For example,
            // instance 42 of type 7 in domain 3 gives "M42_T7_D3". DefineMetadataListForGroup
            // parses this same form.
            var newMetadataNodeId = $"M{metadataInstanceAssociated.Id}_T{metadataInstanceAssociated.MetadataTypeId}_D{metadataInstanceAssociated.GetDomainId()}";

            // If the current instance is the parent or source in this association, the neighbour
            // is placed after it. Otherwise the neighbour is placed before it.
            if (association.InstanceElements.Any(ie => ie.MetadataId == metadataInstance.Id && ie.ElementDefinition.IsParentOrSource)) metadataListAfter.Add(newMetadataNodeId);
            else metadataListBefore.Add(newMetadataNodeId);
          }

        }
        bool hasStreamIn = metadataListBefore.Count > 0 || metadataListAfter.Count > 0;
        // count is the position of this instance within the expanded group, in load order. The
        // list is sorted by label only after the loop.
        var node = _impactAnalysisNodesMapping.GetMetadataNode(metadataInstance, count, hasStreamIn, metadataListBefore, metadataListAfter);
        graphModel.Nodes = graphModel.Nodes.Append(node);
        count++;



        // Searches all association instances, including those excluded above, for one of the
        // requested link type that joins the attached metadata and this instance.
        var associationInstance = associationInstances.FirstOrDefault(a => a.AssociationDefinition.AssociationLinkType.InternalName == linkType && a.InstanceElements.Any(ie => ie.MetadataId == attachedMetadataId)
      && a.InstanceElements.Any(ie => ie.MetadataId == metadataInstance.Id));

        if (associationInstance != null)
        {
          GraphLinkModel link;
          // "TopToBottom" draws the link from the attached metadata to the instance. Any other
          // value, null included, draws it the other way.
          if (searchDirection == "TopToBottom")
          {
            link = _impactAnalysisLinksMapping.GetAssociationInstanceLink(attachedMetadataId, metadataInstance.Id.GetValueOrThrow(),
              associationLinkType, associationInstance);
          }
          else
          {
            link = _impactAnalysisLinksMapping.GetAssociationInstanceLink(metadataInstance.Id.GetValueOrThrow(), attachedMetadataId,
            associationLinkType, associationInstance);
          }

          graphModel.Links = graphModel.Links.Append(link);

        }
        else
        {
          // The node is still added; only its link back to the attached metadata is missing.
          Logger.Warn($"Impossible to retrieve the associationInstance on loading between metadata with ids: {attachedMetadataId} and {metadataInstance.Id}.");
        }
      }
      //On trie par ordre alphabétique pour que les groupes de metadata soient trié par ordre alphabétique
      graphModel.SortResultFromNodesLabel(searchDirection);

      return graphModel;
    }

    private GraphModel LoadGraph(long metadataId, List<MetadataType> metadataTypes, string searchDirection, short deepness, IUserExtendedInfos user,
      List<CalreVik.BLL.Core.Entities.Associations.AssociationDefinition> associationDefinitions = null, bool displayLegend = true,
      short? limitChildren = null, bool isNewImpactAnalysis = false)
    {
      // The shared state is cleared first so that rows and deferred links from an earlier build on
      // this instance do not leak in.
      var metadataInstance = _metadataInstanceService.GetById(metadataId);
      GraphModel graphModel = new GraphModel();
      _yPosition = 0;
      _deployableLink.Clear();
      if (displayLegend)
        graphModel.Legend = _impactAnalysisLegendMapping.GetImpactAnalysisLegend(metadataTypes);

      // A null direction means both passes run: descending from the root first, then ascending.
      if (searchDirection == "TopToBottom" || searchDirection == null)
      {
        LoadNodesAndLinksFromHierarchy(graphModel, metadataInstance, metadataTypes, AssociationHierarchySearchDirection.Descending, user, associationDefinitions,
          deepness, limitChildren, isNewImpactAnalysis);
      }

      // Each direction starts at row 0, so the downward and upward halves are laid out from the
      // same top row.
      _yPosition = 0;
      if (searchDirection == "BottomToTop" || searchDirection == null)
      {
        LoadNodesAndLinksFromHierarchy(graphModel, metadataInstance, metadataTypes, AssociationHierarchySearchDirection.Ascending, user, associationDefinitions,
          deepness, limitChildren, isNewImpactAnalysis);
      }

      //removes the duplicate nodes
      graphModel.Nodes = graphModel.Nodes.GroupBy(node => node.Id).Select(grp => grp.First());
      var actualNodesId = graphModel.Nodes.Select(n => n.Id);

      //adds the links that are delayed
      foreach (var link in _deployableLink)
      {
        // A deferred link is added only when both of its ends survived as nodes and no link with
        // the same From, To and LinkType already exists. This stops links beyond max depth from
        // pointing to nodes that were never drawn.
        if (actualNodesId.Any(id => id == link.From) && actualNodesId.Any(id => id == link.To) && !graphModel.Links.Any(l => l.From == link.From && l.To == link.To && l.LinkType == link.LinkType))
          graphModel.Links = graphModel.Links.Concat(link.SingleItemAsEnumerable());
      }
      return graphModel;
    }

    /// <summary>
    /// Main methods that will load the model of the graph from a metadata instance in the database.
    /// It will keep the nodes adn the links in memory to preserve the Y position of the nodes.
    /// </summary>
    /// <param name="globalGraphModel">The graph model, contains the nodes and links already founded</param>
    /// <param name="metadataInstance">The metadata instance to be retrieve, and to be leave à hierachy.</param>
    /// <param name="metadataTypes">Authorized metadata type for user</param>
    /// <param name="searchDirection">The direction of research, from top to bottom or bottom to top</param>
    /// <param name="associationDefinitions">filter to perform for restricting the associations to navigate through.</param>
    /// <param name="maxDeepness">The maximum deepness for the founded associations instances. Null means it will never limit deepness.</param>
    /// <param name="limitChildren">The maximum number children per association definition and direction</param>
    private void LoadNodesAndLinksFromHierarchy(GraphModel globalGraphModel, MetadataInstance metadataInstance, IEnumerable<MetadataType> metadataTypes,
      AssociationHierarchySearchDirection searchDirection, IUserExtendedInfos user, IEnumerable<CalreVik.BLL.Core.Entities.Associations.AssociationDefinition> associationDefinitions = null,
      short? maxDeepness = null, short? limitChildren = null, bool isNewImpactAnalysis = false)
    {
      // Null MaxDeepness means the hierarchy search is not limited by depth.
      var criteria = new MetadataInstanceHierarchyCriteria();
      criteria.MaxDeepness = maxDeepness;

      if (associationDefinitions != null)
      {
        criteria.ExclusiveAssociationDefinitions = associationDefinitions.ToList();
      }
      else
      {
        // With no explicit definitions, all active association definitions are used, limited to
        // those whose element types are all authorized. A definition that involves any other type
        // is left out entirely.
        List<long?> authorizedMetadataTypeIds = metadataTypes.Select(mt => mt.Id).ToList();
        criteria.ExclusiveAssociationDefinitions = _associationDefinitionSearchService.GetActiveAssociationDefinition(true)
          .Where(ad => ad.ElementDefinitions.All(ed => authorizedMetadataTypeIds.Contains(ed.MetadataTypeId)))
          .ToList();
      }

      var rights = _activeUserRightsProvider.GetNavigationRights(false);

      criteria.SearchDirection = searchDirection;
      // All association types are activated first. The new-analysis ascending case below then
      // disables the neutral type, so that call must come after this one.
      criteria.ActivateAllAssociationsTypes();
      criteria.ExclusiveMetadataTypes = metadataTypes;
      criteria.LimitChildren = limitChildren;

      if (isNewImpactAnalysis && searchDirection == AssociationHierarchySearchDirection.Ascending)
      {
        criteria.DisableNeutralAssociationType();
      }

      criteria.LoadRightsForAdvancedAnalysis(_navigationContextManager, rights);
      criteria.AllowedStateIds = _workflowEngine.GetAllowedState(user);

      // Returns a tree rooted at the given instance. Each subnode carries its depth, its parent,
      // and the association instance and termination that connect it.
      MetadataInstanceHierarchyNode? hierarchy = _metadataInstanceHierarchyService.GetHierarchyForMetadataInstance(criteria, metadataInstance, isNewImpactAnalysis);


      // The tree is built into a fresh model, then appended, so links from this pass can be
      // ordered by link type without reordering links from the other pass.
      GraphModel graphModel = new GraphModel();
      CreateNodesAndLinksForHierarchy(graphModel, hierarchy, searchDirection, limitChildren, maxDeepness, isNewImpactAnalysis);

      globalGraphModel.Nodes = globalGraphModel.Nodes.Concat(graphModel.Nodes);
      globalGraphModel.Links = globalGraphModel.Links.Concat(graphModel.Links.OrderBy(x => x.LinkTypeId));
    }



    /// <summary>
    /// Recursive walk over one hierarchy node. Within the depth limit, it adds the node's incoming
    /// link and the node itself, then its children. Children are taken one association definition
    /// at a time, and a definition whose child count exceeds limitChildren is folded into group
    /// nodes. Past the depth limit, it only records the incoming link in _deployableLink.
    /// </summary>
    private void CreateNodesAndLinksForHierarchy(GraphModel graph, MetadataInstanceHierarchyNode node,
          AssociationHierarchySearchDirection searchDirection, short? limitChildren = null, short? maxDeepness = null, bool isNewImpactAnalysis = false)
    {
      if (maxDeepness == null || maxDeepness >= node.Depth)
      {
        // Only nodes reached through an association have a termination. For those, the incoming
        // link is drawn from parent to node when descending and from node to parent when
        // ascending.
        if (node.AssociationLinkTerminationId != null)
        {
          var associationLinkType = GetAssociationLinkTypeForTermination(node.AssociationLinkTerminationId.Value);
          long fromMetadataId;
          long toMetadataId;
          if (searchDirection == AssociationHierarchySearchDirection.Descending)
          {
            fromMetadataId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
            toMetadataId = node.MetadataInstance.Id.GetValueOrThrow();
          }
          else
          {
            fromMetadataId = node.MetadataInstance.Id.GetValueOrThrow();
            toMetadataId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
          }
          graph.Links = graph.Links.Append(_impactAnalysisLinksMapping.GetAssociationInstanceLink(fromMetadataId, toMetadataId,
            associationLinkType, node.AssociationInstance));
        }

        var actualNodesIds = graph.Nodes.Select(n => n.Id);
        // The link above is added even when the node is already present, so a second path to the
        // same metadata still shows its link. The node itself and its subtree are not repeated.
        if (actualNodesIds.Contains("M" + node.MetadataInstance.Id))
        {
          return;
        }
        graph.Nodes = graph.Nodes.Append(_impactAnalysisNodesMapping.GetMetadataNode(node, searchDirection, _yPosition, maxDeepness));

        // Children are ordered by category display order, then type display order. This fixes the
        // sequence in which they take y rows.
        node.Subnodes = node.Subnodes.OrderBy(sn => sn.MetadataInstance.MetadataType.MetadataCategory.DisplayOrder)
          .ThenBy(sn => sn.MetadataInstance.MetadataType.DisplayOrder).ToList();
        // Children without an association instance share a single group keyed by null.
        foreach (var subnodeGroup in node.Subnodes.GroupBy(s => s.AssociationInstance?.AssociationDefinitionId))
        {
          // When the limit is unset, or this definition has no more children than the limit, every
          // child is drawn individually.
          if (limitChildren == null || subnodeGroup.Count() <= limitChildren)
          {
            foreach (var subnode in subnodeGroup)
            {
              CreateNodeAndLinks(graph, subnode, actualNodesIds.ToList(), searchDirection, limitChildren, maxDeepness, isNewImpactAnalysis);
            }
          }
          else
          {
            if (maxDeepness == null || maxDeepness >= subnodeGroup.First().Depth)
            {
              // Reference-data children are always drawn individually, even when their group
              // exceeds the limit.
              foreach (var subnode in subnodeGroup.Where(n => n.IsReferenceData || n.IsReferenceDataFromAssociation))
              {
                CreateNodeAndLinks(graph, subnode, actualNodesIds.ToList(), searchDirection, limitChildren, maxDeepness, isNewImpactAnalysis);
              }

              // The remaining children are cut into lists using limitChildren. A list with one
              // member is drawn as a normal node; a longer list becomes one group node.
              foreach (var group in subnodeGroup.Where(n => !n.IsReferenceData && !n.IsReferenceDataFromAssociation)
              .ToList().SplitList(limitChildren.GetValueOrThrow("The maximum number of children to be displayed is not defined.")))
              {


                if (group.Count == 1)
                {
                  CreateNodeAndLinks(graph, group.First(), actualNodesIds.ToList(), searchDirection, limitChildren, maxDeepness, isNewImpactAnalysis);
                }
                else
                {
                  List<string> metadataAfter = new();
                  List<string> metadataList = new();

                  // The parent's id in the same M/T/D form as its neighbour lists.
                  var metadataParentId = $"M{node.MetadataInstance.Id}_T{node.MetadataInstance.MetadataTypeId}_D{node.MetadataInstance.GetDomainId()}";

                  // When descending, the parent comes before the group and the group's after list
                  // is the parent's after list, filtered to group members. When ascending, the
                  // roles swap, using the parent's previous list.
                  if (searchDirection == AssociationHierarchySearchDirection.Descending)
                  {
                    metadataList.Add(metadataParentId);
                    metadataAfter = DefineMetadataListForGroup(group, node.MetadataAfter);
                  }
                  else
                  {
                    metadataList = DefineMetadataListForGroup(group, node.MetadataPrevious);
                    metadataAfter.Add(metadataParentId);
                  }

                  var metadataNode = _impactAnalysisNodesMapping.GetMetadataGroupNode(group, searchDirection, _yPosition, maxDeepness, metadataList, metadataAfter);
                  graph.Nodes = graph.Nodes.Append(metadataNode);
                  // A group node takes one whole row, so the next sibling starts on the following
                  // row.
                  _yPosition++;

                  var associationLinkTerminationId = group.First().AssociationLinkTerminationId;

                  // The link type comes from the first member's termination and is assumed to hold
                  // for the whole group.
                  var associationLinkType = GetAssociationLinkTypeForTermination(associationLinkTerminationId.GetValueOrThrow("Impossible to retrieve the association link termination of " + group.First()));

                  var linkevent = _impactAnalysisLinksMapping.GetNodeGroupLink(group, searchDirection, associationLinkType);

                  graph.Links = graph.Links.Append(linkevent);

                }

              }
            }

          }
        }

        return;
      }
      else
      {
        // Beyond the depth limit no node is created. The link is kept for LoadGraph, which adds it
        // only if the far end was drawn elsewhere within the depth limit.
        var associationLinkType = GetAssociationLinkTypeForTermination(node.AssociationLinkTerminationId.Value);
        long fromMetadataId;
        long toMetadataId;
        if (searchDirection == AssociationHierarchySearchDirection.Descending)
        {
          fromMetadataId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
          toMetadataId = node.MetadataInstance.Id.GetValueOrThrow();
        }
        else
        {
          fromMetadataId = node.MetadataInstance.Id.GetValueOrThrow();
          toMetadataId = node.Parent.MetadataInstance.Id.GetValueOrThrow();
        }
        _deployableLink.Add(_impactAnalysisLinksMapping.GetAssociationInstanceLink(fromMetadataId, toMetadataId,
          associationLinkType, node.AssociationInstance));
      }
    }

    /// <summary>
    /// Draws one child subtree and then moves to a new row if the child was a visual leaf. A child
    /// is a visual leaf when it sits at the maximum depth, has no children, or all its children's
    /// ids were already among the node ids passed in. For example, a root with two childless
    /// children gives the root and the first child row 0, the second child row 1, and leaves
    /// _yPosition at 2.
    /// </summary>
    private void CreateNodeAndLinks(GraphModel graph, MetadataInstanceHierarchyNode node, List<string> actualNodeIds,
      AssociationHierarchySearchDirection searchDirection, short? limitChildren = null, short? maxDeepness = null, bool isNewImpactAnalysis = false)
    {

      CreateNodesAndLinksForHierarchy(graph, node, searchDirection, limitChildren, maxDeepness, isNewImpactAnalysis);
      if (node.Depth == maxDeepness || !node.Subnodes.Any() || node.Subnodes.All(sn => actualNodeIds.Contains("M" + sn.MetadataInstance.Id.ToString())))
      {
        _yPosition++;
      }
    }

    /// <summary>
    /// Allows to Define metadata list to group for a group node
    /// </summary>
    /// <param name="metadataGroup"></param>
    /// <param name="metadataListSibling"></param>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    private List<string> DefineMetadataListForGroup(List<MetadataInstanceHierarchyNode> metadataGroup, List<string> metadataListSibling)
    {

      try
      {
        List<string> metadataListId = new();
        foreach (var nodeId in metadataListSibling)
        {
          var metadataId = nodeId.Split('_')[0].Substring(1);
          if (metadataGroup.Any(m => m.MetadataInstance.Id.ToString() == metadataId))
          {
            metadataListId.Add(nodeId);
          }
        }

        return metadataListId;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// Two lookups: the termination gives the link type id, and the link type service then returns
    /// that type. It throws if the termination has no link type id.
    /// </summary>
    private AssociationLinkType GetAssociationLinkTypeForTermination(long terminationId)
    {
      var termination = _associationLinkTerminationService.GetById(terminationId);
      return _associationLinkTypeService.GetById(termination.AssociationLinkTypeId.Value);
    }
  }
}
