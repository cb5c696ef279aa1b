/*
 * Serves the impact analysis page and the JSON endpoints its diagram client calls. It renders the
 * page for one metadata instance and returns graph nodes and links built by the graph loading
 * service. It also saves, lists, reloads and logically deletes stored diagrams, and turns a posted
 * SVG into a self-contained file. Every read is gated by the cached navigation rights from
 * ActiveUserRightsProvider, limited to the roles currently selected in NavigationContextManager;
 * CheckNavigationRights applies that test to single instances. Stored diagrams keep nodes, links,
 * type ids and domain ids as serialized content, and reloading rebuilds each saved node from
 * current data, counting what the user can no longer see.
 */
#pragma warning disable SA1101, SA1202, SA1503, SA1205, SA1629
namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Microsoft.AspNetCore.Http.Extensions;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using CalreVik.BLL.Core.Entities.Associations;
    using CalreVik.BLL.Core.Entities.ImpactAnalysis;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Entities.Statistic;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Services.Abstractions.Associations;
    using CalreVik.BLL.Core.Services.Abstractions.Settings;
    using CalreVik.BLL.Core.Services.Abstractions.Statistic;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
    using CalreVik.BLL.Services.Associations.InstanceSearch;
    using CalreVik.BLL.Services.FieldValues;
    using CalreVik.BLL.Services.ImpactAnalysis;
    using CalreVik.BLL.Services.Meta.MetadataCategories;
    using CalreVik.BLL.Services.NavigationUrl;
    using CalreVik.BLL.Services.Statistic;
    using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
    using CalreVik.Front.UI.Areas.Administration.Models.MetaModel;
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    using CalreVik.Front.UI.CustomModelBinder;
    using CalreVik.Front.BLL.Authentication.NavigationContext;
    using CalreVik.Front.BLL.Colors.MetadataTypeColor;
    using CalreVik.Front.BLL.Graph.Model.Common;
    using CalreVik.Front.BLL.Graph.Services;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.Front.BLL.MVC.RightManagement;
    using CalreVik.Front.BLL.Notification;
    using CalreVik.Front.BLL.Pictures.MetadataPicture;
    using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
    using CalreVik.BLL.Services.Security.UserSecurity;
    using CalreVik.Framework.Extensions;
    using CalreVik.Framework.FileSystem;
    using NLog;

    /// <summary>
    /// The ImpactAnalysis controller
    /// </summary>
    [Area("ImpactAnalysis")]
    public class ImpactAnalysisController : CalreVikControllerBase
    {
        // variables
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each service is assigned once in the constructor and never reassigned, so all actions
        /// share the same injected instances; per-request values such as the user, selected roles
        /// and language are read from NavigationContextManager instead of being stored here.
        /// </summary>
        private readonly IImpactAnalysisGraphLoadingService _impactAnalysisGraphLoadingService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IMetadataCategoryManagementService _metadataCategoryManagementService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IFileManager _fileManager;
        private readonly IMetadataUrlProvider _metadataUrlProvider;
        private readonly IMetadataTypeColorService _metadataTypeColorService;
        private readonly IImpactAnalysisService _impactAnalysisService;
        private readonly IImpactAnalysisManagementService _impactAnalysisManagementService;
        private readonly IUserService _userService;
        private readonly IUserPictureService _userPictureService;
        private readonly IUITranslationProvider _translationProvider;
        private readonly IUserNotificationManager _userNotificationManager;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IImpactAnalysisVisualizationHistoryManagementService _impactAnalysisVisualizationHistoryManagement;

        private readonly IContextManagementService _contextManagementService;
        private readonly IActionTrackingManagementService _actionTrackingManagementService;
        private readonly IContextService _contextService;
        private readonly ISessionService _sessionService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImpactAnalysisController"/> class.
        /// </summary>
        /// <param name="domainService">domainService injected </param>
        /// <param name="impactAnalysisGraphLoadingService">impactAnalysisGraphLoadingService injected </param>
        /// <param name="metadataTypeService">metadataTypeService injected </param>
        /// <param name="metadataInstanceService">metadataInstanceService injected </param>
        /// <param name="activeUserRightsProvider">activeUserRightsProvider injected </param>
        /// <param name="applicationSettingService">application setting service </param>
        /// <param name="metadataCategoryManagementService">metadataCategoryManagementService injected </param>
        /// <param name="associationInstanceSearchService">associationInstanceSearchService injected </param>
        /// <param name="metadataTypePictureService">metadataTypePictureService injected </param>
        /// <param name="workflowEngine">workflowEngine injected </param>
        /// <param name="fileManager">fileManager injected </param>
        /// <param name="metadataUrlProvider">Injected metadata url provider service </param>
        /// <param name="metadataTypeColorService">Injected Service providing metadata type colors</param>
        /// <param name="userService">user service Injected</param>
        /// <param name="userPictureService">user picture service Injected</param>
        /// <param name="impactAnalysisManagementService">impactAnalysisManagementService injected </param>
        /// <param name="impactAnalysisService">The impact analysis service.</param>
        /// <param name="uITranslationProvider">The ui translation provider.</param>
        /// <param name="userNotificationManager">user notification service injected</param>
        /// <param name="associationInstanceService">An instance of <see cref="IAssociationInstanceService"/>.</param>
        /// <param name="impactAnalysisVisualizationHistoryManagement">impactAnalysisVisualizationHistoryManagement injected </param>
        /// <param name="contextManagementService">An instance of <see cref="IContextManagementService"/>.</param>
        /// <param name="actionTrackingManagementService">An instance of <see cref="IActionTrackingManagementService"/>.</param>
        /// <param name="contextService">An instance of <see cref="IContextService"/>.</param>
        /// <param name="sessionService">An instance of <see cref="ISessionService"/>.</param>
        /// <param name="associationInstanceManagementService">An instance of <see cref="IAssociationInstanceManagementService"/>.</param>
        public ImpactAnalysisController(
            IDomainService domainService,
            IImpactAnalysisGraphLoadingService impactAnalysisGraphLoadingService,
            IMetadataTypeService metadataTypeService,
            IMetadataInstanceService metadataInstanceService,
            IActiveUserRightsProvider activeUserRightsProvider,
            IApplicationSettingService applicationSettingService,
            IMetadataCategoryManagementService metadataCategoryManagementService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IMetadataTypePictureService metadataTypePictureService,
            IWorkflowEngine workflowEngine,
            IFileManager fileManager,
            IMetadataUrlProvider metadataUrlProvider,
            IMetadataTypeColorService metadataTypeColorService,
            IUserService userService,
            IUserPictureService userPictureService,
            IImpactAnalysisManagementService impactAnalysisManagementService,
            IImpactAnalysisService impactAnalysisService,
            IUITranslationProvider uITranslationProvider,
            IUserNotificationManager userNotificationManager,
            IAssociationInstanceService associationInstanceService,
            IImpactAnalysisVisualizationHistoryManagementService impactAnalysisVisualizationHistoryManagement,
            IContextManagementService contextManagementService,
            IActionTrackingManagementService actionTrackingManagementService,
            IContextService contextService,
            ISessionService sessionService,
            IAssociationInstanceManagementService associationInstanceManagementService)
        {
            _impactAnalysisGraphLoadingService = impactAnalysisGraphLoadingService;
            _metadataTypeService = metadataTypeService;
            _metadataInstanceService = metadataInstanceService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _applicationSettingService = applicationSettingService;
            _metadataCategoryManagementService = metadataCategoryManagementService;
            _metadataTypePictureService = metadataTypePictureService;
            _workflowEngine = workflowEngine;
            _fileManager = fileManager;
            _metadataUrlProvider = metadataUrlProvider;
            _metadataTypeColorService = metadataTypeColorService;
            _userService = userService;
            _userPictureService = userPictureService;
            _impactAnalysisManagementService = impactAnalysisManagementService;
            _impactAnalysisService = impactAnalysisService;
            _translationProvider = uITranslationProvider;
            _userNotificationManager = userNotificationManager;
            _associationInstanceService = associationInstanceService;
            _impactAnalysisVisualizationHistoryManagement = impactAnalysisVisualizationHistoryManagement;
            _associationInstanceManagementService = associationInstanceManagementService;

            _contextManagementService = contextManagementService;
            _actionTrackingManagementService = actionTrackingManagementService;
            _contextService = contextService;
            _sessionService = sessionService;
        }

        /// <summary>
        /// Index view
        /// </summary>
        /// <param name="menuKey">menuKey defined for redirection</param>
        /// <param name="metadataId">in instance id provided</param>
        /// <param name="fromMetadataSheet">indicate if impact analysis is opened from metadata sheet</param>
        /// <returns>Index view for impact analysis</returns>
        [HttpGet]
        public IActionResult Index(string menuKey, long metadataId, bool fromMetadataSheet = false)
        {
            // Stable entry point: forwards menuKey, metadataId and fromMetadataSheet unchanged to
            // the ImpactAnalysis action, which is the one that requires authentication and builds
            // the page.
            return RedirectToAction(nameof(ImpactAnalysis), "ImpactAnalysis", new { menuKey, metadataId = metadataId, fromMetadataSheet = fromMetadataSheet });
        }

        /// <summary>
        /// Index view
        /// </summary>
        /// <param name="menuKey">menuKey defined for redirection</param>
        /// <param name="impactAnalysisId">impact analysis id to load</param>
        /// <param name="metadataId">The metadata id.</param>
        /// <returns>Index view for impact analysis</returns>
        [HttpGet]
        public IActionResult ImpactAnalysisForLoad(string menuKey, long impactAnalysisId, long metadataId)
        {
            // Same redirect as Index, but fills impactAnalysisInstanceId so the page model carries
            // a stored diagram id; fromMetadataSheet is not passed and so takes its default of
            // false there.
            return RedirectToAction(nameof(ImpactAnalysis), "ImpactAnalysis", new { menuKey, metadataId = metadataId, impactAnalysisInstanceId = impactAnalysisId });
        }

        /// <summary>
        /// ImpactAnalysis view
        /// </summary>
        /// <param name="menuKey">menuKey defined for redirection</param>
        /// <param name="metadataId">The metadata id.</param>
        /// <param name="impactAnalysisInstanceId">impactAnalysisInstanceId</param>
        /// <param name="fromMetadataSheet">indicate if impact analysis is opened from metadata sheet</param>
        /// <returns>Index view for impact analysis</returns>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult ImpactAnalysis(string menuKey, long metadataId, long? impactAnalysisInstanceId = null, bool fromMetadataSheet = false)
        {
            // Rights are read with the false argument to GetNavigationRights, and only right rows
            // whose role is among the currently selected roles count, so a user holding several
            // roles sees only what the active ones allow.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var activeRoles = NavigationContextManager.SelectedRoleIds;

            // Each readable right row triggers its own type lookup, so a type granted in three
            // domains is fetched three times before Distinct; the id list below applies Distinct
            // again on plain ids, which guarantees each id appears once.
            var metadataTypesWithAccess = navigationRights.AllUserDomainRoleMetadataRights
                .Where(drmr => activeRoles.Contains(drmr.RoleId.Value) && drmr.AllowRead)
                .Select(drmr => _metadataTypeService.GetById(drmr.MetadataTypeId.Value, false, false)).Distinct().ToList();

            // Hidden types are dropped here; the remaining ids become the view model's
            // MetadataTypeIds.
            var metadataTypeIdsWithAccess = metadataTypesWithAccess
                 .Where(mt => mt.IsVisible)
                 .Select(mt => mt.Id.Value)
                 .Distinct()
                 .ToList();

            // Built from every right row with AllowExtendedEdition, without the active-role and
            // visibility filters used above; the nullable type ids are passed to the view as
            // MetadataTypeIdsCanCreate.
            var metadataTypeIdsWithAccesAndCanCreate = navigationRights.AllUserDomainRoleMetadataRights
                .Where(rrm => rrm.AllowExtendedEdition)
                .Select(rrm => rrm.MetadataTypeId)
                .Distinct()
                .ToList();

            // The evaluator is set to ImpactAnalysis mode with fresh rights and the current user
            // before its only use below, rendering the instance's main label.
            IFieldValueEvaluator fieldValueEvaluator = GetService<IFieldValueEvaluator>();

            fieldValueEvaluator.SetContext(MetadataConsultationModes.ImpactAnalysis,
                                           new CalreVik.BLL.Services.Security.UserRights(_activeUserRightsProvider.GetNavigationRights(false)),
                                           NavigationContextManager.User);

            // The instance's own domain is written to NavigationContextManager.ActiveDomain, so
            // any later code reading the navigation context sees this domain as active.
            var metadataInstance = _metadataInstanceService.GetById(metadataId, false, false);
            var domain = metadataInstance.GetDomain();
            NavigationContextManager.ActiveDomain = domain;

            // remove NavigationMenu from session
            ContextAccessor.RemoveFromSession("NavigationMenu");

            // Called with no arguments, so the selectable domains are all domains linked to the
            // active roles (see DefineDomainsSelectable).
            var domainImpactAnalysisViewModel = DefineDomainsSelectable();

            // When the user can read no visible type, the instance's own type is added so the
            // diagram still has one type to search; GetValueOrThrow fails the request if that type
            // id is missing.
            if (metadataTypeIdsWithAccess.Count == 0)
            {
                metadataTypeIdsWithAccess.Add(metadataInstance.MetadataTypeId.GetValueOrThrow());
            }

            // The main label may contain tags; evaluating it with RemoveTag yields plain text for
            // MetadataInstanceLabelName.
            var valueMetadataInstanceLabel = fieldValueEvaluator.GetFieldValueForString(metadataInstance.GetMainLabel(), CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.RemoveTag);

            var impactAnalysisViewModel = new ImpactAnalysisViewModel
            {
                MetadataInstanceLabelName = valueMetadataInstanceLabel,
                MetadataInstanceId = metadataId,
                MenuKey = menuKey,
                MetadataTypeIds = metadataTypeIdsWithAccess,
                DefaultDeployment = 2, // corresponds to menu toggle displayed
                DeploymentOnClick = 1, // corresponds to menu toggle displayed
                LimitChildren = 20,
                DomainsIdsFilter = domainImpactAnalysisViewModel.DomainsIdsSelectable,
                MetadataTypeIdsCanCreate = metadataTypeIdsWithAccesAndCanCreate,
                ImpactAnalysisId = impactAnalysisInstanceId,
                // ActionTracking
                ActiveActionTracking = true,
                ActionTrackingContext = "Impact Analysis",
                MetadataIdActionTracking = metadataId,
            };

            // Opened from a metadata sheet with a Referer header present, the back link returns to
            // that exact page; otherwise, including when the Referer is missing, it is computed as
            // the instance's portal sheet URL.
            var headereReferer = Request.Headers.Referer.FirstOrDefault();
            impactAnalysisViewModel.RedirectUrl = fromMetadataSheet && !string.IsNullOrEmpty(headereReferer) ? headereReferer
                                                                      : _metadataUrlProvider.ComputeRedirectUrl(metadataInstance, navigationRights, preferredRedirectionMode: MetadataRedirectionModes.PortalSheet);
            impactAnalysisViewModel.AreaLabel = "ImpactAnalysis";
            impactAnalysisViewModel.ControllerLabel = "ImpactAnalysis";
            impactAnalysisViewModel.ActionLabel = "ImpactAnalysis";
            impactAnalysisViewModel.DisplayingHelp = true;
            impactAnalysisViewModel.DisplayingUserProfileButton = true;

            // Rendered with the IndexGoJS view instead of the default view named after the action.
            return View("IndexGoJS", impactAnalysisViewModel);
        }

        /// <summary>
        /// Gets the domains list
        /// </summary>
        /// <param name="text">text for filter, used for combo</param>
        /// <param name="fromParameters">indicates whether it's for parameters</param>
        /// <param name="domainsIds">Domains ids list</param>
        /// <returns>json out the domains list</returns>
        public JsonResult GetDomainsList(string text, bool fromParameters = false, [ModelBinder(typeof(LongArrayModelBinder))] List<long> domainsIds = null)
        {
            // Same role filter as the page: only domains linked to a currently selected role are
            // listed.
            var navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights(false);
            var roleIds = NavigationContextManager.SelectedRoleIds;
            var domains = navigationRightsCache.AllUserRoleAndDomains
                .Where(urd => roleIds.Contains(urd.RoleId.Value)).Select(urd => urd.Domain).Distinct().ToList();

            // The caller's domainsIds narrows the list only for the combobox branch; with
            // fromParameters the list always holds every domain of the active roles. A null list
            // means no narrowing, while an empty list leaves nothing.
            if (domainsIds != null && !fromParameters)
            {
                domains = domains.Where(d => domainsIds.Contains(d.Id.GetValueOrThrow())).ToList();
            }

            JsonResult result;

            // The parameters panel gets SelectListItem entries with the id as string value, while
            // the combobox gets its own suggestion model; only the combobox honours the text
            // filter.
            if (fromParameters)
            {
                var resultList = new List<SelectListItem>();

                foreach (var domain in domains)
                {
                    var item = new SelectListItem(domain.GetLabel(), domain.Id.GetValueOrThrow().ToString());
                    resultList.Add(item);
                }

                result = new JsonResult(resultList);
            }
            else
            {
                var resultList = new List<ComboboxSuggestionImpactAnalysisViewModel>();

                foreach (var domain in domains)
                {
                    resultList.Add(new ComboboxSuggestionImpactAnalysisViewModel(domain.GetLabel(), domain.Id.Value));
                }

                if (!string.IsNullOrEmpty(text))
                {
                    // Case-insensitive substring match by lower-casing both sides: text "fin"
                    // keeps "Finance" and "Refining" but drops "Sales". Null or empty text returns
                    // every domain.
                    resultList = resultList.Where(d => d.Text.ToLower().IndexOf(text.ToLower()) >= 0).ToList();
                }

                result = new JsonResult(resultList);
            }
            return result;
        }

        /// <summary>
        /// Gets the metadata types list (to display in the legend)
        /// </summary>
        /// <param name="metadataTypeIds">ids of metadata types</param>
        /// <returns>json out the metadata types list</returns>
        public JsonResult GetMetadataTypeListFromLegend(List<long> metadataTypeIds)
        {
            // Ordered by family display order, then category order, then type order; types without
            // a category have null keys at the first two levels, which the default comparer sorts
            // before any value, so they come first.
            var metadataTypes = _metadataTypeService.GetByIds(metadataTypeIds)
                .OrderBy(mt => mt.MetadataCategory?.MetadataFamily.DisplayOrder)
                .ThenBy(mt => mt.MetadataCategory?.DisplayOrder)
                .ThenBy(mt => mt.DisplayOrder);

            var list = new List<object>();
            foreach (var metadataType in metadataTypes)
            {
                // Each legend entry carries the type id, translated label, picture URI and colour;
                // Category stays null for types without a category.
                var data = new
                {
                    MetadataTypeId = metadataType.Id,
                    Label = metadataType.GetLabel(),
                    PictureUri = _metadataTypePictureService.GetPictureFor(metadataType),
                    BackgroundColor = _metadataTypeColorService.GetMetadataTypeColor(metadataType),
                    Category = metadataType.MetadataCategory?.GetLabel(),
                };

                list.Add(data);
            }

            var jsonResult = new JsonResult(list);

            return jsonResult;
        }

        /// <summary>
        /// Shows metadata parameters
        /// </summary>
        /// <param name="metadataTypeIds">ids of metadata types</param>
        /// <param name="metadataId">Id of the metadata instance</param>
        /// <param name="domainIds">Ids of domains</param>
        /// <returns>a redirection to _MetadataParameters partial view</returns>
        [HttpPost]
        public IActionResult ShowParameters(
            [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds,
            long metadataId,
            [ModelBinder(typeof(LongArrayModelBinder))] List<long> domainIds)
        {
            // The loaded instance's type id is passed to DefineParameters as the active type, next
            // to the type ids and domain ids the request sent.
            var metadataInstance = _metadataInstanceService.GetById(metadataId, false, false);

            var metadataParameters = DefineParameters(
                    metadataTypeIds: metadataTypeIds,
                    metadataTypeId: metadataInstance.MetadataTypeId.Value,
                    domainIds: domainIds);

            return PartialView("_ParametersImpactAnalysis", metadataParameters);
        }

        [HttpPost]
        public IActionResult ImpactAnalysisInstanceAction(ImpactAnalysisInstanceViewModel impactAnalysisViewModel, bool saveOnlyInformation = false)
        {
            // Builds the entity from the posted model (new or existing, full or information-only;
            // see BuildImpactAnalysisInstance) and saves it as the current user, who must be
            // resolvable or the request throws.
            var impactAnalysisInfo = BuildImpactAnalysisInstance(impactAnalysisViewModel, saveOnlyInformation);

            var operationResult = _impactAnalysisManagementService.SaveOrUpdate(impactAnalysisInfo, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));

            // The outcome code is turned into a translated label by its enum name, and Type is
            // "error" or "success" from IsError, so failures are reported in the JSON body rather
            // than through the HTTP status.
            var resultJson = new JsonResult(new
            {
                ImpactAnalysisInstanceId = operationResult.ImpactAnalysisInstanceId,
                Result = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", operationResult.Result.ToString()),
                Type = operationResult.IsError ? "error" : "success",
            });
            return resultJson;
        }

        [HttpGet]
        public IActionResult ImpactAnalysisInstanceCreate(long metadataId)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            // A blank model in create mode tied to the metadata instance; CanPusblish reflects
            // whether the current rights allow publishing, and nothing is stored until
            // ImpactAnalysisInstanceAction is posted.
            var impactAnalysisViewModel = new ImpactAnalysisInstanceViewModel() { CreateMode = true };
            impactAnalysisViewModel.MetadataId = metadataId;
            impactAnalysisViewModel.CanPusblish = _impactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            return PartialView("_ImpactAnalysisInstanceAction", impactAnalysisViewModel);
        }

        [HttpGet]
        public IActionResult ImpactAnalysisInstanceDetails(long impactAnalysisId)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
            var impactAnalysisViewModel = new ImpactAnalysisInstanceViewModel() { CreateMode = false };
            // A missing instance becomes an error notification plus a redirect to the Errors
            // controller's Error action instead of the partial view.
            var impactAnalysisInstance = _impactAnalysisService.GetById(impactAnalysisId, true, true);

            if (impactAnalysisInstance == null)
            {
                var label = _translationProvider.GetLabelFormat("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisNotExist", impactAnalysisId);
                var notificationMessage = new UserNotification("error", label);
                _userNotificationManager.RegisterNotification(notificationMessage);
                return RedirectToAction("Error", "Errors", new { errorMessage = string.Empty, displayLeftMenu = true });
            }

            impactAnalysisViewModel.Load(impactAnalysisInstance, _userService, _userPictureService);

            bool allowExtendedToPublish = _impactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            bool allowExtendedToDeletePublish = _impactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);

            // CanEdit uses the deletion rule: the management service decides from the instance,
            // the user and both publish rights whether this user may change it.
            impactAnalysisViewModel.CanEdit = _impactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(impactAnalysisInstance, userId, allowExtendedToPublish, allowExtendedToDeletePublish);
            impactAnalysisViewModel.CanPusblish = allowExtendedToPublish;
            return PartialView("_ImpactAnalysisInstanceAction", impactAnalysisViewModel);
        }

        public IActionResult ImpactAnalysisInstanceDelete(long id)
        {
            // The deletion is logical and done by the management service as the current user; its
            // result comes back in the same JSON shape as a save, with id, translated outcome and
            // error or success type.
            var impactAnalysisInstance = _impactAnalysisService.GetById(id, false, false);

            var impactAnalysisInstanceResult = _impactAnalysisManagementService.LogicalDelete(impactAnalysisInstance, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));

            var resultJson = new JsonResult(new
            {
                ImpactAnalysisInstanceId = impactAnalysisInstanceResult.ImpactAnalysisInstanceId,
                Result = UITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", impactAnalysisInstanceResult.Result.ToString()),
                Type = impactAnalysisInstanceResult.IsError ? "error" : "success",
            });
            return resultJson;
        }

        /// <summary>
        /// Build an impact analysis instance from the parameters models
        /// </summary>
        /// <param name="impactAnalysisViewModel">model for impact analysis intance</param>
        /// <param name="onlyInformation">Indicate if only the information needs to be saved.</param>
        /// <returns>The impact analysi instance</returns>
        protected ImpactAnalysisInstance BuildImpactAnalysisInstance(ImpactAnalysisInstanceViewModel impactAnalysisViewModel, bool onlyInformation)
        {
            // Starts true so content is serialized for every new instance and for full updates;
            // only an information-only update of an existing instance clears it.
            bool isToSerializeData = true;
            ImpactAnalysisInstance impactAnalysisInstance;
            // A new instance takes its metadata id, description and published flag from the post;
            // onlyInformation has no effect on this branch.
            if (impactAnalysisViewModel.IsNew)
            {
                impactAnalysisInstance = new ImpactAnalysisInstance(_metadataInstanceService);
                impactAnalysisInstance.MetadataInstanceId = impactAnalysisViewModel.MetadataId;
                impactAnalysisInstance.Description = impactAnalysisViewModel.Description;
                impactAnalysisInstance.IsPublished = impactAnalysisViewModel.Published;
            }
            else
            {
                // An existing instance is reloaded by its id, which must be present. Description
                // and published flag are copied only in the information-only case; a full update
                // replaces the content but keeps the stored description and flag.
                impactAnalysisInstance = _impactAnalysisService.GetById(impactAnalysisViewModel.Id.GetValueOrThrow("Unable to resolve impact analysis instance"), false, true);
                if (onlyInformation)
                {
                    impactAnalysisInstance.Description = impactAnalysisViewModel.Description;
                    impactAnalysisInstance.IsPublished = impactAnalysisViewModel.Published;
                    isToSerializeData = false;
                }
            }

            if (isToSerializeData)
            {
                // The whole diagram is replaced, not merged: links, nodes, type ids and domain ids
                // from the post are packed into one content object and serialized into
                // ContentDataJson.
                var impactAnalysisContentData = new ImpactAnalysisContentData
                {
                    Links = impactAnalysisViewModel.Links,
                    Nodes = impactAnalysisViewModel.Nodes,
                    MetadataTypeIds = impactAnalysisViewModel.MetadataTypeIds,
                    DomainIds = impactAnalysisViewModel.DomainIds,
                };

                impactAnalysisInstance.ContentDataJson = impactAnalysisContentData.GetSerializeContent();
            }

            return impactAnalysisInstance;
        }

        /// <summary>
        /// Gets the list of impac analysis for a metadata
        /// </summary>
        /// <param name="metadataId">Metadata id</param>
        /// <returns>The a partial view of all instances of the impact analysis (published and not published)</returns>
        [HttpGet]
        public IActionResult GetListOfImpactAnalysisForMetadata(long metadataId)
        {
            // Get  all instances of the impact analysis linked to the metadataid
            var impactAnalysisInstancesPublished = _impactAnalysisManagementService.GetImpactAnalysisInstancesPublishedForMetadata(metadataId);

            // Two separate queries: diagrams published for this metadata, and diagrams belonging
            // to the current user, who must be resolvable.
            var impactAnalysisInstancesForUser = _impactAnalysisManagementService.GetImpactAnalysisInstancesForUserMetadata(metadataId, NavigationContextManager.UserId.GetValueOrThrow("unable to resolve active user"));

            var loadingImpactAnalysisInstancesViewModel = new LoadingImpactAnalysisInstancesViewModel();
            // BuildDiagramsModels is a lazy iterator, so ToList is what actually runs the
            // per-diagram loading; the ForUser flag records which list each model came from.
            loadingImpactAnalysisInstancesViewModel.ImpactAnalysisInstancesPublished = BuildDiagramsModels(impactAnalysisInstancesPublished, false).ToList();

            loadingImpactAnalysisInstancesViewModel.ImpactAnalysisInstancesForUser = BuildDiagramsModels(impactAnalysisInstancesForUser, true).ToList();

            return PartialView("_LoadingImpactAnalysisInstanceImpactAnalysis", loadingImpactAnalysisInstancesViewModel);
        }

        private void SaveActionTracking(long metadataId, long impactAnalysisId)
        {
            // Track action infos
            var context = this._contextManagementService.GetContextByName("Impact Analysis");
            // Tracking depends on a context record named "Impact Analysis"; without it the miss is
            // logged and the method returns, so a missing context never fails the diagram load.
            if (context == null)
            {
                Logger.Error("Loading impact analysis not tracked cause the context is not defined - InternalName : Impact Analysis");
                return;
            }

            // The tracked URL is the current request's encoded URL with "/" and the diagram id
            // appended, so loading diagram 7 is stored as that URL followed by "/7".
            ActionTracking actionTracking = new ActionTracking(this._metadataInstanceService, this._sessionService, this._contextService)
            {
                ContextId = context.Id,
                SessionId = NavigationContextManager.CurrentSessionUserId,
                MetadataInstanceId = metadataId,
                UrlAction = string.Format("{0}/{1}", Request.GetEncodedUrl(), impactAnalysisId),
            };

            // A failed save is only logged; the caller gets nothing back and carries on.
            var trackingResult = _actionTrackingManagementService.Save(actionTracking);
            if (trackingResult.IsSuccess)
            {
                Logger.Debug("Loading impact analysis tracked successfully");
            }
            else
            {
                Logger.Error("An error occurred while tracking the Loading impact analysis");
            }
        }

        /// <summary>
        /// Action when loading impactanalysis from state
        /// </summary>
        /// <param name="impactAnalysisId"> ID of ImpactAnalysis Instance to Load</param>
        /// <returns>Json containing nodes and links for the impact analysis</returns>
        [HttpPost]
        public IActionResult GetImpactAnalysisInstance(long impactAnalysisId)
        {
            // Loaded with both flags true because ContentData and MetadataInstance are read below.
            // A missing or logically deleted diagram, like the two access refusals that follow,
            // yields a JSON object holding only messageError rather than an HTTP error, so callers
            // must check for that property.
            var impactAnalysisInstance = _impactAnalysisService.GetById(impactAnalysisId, true, true);

            if ((impactAnalysisInstance == null) || (impactAnalysisInstance.IsDeleted == true))
            {
                var impactAnalysislabel = _translationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisNotExist");
                return new JsonResult(new
                {
                    messageError = impactAnalysislabel,
                });
            }

            CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

            // Test right on metadata instance
            var metadataNavigationRightOk = CheckNavigationRights(navigationRights, impactAnalysisInstance.MetadataInstance);
            // First gate is the diagram's root metadata instance: without read rights on it
            // through an active role, nothing of the diagram is returned.
            if (metadataNavigationRightOk == false)
            {
                var notAccessibleimpactAnalysislabel = _translationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisMetadataNotAccessible");
                return new JsonResult(new
                {
                    messageError = notAccessibleimpactAnalysislabel,
                });
            }

            // Unpublished diagrams are returned only to their creator; published ones pass for any
            // user who passed the root check.
            var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");

            // Test if impactAnalsyis instance not published creator
            if (impactAnalysisInstance.IsPublished == false && impactAnalysisInstance.CreationUserId != userId)
            {
                var notAccessibleimpactAnalysislabel = _translationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisNotAccessible");
                return new JsonResult(new
                {
                    messageError = notAccessibleimpactAnalysislabel,
                });
            }

            // Compute nodes
            Dictionary<long, ImpactAnalysisNodeData> metadataIdsWithData = new Dictionary<long, ImpactAnalysisNodeData>();
            // Saved nodes are split into metadata nodes (kept both as a map by id for rebuilding
            // and as originNodes), group nodes and limit-children group nodes; the counters
            // collect saved items that could not be shown.
            List<ImpactAnalysisNodeData> groupNodesData = new List<ImpactAnalysisNodeData>();
            List<ImpactAnalysisNodeData> limitChildenGroupNodesData = new List<ImpactAnalysisNodeData>();
            List<ImpactAnalysisNodeData> tempMetadataNodesData = new List<ImpactAnalysisNodeData>();
            long cptMetadataNoAccess = 0;
            long cptMetadataDeleted = 0;
            var userCanPublish = this._impactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            var userCanDeletePublish = this._impactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);
            // canSave in the response is the same answer as whether this user may delete the
            // diagram.
            var userCanDeleteInstance = this._impactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(impactAnalysisInstance, userId, userCanPublish, userCanDeletePublish);

            foreach (var element in impactAnalysisInstance.ContentData.Nodes)
            {
                // A node counts as metadata only if it is neither kind of group and its key is not
                // "Legend"; the legend node matches none of the branches below and is not
                // returned.
                if (element.IsGroup == false && element.IsLimitChildGroup == false && element.Key != "Legend")  // temp node data with metadata
                {
                    long tempId = 0;
                    // The key's first character is dropped and the rest parsed, so key "M42" gives
                    // id 42; keys whose remainder is not a number are skipped. When the same id
                    // appears twice, only the first node is kept.
                    if (long.TryParse(element.Key.Substring(1), out tempId))
                    {
                        // can't be two times available in an impact analysis : create === delete
                        if (metadataIdsWithData.ContainsKey(tempId) == false)
                        {
                            metadataIdsWithData.Add(tempId, element);
                            tempMetadataNodesData.Add(element);
                        }
                    }
                }
                else if (element.IsGroup == true)
                {
                    // A node flagged both as group and as limit-children group lands only here,
                    // because this branch is tested first.
                    groupNodesData.Add(element);
                }
                else if (element.IsLimitChildGroup == true)
                {
                    limitChildenGroupNodesData.Add(element);
                }
            }

            // For each metadataId, recover node with value
            var nodesForImpactAnalysisInstance = this.GetNodesForImpactAnalysisInstance(metadataIdsWithData, impactAnalysisInstance.ContentData.MetadataTypeIds, ref cptMetadataNoAccess, ref cptMetadataDeleted);

            // Compute links
            long cptAssociationDeleted = 0;
            List<ImpactAnalysisLinkData> linksDataToDisplay = new List<ImpactAnalysisLinkData>();
            // Links are optional in stored content; with none, the response has an empty links
            // list and a zero deleted-association count.
            if (impactAnalysisInstance.ContentData.Links != null)
            {
                // Links with id 0 have no stored association and are always kept; every other link
                // survives only if its association comes back from the database and is not
                // deleted.
                var assosIdsForImpactAnalysisInstance =  impactAnalysisInstance.ContentData.Links.Where(l => l.Id != 0).Select(l => l.Id).ToList();
                var associationInstancefromContent = this._associationInstanceService.GetByIdsFromDataBase(assosIdsForImpactAnalysisInstance);
                var allAssocationInstanceIdsNotDeleted = associationInstancefromContent.Where(ai => !ai.IsDeleted).Select(ai => ai.Id).ToList();
                linksDataToDisplay = impactAnalysisInstance.ContentData.Links.Where(
                    l => allAssocationInstanceIdsNotDeleted.Contains(l.Id) || l.Id == 0)
                    .ToList();

                // Refreshes the reference-data category and flags of the kept links in place
                // before they are returned.
                this.ManageReferenceDataForAssociation(linksDataToDisplay);
                // Counts dropped links: 10 saved links, of which 2 have id 0 and 3 point to
                // deleted associations, leave 7 displayed and report 3.
                cptAssociationDeleted = impactAnalysisInstance.ContentData.Links.Count - linksDataToDisplay.Count;
            }

            // Update visualization history if impact analysis is published
            if (impactAnalysisInstance.IsPublished == true)
            {
                // Viewing history is recorded only for published diagrams; a creator opening an
                // unpublished one leaves no entry.
                this._impactAnalysisVisualizationHistoryManagement.AddTrackingVisualization(impactAnalysisId, userId);
            }

            // Tracking runs only after every check passed, so refused or missing diagrams are
            // never tracked.
            this.SaveActionTracking((long)impactAnalysisInstance.MetadataInstanceId, impactAnalysisId);

            // nodes holds the rebuilt current nodes and originNodes the saved ones; the three
            // counters report how many saved items were dropped and for which reason.
            var result = new JsonResult(new
            {
                nodes = nodesForImpactAnalysisInstance,
                originNodes = tempMetadataNodesData,
                nodeGroups = groupNodesData,
                nodeLimitChildGroups = limitChildenGroupNodesData,
                links = linksDataToDisplay,
                noAccessMetadataCount = cptMetadataNoAccess,
                metadataDeletedCount = cptMetadataDeleted,
                associationDeletedCount = cptAssociationDeleted,
                metadataTypeIds = impactAnalysisInstance.ContentData.MetadataTypeIds,
                domainIds = impactAnalysisInstance.ContentData.DomainIds,
                canSave = userCanDeleteInstance,
            });
            return result;
        }

        private void ManageReferenceDataForAssociation(List<ImpactAnalysisLinkData> linksToLoad)
        {
            // Only SourceTarget and SourceTargetReferenceData links are reclassified; their
            // associations are fetched in one batch and each is asked again for a metadata id
            // tagged as reference data, so the stored category is overwritten by the current
            // state.
            var linkIdsToLoad = linksToLoad.Where(l => l.Category == "SourceTarget" || l.Category == "SourceTargetReferenceData").Select(l => l.Id).ToList();
            var instances = this._associationInstanceService.GetByIdsFromDataBase(linkIdsToLoad).ToList();
            foreach (var linkToLoad in linksToLoad)
            {
                if (linkToLoad.Category == "SourceTarget" || linkToLoad.Category == "SourceTargetReferenceData")
                {
                    var associationInstance = instances.FirstOrDefault(a => a.Id.Value == linkToLoad.Id);
                    // A link whose association is not returned keeps its saved category and flags
                    // untouched.
                    if (associationInstance == null)
                    {
                        continue;
                    }

                    long? refDataMetadataId = this._associationInstanceManagementService.GetMetadataTaggedAsReferenceData(associationInstance);
                    bool isReferenceData = refDataMetadataId is not null;

                    linkToLoad.Category = isReferenceData ? "SourceTargetReferenceData" : "SourceTarget";
                    linkToLoad.IsReferenceData = isReferenceData;
                    // The reference-data metadata is written as "M" plus its id, so 42 becomes
                    // "M42"; without reference data it is the empty string.
                    linkToLoad.MetadataAsReferenceData = isReferenceData ? "M" + refDataMetadataId.ToString() : "";
                }
            }
        }

        /// <summary>
        /// Rebuilds saved metadata nodes from current data: each id passes existence, deletion,
        /// rights and workflow-state checks in that order, and each failure increments one of the
        /// caller's counters through ref, except missing instances, which are only logged.
        /// </summary>
        private List<GraphNodeModel> GetNodesForImpactAnalysisInstance(Dictionary<long, ImpactAnalysisNodeData> metadataIdsWithData, List<long> metadataTypeIds, ref long cptNoAccessMetadata, ref long cptMetadataDeleted)
        {
            CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

            // Workflow states the current user may see; an instance in any other state is counted
            // as not accessible.
            var allowedStateIds = _workflowEngine.GetAllowedState(NavigationContextManager.User);
            List<GraphNodeModel> nodesResult = new List<GraphNodeModel>();
            var fieldValueEvaluator = GetImpactAnalysisFieldValueEvaluator(navigationRights);

            // get metadata
            var metadadaInstances = _metadataInstanceService.GetByIdsFromDataBaseWithDeletedInstances(metadataIdsWithData.Keys.ToList());

            // for each metadata, test right + build Node
            foreach (var metadataIdWithData in metadataIdsWithData)
            {
                var metadataId = metadataIdWithData.Key;
                var nodeData = metadataIdWithData.Value;
                // The batch above also returns deleted instances, which is what lets them be
                // counted as deleted; an id absent from the batch is only logged.
                var metadata = metadadaInstances.Where(m => m.Id == metadataId).FirstOrDefault();
                if (metadata == null)
                {
                    Logger.Warn("Impact analysis loading diagram with metadata instance not found - MetadataId : " + metadataId);
                    continue;
                }

                if (metadata.IsDeleted == true)
                {
                    cptMetadataDeleted++;
                    continue;
                }

                // Test right on metadata instance
                if (CheckNavigationRights(navigationRights, metadata) == false)
                {
                    cptNoAccessMetadata++;
                    continue;
                }

                // Instances without a state skip this filter; one with a state passes only if its
                // state id is in the allowed list.
                if (metadata.State != null && !allowedStateIds.Contains(metadata.StateId.GetValueOrThrow()))
                {
                    cptNoAccessMetadata++;
                    continue;
                }

                // A fresh graph is built around each instance with the diagram's saved type ids,
                // no search direction, depth 0 and no child limit, and only the node whose id
                // equals the saved node key is taken from it.
                var graph = _impactAnalysisGraphLoadingService.GetGraph(metadata, metadataTypeIds.ToList(), NavigationContextManager.User, fieldValueEvaluator, NavigationContextManager.ActiveLanguage, LanguageService.GetDefaultLanguageId(), null, 0, true, null, isNewImpactAnalysis: true);
                var nodeInGraph = graph.Nodes.Where(n => n.Id == nodeData.Key).FirstOrDefault();
                // When the graph has no node with the saved key, the saved node is dropped without
                // being counted.
                if (nodeInGraph != null)
                {
                    nodeInGraph.UrlProvider = _metadataUrlProvider.ComputeRedirectUrl(metadata, _activeUserRightsProvider.GetNavigationRights(false), preferredRedirectionMode: MetadataRedirectionModes.PortalSheet);
                    nodesResult.Add(nodeInGraph);
                }
            }

            return nodesResult;
        }

        /// <summary>
        /// Resolves an evaluator from the services and sets it to ImpactAnalysis mode with the
        /// given rights and current user, the same setup the page action performs inline.
        /// </summary>
        private IFieldValueEvaluator GetImpactAnalysisFieldValueEvaluator(CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights)
        {
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.ImpactAnalysis, new CalreVik.BLL.Services.Security.UserRights(navigationRights), NavigationContextManager.User);
            return fieldValueEvaluator;
        }

        /// <summary>
        /// Grants access when some read right in the instance's domain belongs to an active role
        /// and matches the instance's type. With rights (domain 5, role 1, type 9) and (domain 5,
        /// role 2, type 3) and only role 1 active, a type 9 instance in domain 5 passes and a type
        /// 3 one fails; rights in other domains never count.
        /// </summary>
        private bool CheckNavigationRights(CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights, MetadataInstance metadata)
        {
            var domainId = metadata.GetDomainId();
            var aggregationDomainRights = navigationRights.AllUserDomainRoleMetadataRights
                .Where(drmr => drmr.DomainId == domainId && drmr.AllowRead).ToList();

            var activeRoles = NavigationContextManager.SelectedRoleIds;
            var activeRoleForMetadataDomain = aggregationDomainRights.Where(drmr => activeRoles.Contains(drmr.RoleId.Value)).Select(drmr => drmr.RoleId.Value).Distinct();

            var metadataMatchingRightsInDomain = aggregationDomainRights
               .Any(drmr => activeRoleForMetadataDomain.Contains(drmr.RoleId.Value) && drmr.MetadataTypeId == metadata.MetadataTypeId && drmr.AllowRead);

            return metadataMatchingRightsInDomain;
        }

        /// <summary>
        /// Lazy iterator: each diagram is loaded into its view model through Load with the user and
        /// user picture services only when enumerated; ForUser records the list it belongs to.
        /// </summary>
        private IEnumerable<ImpactAnalysisInstanceViewModel> BuildDiagramsModels(List<ImpactAnalysisInstance> diagrams, bool forUser)
        {
            foreach (var diagram in diagrams)
            {
                var viewModel = new ImpactAnalysisInstanceViewModel() { ForUser = forUser };
                viewModel.Load(diagram, _userService, _userPictureService);
                yield return viewModel;
            }
        }

        /// <summary>
        /// Gets the nodes and links for diagram (with GODJ library)
        /// </summary>
        /// <param name="metadataId">The metadata id linked to the first group</param>
        /// <param name="metadataTypeIds">The metadata type ids</param>
        /// <param name="searchDirection">The search direction (can be undefined)</param>
        /// <param name="limitChildren">The maximum number of metadata to display in a metadata type group (less or equal than ApplicationSettingService.ElementLimitChildren)</param>
        /// <param name="displayLegend">Indicate if Legend node is displayed or not</param>
        /// <param name="xIndex">the index y matrix</param>
        /// <param name="yIndex">the index y matrix</param>
        /// <param name="deepness">the deepness used when bidirectional search is activated</param>
        /// <returns>A ird with nodes and links properties (and optionnaly total number of links and limits per metadata type)</returns>
        public JsonResult GetNodesAndLinksDataGoJS(long metadataId, [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds, string searchDirection, short limitChildren = 20, bool displayLegend = true, long? xIndex = null, long? yIndex = null, short deepness = 5)
        {
            try
            {
                // Access to the starting instance is checked first; refusal is returned as a
                // messageError JSON object, not as an exception.
                var navigationRightData = this.ActiveUserRightsProvider.GetNavigationRights(false);
                var metadataInstance = _metadataInstanceService.GetById(metadataId, false, false);
                if (CheckNavigationRights(navigationRightData, metadataInstance) == false)
                {
                    var notAccessibleimpactAnalysislabel = _translationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "impactAnalysisMetadataNotAccessible");
                    return new JsonResult(new
                    {
                        messageError = notAccessibleimpactAnalysislabel,
                    });
                }

                // Unlike the rebuild of a saved diagram, this passes the request's search
                // direction, depth, legend flag and child limit, and the final true marks a new
                // impact analysis; defaults are depth 5 and child limit 20.
                var graph = _impactAnalysisGraphLoadingService.GetGraph(metadataInstance, metadataTypeIds.ToList(), NavigationContextManager.User, GetImpactAnalysisFieldValueEvaluator(navigationRightData), NavigationContextManager.ActiveLanguage, LanguageService.GetDefaultLanguageId(), searchDirection, deepness, displayLegend, limitChildren, true);

                // Every node then gets its sheet URL, or an empty string when its id is not a
                // metadata id.
                DefineUrlProvider(graph);

                // Used by GoJS
                var result = new JsonResult(new
                {
                    nodes = graph.Nodes,
                    links = graph.Links,
                });

                return result;
            }
            catch (Exception ex)
            {
                // Failures are logged with the metadata id and rethrown with a bare throw, which
                // keeps the original stack trace and still lets the framework report the error.
                Logger.Error(ex, "Error => metadataId : " + metadataId + " - Message : " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the nodes and links for a metadata group (used for impact analysis diagram (with GODJ library) when metadatas is more than limitChildren
        /// </summary>
        /// <param name="blocId">The id of bloctype linked to the metadata group (composed of : MetadataTypeId, EntityFieldName, SearchDirection and MetadataType)</param>
        /// <param name="metadataTypeIds">The metadata type ids</param>
        /// <param name="linkType">Type of the link menu opened</param>
        /// <param name="attachedMetadataId">Metadata id of instance associated to the group (to be used when searching for metadata linked to group)</param>
        /// <param name="searchDirection">The search direction (can be undefined)</param>
        /// <returns>A ird with nodes and links properties</returns>
        public JsonResult GetNodesAndLinksForBlocGoJS(string blocId, [ModelBinder(typeof(LongArrayModelBinder))] List<long> metadataTypeIds, string linkType, long attachedMetadataId, string searchDirection)
        {
            try
            {
                // The bloc id is a '|'-separated list whose every part must parse as a long, so
                // "12|3|1" gives [12, 3, 1]; any non-numeric part throws a FormatException, which
                // is logged with the raw bloc id and rethrown.
                var blocIdSplitted = blocId.Split('|');
                List<long> blocIdParts = blocIdSplitted.Select(long.Parse).ToList();

                // Loads nodes and links for the group node described by the bloc id parts,
                // attached to attachedMetadataId, with the same user, languages and
                // ImpactAnalysis-mode evaluator as the full graph call.
                var graph = _impactAnalysisGraphLoadingService.GetNodeAndLinksForMetadataGroupNode(blocIdParts, metadataTypeIds.ToList(), linkType, attachedMetadataId, searchDirection, true, NavigationContextManager.User,
                    GetImpactAnalysisFieldValueEvaluator(ActiveUserRightsProvider.GetNavigationRights(false)), NavigationContextManager.ActiveLanguage, LanguageService.GetDefaultLanguageId());

                DefineUrlProvider(graph);

                // Used by GoJS
                var result = new JsonResult(new
                {
                    Nodes = graph.Nodes,
                    Links = graph.Links,
                });

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error => blocID : " + blocId + " - Message : " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets and builds the parameters of the search
        /// </summary>
        /// <param name="metadataTypeIds">the ids of the metadata types loaded in the graph</param>
        /// <param name="metadataTypeId">metadata type of the loading instance</param>
        /// <param name="domainIds">the ids of the domains loaded in the graph</param>
        /// <returns>A model containing the search parameters</returns>
        private ParameterImpactAnalysisViewModel DefineParameters(List<long> metadataTypeIds, long metadataTypeId, List<long> domainIds)
        {
            // Parameters model
            var model = new ParameterImpactAnalysisViewModel();

            // The domain ids passed in become the selectable list as given, and the model is
            // marked for the parameters panel.
            model.DomainsContext = DefineDomainsSelectable(domainIds, true);

            // Get all metadata categories and sort by superFamily
            model.MetadataCategories = DefineMetaCategories(metadataTypeIds, metadataTypeId);

            return model;
        }

        /// <summary>
        /// Gets and builds the metadatacategories for the search parameters
        /// </summary>
        /// <param name="metadataTypeIds">the ids of metadata types selected</param>
        /// <param name="activeMetadataTypeId">the id of the metadata type related to the node with tthe akt</param>
        /// <returns>list of metadata categories</returns>
        private List<MetadataCategoryForMetaModelViewModel> DefineMetaCategories(List<long> metadataTypeIds, long activeMetadataTypeId)
        {
            List<MetadataCategoryForMetaModelViewModel> metadataCategories = new List<MetadataCategoryForMetaModelViewModel>();

            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var activeRoles = NavigationContextManager.SelectedRoleIds;

            // Same readable-type computation as the page action, so the panel only offers types
            // the active roles can read.
            var metadataTypesWithAccess = navigationRights.AllUserDomainRoleMetadataRights
                .Where(drmr => activeRoles.Contains(drmr.RoleId.Value) && drmr.AllowRead)
                .Select(drmr => _metadataTypeService.GetById(drmr.MetadataTypeId.Value, false, false)).Distinct().ToList();

            // Categories keep the order the service returns; a category is included only if at
            // least one of its readable types is visible.
            foreach (var metadataCategory in this._metadataCategoryManagementService.GetAllOrderedForLicensing())
            {
                var metadataTypesOfCurrentCategory = metadataTypesWithAccess.Where(mt => mt.MetadataCategoryId == metadataCategory.Id && mt.IsVisible).ToList();

                if (metadataTypesOfCurrentCategory.Count > 0)
                {
                    MetadataCategoryForMetaModelViewModel metadataCategoryViewModel = new MetadataCategoryForMetaModelViewModel(this._metadataTypeService);
                    metadataCategoryViewModel.LoadFromMetadataCategory(metadataCategory, metadataTypesOfCurrentCategory, metadataTypeIds, activeMetadataTypeId, this._applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", true));

                    // A category stays checked only when all its types are checked; a single
                    // unchecked type clears the category flag.
                    if (metadataCategoryViewModel.MetadataTypes.Any(mt => !mt.Checked))
                    {
                        metadataCategoryViewModel.Checked = false;
                    }

                    metadataCategories.Add(metadataCategoryViewModel);
                }
            }

            return metadataCategories;
        }

        private DomainImpactAnalysisViewModel DefineDomainsSelectable(List<long> domainIds = null, bool forParameters = false, bool isNew = false, bool forImport = false)
        {
            var model = new DomainImpactAnalysisViewModel() { IsNew = isNew, ForImport = forImport, ForParameters = forParameters };

            // A null list means all domain ids of the active roles, each once, and any missing
            // domain id throws; a non-null list, even an empty one, is used as given.
            if (domainIds == null)
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
                var roleIds = NavigationContextManager.SelectedRoleIds;
                var domainsIds = navigationRights.AllUserRoleAndDomains.Where(urd => roleIds.Contains(urd.RoleId.Value)).Select(urd => urd.DomainId.GetValueOrThrow("Unable to resolve domain id")).Distinct().ToList();

                model.DomainsIdsSelectable = domainsIds;
            }
            else
            {
                model.DomainsIdsSelectable = domainIds;
            }

            return model;
        }

        /// <summary>
        /// Gets the svg version of nodes to display in the diagram
        /// </summary>
        /// <param name="svg">the svg code</param>
        /// <param name="metadataLabel">the metadata of the axe 1 node</param>
        /// <returns>a cs-text version of the svg</returns>
        [HttpPost]
        public IActionResult GetSvgDiagram(string svg, string metadataLabel)
        {
            // The posted SVG is parsed with XmlResolver set to null, so no external DTD or entity
            // is fetched while loading it.
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.LoadXml(svg);
            var root = xDoc.DocumentElement;
            // Matching on local-name() finds image elements whatever namespace prefix the document
            // uses.
            var images = root.SelectNodes("//*[local-name()='image']");
            foreach (XmlNode image in images)
            {
                // The first attribute whose name ends in "href" is taken, which covers both href
                // and prefixed forms such as xlink:href.
                XmlAttribute imagePathAttribute = this.GetImagePathAttributeFromSvgNode(image);
                if (imagePathAttribute != null)
                {
                    // fix cache images
                    var imagePath = this.CleanupSuffixOnPicturePathForSvg(imagePathAttribute.Value);

                    // The path's first character is dropped before combining with wwwroot under
                    // the working directory, so "/img/t.png" maps to wwwroot/img/t.png. The image
                    // is inlined only if the remainder is relative, contains no "..", and the file
                    // exists; otherwise the original reference stays.
                    string curDir = Directory.GetCurrentDirectory();
                    var relativeImagePath = imagePath.Substring(1);
                    var pathFile = Path.Combine(curDir, "wwwroot", relativeImagePath);
                    if (!Path.IsPathRooted(relativeImagePath) && !relativeImagePath.Contains("..") && _fileManager.Exists(pathFile))
                    {
                        byte[] imageArray = System.IO.File.ReadAllBytes(pathFile);
                        var base64ImageRepresentation = Convert.ToBase64String(imageArray);
                        // Builds a data URI from the file extension without its dot, so a .png
                        // file gives "data:image/png;charset=utf-8;base64," followed by the
                        // encoded file bytes.
                        var dataUri = "data:image/" + Path.GetExtension(pathFile).Substring(1) + ";charset=utf-8;base64," + base64ImageRepresentation;

                        // The new plain href is appended and the original attribute removed,
                        // leaving each inlined image with one reference that holds the data URI.
                        var dataHrefAttribute = xDoc.CreateAttribute("href");
                        dataHrefAttribute.Value = dataUri;
                        image.Attributes.Append(dataHrefAttribute);

                        // remove old href
                        image.Attributes.Remove(imagePathAttribute);
                    }
                }
            }

            // The download name carries the current local date as year, month and day digits.
            var fileName = $"diagram_{DateTime.Now.ToString("yyyyMMdd")}.svg";

            // The label is appended after inlining as the root's last child, so in SVG paint order
            // it is drawn on top of the diagram.
            AddMetadataLabelInSvg(xDoc, metadataLabel);

            var result = new JsonResult(new
            {
                content = xDoc.OuterXml,
                filename = fileName,
            });

            return result;
        }

        /// <summary>
        /// Returns null for an image without any href-like attribute, which the caller treats as
        /// nothing to inline.
        /// </summary>
        private XmlAttribute GetImagePathAttributeFromSvgNode(XmlNode node)
        {
            foreach (XmlAttribute att in node.Attributes)
            {
                if (att.Name.EndsWith("href"))
                {
                    return att;
                }
            }

            return null;
        }

        // Temporary fix to avoid cache images
        private string CleanupSuffixOnPicturePathForSvg(string path)
        {
            // Strips a trailing "?" followed by optional digits, so "/pics/a.png?1699" becomes
            // "/pics/a.png"; a query with other characters, or one not at the end, is left
            // untouched.
            return Regex.Replace(path, @"[?]\d*$", string.Empty);
        }

        private void AddMetadataLabelInSvg(XmlDocument xDoc, string metadataLabel)
        {
            var labelWithDate = this.DefineLabelToDisplayInSvg(metadataLabel);

            // Created in the root element's namespace so the text is an SVG element; an element in
            // no namespace would not be rendered as SVG text.
            XmlElement newElem = xDoc.CreateElement("text", xDoc.DocumentElement.NamespaceURI);
            XmlText text = xDoc.CreateTextNode(labelWithDate);
            newElem.AppendChild(text);
            XmlAttribute xAttributeX = xDoc.CreateAttribute("x");
            // Fixed placement near the top-left corner at 15,30 with a 20-unit Helvetica font.
            xAttributeX.Value = "15";
            newElem.Attributes.Append(xAttributeX);
            XmlAttribute xAttributeY = xDoc.CreateAttribute("y");
            xAttributeY.Value = "30";
            newElem.Attributes.Append(xAttributeY);
            XmlAttribute xAttributeS = xDoc.CreateAttribute("font-size");
            xAttributeS.Value = "20";
            newElem.Attributes.Append(xAttributeS);
            XmlAttribute xAttributeF = xDoc.CreateAttribute("font-family");
            xAttributeF.Value = "Helvetica";
            newElem.Attributes.Append(xAttributeF);
            xDoc.DocumentElement.AppendChild(newElem);
        }

        private string DefineLabelToDisplayInSvg(string metadataLabel)
        {
            // An English UI gives month/day/year, every other language day/month/year; the label
            // reads "<metadata label> - <date>".
            bool isEN = NavigationContextManager.ActiveLanguage.ISOName.ToLower() == "en";
            var dateFormat = isEN ? DateTime.Now.ToString("MM/dd/yyyy") : DateTime.Now.ToString("dd/MM/yyyy");

            var label = $"{metadataLabel} - {dateFormat}";
            return label;
        }

        private void DefineUrlProvider(GraphModel graph)
        {
            // add urlProvider
            foreach (GraphNodeModel node in graph.Nodes)
            {
                long metadataId;
                // Node ids that parse after their first character are treated as metadata ids and
                // get the portal sheet URL; other nodes, and ids with no instance, get an empty
                // string.
                if (long.TryParse(node.Id.Substring(1), out metadataId))
                {
                    // Each node triggers its own instance lookup and rights read, so cost grows
                    // with the node count.
                    var metadata = _metadataInstanceService.GetById(metadataId, false, false);
                    if (metadata != null)
                    {
                        node.UrlProvider = _metadataUrlProvider.ComputeRedirectUrl(metadata, _activeUserRightsProvider.GetNavigationRights(false), preferredRedirectionMode: MetadataRedirectionModes.PortalSheet);
                    }
                    else
                    {
                        node.UrlProvider = string.Empty;
                    }
                }
                else
                {
                    node.UrlProvider = string.Empty;
                }
            }
        }
    }
}
