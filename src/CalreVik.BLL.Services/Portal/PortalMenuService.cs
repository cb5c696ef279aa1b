
/*
 * Builds the per-user portal menu tree for a metadata type, and finds, for a given metadata
 * instance, the other instance linked to it through portal association definitions.
 * GetHierarchyForPortal takes a precomputed hierarchy from the calculation service and prunes it
 * by the user's domain-role rights and the workflow states the user is allowed. It then drops
 * top-level nodes that are duplicated or already nested under another top-level node, and sorts
 * what remains. GetRelatedMetadataIdInPortal searches association definitions for the instance's
 * type, loads the matching association instances, and returns the first linked id that is not the
 * instance itself. The link types and terminations used by these searches are looked up by name
 * once, in the constructor, and reused on every call.
 */
namespace CalreVik.BLL.Services.Portal;

using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using CollectionExtensions = Kendo.Mvc.Extensions.CollectionExtensions;

public class PortalMenuService : IPortalMenuService
{
    private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly IAssociationInstanceService _associationInstanceService;
    private readonly IWorkflowEngine _workflowEngine;
    private readonly IPortalMenuCalculationService _portalMenuCalculationService;
    private readonly IMetadataInstanceRightAccessService _metadataInstanceRightAccessService;
    private readonly CalreVik.BLL.Core.Services.Abstractions.Settings.IApplicationSettingService _applicationSettingService;

    /// <summary>
    /// Resolved by name at construction. The two link types restrict which association definitions
    /// count as portal links, and the ids of the two terminations are passed to the association
    /// instance query in GetPortalAssociationInstancesFor.
    /// </summary>
    private readonly AssociationLinkType _sourceTargetType;
    private readonly AssociationLinkType _parentChildType;
    private readonly AssociationLinkTermination _targetLinkTermination;
    private readonly AssociationLinkTermination _childLinkTermination;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public PortalMenuService(IAssociationLinkTerminationService associationLinkTerminationService
        , IAssociationDefinitionSearchService associationDefinitionSearchService
        , IAssociationLinkTypeService associationLinkTypeService
        , IMetadataInstanceService metadataInstanceService
        , IAssociationInstanceService associationInstanceService
        , IWorkflowEngine workflowEngine
        , IPortalMenuCalculationService portalMenuStorageService,
        IMetadataInstanceRightAccessService metadataInstanceRightAccessService,
        CalreVik.BLL.Core.Services.Abstractions.Settings.IApplicationSettingService applicationSettingService)
    {
        _applicationSettingService = applicationSettingService;
        _associationDefinitionSearchService = associationDefinitionSearchService ?? throw new ArgumentNullException(nameof(associationDefinitionSearchService));
        _metadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
        _associationInstanceService = associationInstanceService ?? throw new ArgumentNullException(nameof(associationInstanceService));
        _workflowEngine = workflowEngine;
        _portalMenuCalculationService = portalMenuStorageService;
        _metadataInstanceRightAccessService = metadataInstanceRightAccessService;

        _sourceTargetType = associationLinkTypeService.GetByName(Contracts.Constants.Associations.AssociationLinkTypesKeys.SourceTarget);
        _parentChildType = associationLinkTypeService.GetByName(Contracts.Constants.Associations.AssociationLinkTypesKeys.ParentChild);
        _targetLinkTermination = associationLinkTerminationService.GetByName(Contracts.Constants.Associations.AssociationLinkTerminationsKeys.Target);
        _childLinkTermination = associationLinkTerminationService.GetByName(Contracts.Constants.Associations.AssociationLinkTerminationsKeys.Child);
    }

