/*
 * Builds the navigation menus of the front-end portal and returns each one as a partial view: the
 * main portal menu, the marketplace domain filter, the tag sub-menu and the instance tree under
 * one metadata type. Each public action hands off to a private builder. The builders read the
 * current navigation context (selected roles, active portal or marketplace domains, language,
 * user) and the user's navigation rights, then map the results into menu or filter view models.
 * The domain filter keeps only roles that are both selected and granted the requested feature, and
 * it lists the domains paired with those roles.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.PortalMenu;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.Front.BLL.Enums;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Framework;
using NLog;

namespace CalreVik.Front.UI.Controllers
{
    public class MenuController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly UriGenerator _uriGenerator;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly ITagService _tagService;
        private readonly ITagAssignmentService _tagAssignmentService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IRoleRightFeatureService _roleRightFeatureService;
        private readonly IFieldService _fieldService;
        private readonly PortalMenuLoadingService _portalMenuLoadingService;

        public MenuController(UriGenerator uriGenerator,
            ITagTransformationManager tagTransformationManager,
            ITagService tagService, ITagAssignmentService tagAssignmentService,
            IApplicationFeatureService applicationFeatureService,
            IRoleRightFeatureService roleRightFeatureService,
            IFieldService fieldService,
            PortalMenuLoadingService portalMenuLoadingService)
        {
            _uriGenerator = uriGenerator;
            _tagService = tagService;
            _tagAssignmentService = tagAssignmentService;
            _tagTransformationManager = tagTransformationManager;
            _applicationFeatureService = applicationFeatureService;
            _roleRightFeatureService = roleRightFeatureService;
            _fieldService = fieldService;
            _portalMenuLoadingService = portalMenuLoadingService;
        }

		/// <summary>
		/// The menu is built and stored in the session by the loading service; this action only
		/// renders whatever that service returns.
		/// </summary>
		public IActionResult GetPortalMenuContent(bool forceReload = false)
		{
			PortalMenuViewModel portalMenu = _portalMenuLoadingService.InitializeUserPortalMenuInSession();

			return PartialView("_PortalMenuContent", portalMenu);
		}

		/// <summary>
		/// The metadata type is resolved from its id first because both the hierarchy search and
		/// the creation-rights check need the full entity, not only the id.
		/// </summary>
		public IActionResult GetPortalHierarchyForMetadataType(long metadataTypeId)
        {
			MetadataType metadataType = MetadataTypeService.GetById(metadataTypeId);

            var subMenu = GetHierarchyForMetadataType(metadataType);
            // Only the children are rendered; the MetadataType root entry itself is not part of the
            // partial.
            return PartialView("_PortalSubMenu", subMenu.Children);
        }

        public IActionResult GetMarketplaceMenuContent()
        {
            var model = GetDomainFilterViewModel("FunctionalityAccess_DataMarketplace");

            return PartialView("_MarketplaceMenuContent", model);
        }

        public IActionResult GetTagsForPortalMenuContent()
        {
            // Get tag list
            List<PortalMenuEntryModel> subMenu = ConstructTagsModelMenu();
            return PartialView("_PortalSubMenu", subMenu);
        }

        /// <summary>
        /// Orders tags by Priority descending, then by label. For example, priorities 5, 5 and 1
        /// with labels "B" and "A" on the two priority-5 tags give A, B, then the priority-1 tag.
        /// Only tags whose assignment count is above zero become menu entries.
        /// </summary>
        private List<PortalMenuEntryModel> ConstructTagsModelMenu()
        {
            List<PortalMenuEntryModel> subMenu = new List<PortalMenuEntryModel>();

            var tags = _tagService.GetAll(true).OrderByDescending( t => t.Priority ).ThenBy( t => t.GetLabel());

            var counts = _tagAssignmentService.GetCountForTags();
            foreach (Tag tag in tags)
            {
                // A tag with no entry in the counts dictionary has no assignments; checking
                // ContainsKey first avoids a KeyNotFoundException from the indexer that follows.
                if (counts.ContainsKey(tag.Id.Value))
                {
                    if (counts[tag.Id.Value] > 0)
                    {
                        PortalMenuEntryModel tagModel = new PortalMenuEntryModel(tag.Id.Value, PortalMenuEntryTypeEnum.Tag)
                        {
                            Label = tag.GetLabel()
                        };
                        // The link targets the Index action of Tag with an empty tag name, passing
                        // the id both as the tag to show and as the tag to edit.
                        tagModel.Link = _uriGenerator.GetUriByAction("Index", "Tag", new { iTagName = "", tagId = tag.Id, tagIdForEdition = tag.Id });
                        // Every tag entry hangs under the fixed "TagList" parent id and is flagged
                        // as first level, so the tags render as a flat list.
                        tagModel.ParentPortalMenuEntryId = "TagList";
                        tagModel.IsFirstMetadataLevel = true;
                        subMenu.Add(tagModel);
                    }
                }

            }
            return subMenu;
        }

		/// <summary>
		/// When the user has no active portal domains, the filter falls back to the domain of every
		/// role/domain pair in the user's rights, so the hierarchy search still has domains to work
		/// with. The domain filter sub-model is built for the portal feature.
		/// </summary>
		private PortalMenuViewModel ConstructPortalModelFilter(INavigationRightsCache userRights)
		{
			//Droits utilisateurs
			var portalMenu = new PortalMenuViewModel();

			//Dictionnaire entre les rôles de l'utilisateur et les domaines sur lesquels ils sont applicables
			var copyDomainIds = userRights.AllUserRoleAndDomains.Select(urd => urd.DomainId.Value).ToList();

			portalMenu.RolesIdSelected = NavigationContextManager.SelectedRoleIds.ToList();

			// Cas où pas de domaine selectionnés par l'utilisateur
			portalMenu.ActiveDomainIdsForPortal = NavigationContextManager.ActiveDomainsForPortal.Any()
				? NavigationContextManager.ActiveDomainsForPortal.ToList()
				: copyDomainIds;

			portalMenu.DomainFilter = GetDomainFilterViewModel("FunctionalityAccess_Portal");

			return portalMenu;
		}

		/// <summary>
		/// The feature name picks both the save action and the source of the preselected domains.
		/// The portal uses only the active portal domains, with no fallback. Any other feature is
		/// treated as the marketplace. It uses the active marketplace domains or, if there are
		/// none, the domains that UserSecurityService grants marketplace access for the selected
		/// roles.
		/// </summary>
		private DomainFilterViewModel GetDomainFilterViewModel(string applicationFeatureName)
        {
            var userRights = ActiveUserRightsProvider.GetNavigationRights();

            var roleIdsForFeature = GetRolesOnlyWithAccessToFeature(applicationFeatureName);

            // Only domains paired with a role that is selected and also granted the feature are
            // offered. Distinct drops a domain reached through more than one such role.
            var copyDomainIds =
                userRights.AllUserRoleAndDomains
                          .Where(urd => roleIdsForFeature.Contains(urd.RoleId.Value))
                          .Select(urd => urd.Domain)
                          .Distinct()
                          .ToList();

            var domainFilter = new DomainFilterViewModel(applicationFeatureName)
            {
                Area = "",
                Controller = "Navigation"
            };

            IEnumerable<long> idDomainfilter;
            if (applicationFeatureName == "FunctionalityAccess_Portal")
            {

                //Récupérer les domaines déjà sélectionnés
                idDomainfilter = NavigationContextManager.ActiveDomainsForPortal.ToList();

                domainFilter.Action = "SaveDomainsFilterPortal";
            }
            else
            {
                var selectedDomainIds = NavigationContextManager.ActiveDomainsForMarketplace.ToList();
                if (!selectedDomainIds.Any())
                {
                    IEnumerable<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds;
                    List<RoleAndDomain> allUserRoleAndDomains = ActiveUserRightsProvider.GetNavigationRights().AllUserRoleAndDomains;
                    idDomainfilter = UserSecurityService.GetDomainIdsWithMarketplaceAccess(selectedRoleIds, allUserRoleAndDomains);
                }
                else
                {
                    idDomainfilter = selectedDomainIds;
                }

                domainFilter.Action = "SaveDomainsFilterMarketplace";
            }

            // Every listed domain is enabled, and its Value is the domain id as a string.
            // GetValueOrThrow fails on a domain without an id.
            foreach (var dom in copyDomainIds)
            {
                DomainFilterItemViewModel domainFilterItemModel = new DomainFilterItemViewModel
                {
                    Value = dom.Id.GetValueOrThrow().ToString(),
                    Enabled = true,
                    Label = dom.GetLabel()
                };
                domainFilter.Domains.Add(domainFilterItemModel);
            }

            // The list is sorted by label only after all items are added, so the order does not
            // depend on the order of the user's role/domain pairs.
            domainFilter.Domains = domainFilter.Domains.OrderBy(d => d.Label).ToList();

            // Selected ids become strings so that they compare with the string Value of each
            // domain item.
            var selectedDomainIdsArray = idDomainfilter.ToList().ConvertAll(i => i.ToString()).ToArray();
            domainFilter.SelectedDomainIds = selectedDomainIdsArray;

            return domainFilter;
        }

        /// <summary>
        /// Returns the selected roles that hold the feature. For example, feature roles {1, 2, 3}
        /// and selected roles {2, 4} give {2}. If no selected role holds the feature, the result is
        /// empty and the filter lists no domains.
        /// </summary>
        private List<long> GetRolesOnlyWithAccessToFeature(string applicationFeatureName)
        {
            IEnumerable<long> idSelectedUserRoles = NavigationContextManager.SelectedRoleIds;

            ApplicationFeature feature = _applicationFeatureService.GetByInternalName(applicationFeatureName);

            var roleIdsForFeature = _roleRightFeatureService.GetForApplicationFeatureId(feature.Id.Value).Select(rrf => rrf.RoleId).Distinct().ToList();

            var selectedRoleIdsForFeature = roleIdsForFeature.Intersect(idSelectedUserRoles).ToList();

            return selectedRoleIdsForFeature;
        }

        /// <summary>
        /// The root entry is the metadata type. When the user has creation rights, a NewCard entry
        /// is added first, followed by the mapped instance tree. The creation-rights check uses the
        /// active portal domains as they are, while the hierarchy search uses the filter's domains,
        /// which fall back to all of the user's domains when none are active.
        /// </summary>
        private PortalMenuEntryModel GetHierarchyForMetadataType(MetadataType metadataType)
        {
            INavigationRightsCache userRights = ActiveUserRightsProvider.GetNavigationRights();
            List<long> rolesIdSelected = NavigationContextManager.SelectedRoleIds.ToList();
            List<long> activeDomainIds = NavigationContextManager.ActiveDomainsForPortal.ToList();
            // This field is passed to the hierarchy search as the field used to order the portal
            // entries.
            Field field = _fieldService.GetFieldToOrderingPortal(metadataType);
            // Updating the portal filter for management and List<PortalMenuEntryModels>
            var portalMenu = ConstructPortalModelFilter(ActiveUserRightsProvider.GetNavigationRights());
            
            // The language id is read with .Value, so an active language must be set in the
            // navigation context.
            var subPortalMenu = PortalMenuService.GetHierarchyForPortal(metadataType, portalMenu.ActiveDomainIdsForPortal.ToList(), rolesIdSelected, userRights, NavigationContextManager.User, NavigationContextManager.ActiveLanguageId.Value, field);
            PortalMenuEntryModel parentEntryModel = new PortalMenuEntryModel(metadataType.Id.Value, PortalMenuEntryTypeEnum.MetadataType);
            parentEntryModel.Load(metadataType);
            parentEntryModel.HaveEditionRight = this.MetadataTypeManagementService.CheckCreationRightsForMetadataType(metadataType, userRights, rolesIdSelected, activeDomainIds);
            
            if (parentEntryModel.HaveEditionRight)
            {
                PortalMenuEntryModel creationModel = CreatePortalMenuEntry(metadataType, parentEntryModel, PortalMenuEntryTypeEnum.NewCard);
                parentEntryModel.Children.Add(creationModel);
            }

            // The "no metadata" message is added only when the search returns no nodes and no
            // creation entry was added; a user who can create cards sees the NewCard entry
            // instead.
            if (subPortalMenu.Any())
            {
                var firstMenuentries = MapNodesToModel(subPortalMenu, parentEntryModel, 1);
                parentEntryModel.Children.AddRange(firstMenuentries);

            }
            else if (!parentEntryModel.Children.Any())
            {
                //Pas d'instance correspondant au filtre donc on affiche un message
                PortalMenuEntryModel messageModel = CreatePortalMenuEntry(metadataType, parentEntryModel, PortalMenuEntryTypeEnum.NoMetadataMessage);
                parentEntryModel.Children.Add(messageModel);
            }

            return parentEntryModel;
        }

        /// <summary>
        /// Builds the NewCard and NoMetadataMessage entries. Both use the metadata type id as their
        /// id and ElementId, sit at first level and point to the root entry as their parent.
        /// </summary>
        private PortalMenuEntryModel CreatePortalMenuEntry(MetadataType metadataType, PortalMenuEntryModel parentEntryModel, PortalMenuEntryTypeEnum menuEntryType)
        {
            PortalMenuEntryModel creationModel = new PortalMenuEntryModel(metadataType.Id.Value, menuEntryType);
            creationModel.ParentPortalMenuEntryId = parentEntryModel.PortalMenuEntryId;
            creationModel.ElementId = metadataType.Id.Value;
            creationModel.IsFirstMetadataLevel = true;

            return creationModel;
        }

        /// <summary>
        /// Maps nodes lazily with yield, so the entries are built when AddRange enumerates them.
        /// Starting at deepness 1, a node's subnodes are mapped only while deepness is below 5.
        /// Nodes at levels 1 to 4 get children, and a level-5 node is emitted without its subnodes.
        /// </summary>
        private IEnumerable<PortalMenuEntryModel> MapNodesToModel(IList<MetadataInstanceHierarchyNode<SimplifyAssociationInstance>> hierarchyNodes,
            PortalMenuEntryModel parent, int deepness)
        {
            foreach (MetadataInstanceHierarchyNode<SimplifyAssociationInstance> hierarchyNode in hierarchyNodes)
            {
                // A node flagged with LoopDetected is skipped together with its whole subtree.
                if (!hierarchyNode.LoopDetected)
                {
                    PortalMenuEntryModel entryModel = new PortalMenuEntryModel(hierarchyNode.MetadataInstance.Id.Value, PortalMenuEntryTypeEnum.Metadata);
                    // The entry is loaded with its parent, the URI generator and the tag
                    // transformation manager before its children are attached.
                    entryModel.Load(hierarchyNode.MetadataInstance, _uriGenerator, parent, _tagTransformationManager);

                    if (hierarchyNode.Subnodes.Any() && deepness < 5)
                    {
                        entryModel.Children.AddRange(MapNodesToModel(hierarchyNode.Subnodes, entryModel, deepness + 1));
                    }
                    yield return entryModel;
                }
            }
        }


    }
}
