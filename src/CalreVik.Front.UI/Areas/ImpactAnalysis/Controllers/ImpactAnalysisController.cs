/*
 * Serves the impact-analysis diagram screen. It renders the diagram page for a starting metadata
 * instance and returns JSON node and link data for the graph. It also saves, lists, reloads and
 * logically deletes stored diagrams, builds the parameter and domain selectors, and inlines
 * pictures into an exported SVG. Nearly every action reads the same shared context: the selected
 * role ids, user and active language from NavigationContextManager, and the rights cache from
 * ActiveUserRightsProvider. Graph endpoints first set an IFieldValueEvaluator context and then
 * call ImpactAnalysisGraphLoadingService. Reloading a saved diagram rebuilds every node from
 * current data, drops the ones that are deleted or no longer readable, and reports how many were
 * dropped.
 */
using CalreVik.BLL.Core.Constants;
using CalreVik.BLL.Core.Constants.Impact;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Impact.Connectors;
using CalreVik.BLL.Services.ImpactAnalysis;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.WorkFlows;
using CalreVik.Contracts.Mapper;
using CalreVik.Front.BLL.ExportExcel;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.MetaModel;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using CalreVik.Front.UI.CustomModelBinder;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ImpactAnalysis;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    /// <summary>
    /// The class is not partial, so the services, NavigationContextManager, AddTrackingAction and
    /// GetService used without a declaration here are inherited from CalreVikControllerTracking.
    /// </summary>
    [Area("ImpactAnalysis")]
    public class ImpactAnalysisController : CalreVikControllerTracking
    {
        /// <summary>
        /// One static logger is shared by all requests. It records a warning when a saved node's
        /// instance cannot be found, and errors from the two graph endpoints before they rethrow.
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Nothing is injected here; every dependency is reached through inherited members or
        /// GetService at call time.
        /// </summary>
        public ImpactAnalysisController()
        {
        }

        /********************************************************************************
        * View of impact analysis in which we display the starting metadata and it's nodes
        *********************************************************************************/
        [HttpGet]

        #region HttpGet action methods

        public IActionResult Index(string menuKey, long metadataId)
        {
            // No instance id is passed, so the main page opens with a fresh graph instead of a
            // saved diagram.
            return RedirectToAction("ImpactAnalysis", "ImpactAnalysis", new { menuKey = menuKey, metadataId = metadataId });
        }

        [HttpGet]
        public IActionResult ImpactAnalysisForLoad(string menuKey, long impactAnalysisId, long metadataId)
        {
            // The incoming impactAnalysisId is renamed to the impactAnalysisInstanceId route value
            // that ImpactAnalysis expects, so the page opens on that saved diagram.
            return RedirectToAction("ImpactAnalysis", "ImpactAnalysis", new { menuKey = menuKey, metadataId = metadataId, impactAnalysisInstanceId = impactAnalysisId });
        }

        [HttpGet]
        [RequireAuthentication]
        public IActionResult ImpactAnalysis(string menuKey, long metadataId, long? impactAnalysisInstanceId = null)
        {
            // Récupération des types de métadonnées affichables en fonction du contexte de navigation pour les paramétres
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // Materialised once because the list is used in the filter below and is also passed to
            // GetAllMetadataTypesForCreation.
            var activeRoles = NavigationContextManager.SelectedRoleIds.ToList();
            // This is a deferred query over rights rows that belong to a currently selected role,
            // so it is re-enumerated for both the readable-type list and the domain list.
            // RoleId.Value throws if a row has no role.
            var currentVisibleMetadataTypeRights = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr => activeRoles.Contains(drmr.RoleId.Value));
            // Only rows with AllowRead contribute types. Each row costs one
            // MetadataTypeService.GetById, and Distinct removes repeats by the type object's
            // equality.
            var metadataTypesWithPermission = currentVisibleMetadataTypeRights.Where(drmr => drmr.AllowRead).Select(drmr => MetadataTypeService.GetById(drmr.MetadataTypeId.Value)).Distinct().ToList();

            // Hidden types are dropped here but remain in metadataTypesWithPermission. Only
            // visible ids reach the view and the creation check.
            var metadataTypesVisible = metadataTypesWithPermission.Where(mt => mt.IsVisible).Select(mt => mt.Id.Value).Distinct().ToList();
            // Domains are taken from every active-role row, whether or not it allows reading. A
            // row without a domain id makes GetValueOrThrow throw.
            var domainsIdsVisible = currentVisibleMetadataTypeRights.Select(r => r.DomainId.GetValueOrThrow()).Distinct().ToList();
            // Runs before the fallback below adds the starting type, so a type added only by that
            // fallback can never be offered for creation.
            var metadataTypeIdsCanCreate = GetAllMetadataTypesForCreation(metadataTypesVisible, domainsIdsVisible, activeRoles, navigationRights);

            var evaluator = GetService<IFieldValueEvaluator>();
            // Default consultation mode is used here only to format the starting instance's main
            // label. The graph endpoints switch to Impact mode.
            evaluator.SetContext(MetadataConsultationModes.Default,
                                  new UserRights(ActiveUserRightsProvider.GetNavigationRights()),
                                  NavigationContextManager.User);

            // Récupération des informations de l'instance de métadonnée de départ
            var metadataInstance = MetadataInstanceService.GetById(metadataId);

            // Récupération du domaine de publication pour le selecteur de domaine (paramétres)
            var domain = metadataInstance.GetDomain();
            // Sets the starting instance's domain as the active domain in the shared navigation
            // context, so later reads of the active domain follow the diagram's starting point.
            NavigationContextManager.ActiveDomain = domain;

            // Drops the cached navigation menu from the session, so it is no longer served from
            // there on the next page.
            ContextAccessor.RemoveFromSession("NavigationMenu");

            // Called without domain ids, so the selectable domains come from all domains of the
            // active roles.
            var domaintViewModel = DefineDomainsSelectable();

            // Il peut y avoir des cas ou la métadonnée de départ est du type "Capacité" et qu'il n'y a pas de liens "permis" vers d'autres types. 
            // Dans ce cas là on affiche quand meme des informations par défaut (URL, Sosa code, ..) 
            // Cependant la métadonnées de départ n'étant pas modifiable, il n'y aura pas de droit de création et on n'affichera rien dans le menu déroulant
            if (metadataTypesVisible.Count == 0)
                metadataTypesVisible.Add(metadataInstance.MetadataTypeId.GetValueOrThrow());

            // The deployment numbers are handed to the view unchanged. LimitChildren 20 equals the
            // default limitChildren of GetNodesAndLinksDataGoJS.
            var viewModel = new ImpactAnalysisViewModel(ContextAccessor)
            {
                MetadataInstanceLabelName = evaluator.GetFieldValueForString(metadataInstance.GetMainLabel(), DataUsageEnum.FormatedValueForDisplay),
                MetadataInstanceId = metadataId,
                MenuKey = menuKey,
                MetadataTypeIds = metadataTypesVisible,
                DefaultDeployment = 2,
                DeploymentOnClick = 1,
                LimitChildren = 20,
                DomainsIdsFilter = domaintViewModel.DomainsIdsSelectable,
                MetadataTypeIdsCanCreate = metadataTypeIdsCanCreate,
                ImpactAnalysisId = impactAnalysisInstanceId,
                ActiveActionTracking = true,
                ActionTrackingContext = "Impact Analysis",
                MetadataIdActionTracking = metadataId,
                UseGoJsLibrary = true,
                LeftMenuIsCollapsed = true // Menu latéral rétracté par défaut
            };

            // These labels name the area, controller and action for the shared layout and for
            // help. They match the route of this action.
            viewModel.AreaLabel = "ImpactAnalysis";
            viewModel.ControllerLabel = "ImpactAnalysis";
            viewModel.ActionLabel = "ImpactAnalysis";
            viewModel.DisplayingHelp = true;
            viewModel.DisplayingUserProfileButton = true;

            // Renders the GoJS page with this model, whatever value UseGoJsLibrary holds.
            return View("IndexGoJS", viewModel);
        }

        /// <summary>
        /// A type is creatable when, in at least one domain found in its field-rights rows, every
        /// mandatory visible field has a rights row for that domain that allows extended edition,
        /// or plain edition when the field does not need extended edition. Example: field A needs
        /// extended edition and field B does not. In domain 5 both rows allow only edition, so A
        /// fails. In domain 7, A allows extended edition and B allows edition, so the type is
        /// added. A type with no mandatory visible field passes as soon as it has any rights row,
        /// because All over an empty set is true.
        /// </summary>
        private List<long> GetAllMetadataTypesForCreation(List<long> metadataTypeIds, List<long> domainIds, List<long> selectedRoleIds, INavigationRightsCache rights)
        {
            var metadataTypeIdsforCreation = new List<long>(); ;
            // Rights for every role, domain and type are fetched in one call. The check below
            // searches this whole list, so a granting row from any selected role is enough.
            var allFieldsRights = FieldRightsService.GetAllFieldRightsForRolesDomainsAndMetadataTypes(rights, selectedRoleIds, domainIds, metadataTypeIds);
            // Grouping by type gives each type its own domain list. Key.Value throws if a row
            // carries no type id.
            var metadataTypesFieldsList = allFieldsRights.GroupBy(f => f.MetadataTypeId);

            foreach (var metadataTypeFields in metadataTypesFieldsList)
            {
                var mandatoryFields = FieldService.GetAllForMetadataTypeId(metadataTypeFields.Key.Value).Where(f => f.IsMandatory && f.IsVisible);
                // Only domains where this type has at least one field right are tried; other
                // visible domains are never considered for it.
                var domainIdsForGivenMetadataType = metadataTypeFields.Select(f => f.DomainId).Distinct().ToList();

                foreach (var domainId in domainIdsForGivenMetadataType)
                {
                    // The inner Any scans all rights, not just this type's group. It matches on
                    // domain and field id, and field ids belong to the type being checked.
                    if (mandatoryFields.All(f => allFieldsRights.Any(fr =>
                            fr.DomainId == domainId
                            && fr.FieldId == f.Id
                            && (fr.AllowExtendedEdition || (!f.RequireExtendedEdition && fr.AllowEdition)))))
                    {
                        metadataTypeIdsforCreation.Add(metadataTypeFields.Key.Value);
                        // One qualifying domain is enough, and breaking here keeps each type id in
                        // the result only once.
                        break;
                    }
                }
            }

            return metadataTypeIdsforCreation;
        }

        /// <summary>
        /// Returns the domains of the active roles in one of two shapes. With fromParameters it
        /// returns select-list items whose value is the id as text, with no filtering. Otherwise it
        /// returns combobox suggestions, narrowed to domainsIds when given and then to labels
        /// containing the typed text.
        /// </summary>
        public JsonResult GetDomainsList(string text, bool fromParameters = false, [ModelBinder(typeof(LongArrayModelBinder))] List<long>? domainsIds = null)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var activeRoles = NavigationContextManager.SelectedRoleIds;
            var userRoleAndDomains = navigationRights.AllUserRoleAndDomains.Where(urd => activeRoles.Contains(urd.RoleId.Value));
            // Distinct works on the domain objects themselves, so it removes repeats by their
            // equality; one domain shared by several roles appears once when those objects compare
            // equal.
            var domains = userRoleAndDomains.Select(urd => urd.Domain).Distinct().ToList();

            // recup des domaines pour un role suffisamment haut (le pref sera récuperer dans le front avec le champ caché + onChange à true)
            if (domainsIds != null && !fromParameters)
            {
                // Every domain not listed in domainsIds is removed. An empty list therefore yields
                // no suggestions, while null keeps all domains.
                domains = domains.Where(d => domainsIds.Contains(d.Id.GetValueOrThrow())).ToList();
            }

            JsonResult jsonResultToReturn;

            // The parameters dialog gets items for a select element built from the full domain
            // list of the active roles.
            if (fromParameters)
            {
                var itemFormSelect = new List<SelectListItem>();

                foreach (var domain in domains)
                {
                    SelectListItem itemFormSelectItem = new SelectListItem(domain.GetLabel(), domain.Id.GetValueOrThrow().ToString());
                    itemFormSelect.Add(itemFormSelectItem);
                }

                jsonResultToReturn = Json(itemFormSelect);
            }
            else
            {
                var itemFormImpactAnalysisCombobox = new List<ComboboxSuggestionImpactAnalysisViewModel>();

                foreach (var domain in domains)
                {
                    itemFormImpactAnalysisCombobox.Add(new ComboboxSuggestionImpactAnalysisViewModel(domain.GetLabel(), domain.Id.Value));
                }

                if (!string.IsNullOrEmpty(text))
                {
                    // Matching ignores case by lowering both sides. For example "fin" matches a
                    // label "Finance". A null or empty text keeps every suggestion.
                    itemFormImpactAnalysisCombobox = itemFormImpactAnalysisCombobox.Where(d => d.Text.ToLower().IndexOf(text.ToLower()) >= 0).ToList();
                }

                jsonResultToReturn = Json(itemFormImpactAnalysisCombobox);
            }

            return jsonResultToReturn;
        }
        #endregion

        /// <summary>
        /// Builds one legend entry for each posted pair of type id and optional technology. When a
        /// technology is given, its picture replaces the type picture and its label is appended,
        /// giving "TypeLabel (TechLabel)". Repeated pairs produce repeated entries. The list is
        /// returned sorted by family order, then category order, then type order. The .Value reads
        /// on display orders throw if any of them is unset.
        /// </summary>
        [HttpPost]
        public JsonResult GetMetadataTypeListFromLegend(List<PictureLegendItemModel> typeIdTechnologyIdPairs)
        {
            var legendItems = new List<GraphNodeLegendModel>();
            foreach (var typeIdTechnologyIdPair in typeIdTechnologyIdPairs)
            {
                var mt = MetadataTypeService.GetById(typeIdTechnologyIdPair.MetadataTypeId);
                // Gets the default type picture. It is replaced further down when a technology is
                // present.
                var picturePath = MetadataTypePictureService.GetPictureFor(mt, true);
                var title = mt.GetLabel();
                var isTechnologyPicture = false;
                if (typeIdTechnologyIdPair.TechnologyId.HasValue)
                {
                    var tech = ValueListChoiceService.GetById(typeIdTechnologyIdPair.TechnologyId.Value);
                    var isSvg = false; //Not managed currently
                    picturePath = tech.GetPicurePathWithType(mt.InternalName, ref isSvg);
                    // Marks the entry so the legend knows the icon came from a technology rather
                    // than from the type.
                    isTechnologyPicture = true;
                    title = title + " (" + tech.GetLabel() + ")";
                }

                GraphNodeLegendModel legendItem = new GraphNodeLegendModel()
                {
                    Id = mt.Id.Value,
                    Label = title,
                    Icon = picturePath,
                    Color = MetadataTypeColorService.GetMetadataTypeColor(mt),
                    Abbreviation = mt.GetAbbreviation(),
                    IsTechnologyPicture = isTechnologyPicture,
                    Category = mt.MetadataCategory.GetLabel(),
                    MetadataFamilyDisplayOrder = mt.MetadataCategory.MetadataFamily.DisplayOrder.Value,
                    MetadataCategoryDisplayOrder = mt.MetadataCategory.DisplayOrder.Value,
                    DisplayOrder = mt.DisplayOrder.Value,
                };

                legendItems.Add(legendItem);
            }

            // derniere étape de tri
            return Json(
                legendItems
                    .OrderBy(mt => mt.MetadataFamilyDisplayOrder)
                        .ThenBy(mt => mt.MetadataCategoryDisplayOrder)
                            .ThenBy(mt => mt.DisplayOrder)
            );
        }

        /// <summary>
        /// Loads the starting instance only to learn its type id, which DefineMetaCategories uses
        /// as the active type. The posted type and domain ids are passed through as the current
        /// selection.
        /// </summary>
        [HttpPost]
        public IActionResult ShowParameters([ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds, long metadataId, [ModelBinder(typeof(LongArrayModelBinder))] List<long> domainIds, LinkLabelDisplayModeImpactAnalysisEnum linkLabelDisplayMode)
        {
            var metadataInstance = MetadataInstanceService.GetById(metadataId);
            // Passing the posted domain ids keeps them as the selectable list instead of
            // recomputing domains from the roles.
            var viewModel = DefineParameters(metadataTypeIds, metadataInstance.MetadataTypeId.Value, domainIds, linkLabelDisplayMode);
            return PartialView("_ParametersImpactAnalysis", viewModel);
        }

        /// <summary>
        /// Saves the posted diagram as the current user and returns the new or existing id, a
        /// translated message keyed by the result's enum name, and an "error" or "success" status.
        /// With saveOnlyInformation only the description and published flag are written; see
        /// BuildImpactAnalysisInstance.
        /// </summary>
        [HttpPost]
        public IActionResult ImpactAnalysisInstanceAction(ImpactAnalysisInstanceViewModel impactAnalysisViewModel, bool saveOnlyInformation = false)
        {
            var impactAnalysisInstance = BuildImpactAnalysisInstance(impactAnalysisViewModel, saveOnlyInformation);
            // GetValueOrThrow stops the save with an exception when no acting user can be
            // resolved.
            var result = ImpactAnalysisManagementService.SaveOrUpdate(impactAnalysisInstance, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));

            return Json(new
            {
                impactAnalysisId = result.ImpactAnalysisInstanceId,
                message = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", result.Result.ToString()),
                status = result.IsError ? "error" : "success"
            });
        }

        /// <summary>
        /// Returns an empty form in create mode for the given metadata. Publishing is offered only
        /// when the user's rights allow it.
        /// </summary>
        [HttpGet]
        public IActionResult ImpactAnalysisInstanceCreate(long metadataId)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var viewModel = new ImpactAnalysisInstanceViewModel()
            {
                CreateMode = true
            };

            viewModel.MetadataId = metadataId;
            viewModel.CanPusblish = ImpactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);

            return PartialView("_ImpactAnalysisInstanceAction", viewModel);
        }

        /// <summary>
        /// Returns the edit form for an existing diagram. A missing diagram registers an error
        /// notification and redirects to the error page in partial form.
        /// </summary>
        [HttpGet]
        public IActionResult ImpactAnalysisInstanceDetails(long impactAnalysisId)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
            var viewModel = new ImpactAnalysisInstanceViewModel()
            {
                CreateMode = false
            };

            // Both flags are true here, as in GetImpactAnalysisInstance, while
            // BuildImpactAnalysisInstance loads with false for the first.
            var impactAnalysisInstance = ImpactAnalysisService.GetById(impactAnalysisId, true, true);

            if (impactAnalysisInstance == null)
            {
                var labelNotFound = UITranslationProvider.GetLabelFormat("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisNotExist", new object[] { impactAnalysisId });
                var notification = new UserNotification("error", labelNotFound, null);
                UserNotificationManager.RegisterNotification(notification);
                // isPartialView is set because this action answers with a partial view that the
                // caller shows inside the page.
                return RedirectToAction("Error", "Errors", new { area = string.Empty, isPartialView = true });
            }

            viewModel.Load(impactAnalysisInstance, UserService, forList: true, menuKey: "");

            var userHasAccessToPublishImpactAnalysis = ImpactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            var userHasAccessToDeletePublishedImpactAnalysis = ImpactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);

            // Editing is allowed exactly when deleting is, using the same publish and
            // delete-published rights that GetImpactAnalysisInstance uses for canEdit.
            viewModel.CanEdit = ImpactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(impactAnalysisInstance, userId, userHasAccessToPublishImpactAnalysis,
                userHasAccessToDeletePublishedImpactAnalysis);
            viewModel.CanPusblish = userHasAccessToPublishImpactAnalysis;

            return PartialView("_ImpactAnalysisInstanceAction", viewModel);
        }

        /// <summary>
        /// Marks the diagram as deleted through LogicalDelete as the current user and answers with
        /// the same JSON shape as a save.
        /// </summary>
        public IActionResult ImpactAnalysisInstanceDelete(long id)
        {
            var impactAnalysisInstance = ImpactAnalysisService.GetById(id);
            var result = ImpactAnalysisManagementService.LogicalDelete(impactAnalysisInstance, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));

            return Json(new
            {
                impactAnalysisId = result.ImpactAnalysisInstanceId,
                message = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", result.Result.ToString()),
                status = result.IsError ? "error" : "success"
            });
        }

        /// <summary>
        /// The four cases are: new with onlyInformation sets metadata, description and published
        /// but no content; new without it sets those and the content; existing with onlyInformation
        /// updates description and published and keeps the stored content; existing without it
        /// replaces the content and keeps the stored description and published flag.
        /// </summary>
        protected ImpactAnalysisInstance BuildImpactAnalysisInstance(ImpactAnalysisInstanceViewModel impactAnalysisViewModel, bool onlyInformation)
        {
            ImpactAnalysisInstance impactAnalysisInstance;

            if (impactAnalysisViewModel.IsNew)
            {
                impactAnalysisInstance = new ImpactAnalysisInstance(MetadataInstanceService);
                impactAnalysisInstance.MetadataInstanceId = impactAnalysisViewModel.MetadataId;
                impactAnalysisInstance.Description = impactAnalysisViewModel.Description;
                impactAnalysisInstance.IsPublished = impactAnalysisViewModel.Published;
            }
            else
            {
                // Loading with these flags and a missing Id makes GetValueOrThrow throw before any
                // save is attempted.
                impactAnalysisInstance = ImpactAnalysisService.GetById(impactAnalysisViewModel.Id.GetValueOrThrow("Unable to resolve impact analysis instance"), false, true);

                if (onlyInformation)
                {
                    impactAnalysisInstance.Description = impactAnalysisViewModel.Description;
                    impactAnalysisInstance.IsPublished = impactAnalysisViewModel.Published;
                }
            }

            if (!onlyInformation)
            {
                // The seven parts posted by the page are bundled and serialised into one JSON
                // column. Existing content is replaced in full, never merged.
                var contentData = new ImpactAnalysisContentData()
                {
                    Links = impactAnalysisViewModel.Links,
                    Nodes = impactAnalysisViewModel.Nodes,
                    Annotations = impactAnalysisViewModel.Annotations,
                    LogicalGroups = impactAnalysisViewModel.LogicalGroups,
                    Parameters = impactAnalysisViewModel.Parameters,
                    Position = impactAnalysisViewModel.Position,
                    Scale = impactAnalysisViewModel.Scale
                };

                impactAnalysisInstance.ContentDataJson = contentData.GetSerializeContent();
            }

            return impactAnalysisInstance;
        }

        [HttpGet]
        public IActionResult GetListOfImpactAnalysisForMetadata(long metadataId, string menuKey = "", bool fromImpactAnalysis = false)
        {

            // The user id is needed because the service returns only the diagrams this user may
            // see for the metadata.
            var userId = NavigationContextManager.UserId.GetValueOrThrow("unable to resolve active user");
            var impactAnalysisInstances = ImpactAnalysisManagementService.GetAllImpactAnalysisInstancesForMetadata(metadataId, userId);
            var viewModel = new LoadingImpactAnalysisInstancesViewModel()
            {
                FromImpactAnalysis = fromImpactAnalysis
            };

            // BuildDiagramsModels is lazy. Sorting forces every model to load, and the newest last
            // update comes first.
            viewModel.ImpactAnalysisInstances = BuildDiagramsModels(impactAnalysisInstances, false, menuKey)
                .OrderByDescending(ia => ia.TrackingDetails.LastUpdateDateTime)
                .ToList();

            // The loading dialog inside the diagram page uses a different partial from the plain
            // list.
            if (fromImpactAnalysis)
                return PartialView("_LoadingImpactAnalysisInstanceImpactAnalysis", viewModel);

            return PartialView("_ImpactAnalysisInstanceList", viewModel);
        }

        /// <summary>
        /// The tracked link is the encoded URL of the current request with "/id" appended. For a
        /// request URL U and id 42 it is "U/42". The current session user id must resolve,
        /// otherwise an exception is thrown.
        /// </summary>
        private void SaveActionTracking(long metadataId, long impactAnalysisId)
        {
            var urlLink = $"{Request.GetEncodedUrl()}/{impactAnalysisId}";
            AddTrackingAction(NavigationContextManager.CurrentSessionUserId.GetValueOrThrow("Unable to resolve current session id of user"), "Impact Analysis", urlLink, metadataId);
        }

        /// <summary>
        /// Reopens a saved diagram. It checks, in order, that the diagram exists and is not
        /// deleted, that its starting metadata is readable, and that it is published or was created
        /// by this user. Each failure returns JSON carrying only a translated labelNotFound or
        /// labelNotAccessible property. On success the nodes are rebuilt from current data, links
        /// whose association was deleted are dropped, the counts of removed items are returned, and
        /// viewing is tracked.
        /// </summary>
        [HttpPost]
        public IActionResult GetImpactAnalysisInstance(long impactAnalysisId)
        {
            var impactAnalysisInstance = ImpactAnalysisService.GetById(impactAnalysisId, true, true);

            if ((impactAnalysisInstance == null) || impactAnalysisInstance.IsDeleted)
            {
                var labelNotFound = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisNotExist");
                return Json(new
                {
                    labelNotFound = labelNotFound,
                });
            }

            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // The starting metadata is checked with the same domain, role and type read rule used
            // for every node.
            if (!CheckNavigationRights(navigationRights, impactAnalysisInstance.MetadataInstance))
            {
                var labelNotAccessible = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisMetadataNotAccessible");
                return Json(new
                {
                    labelNotAccessible = labelNotAccessible,
                });
            }

            var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
            // Unpublished diagrams are private to their creator, whatever the viewer's other
            // rights.
            if (!impactAnalysisInstance.IsPublished && !impactAnalysisInstance.CreationUserId.Equals(userId))
            {
                var labelNotAccessible = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisNotAccessible");
                return Json(new
                {
                    labelNotAccessible = labelNotAccessible,
                });
            }

            // Keyed by parsed metadata id. When two saved nodes parse to the same id, the first
            // one wins and the second is ignored.
            var metadataIdsWithData = new Dictionary<long, ImpactAnalysisNodeData>();
            var metadataDataGroups = new List<ImpactAnalysisNodeData>();
            var metadataDataLimitGroups = new List<ImpactAnalysisNodeData>();
            var metadataDataToLoad = new List<ImpactAnalysisNodeData>();

            // Passed by ref to GetNodesForImpactAnalysisInstance, which increments them for every
            // skipped node.
            long cptNoAccessMetadata = 0;
            long cptMetadataDeleted = 0;

            var userHasAccessToPublishImpactAnalysis = ImpactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            var userHasAccessToDeletePublishedImpactAnalysis = ImpactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);

            // Sent to the page as canEdit, the same rule that ImpactAnalysisInstanceDetails
            // applies.
            var userCanDeleteImpactAnalysisInstance = ImpactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(impactAnalysisInstance, userId, userHasAccessToPublishImpactAnalysis,
                userHasAccessToDeletePublishedImpactAnalysis);

            // Top-level lists take priority, and the values nested in Parameters are used only
            // when they are null.
            var metadataTypeIds = (impactAnalysisInstance.ContentData.MetadataTypeIds ?? impactAnalysisInstance.ContentData.Parameters.MetadataTypeIds);
            var domainIds = (impactAnalysisInstance.ContentData.DomainIds ?? impactAnalysisInstance.ContentData.Parameters.DomainIds);   // Prise en compte de l'ancien format
            // Parameters must be present here, because the display mode is read from it without a
            // fallback.
            var linkLabelDisplayMode = impactAnalysisInstance.ContentData.Parameters.LinkLabelDisplayMode;
            var position = impactAnalysisInstance.ContentData.Position;
            var scale = impactAnalysisInstance.ContentData.Scale;

            // On prend les node "normaux", on met aussi dans une autre liste les noeud des groupes, et no accessible
            foreach (var json in impactAnalysisInstance.ContentData.Nodes)
            {
                // Ordinary metadata nodes have keys made of one prefix character and a number, for
                // example "M123" gives 123. The "Legend" node and keys that do not parse are
                // dropped silently. An empty key makes Substring throw.
                if (!json.IsGroup && !json.IsLimitChildGroup && json.Key != "Legend")
                {
                    var metadataId = 0L;
                    if (long.TryParse(json.Key.Substring(1), out metadataId))
                    {
                        if (!metadataIdsWithData.ContainsKey(metadataId))
                        {
                            metadataIdsWithData.Add(metadataId, json);
                            metadataDataToLoad.Add(json);
                        }
                    }
                }
                else if (json.IsGroup)
                {
                    // Group nodes are returned as saved, with no rights check.
                    metadataDataGroups.Add(json);
                }
                else if (json.IsLimitChildGroup)
                {
                    long typeId;
                    // A limit-children group is kept only when its type id parses and is among the
                    // user's currently visible types. Otherwise it disappears without being
                    // counted.
                    if (long.TryParse(json.MetadataTypeId, out typeId) && navigationRights.CurrentVisibleMetadataTypeRights.Contains(typeId))
                    {
                        metadataDataLimitGroups.Add(json);
                    }
                }
            }
            // Each kept id is rebuilt from the database so labels, pictures and rights are
            // current. Skipped nodes raise the deleted or no-access counters.
            var graphNodes = GetNodesForImpactAnalysisInstance(metadataIdsWithData, metadataTypeIds, ref cptNoAccessMetadata, ref cptMetadataDeleted);

            var cptAssociationIdsDeleted = 0L;
            var linkDataToReturn = new List<ImpactAnalysisLinkData>();
            if (impactAnalysisInstance.ContentData.Links != null)
            {
                // Links with Id 0 carry no stored association; they are excluded from the lookup
                // and kept unconditionally below.
                var linkIdsSaved = impactAnalysisInstance.ContentData.Links.Where(l => l.Id != 0).Select(l => l.Id).ToList();

                // A single database call returns the saved associations. Only those not marked
                // deleted count as still available.
                var allAssocationInstanceIdsNotDeleted = AssociationInstanceService.GetByIdsFromDataBase(linkIdsSaved)
                                                                                   .Where(ai => !ai.IsDeleted)
                                                                                   .Select(ai => ai.Id)
                                                                                   .ToList();

                // Example: 5 saved links, one with Id 0 and four with ids, one of which is
                // deleted. Four links are returned and the counter below is 1.
                linkDataToReturn = impactAnalysisInstance.ContentData.Links
                                                         .Where(l => allAssocationInstanceIdsNotDeleted.Contains(l.Id) || l.Id == 0).ToList();
                // Enriches the surviving links in place with reference-data flags and the field
                // value to display.
                ManageAssociationToLoad(linkDataToReturn);

                // Only removed associations are counted, because Id 0 links are always kept.
                cptAssociationIdsDeleted = impactAnalysisInstance.ContentData.Links.Count - linkDataToReturn.Count;
            }

            // Only viewings of published diagrams are recorded in the visualisation history.
            if (impactAnalysisInstance.IsPublished)
            {
                ImpactAnalysisVisualizationHistoryManagementService.AddTrackingVisualization(impactAnalysisId, userId);
            }

            // Tracks the reopen against the diagram's starting metadata. Value throws if that id
            // is unset.
            SaveActionTracking(impactAnalysisInstance.MetadataInstanceId.Value, impactAnalysisId);

            // The display mode is sent as its enum name, and position and scale restore the saved
            // viewport.
            return Json(new
            {
                nodes = graphNodes,
                nodesData = metadataDataToLoad,
                annotations = impactAnalysisInstance.ContentData.Annotations,
                logicalGroups = impactAnalysisInstance.ContentData.LogicalGroups,
                nodesGroups = metadataDataGroups,
                limitsGroups = metadataDataLimitGroups,
                links = linkDataToReturn,
                cptAccessMetadataRemoved = cptNoAccessMetadata,
                cptMetadataDeleted = cptMetadataDeleted,
                cptAssociationNotAvailableAnymore = cptAssociationIdsDeleted,
                parameterMetadataTypeIds = metadataTypeIds,
                parameterDomainIds = domainIds,
                linkLabelDisplayMode = Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), linkLabelDisplayMode),
                canEdit = userCanDeleteImpactAnalysisInstance,
                position = position,   // Position du diagramme
                scale = scale   // Zoom du diagramme
            });
        }

        /// <summary>
        /// Fetches all associations for the links in one call, including the Id 0 links, which
        /// simply find no match. Each matched link then gets its reference-data category and the
        /// field value computed by ImpactAnalysisLinksMapping. Unmatched links are left as they
        /// are. The evaluator is set to Impact mode before the loop, because the mapping depends on
        /// it.
        /// </summary>
        private void ManageAssociationToLoad(List<ImpactAnalysisLinkData> linksToLoad)
        {
            var linkIdsToGet = linksToLoad.Select(l => l.Id).ToList();
            var associationInstances = AssociationInstanceService.GetByIdsFromDataBase(linkIdsToGet).ToList();
            var evaluator = GetService<IFieldValueEvaluator>();
            evaluator.SetContext(MetadataConsultationModes.Impact,
                                new UserRights(ActiveUserRightsProvider.GetNavigationRights()),
                                NavigationContextManager.User);
            var activeLanguage = NavigationContextManager.ActiveLanguage;
            var defaultLanguageId = LanguageService.GetDefaultLanguageId();

            foreach (var linkToLoad in linksToLoad)
            {
                // Linear search per link. Fine for diagram-sized lists, but its cost grows with
                // links times associations.
                var association = associationInstances.FirstOrDefault(a => a.Id.Value.Equals(linkToLoad.Id));
                if (association != null)
                {
                    ManageReferenceDataForAssociation(linkToLoad, association);

                    var fieldValueToDisplay = ImpactAnalysisLinksMapping.GetFieldValueToDisplay(association, evaluator, activeLanguage, defaultLanguageId);
                    linkToLoad.FieldValueDisplayed = fieldValueToDisplay;
                }
            }
        }

        /// <summary>
        /// Only the two source-target categories are touched. For those, the category is recomputed
        /// from the association's current data, so a link saved as reference data reverts to
        /// "SourceTarget" when nothing is tagged any more. Example: a tagged id of 57 gives
        /// "SourceTargetReferenceData" and "M57". No tagged id gives "SourceTarget" and an empty
        /// string.
        /// </summary>
        private void ManageReferenceDataForAssociation(ImpactAnalysisLinkData linkToLoad, AssociationInstance? association)
        {
            if (linkToLoad.Category == "SourceTarget" ||
                linkToLoad.Category == "SourceTargetReferenceData")
            {

                if (association != null)
                {
                    var metadataInstanceIdAsReferenceData = AssociationInstanceManagementService.GetMetadataTaggedAsReferenceData(association);

                    var isReferenceData = metadataInstanceIdAsReferenceData.HasValue;
                    linkToLoad.Category = isReferenceData ? "SourceTargetReferenceData" : "SourceTarget";
                    linkToLoad.IsReferenceData = isReferenceData;
                    // The "M" prefix gives the reference metadata the same one-letter-prefixed key
                    // form that node keys are parsed from.
                    linkToLoad.MetadataAsReferenceData = isReferenceData ? $"M{metadataInstanceIdAsReferenceData}" : "";
                }
            }
        }

        /// <summary>
        /// All saved ids, including deleted instances, are fetched in one call. Each id is then
        /// handled in one of five ways: not found logs a warning and is skipped without counting;
        /// deleted raises cptMetadataDeleted; unreadable, or in a workflow state the user may not
        /// see, raises cptNoAccessMetadata. Any other instance gets a depth-0 graph, and only the
        /// node whose Id equals the saved key is kept, with its consultation URL recomputed.
        /// </summary>
        private List<GraphNodeModel> GetNodesForImpactAnalysisInstance(Dictionary<long, ImpactAnalysisNodeData> metadataIdsWithData,
            List<long> metadataTypeIds,
            ref long cptNoAccessMetadata,
            ref long cptMetadataDeleted)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // The allowed workflow states for the current user are computed once and reused for
            // every node.
            var allowedWorkFlowStates = WorkflowEngine.GetAllowedState(NavigationContextManager.User);

            var evaluator = GetService<IFieldValueEvaluator>();

            evaluator.SetContext(MetadataConsultationModes.Impact,
                                  new UserRights(navigationRights),
                                  NavigationContextManager.User);

            var graphNodeModelTypes = new List<GraphNodeModel>();
            var metadataInstances = MetadataInstanceService.GetByIdsFromDataBaseWithDeletedInstances(metadataIdsWithData.Keys.ToList());
            var defaultLanguageId = LanguageService.GetDefaultLanguageId();

            foreach (var metadataIdAndNodeData in metadataIdsWithData)
            {
                var metadataId = metadataIdAndNodeData.Key;
                var nodeData = metadataIdAndNodeData.Value;

                // Linear search per id over the fetched instances, so the cost grows with the
                // square of the number of saved nodes.
                var metadataInstance = metadataInstances.Where(m => m.Id == metadataId).FirstOrDefault();

                if (metadataInstance == null)
                {
                    Logger.Warn($"Impact analysis loading diagram with metadata instance not found - MetadataId : {metadataId}");
                    continue;
                }

                if (metadataInstance.IsDeleted)
                {
                    cptMetadataDeleted++;
                    continue;
                }

                if (!CheckNavigationRights(navigationRights, metadataInstance))
                {
                    cptNoAccessMetadata++;
                    continue;
                }

                // Only instances that have a state are filtered by workflow. An instance without a
                // state always passes this step.
                if (metadataInstance.State != null && !allowedWorkFlowStates.Contains(metadataInstance.StateId.GetValueOrThrow()))
                {
                    cptNoAccessMetadata++;
                    continue;
                }

                // Depth 0, no direction and no child limit, so only the instance itself and its
                // legend are built. Every other node of this graph is thrown away below.
                var graphModel = ImpactAnalysisGraphLoadingService.GetGraph(
                    metadataInstance,
                    metadataTypeIds.ToList(),
                    NavigationContextManager.User,
                    evaluator,
                    NavigationContextManager.ActiveLanguage,
                    defaultLanguageId,
                    null,
                    searchDepth: 0,
                    displayLegend: true,
                    limitChildren: null,
                    renderNodeUrl: true);

                // If the built graph has no node with the saved key, the instance is dropped
                // without being counted.
                var selectedNodeContent = graphModel.Nodes.FirstOrDefault(n => n.Id == nodeData.Key);
                if (selectedNodeContent != null)
                {
                    // Passing a null domain lets the URL provider pick the domain itself instead
                    // of using a fixed one.
                    selectedNodeContent.UrlProvider = MetadataUrlProvider.ComputeRedirectUrl(metadataInstance, ActiveUserRightsProvider.GetNavigationRights(),
                   MetadataRedirectionModes.MetaTreeConsultation, domainId: null);
                    graphNodeModelTypes.Add(selectedNodeContent);
                }
            }

            return graphNodeModelTypes;
        }

        /// <summary>
        /// Deleted instances are never readable. Otherwise the result is true only when some rights
        /// row matches the instance's domain and type, allows reading, and belongs to a currently
        /// selected role. Example: with role 3 selected, a row (domain 10, role 3, type 8, read)
        /// makes a type-8 instance in domain 10 readable. The same row for an unselected role 4
        /// does not.
        /// </summary>
        private bool CheckNavigationRights(INavigationRightsCache navigationRights, MetadataInstance metadata)
        {
            if (metadata.IsDeleted)
            {
                return false;
            }

            var currentVisibleMetadataTypeRights = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr => drmr.DomainId == metadata.GetDomainId() && drmr.AllowRead).ToList();
            var activeRoles = NavigationContextManager.SelectedRoleIds;

            // The active-role filter is deferred and re-evaluated for each row in Any. The
            // combined condition still reduces to a single row matching domain, role, type and
            // read.
            var activeRoleForMetadataDomain = currentVisibleMetadataTypeRights.Where(drmr => activeRoles.Contains(drmr.RoleId.Value)).Select(drmr => drmr.RoleId.Value).Distinct();
            var result = currentVisibleMetadataTypeRights.Any(drmr => activeRoleForMetadataDomain.Contains(drmr.RoleId.Value) &&
                                                        drmr.MetadataTypeId == metadata.MetadataTypeId
                                                               && drmr.AllowRead);

            return result;
        }

        /// <summary>
        /// An iterator: each model is loaded with forList false only when enumerated. Enumerating
        /// the sequence twice loads every model twice.
        /// </summary>
        private IEnumerable<ImpactAnalysisInstanceViewModel> BuildDiagramsModels(List<ImpactAnalysisInstance> diagrams, bool forUser, string menuKey)
        {
            foreach (var impactAnalysisInstance in diagrams)
            {
                var viewModel = new ImpactAnalysisInstanceViewModel()
                {
                    ForUser = forUser
                };

                viewModel.Load(impactAnalysisInstance, UserService, forList: false, menuKey: menuKey);
                yield return viewModel;
            }
        }

        /******************************************************************************
         * Retrieve the nodes data of the starting metadata, called by the client scripts
         ******************************************************************************/
        public JsonResult GetNodesAndLinksDataGoJS(long metadataId, [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds, string searchDirection, short limitChildren = 20, bool displayLegend = true, long? xIndex = null, long? yIndex = null, short deepness = 5)
        {
            // The starting metadata must pass the same read check as a saved node, or only
            // labelNotAccessible is returned. The graph is then built with the given direction,
            // depth, legend flag and child limit, and node URLs are recomputed by
            // DefineUrlProvider. Any exception is logged with the metadata id and rethrown, so the
            // caller still sees the failure.
            try
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                var evaluator = GetService<IFieldValueEvaluator>();
                evaluator.SetContext(MetadataConsultationModes.Impact,
                                      new UserRights(navigationRights),
                                      NavigationContextManager.User);

                // GetById is trusted to return an instance, because the rights check reads
                // IsDeleted from it directly.
                var startMetadata = MetadataInstanceService.GetById(metadataId);

                if (!CheckNavigationRights(navigationRights, startMetadata))
                {
                    var labelNotAccessible = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisMetadataNotAccessible");
                    return Json(new
                    {
                        labelNotAccessible = labelNotAccessible,
                    });
                }

                var graph = ImpactAnalysisGraphLoadingService.GetGraph(
                    startMetadata,
                    metadataTypeIds.ToList(),
                    NavigationContextManager.User,
                    evaluator,
                    NavigationContextManager.ActiveLanguage,
                    LanguageService.GetDefaultLanguageId(),
                    searchDirection,
                    deepness,
                    displayLegend,
                    (short?)limitChildren,
                    renderNodeUrl: true);

                // Overwrites the URL on every node, replacing any URL set by the loading service.
                DefineUrlProvider(graph);
                return Json(new { nodeDataArray = graph.Nodes, linkDataArray = graph.Links });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error => metadataId : {metadataId} - Message : {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Expands a group node on demand. blocId holds ids separated by "|", for example "12|34"
        /// gives [12, 34]. A part that is not numeric makes long.Parse throw. That exception is
        /// logged together with the blocId and rethrown, like any other failure here.
        /// </summary>
        public JsonResult GetNodesAndLinksForBlocGoJS(string blocId, [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds, string linkType, long attachedMetadataId, string searchDirection)
        {
            try
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                var evaluator = GetService<IFieldValueEvaluator>();
                evaluator.SetContext(MetadataConsultationModes.Impact,
                                      new UserRights(navigationRights),
                                      NavigationContextManager.User);
                var parentMetadataAndLimitGroupInstanceIds = blocId.Split('|');
                var blocIds = parentMetadataAndLimitGroupInstanceIds.Select(long.Parse).ToList();

                // The named argument renderNodeUrl is in its own position, so the remaining
                // arguments can follow it positionally.
                var graph = ImpactAnalysisGraphLoadingService.GetNodeAndLinksForMetadataGroupNode(
                    blocIds,
                    metadataTypeIds,
                    linkType,
                    attachedMetadataId,
                    searchDirection,
                    renderNodeUrl: true,
                    NavigationContextManager.User,
                    evaluator,
                    NavigationContextManager.ActiveLanguage,
                    LanguageService.GetDefaultLanguageId());

                // Node URLs are recomputed in the same way as for the main graph.
                DefineUrlProvider(graph);
                return Json(new { nodeDataArray = graph.Nodes, linkDataArray = graph.Links });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error => blocID : {blocId} - Message : {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Define the the parameters model
        /// </summary>
        /// <param name="metadataTypeIds"></param>
        /// <param name="metadataTypeId"></param>
        /// <param name="domainIds"></param>
        /// <returns></returns>
        private ParametersImpactAnalysisViewModel DefineParameters(List<long> metadataTypeIds, long metadataTypeId, List<long> domainIds, LinkLabelDisplayModeImpactAnalysisEnum linkLabelDisplayMode)
        {
            // Non-null domainIds are used as the selectable list unchanged, with no rights lookup.
            var viewModel = new ParametersImpactAnalysisViewModel();
            viewModel.DomainsContext = DefineDomainsSelectable(domainIds, forParameters: true);
            viewModel.MetadataCategories = DefineMetaCategories(metadataTypeIds, metadataTypeId);

            viewModel.DisplayParameters = new DisplayParametersImpactAnalysisViewModel(linkLabelDisplayMode, UITranslationProvider);

            return viewModel;
        }

        /// <summary>
        /// Collects the types that active roles may read in any domain. Then, walking the licensed
        /// categories in their returned order, it builds one model per category that has visible
        /// types and passes along the selected ids, the active type and the theme colour. A
        /// category is unchecked when any of its types is unchecked. Categories without visible
        /// types are left out.
        /// </summary>
        private List<MetadataCategoryForMetaModelViewModel> DefineMetaCategories(List<long> metadataTypeIds, long activeMetadataTypeId)
        {
            var metadataCategories = new List<MetadataCategoryForMetaModelViewModel>();
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var activeRoles = NavigationContextManager.SelectedRoleIds;
            // Rights rows from every domain count here, unlike CheckNavigationRights, which looks
            // only at the instance's own domain.
            var metadataTypesVisible = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr => activeRoles.Contains(drmr.RoleId.Value) && drmr.AllowRead)
                .Select(drmr => MetadataTypeService.GetById(drmr.MetadataTypeId.Value))
                .Distinct().ToList();

            foreach (var metadataCategory in MetadataCategoryManagementService.GetAllOrderedForLicensing())
            {
                var categories = metadataTypesVisible.Where(mt => mt.MetadataCategoryId == metadataCategory.Id && mt.IsVisible).ToList();
                if (categories.Count > 0)
                {
                    var metadataCategoryModel = new MetadataCategoryForMetaModelViewModel(MetadataTypeService);
                    metadataCategoryModel.LoadFromMetadataCategory(metadataCategory, categories, metadataTypeIds, activeMetadataTypeId, ApplicationSettingService.GetSettingValue("UICustomization_ThemeMainColor"));
                    // The category checkbox stays in whatever state LoadFromMetadataCategory set,
                    // unless one of its types is unchecked.
                    if (metadataCategoryModel.MetadataTypes.Any(mt => !mt.Checked))
                    {
                        metadataCategoryModel.Checked = false;
                    }
                    metadataCategories.Add(metadataCategoryModel);
                }
            }
            return metadataCategories;
        }

        /// <summary>
        /// With null domain ids, every domain of the active roles becomes selectable. Otherwise the
        /// given list is used as-is, so an empty list yields no selectable domains.
        /// </summary>
        private DomainImpactAnalysisViewModel DefineDomainsSelectable(List<long>? domainIds = null,
            bool forParameters = false,
            bool isNew = false,
            bool forImport = false)
        {
            var viewModel = new DomainImpactAnalysisViewModel()
            {
                IsNew = isNew,
                ForImport = forImport,
                ForParameters = forParameters
            };

            if (domainIds == null)
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                var activeRoles = NavigationContextManager.SelectedRoleIds;
                var userRoleAndDomains = navigationRights.AllUserRoleAndDomains.Where(urd => activeRoles.Contains(urd.RoleId.Value));
                // A role-domain pair without a domain id makes GetValueOrThrow throw with the
                // given message.
                var domainIdsSelectable = userRoleAndDomains.Select(urd => urd.DomainId.GetValueOrThrow("Unable to resolve domain id")).Distinct().ToList();
                viewModel.DomainsIdsSelectable = domainIdsSelectable;
            }
            else
            {
                viewModel.DomainsIdsSelectable = domainIds;
            }

            return viewModel;
        }

        /// <summary>
        /// Takes SVG markup from the page and makes it stand alone. Each image element whose href
        /// points to an existing file under wwwroot gets that file embedded as a base64 data URI. A
        /// caption with the label and date is added, and the markup is returned with a dated file
        /// name.
        /// </summary>
        [HttpPost]
        public IActionResult GetSvgDiagram(string svg, string metadataLabel)
        {
            var xDoc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external resources, such as DTDs, that
            // the posted markup refers to.
            xDoc.XmlResolver = null;
            xDoc.LoadXml(svg);
            var topNode = xDoc.DocumentElement; //<svg ...>
            // local-name() matches image elements whatever namespace prefix the SVG uses.
            XmlNodeList nodeList = topNode.SelectNodes("//*[local-name()='image']");
            foreach (XmlNode node in nodeList)
            {
                var hrefAttribute = GetImagePathAttributeFromSvgNode(node);
                if (hrefAttribute != null)
                {
                    // Cache-busting suffixes are removed first, for example "/img/a.png?123"
                    // becomes "/img/a.png".
                    var imageSrc = CleanupSuffixOnPicturePathForSvg(hrefAttribute.Value);
                    var webRootPath = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "wwwroot"));
                    // Dropping the first character removes the leading slash, so Path.Combine does
                    // not treat the image path as rooted and ignore wwwroot.
                    var path = Path.GetFullPath(Path.Combine(webRootPath, imageSrc.Substring(1)));

                    // GetFullPath has already resolved any ".." segments, so this check accepts
                    // only files inside wwwroot. Paths that lead outside it, or files that do not
                    // exist, leave the image's href unchanged.
                    if (path.StartsWith(webRootPath + Path.DirectorySeparatorChar, StringComparison.Ordinal) && FileManager.Exists(path))
                    {
                        var filePath = File.ReadAllBytes(path);
                        var pictureContentInString = Convert.ToBase64String(filePath);
                        // The image subtype comes from the file extension, for example ".png"
                        // gives "data:image/png;...".
                        var pictureSrcValue = $"data:image/{Path.GetExtension(path).Substring(1)};charset=utf-8;base64,{pictureContentInString}";

                        //Add the svg picture source to the write element
                        var attr = xDoc.CreateAttribute("href");
                        attr.Value = pictureSrcValue;
                        // The new attribute is a plain "href". The original attribute, which may
                        // be "xlink:href", is removed next, so each image keeps exactly one
                        // reference.
                        node.Attributes.Append(attr);

                        node.Attributes.Remove(hrefAttribute);
                    }
                }
            }

            // The name uses the server's local date in yyyyMMdd form.
            var fileName = $"diagram_{DateTime.Now.ToString("yyyyMMdd")}.svg";
            AddMetadataLabelInSvg(xDoc, metadataLabel);

            return Json(new { content = xDoc.OuterXml, filename = fileName });
        }

        /// <summary>
        /// Returns the first attribute whose name ends with "href", so both "href" and "xlink:href"
        /// match. Null means the image is skipped.
        /// </summary>
        private XmlAttribute GetImagePathAttributeFromSvgNode(XmlNode node)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name.EndsWith("href"))
                {
                    return attribute;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes a trailing "?" followed by digits only. "/a.png?" becomes "/a.png", while
        /// "/a.png?v=1" stays as it is.
        /// </summary>
        private string CleanupSuffixOnPicturePathForSvg(string path)
        {
            return Regex.Replace(path, @"[?]\d*$", "");
        }

        /// <summary>
        /// The caption uses the root element's namespace so it is recognised as SVG text. It is
        /// appended last, and SVG paints in document order, so it is drawn above the diagram at x
        /// 15, y 30.
        /// </summary>
        private void AddMetadataLabelInSvg(XmlDocument xDoc, string metadataLabel)
        {
            var text = DefineLabelToDisplayInSvg(metadataLabel);
            var elem = xDoc.CreateElement("text", xDoc.DocumentElement.NamespaceURI);
            var node = xDoc.CreateTextNode(text);
            elem.AppendChild(node);

            var attrX = xDoc.CreateAttribute("x");
            attrX.Value = "15";
            elem.Attributes.Append(attrX);

            var attrY = xDoc.CreateAttribute("y");
            attrY.Value = "30";
            elem.Attributes.Append(attrY);

            var attrSize = xDoc.CreateAttribute("font-size");
            attrSize.Value = "20";
            elem.Attributes.Append(attrSize);

            var attrFamily = xDoc.CreateAttribute("font-family");
            attrFamily.Value = "Helvetica";
            elem.Attributes.Append(attrFamily);

            xDoc.DocumentElement.AppendChild(elem);
        }

        /// <summary>
        /// English shows month first and every other language shows day first. The server's current
        /// date is used, giving "label - date".
        /// </summary>
        private string DefineLabelToDisplayInSvg(string metadataLabel)
        {
            // ISOName is lowered before comparing, so "EN" counts as English too.
            var isEnglish = NavigationContextManager.ActiveLanguage.ISOName.ToLower() == "en";
            var date = isEnglish ? DateTime.Now.ToString("MM/dd/yyyy") : DateTime.Now.ToString("dd/MM/yyyy");
            var labelToDisplay = string.Format("{0} - {1}", metadataLabel, date);

            return labelToDisplay;
        }

        /// <summary>
        /// Each node id loses its first character and is parsed as a metadata id. Found instances
        /// get their consultation URL. Ids that do not parse, such as group nodes, or ids with no
        /// instance get an empty string. Every node costs one GetById, and an empty id makes
        /// Substring throw.
        /// </summary>
        private void DefineUrlProvider(GraphModel graph)
        {
            foreach (var node in graph.Nodes)
            {
                var id = 0L;
                if (long.TryParse(node.Id.Substring(1), out id))
                {
                    var metadata = MetadataInstanceService.GetById(id);
                    if (metadata != null)
                        node.UrlProvider = MetadataUrlProvider.ComputeRedirectUrl(metadata, ActiveUserRightsProvider.GetNavigationRights(),
                   MetadataRedirectionModes.MetaTreeConsultation);
                    else
                        node.UrlProvider = "";
                }
                else
                {
                    node.UrlProvider = "";
                }
            }
        }
    }
}