    /// <summary>
    /// Get portal hierarchy.
    /// </summary>
    /// <param name="metadataType">Metadata type.</param>
    /// <param name="domainsFilter">Metadata instance wanted in the hierarchy must belongs to one of these domains.</param>
    /// <param name="selectedRoleIds">Metadata instance wanted in the hierarchy must belongs to one of these roles.</param>
    /// <param name="navigationRights">The user rights.</param>
    /// <param name="user">The user.</param>
    /// <param name="currentLanguageId">The current language id.</param>
    /// <param name="field">Field name to sort on.</param>
    /// <exception cref="InvalidOperationException"></exception>
    public List<MetadataInstanceHierarchyNode<SimplifyAssociationInstance>> GetHierarchyForPortal(MetadataType metadataType
        , IEnumerable<long> domainsFilter
        , IEnumerable<long> selectedRoleIds
        , INavigationRightsCache navigationRights
        , IUserExtendedInfos user
        , long currentLanguageId, Field field)
    {
        // Types not flagged for the portal menu are rejected before any lookup, with an
        // InvalidOperationException naming the type.
        if (metadataType.ShowInPortalMenu is false)
            throw new InvalidOperationException($"The metadata type {metadataType.PrintableIdentifier} is not intended to be used on portal");

        var hierarchy = _portalMenuCalculationService.GetMetadataInstanceHierarchyForMetadataType(metadataType);

        // A null from the calculation service is passed straight through, so callers must handle
        // null as well as an empty list.
        if (hierarchy is null)
            return null;

        // get visible metadata instance for this user. filter on metadata type, domain, role, portal element check and only keep allowed states
        var metadataInstanceIsRestrictedIds = navigationRights.AllUserDomainRoleMetadataRights
            .Where(drmr => drmr.MetadataTypeId == metadataType.Id &&
                                selectedRoleIds.Contains(drmr.RoleId!.Value) &&
                                domainsFilter.Contains(drmr.DomainId!.Value))
            .ToList();

        // metadataType.Id!.Value throws if the type has no id. The allowed states and the filtered
        // rights both go to SplitHierarchiesWithRights, whose result becomes the top level of the
        // returned tree.
        var allowedStateIds = _workflowEngine.GetAllowedStateForMetadataType(metadataType.Id!.Value, user).ToList();

        var filteredHierarchies = hierarchy
            .SplitHierarchiesWithRights(user,
                _metadataInstanceRightAccessService,
                metadataInstanceIsRestrictedIds,
                allowedStateIds);

        // A synthetic root with no MetadataInstance wraps the subtrees so filtering and sorting
        // can work on one node; FilterPortalElements only reads the instances of its subnodes, and
        // only those subnodes are returned.
        var root = new MetadataInstanceHierarchyNode<SimplifyAssociationInstance> { Subnodes = filteredHierarchies };

        FilterPortalElements(root);
        // Filtering runs before sorting, so duplicate top-level nodes are gone before the sort
        // orders the rest by the given field in the current language.
        root.SortRecursively(field, currentLanguageId);

        return root.Subnodes;
    }

