/*
 * Builds the portal menu partial view for the current user: the metadata types the user may read
 * in the active portal domains, each with its instance hierarchy, an optional tag list and a
 * domain filter. The built menu is cached in the session. It is reused while its calculation
 * timestamp is later than the PortalMenu_LastDateTimeUpdate application setting; otherwise it is
 * rebuilt and stored again. A rebuild resolves roles and domains from the navigation context,
 * builds each metadata type's hierarchy in parallel, sorts the types and then adds tags when a
 * domain-scoped feature right allows it.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Entities.Tags;

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Serves the portal menu as a partial view; entries come from the portal menu service's
    /// hierarchies, filtered by the user's navigation rights and the navigation context.
    /// </summary>
    public class MenuController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #region Private readonly fields

        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        private readonly UriGenerator _uriGenerator;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IDataTypeService _dataTypeService;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IDomainService _domainService;
        private readonly ITagService _tagService;
        private readonly ITagAssignmentService _tagAssignmentService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        /// <summary>
        /// Static, so every controller instance shares it; each constructor call replaces it with a
        /// new manager.
        /// </summary>
        private static IDataTypeConversionManager _dataTypeConversionManager;
        private readonly IRoleRightFeatureService _roleRightFeatureService;

        #endregion

        /// <summary>
        /// Stores the injected services; only the data type conversion manager is created here
        /// rather than injected.
        /// </summary>
        public MenuController(IHttpContextAccessor httpContextAccessor, 
            IMetadataTypeManagementService metadataTypeManagementService, 
            UriGenerator uriGenerator, 
            IMetadataTypePictureService metadataTypePictureService, 
            IApplicationSettingService applicationSettingService, 
            IDataTypeService dataTypeService, 
            ITagTransformationManager tagTransformationManager,
            IDomainService domainService,
            ITagService tagService, 
            ITagAssignmentService tagAssignmentService,
            IApplicationFeatureService applicationFeatureService,
            IRoleRightFeatureService roleRightFeatureService)
        {
            _httpContextAccessor = httpContextAccessor;
            _metadataTypeManagementService = metadataTypeManagementService;
            _uriGenerator = uriGenerator;
            _metadataTypePictureService = metadataTypePictureService;
            _applicationSettingService = applicationSettingService;
            _dataTypeService = dataTypeService;
            _tagTransformationManager = tagTransformationManager;
            _domainService = domainService;
            _tagService = tagService;
            _tagAssignmentService = tagAssignmentService;
            _applicationFeatureService= applicationFeatureService;

            _dataTypeConversionManager = new DataTypeConversionManager();
            _roleRightFeatureService = roleRightFeatureService;
        }

        #region Actions

        public IActionResult GetPortalMenuContent(bool forceReload = false)
        {
            PortalMenuViewModel portalMenu;

            // Holds the time of the last menu-relevant settings change; the epoch default is kept
            // when there is no cached menu.
            DateTime arbitraryDateOnHistory = DateTime.UnixEpoch;

            // Holds the time the cached menu was built, or the epoch when there is none.
            DateTime currentCachedDateTime = DateTime.UnixEpoch;

            if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
            {
                // The cached value is the round-trip ("O") UTC string written when the menu was
                // built.
                string cachedCalculationDate = ContextAccessor.GetElementInSession<PortalMenuViewModel>(SessionKeys.PortalMenu).CalculationDateTime!;

                // Converts through the "String" data type; a value that cannot be converted throws
                // with the offending text in the message.
                currentCachedDateTime = _dataTypeConversionManager.GetValueAs<DateTime>(_dataTypeService.GetByName("String"), cachedCalculationDate, true, true).GetValueOrThrow(msg: $"Error on conversion of Datetime value : {cachedCalculationDate}");

                // The admin-side change marker: any menu built before this moment counts as stale.
                var lastDateUpdate = _applicationSettingService.GetSettingValue("PortalMenu_LastDateTimeUpdate", true);

                arbitraryDateOnHistory = _dataTypeConversionManager.GetValueAs<DateTime>(_dataTypeService.GetByName("String"), lastDateUpdate, true, true).GetValueOrThrow(msg: $"Error on conversion of Datetime value : {lastDateUpdate}");
            }

            // Example: a menu built at 10:05 with the setting at 10:00 is reused; once the setting
            // moves to 10:10, the next call rebuilds it. With no session entry, the key check
            // fails first and the menu is always built.
            if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu) && currentCachedDateTime > arbitraryDateOnHistory)
            {
                portalMenu = ContextAccessor.GetElementInSession<PortalMenuViewModel>(SessionKeys.PortalMenu);

                // Tag visibility is checked against the user's current rights, not those at build
                // time; when it fails, the tags are cleared from the menu being returned.
                if (!CheckVisibilityOfTagsInPortal(ActiveUserRightsProvider.GetNavigationRights(), portalMenu.ActiveDomainIdsForPortal))
                    portalMenu.Tags.Clear();

                return PartialView("_PortalMenuContent", portalMenu);
            }

            portalMenu = ConstructAndSetPortalMenu();

            return PartialView("_PortalMenuContent", portalMenu);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the whole menu model, stores it in the session and returns it; the caller renders
        /// it directly.
        /// </summary>
        private PortalMenuViewModel ConstructAndSetPortalMenu()
        {          
            INavigationRightsCache userRights = ActiveUserRightsProvider.GetNavigationRights();

            var model = ConstructPortalModelFilter(userRights);

            // Keeps metadata type ids with a read right in an active portal domain under a
            // selected role; a right whose DomainId or RoleId is null makes .Value throw.
            var metadataTypeIdsWithRights = userRights.AllUserDomainRoleMetadataRights
                .Where(drmr => model.ActiveDomainIdsForPortal.Contains(drmr.DomainId.Value) && model.RolesIdSelected.Contains(drmr.RoleId.Value) && drmr.AllowRead)
                .Select(drmr => drmr.MetadataTypeId);
            var metadataTypes = _metadataTypeManagementService.GetAllVisibleOnPortal().Where(mt => metadataTypeIdsWithRights.Contains(mt.Id.Value)).ToList();

            // The timestamp is taken before the slow build, so a settings change made during the
            // build is later than it and forces a rebuild on the next request.
            model.CalculationDateTime = DateTime.UtcNow.ToString("O");

            // Each type's hierarchy is built concurrently, and types whose entry has no data are
            // dropped. Entries therefore arrive in no fixed order, which is why sorting follows.
            Parallel.ForEach(metadataTypes, metadataType =>
                {
                    var metadataModelHierarchy = GetHierarchyForMetadataType(metadataType, model.ActiveDomainIdsForPortal.ToList());
                    if (metadataModelHierarchy.HaveData)
                    {
                        // The list is not thread-safe, so adds from parallel workers are
                        // serialised by locking on the list itself.
                        lock (model.MetadataTypes)
                        {
                            model.MetadataTypes.Add(metadataModelHierarchy);
                        }
                    }
                }
            );

            SortPortalMetadataTypesOrder(model);

            // Load tags only in case of active domains visibility
            if (CheckVisibilityOfTagsInPortal(userRights, model.ActiveDomainIdsForPortal))
            {
                var tagsModelsMenu = ConstructTagsModelMenu();

                model.Tags.AddRange(tagsModelsMenu);
            }

            // Persists the model so later calls can reuse it until the settings timestamp passes
            // its CalculationDateTime.
            _httpContextAccessor.SetElementInSession(SessionKeys.PortalMenu, model);

            return model;
        }

        /// <summary>
        /// Tags are shown only if the user holds the TagInPortal feature right in at least one of
        /// the given domains; an empty domain list gives false.
        /// </summary>
        private bool CheckVisibilityOfTagsInPortal(INavigationRightsCache userRights, List<long> portalDomainIds)
        {
            // The null-forgiving access assumes the feature exists; if GetByName returns null,
            // this throws.
            var tagMenuAppFeatureId = _applicationFeatureService.GetByName("FunctionalityAccess_TagInPortal")!.Id;

            // A feature right that has no domain is in none of the portal domains.
            var result = userRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == tagMenuAppFeatureId && draf.DomainId.HasValue && portalDomainIds.Contains(draf.DomainId.Value));

            return result;
        }

        /// <summary>
        /// With every order missing, entries sort by label; with every order set, they sort by
        /// order. With a mix, missing orders are numbered after the largest one and everything is
        /// re-sorted. For an empty list both All checks are true and nothing changes.
        /// </summary>
        private static void SortPortalMetadataTypesOrder(PortalMenuViewModel model)
        {
            if (model.MetadataTypes.All(m => m.PortalDisplayOrder == null))
                model.MetadataTypes = model.MetadataTypes.OrderBy(x => x.Label).ToList();

            if(model.MetadataTypes.All(m => m.PortalDisplayOrder != null))
                model.MetadataTypes = model.MetadataTypes.OrderBy(x => x.PortalDisplayOrder).ToList();

            if(model.MetadataTypes.Any(m => m.PortalDisplayOrder == null))
            {
                if (model.MetadataTypes.Any(m => m.PortalDisplayOrder != null))
                {
                    var valueList = model.MetadataTypes.Where(v => v.PortalDisplayOrder != null).ToList();
                    // Example: orders 3, null, 1, null give max 3; the two nulls become 4 and 5 in
                    // list order, and the final order is 1, 3, 4, 5.
                    long? maxValue = valueList.Max(x => x.PortalDisplayOrder);

                    foreach (var itemWithNullableDisplayOrder in model.MetadataTypes.Where(y => y.PortalDisplayOrder == null))
                    {
                        maxValue = maxValue + 1;
                        // This writes into the entries themselves, so the assigned orders are
                        // stored in the session with the model.
                        itemWithNullableDisplayOrder.PortalDisplayOrder = maxValue;
                    }
                    model.MetadataTypes = model.MetadataTypes.OrderBy(x => x.PortalDisplayOrder).ToList();
                }
            }
        }

        /// <summary>
        /// Resolves selected roles, the active portal domains and the domain filter into a new
        /// model; metadata types and tags are added later by the caller.
        /// </summary>
        private PortalMenuViewModel ConstructPortalModelFilter(INavigationRightsCache userRights)
        {
            PortalMenuViewModel model = new PortalMenuViewModel();
            var allDomainIds = userRights.AllUserRoleAndDomains.Select(urd => urd.DomainId!.Value).ToList();
            model.RolesIdSelected = NavigationContextManager.SelectedRoleIds.ToList();

            // With no active portal domains in the navigation context, all domains the user has
            // any role in are used instead.
            if (!NavigationContextManager.ActiveDomainsForPortal.Any())
                model.ActiveDomainIdsForPortal = GetDomainIdListSortedByLabel(allDomainIds);
            else
                model.ActiveDomainIdsForPortal = GetDomainIdListSortedByLabel(NavigationContextManager.ActiveDomainsForPortal.ToList());

            model.DomainFilter = LoadDomainFilter();

            return model;
        }

        /// <summary>
        /// Offers as filter options the distinct domains linked to selected roles that have portal
        /// access, sorted by label. Selection comes from the context's active domains, so it is
        /// empty when none are active even though the menu then covers all domains.
        /// </summary>
        private DomainFilterViewModel LoadDomainFilter()
        {
            var userRights = ActiveUserRightsProvider.GetNavigationRights();
            var roleIdsForPortal = GetRolesOnlyWithAccessToPortal(NavigationContextManager.SelectedRoleIds.ToList());
            // Distinct relies on Domain's equality, so the same domain reached through several
            // roles may collapse to one option.
            var domains = userRights.AllUserRoleAndDomains.Where(urd => roleIdsForPortal.Contains(urd.RoleId!.Value)).Select(urd => urd.Domain).Distinct().ToList();

            DomainFilterViewModel model = new DomainFilterViewModel();
            var activeDomainIdsForPortal = NavigationContextManager.ActiveDomainsForPortal.ToList();
            foreach (Domain domain in domains)
            {
                DomainFilterItemViewModel viewModel = new DomainFilterItemViewModel
                {
                    Value = domain.Id.GetValueOrThrow().ToString(),
                    Enabled = true,
                    Label = domain.GetLabel()
                };

                model.Domains.Add(viewModel);
            }

            // Sort labels
            model.Domains = model.Domains.OrderBy(d => d.Label).ToList();

            // Set selected
            model.SelectedDomainIds = activeDomainIdsForPortal.ConvertAll(i => i.ToString()).ToArray();

            return model;
        }

        /// <summary>
        /// Keeps only the given roles that have a role right for the Portal application feature.
        /// Example: roles with the feature [2, 5, 7] and roles [5, 9] give [5]. A missing feature
        /// makes the Id access throw.
        /// </summary>
        private List<long> GetRolesOnlyWithAccessToPortal(List<long> roleIds)
        {
            var portalApplicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_Portal");
            var rolesideFeaturehasAccessPortal = _roleRightFeatureService.GetForApplicationFeatureId(portalApplicationFeature!.Id.Value).Select(rrf => rrf.RoleId).Distinct().ToList();

            var result = rolesideFeaturehasAccessPortal.Intersect(roleIds).ToList();

            return result;
        }

        /// <summary>
        /// Drops ids with no matching domain, removes duplicates and orders the rest by domain
        /// label. Example: [5, 2, 5, 9] with 9 unknown gives 5 and 2, ordered by their labels.
        /// </summary>
        private List<long> GetDomainIdListSortedByLabel(List<long> domainIds)
        {
            var allDomainIds = _domainService.GetAll().Select(d => d.Id!.Value);

            // Intersect yields distinct ids in input order; each survivor is then loaded again by
            // id to read its label.
            var domains = domainIds.Intersect(allDomainIds).Select(id => _domainService.GetById(id)).OrderBy(d => d.GetLabel()).ToList();

            return domains.Select(d => d.Id.GetValueOrThrow()).ToList();
        }

        /// <summary>
        /// Lists tags with at least one assignment, inactive ones included, by descending priority
        /// and then label. Each entry links to the Tag page with the tag's id in both tab
        /// parameters.
        /// </summary>
        private List<PortalMenuEntryModel> ConstructTagsModelMenu()
        {
            List<PortalMenuEntryModel> tagsModel = new List<PortalMenuEntryModel>();

            var tags = _tagService.GetAll(retrieveInactives: true).OrderByDescending(t => t.Priority).ThenBy(t => t.GetLabel());
            var assignmentsByTags = _tagAssignmentService.GetCountForTags();

            foreach (var tag in tags)
            {
                // A tag missing from the count dictionary, or with a zero count, gets no entry.
                if (assignmentsByTags.ContainsKey(tag.Id!.Value))
                {
                    if(assignmentsByTags[tag.Id.Value] > 0)
                    {
                        PortalMenuEntryModel tagModel = new PortalMenuEntryModel()
                        {
                            ElementId = tag.Id.Value,
                            Label = tag.GetLabel()!
                        };

                        tagModel.Link = _uriGenerator.GetUriByAction("Index", "Tag", new { tagInternalName = "", tagIdTab1 = tag.Id, tagIdTab2 = tag.Id });

                        tagsModel.Add(tagModel);
                    }
                }
            }

            return tagsModel;            
        }

        /// <summary>
        /// Runs on parallel worker threads. The hierarchy query uses the resolved visible domains,
        /// while Load receives the navigation context's raw active domains, which may be empty.
        /// </summary>
        private PortalMenuEntryModel GetHierarchyForMetadataType(MetadataType metadataType, List<long> visibleDomains)
        {
            var portalMenuService = GetService<IPortalMenuService>();
            var userRights = ActiveUserRightsProvider.GetNavigationRights();
            var rolesId = NavigationContextManager.SelectedRoleIds.ToList();
            var domainIdsActive = NavigationContextManager.ActiveDomainsForPortal.ToList();

            var hierarchy = portalMenuService.GetHierarchyForPortal(metadataType, visibleDomains, rolesId, userRights, NavigationContextManager.User);

            PortalMenuEntryModel portalMenuEntryModel = new PortalMenuEntryModel();

            portalMenuEntryModel.Load(metadataType, _metadataTypePictureService, userRights, rolesId, domainIdsActive, _metadataTypeManagementService);

            // If he has rights to edit Metadata, he must be able to create a new one
            if (portalMenuEntryModel.HaveEditionRight)
            {
                var createPortalMenuEntry = CreateAddCardMenu(metadataType, portalMenuEntryModel);
                portalMenuEntryModel.Children.Add(createPortalMenuEntry);
            }

            if (hierarchy.Nodes.Any())
            {
                var childrenModel = MapNodesToModel(hierarchy.Nodes, portalMenuEntryModel);
                portalMenuEntryModel.Children.AddRange(childrenModel);
            }

            return portalMenuEntryModel;
        }

        /// <summary>
        /// Builds the child entry that links to instance creation for this metadata type, with
        /// caller "Portal" and a label from the UI translations; it takes the parent's edition
        /// right.
        /// </summary>
        private PortalMenuEntryModel CreateAddCardMenu(MetadataType metadataType, PortalMenuEntryModel parentEntryModel)
        {
            PortalMenuEntryModel createPortalMenu = new PortalMenuEntryModel();
            createPortalMenu.Link = _uriGenerator.GetUriByAction("MetadataInstanceCreateParent", "PortalMetadata", new { caller = "Portal", metadataTypeId = metadataType.Id });
            createPortalMenu.Label = UITranslationProvider.GetLabel("UI.Portal.RelatedMetadata", "addCard");
            createPortalMenu.IsAddCardMenu = true;
            createPortalMenu.HaveEditionRight = parentEntryModel.HaveEditionRight;

            return createPortalMenu;
        }

        /// <summary>
        /// Lazily maps nodes to entries, recursing into subnodes with each new entry as their
        /// parent. A node flagged with LoopDetected is skipped together with its whole subtree, so
        /// cyclic hierarchies end.
        /// </summary>
        private IEnumerable<PortalMenuEntryModel> MapNodesToModel(IList<MetadataInstanceHierarchyNode> hierarchyNodes, PortalMenuEntryModel parent)
        {
            foreach (var node in hierarchyNodes)
            {
                if (!node.LoopDetected)
                {
                    PortalMenuEntryModel portalMenuEntryModel = new PortalMenuEntryModel();

                    portalMenuEntryModel.Load(node.MetadataInstance, _uriGenerator, parent, _tagTransformationManager);

                    if (node.Subnodes.Any())
                    {
                        // AddRange enumerates the recursive iterator at once, so the full subtree
                        // is built here; recursion depth equals the hierarchy depth.
                        portalMenuEntryModel.Children.AddRange(MapNodesToModel(node.Subnodes, portalMenuEntryModel));
                    }

                    yield return portalMenuEntryModel;
                }
            }
        }

        #endregion
    }
}