    /// <summary>
    /// This is not optimized, if possible process filtering when association were calculated for a portal.
    /// The issue is with those filters:
    /// - Only allowed for portal menu
    /// - DataQuality filtering
    /// inside the association definition.
    /// That can only be achieved once all the portal association were retrieve and hierarchy built.
    /// This method expect a complete and sorted hierarchy.
    /// </summary>
    /// <param name="hierarchy">Root of the hierarchy to filter.</param>
    private void FilterPortalElements(MetadataInstanceHierarchyNode<SimplifyAssociationInstance> hierarchy)
    {
        // Drop list; ids seen in any kept top-level subtree so far; ids found below some top-level
        // node other than as that node's own root; ids of top-level nodes kept by the first pass.
        var rootInstancesToRemove = new List<MetadataInstanceHierarchyNode<SimplifyAssociationInstance>>();
        var metadataInstanceIdInHierarchy = new HashSet<long>();
        var metadataInstanceToKeepFromChildrenNodesProcessing = new HashSet<long>();
        var metadataIdsInHierarchyStaging = new HashSet<long>();

        Logger.Debug("Start of portal filtering");

        foreach (var subNode in hierarchy.Subnodes!.ToList()) // ToList to avoid «Collection was modified; enumeration operation may not execute.» when removing element from hierarchy
        {
            var subInstance = subNode.MetadataInstance!;
            var rootInstanceId = subInstance.Id!.Value;

            // A top-level node whose id already appeared in an earlier subtree, as root or
            // descendant, is queued without being flattened. Example: roots A (child B) then B;
            // after A the seen set is {A, B}, so root B is queued.
            if (metadataInstanceIdInHierarchy.Contains(rootInstanceId))
            {
                rootInstancesToRemove.Add(subNode);
                continue;
            }

            metadataIdsInHierarchyStaging.Add(rootInstanceId);
            var metadataIdsBrowsedInHierarchy = new HashSet<long>();

            FlattenHierarchy(subNode, metadataIdsBrowsedInHierarchy);

            // The root's own id is excluded, so a node is never flagged just for heading its own
            // subtree; it lands here only if it shows up under another top-level node.
            CollectionExtensions.AddRange(metadataInstanceToKeepFromChildrenNodesProcessing, metadataIdsBrowsedInHierarchy.Where(id => id != rootInstanceId));
            CollectionExtensions.AddRange(metadataInstanceIdInHierarchy, metadataIdsBrowsedInHierarchy);
        }

        // The second pass catches the reverse order, where a node kept in the first pass is later
        // found under another root. Example: roots B (child C) then A (child B): the set becomes
        // {C, B}, so root B is removed and only A remains.
        foreach (var parentId in metadataIdsInHierarchyStaging)
        {
            if (metadataInstanceToKeepFromChildrenNodesProcessing.Contains(parentId))
            {
                // The first top-level node with this id is the staged one, because later roots
                // with the same id were already queued in the first pass.
                var rootInstance = hierarchy.Subnodes!.FirstOrDefault(h => h.MetadataInstance!.Id == parentId);

                if (rootInstance is not null)
                {
                    rootInstancesToRemove.Add(rootInstance);
                }
            }
        }

        foreach (var node in rootInstancesToRemove)
        {
            if (Logger.IsTraceEnabled)
            {
                var metadataInstance = node.MetadataInstance;

                Logger.Trace($"Removing metadata instance ({metadataInstance?.PrintableIdentifier}) from portal root");
            }

            // Removal waits until both passes finish, so the second pass still finds every
            // top-level node when it looks ids up.
            hierarchy.Subnodes.Remove(node);
        }

        Logger.Debug("End of portal filtering");
    }

    private void FlattenHierarchy(MetadataInstanceHierarchyNode<SimplifyAssociationInstance> hierarchy, HashSet<long> metadataIdsBrowsed)
    {
        // Depth-first walk that records every instance id reachable from the node, including the
        // node's own id.
        var metadataId = hierarchy.MetadataInstance!.Id!.GetValueOrThrow();

        if (metadataIdsBrowsed.Contains(metadataId)) // Already processed, no need to process set again
            return;

        // Adding before recursing means an id seen again, even as its own descendant, is not
        // walked twice, so the walk ends on cycles.
        metadataIdsBrowsed.Add(metadataId);
        hierarchy.Subnodes!.ForEach(n => FlattenHierarchy(n, metadataIdsBrowsed));
    }

    /// <summary>
    /// Find metadata linked to a given metadata in portal association definitions.
    /// </summary>
    /// <param name="targetMetadata">The stating point of the search.</param>
    /// <returns>The metadata found.</returns>
    public MetadataInstance? GetRelatedMetadataInPortal(MetadataInstance targetMetadata)
    {
        // A null id means no related instance; otherwise the instance is reloaded from the
        // database by that id.
        var relatedMetadataIdInPortal = GetRelatedMetadataIdInPortal(targetMetadata);

        if (relatedMetadataIdInPortal.HasValue)
            return _metadataInstanceService.GetByIdFromDataBase(relatedMetadataIdInPortal.GetValueOrThrow("id of the related metadata was null"));

        return null;
    }

    /// <summary>
    /// Find metadata id of metadata linked to a given metadata in portal association definitions.
    /// </summary>
    /// <param name="targetMetadata">The stating point of the search.</param>
    /// <returns>The id of the metadata found.</returns>
    public long? GetRelatedMetadataIdInPortal(MetadataInstance targetMetadata)
    {
        // With no matching definitions there is nothing to query, so the method logs and returns
        // null early.
        var portalAssociationDefinitions = GetPortalAssociationDefinitionsForMetadataType(targetMetadata.MetadataType).ToList();

        if (portalAssociationDefinitions.Any() is false)
        {
            Logger.Debug($"No association definitions found for metadata instance (id:{targetMetadata.Id})");
            return null;
        }

        var allPortalAssociationInstancesFor = GetPortalAssociationInstancesFor(portalAssociationDefinitions, targetMetadata).ToList();

        // The first instance with an element pointing at some other metadata wins, in the order
        // GetForPortalMenu returns them. Example: elements with MetadataId 5 and 9 and a target id
        // of 5 yield 9.
        var portalAssociationInstanceFor = allPortalAssociationInstancesFor
            .FirstOrDefault(a => a.InstanceElements.Any(ie => ie.MetadataId != targetMetadata.Id));

        // If no instance has such an element, portalAssociationInstanceFor is null and the method
        // falls through to the log and returns null, including when every element points at the
        // target itself.
        if (portalAssociationInstanceFor?.InstanceElements is not null)
        {
            return portalAssociationInstanceFor?.InstanceElements
                .FirstOrDefault(ie => ie.MetadataId != targetMetadata.Id)
                ?.MetadataId
                .GetValueOrThrow("id of the related metadata was null");
        }

        Logger.Debug($"An associaion instance was found for the metadata instance (id:{targetMetadata.Id}) but the instance elements were not found properly");
        return null;
    }

    private IEnumerable<AssociationDefinition> GetPortalAssociationDefinitionsForMetadataType(MetadataType metadataType)
    {
        // Definitions must exclude data quality, be visible in the portal page, use a
        // source-target or parent-child link type and show their metadata type in the portal menu;
        // the element criterion then ties them to the given type.
        var associationCriteria = new AssociationDefinitionCriteria
        {
            ExcludeDataQuality = true,
            OnlyVisibleInPortalPage = true,
            LinkTypes = new List<AssociationLinkType> { _sourceTargetType, _parentChildType },
            ShowMetadataTypeInPortalMenu = true,
        };

        associationCriteria.AddElement(new AssociationDefinitionElementCriteria { MetadataType = metadataType });

        var associationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitions(associationCriteria);

        return associationDefinitions;
    }

    private IEnumerable<AssociationInstance> GetPortalAssociationInstancesFor(IEnumerable<AssociationDefinition> associationDefinitions, MetadataInstance metadataInstance)
    {
        var associationDefinitionsId = associationDefinitions.Select(a => a.Id!.Value).ToList();
        // Definition and termination ids use Id!.Value, so an entry without an id throws
        // InvalidOperationException.
        var canBeTheTarget = new List<AssociationLinkTermination> { _targetLinkTermination, _childLinkTermination }.Select(l => l.Id!.Value).ToList();

        // The query receives the definition ids, the Target and Child termination ids, the
        // instance id wrapped by SingleItemAsList, and an empty list.
        var associationInstances = _associationInstanceService.GetForPortalMenu(associationDefinitionsId, canBeTheTarget, metadataInstance.Id!.Value.SingleItemAsList(), new List<long>());

        return associationInstances;
    }

    /// <summary>
    /// UtcNow with the "O" format stores an unambiguous UTC timestamp that can be parsed back
    /// without local-time shifts.
    /// </summary>
    public void SetPortalMenuLastDateTimeUpdate()
    {
        // Same round-trip format as the seeded value and the menu's CalculationDateTime.
        _applicationSettingService.UpdateSettingValue(Contracts.Constants.Settings.ApplicationSettingsKeys.PortalMenu_LastDateTimeUpdate, DateTime.UtcNow.ToString("O"));
    }
}
