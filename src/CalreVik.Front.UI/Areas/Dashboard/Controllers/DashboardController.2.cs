/*
 * Serves the dashboard page and the partial views and JSON it loads: statistics and a weekly graph
 * for the "Informations" metadata type, recent subscription events, the latest created and updated
 * instances, recent user comments and the user's open tasks. Most of the loading actions narrow
 * data the same way. They read the navigation rights cache, keep read rights for the requested
 * domains and the selected roles, and keep instances whose workflow state the workflow engine
 * allows for the acting user. Private helpers turn the filtered instances into view models, drop
 * items that have no consultation URL, then sort and cap the lists. A field value evaluator is set
 * to consultation mode with the user's rights before the subscription, live and task view models
 * are built from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Statistics;
using CalreVik.BLL.Services.Subscription;
using CalreVik.BLL.Services.UserComments;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Welcome;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Front.UI.Areas.Dashboard.Models;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.Front.BLL.Enums;
using CalreVik.Framework;
using NLog;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Services.Workflows;

namespace CalreVik.Front.UI.Areas.Dashboard.Controllers
{
    [Area("Dashboard")]
    public class DashboardController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUserCommentService _userCommentService;
        private readonly IUserService _userService;
        private readonly IUserPictureService _userPictureService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IStatisticsService _statisticsService;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IMetadataUrlProvider _metadataUrlProvider;
        private readonly IWelcomeService _welcomeService;
        private readonly IMetadataSubscriptionService _metadataSubscriptionService;
        private readonly IAssignmentService _assignmentService;
        private readonly ITaskService _taskService;
        private readonly IMetadataTaskService _metadataTaskService;
        private readonly IFieldService _fieldService;
        private readonly IDataTypeService _dataTypeService;
        private readonly IUserSecurityService _securityService;
        private readonly IUserCommentsRightService _userCommentsRightService;
        private readonly IUpdateWorkflowService _updateWorkflowService;
        private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        private readonly IMetadataInstanceSearchService _metadataSearchService;

        /// <summary>
        /// All collaborators arrive through constructor injection and are only stored. Apart from
        /// them the controller holds no per-instance state, so every action recomputes rights,
        /// roles and domains from the navigation context on each request.
        /// </summary>
        public DashboardController(IMetadataTypeService metadataTypeService, IMetadataInstanceService metadataInstanceService,
            IUserCommentService userCommentService, IUserService userService, IUserPictureService userPictureService,
            IWorkflowEngine workflowEngine, IStatisticsService statisticsService, ITagTransformationManager tagTransformationManager,
            IMetadataTypePictureService metadataTypePictureService, IMetadataUrlProvider metadataUrlProvider,
            IMetadataInstanceSearchService metadataSearchService, IWelcomeService welcomeService, IMetadataSubscriptionService metadataSubscriptionService,
            IAssignmentService assignmentService, ITaskService taskService, IMetadataTaskService metadataTaskService,
            IFieldService fieldService, IDataTypeService dataTypeService, IUserSecurityService securityService, IUserCommentsRightService userCommentsRightService,
            IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService) : base()
        {
            _metadataTypeService = metadataTypeService;
            _metadataInstanceService = metadataInstanceService;
            _userCommentService = userCommentService;
            _userService = userService;
            _userPictureService = userPictureService;
            _workflowEngine = workflowEngine;
            _statisticsService = statisticsService;
            _tagTransformationManager = tagTransformationManager;
            _metadataTypePictureService = metadataTypePictureService;
            _metadataUrlProvider = metadataUrlProvider;
            _metadataSearchService = metadataSearchService;
            _welcomeService = welcomeService;
            _metadataSubscriptionService = metadataSubscriptionService;
            _assignmentService = assignmentService;
            _taskService = taskService;
            _metadataTaskService = metadataTaskService;
            _fieldService = fieldService;
            _dataTypeService = dataTypeService;
            _securityService = securityService;
            _userCommentsRightService = userCommentsRightService;
            _updateWorkflowService = updateWorkflowService;
            _metadataInstanceHierarchyService = metadataInstanceHierarchyService;
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // The flags switch on the page chrome: help, the welcome message, tags under the
            // search bar and the right menu, which is given no context menu.
            var model = new DashboardViewModel
            {
                ActionLabel = "Index",
                ControllerLabel = "Dashboard",
                AreaLabel = "Dashboard",
                DisplayingHelp = true,
                DisplayingWelcomeMessage = true,
                DisplayingTagsBelowSearchBar = true,
                DisplayingRightMenu = true,
                RightMenuContext = RightMenuContextMenu.None
            };

            // Domain ids are computed once. They drive the Subjects right check and are also
            // placed on the model, so the view gets the same domain list the check used.
            var domainIds = GetActiveDomainIdsForPortal(rights);

            model.HasSubjectsRights = DefineRightSubject(rights, domainIds);
            model.DomainIds = domainIds;
            model.ActiveMenuPath = GetDashboardActiveMenu(rights);

            return View(model);
        }

        /// <summary>
        /// Returns true when at least one read right on the "Subjects" metadata type exists for a
        /// selected role in one of the given domains. RoleId and DomainId are read with .Value, so
        /// a right with a null role or domain throws instead of being skipped. Distinct and ToList
        /// only shape the list; only whether it is empty matters to the result.
        /// </summary>
        private bool DefineRightSubject(INavigationRightsCache rights, List<long> domainIds)
        {
            //Determine if an user has the right to view the subject metadata (in side the DashBoard)
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            var metadataTypeSubjects = _metadataTypeService.GetByName("Subjects");

            var allowReadOnSubject = rights.AllUserDomainRoleMetadataRights
                .Where(drmr => drmr.AllowRead && 
                               drmr.MetadataTypeId == metadataTypeSubjects.Id &&
                               selectedRoles.Contains(drmr.RoleId.Value) &&
                               domainIds.Contains(drmr.DomainId.Value))
                .Select(drmr => drmr.DomainId.Value)
                .Distinct()
                .ToList();

            return allowReadOnSubject.Any();
        }

        [HttpPost]
        public IActionResult LoadWelcomeMessage()
        {
            // Only the current welcome picture path and the acting user's first name are passed.
            // No rights or domain filtering happens in this action.
            var model = new DashboardWelcomeMessageModel
            {
                WelcomePicturePath = _welcomeService.GetActualWelcomePicture(),
                ActingUserName = NavigationContextManager.User.FirstName
            };

            return PartialView("~/Areas/Dashboard/Views/_WelcomeMessageView.cshtml", model);
        }

        [HttpPost]
        public IActionResult LoadStatistics(List<long> domainIds)
        {
            // When no domains are requested, nothing is loaded and the action returns null instead
            // of a partial view.
            if (domainIds.Any())
            {
                //Get all the workflow states the acting user is allowed to see
                var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

                var informationType = _metadataTypeService.GetByName("Informations");
                // The field returned for the Informations type is read through Id.Value, which
                // throws if that field has no id.
                var informationTitleField = _fieldService.GetDomainField(informationType);
                var titleFieldId = informationTitleField.Id.Value;

                // The six-month cut-off comes from the local clock, so it moves with every
                // request. The same value is passed on to GetStatisticsForDashboard.
                var lastSixMonths = DateTime.Now.AddMonths(-6);

                // Get the user rights only on allowed domains for portal
                var rights = ActiveUserRightsProvider.GetNavigationRights();
                var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

                //Only get metadata subjects in selects domains and roles
                var activeDomains = _securityService.GetOwnedRoleAndDomains(NavigationContextManager.User);
                // Owned role-domain pairs are narrowed to the requested domains and the selected
                // roles. Example: owned pairs (D1,R1), (D1,R2) and (D2,R1), with requested domains
                // [D1] and selected roles [R1], keep only (D1,R1).
                var allActiveDomainRoles = activeDomains.Where(dr => domainIds.Contains(dr.DomainId.Value) && selectedRoles.Contains(dr.RoleId.Value)).ToList();
                // A read right on Informations counts only when its exact domain and role pair is
                // among the kept pairs, not when the domain and the role each match separately.
                // The result is the distinct domain ids that instances are fetched from.
                var metadataSubjectsWithRightsForDomains = rights.AllUserDomainRoleMetadataRights
                    .Where(drmr => allActiveDomainRoles.Any(dr => dr.DomainId == drmr.DomainId && dr.RoleId == drmr.RoleId) && drmr.MetadataTypeId == informationType.Id && drmr.AllowRead)
                    .Select(drmr => drmr.DomainId.Value)
                    .Distinct()
                    .ToList();

                var metadataInstancesInformation = _metadataInstanceService.GetForSingleMetadataType(
                    informationType.Id.Value,
                    allowedStates,
                    metadataSubjectsWithRightsForDomains,
                    titleFieldId, // For the interface sorting in usermode
                    lastSixMonths).ToList();

                // GetStatisticsForDashboard filters again on deletion and requested domains. It
                // returns an empty model when the user has neither portal nor advanced module
                // access.
                var model = GetStatisticsForDashboard(metadataInstancesInformation, informationType, domainIds, lastSixMonths);

                return PartialView("~/Areas/Dashboard/Views/_MetadataInstanceStatistics.cshtml", model);
            }

            return null;
        }


        [HttpPost]
        public IActionResult LoadStatisticsGraph(List<long> domainIds)
        {
            if (domainIds.Any())
            {
                //Get all the workflow states the acting user is allowed to see
                var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

                var informationType = _metadataTypeService.GetByName("Informations");

                var lastSixMonths = DateTime.Now.AddMonths(-6);

                // Get the user rights only on allowed domains for portal
                var rights = ActiveUserRightsProvider.GetNavigationRights();
                var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

                //Only get metadata subjects in selects domains and roles
                var activeDomains = _securityService.GetOwnedRoleAndDomains(NavigationContextManager.User);
                var allActiveDomainRoles = activeDomains.Where(dr => domainIds.Contains(dr.DomainId.Value) && selectedRoles.Contains(dr.RoleId.Value)).ToList();
                var metadataSubjectsWithRightsForDomains = rights.AllUserDomainRoleMetadataRights
                    .Where(drmr => allActiveDomainRoles.Any(dr => dr.DomainId == drmr.DomainId && dr.RoleId == drmr.RoleId) && drmr.MetadataTypeId == informationType.Id && drmr.AllowRead)
                    .Select(drmr => drmr.DomainId.Value)
                    .Distinct()
                    .ToList();

                // This is the same fetch as in LoadStatistics, except that null is passed where
                // LoadStatistics passes the title field id.
                var metadataInstancesInformation = _metadataInstanceService.GetForSingleMetadataType(informationType.Id.Value,
                    allowedStates,
                    metadataSubjectsWithRightsForDomains,
                    null,
                    lastSixMonths).ToList();

                // The axis is built first because both series are keyed by its points. The
                // two-argument overload then walks every axis point and fills both the added
                // series and the updated series.
                var model = GetStatisticsGraphForDashboard(lastSixMonths);
                    BuildStatisticsGraphValuesOfMetadataAdded(model, metadataInstancesInformation);

                // Obtenir la valeur maximale du graphique (pour le layout de la chart)
                var maxMetadadataAdded = model.NumbersOfMetadataInstancesAddedByWeeks.Values.Max();
                // Max cannot meet an empty sequence here. With a six-month cut-off the axis always
                // holds at least the current time, and each series gets exactly one entry per axis
                // point.
                var maxMetadadataUpdated = model.NumbersOfMetadataInstancesUpdatedByWeeks.Values.Max();
                var numberMaxForGraph = Math.Max(maxMetadadataAdded, maxMetadadataUpdated);
                // Example: a highest weekly added count of 4 and a highest updated count of 7 give
                // 7, which is raised to the floor of 10. Counts of 15 and 3 give 15, which is
                // kept.
                model.NumberMaxForGraph = numberMaxForGraph < 10 ? 10 : numberMaxForGraph;

                return PartialView("~/Areas/Dashboard/Views/_MetadataInstanceStatisticsGraph.cshtml", model);
            }

            return null;
        }

        [HttpPost]
        public IActionResult LoadSubscriptionsUser(List<long> domainIds)
        {
            if (domainIds.Any())
            {

                // Get the user rights only on allowed domains for portal
                var rights = ActiveUserRightsProvider.GetNavigationRights();
                var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

                // Unlike the statistics actions, this keeps metadata type ids rather than domain
                // ids: every type the user may read in a requested domain under a selected role.
                // Domain and role are matched separately here, not as owned pairs.
                var allowedMetadataTypeAndDomains = rights.AllUserDomainRoleMetadataRights
                    .Where(drmr => domainIds.Contains(drmr.DomainId.Value) && selectedRoles.Contains(drmr.RoleId.Value) && drmr.AllowRead)
                    .Select(drmr => drmr.MetadataTypeId.Value)
                    .Distinct()
                    .ToList();

                //Get all the workflow states the acting user is allowed to see
                var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

                var subscriptions = _metadataSubscriptionService.GetForUser(NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user")).ToList();

                // Only events from the last seven days, by local time, are requested.
                var dateTimeStart = DateTime.Now.AddDays(-7);
                var metadataInstancesWithEvents = _metadataSearchService.GetMetadataInstanceSubscriptionForDashboard(subscriptions, dateTimeStart);

                var model = GetSubscriptionsForDashboard(metadataInstancesWithEvents, allowedMetadataTypeAndDomains, domainIds, allowedStates);

                return PartialView("~/Areas/Dashboard/Views/_MetadataInstancesSubscriptions.cshtml", model);
            }

            return null;
        }


        /// <summary>
        /// Builds at most six subscription cards, one per metadata instance, from the newest
        /// events. Only the 24 newest events are scanned, so an instance whose events all fall
        /// outside them gets no card. Events of instances that fail the access or URL checks still
        /// use up that window. Example: if the 24 newest events cover only four readable instances,
        /// four cards are returned.
        /// </summary>
        private DashboardSubscriptionViewModel GetSubscriptionsForDashboard(List<SubscriptionMetadataEventTime> metadataInstancesWithEvents,
            List<long> allowedMetadataTypeIds,
            List<long> domainIds,
            List<long> allowedStateIds)
        {
            var model = new DashboardSubscriptionViewModel();

            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // Init contexte du service
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            // The evaluator is configured once, for consultation with the user's rights, and the
            // same instance is then shared by every card built below.
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Consultation,
                new UserRights(rights),
                NavigationContextManager.User);

            var firstMetadataInstancesWithEvents = metadataInstancesWithEvents
                .OrderByDescending(mie => mie.EventTime).Take(24);

            var dashboardMetadataInstanceSubscriptionViewModels = new List<DashboardMetadataInstanceSubscriptionViewModel>();
            foreach (var metadataInstancesWithEvent in firstMetadataInstancesWithEvents)
            {
                // The limit is checked before each event, so the loop stops as soon as six cards
                // exist even if some of the 24 events remain.
                if (dashboardMetadataInstanceSubscriptionViewModels.Count == 6)
                {
                    break;
                }

                var metadataInstance = metadataInstancesWithEvent.MetadataInstance;

                // Several events can point to the same instance. Only its first event in the
                // descending order, the newest one, creates a card.
                if (dashboardMetadataInstanceSubscriptionViewModels.Any(si => si.Id == metadataInstance.Id))
                {
                    continue;
                }

                // All events of the instance are gathered from the full list, not just the 24
                // scanned. They are matched by reference, so an equal but separate instance object
                // would not be matched.
                var events = metadataInstancesWithEvents.Where(x=> ReferenceEquals (x.MetadataInstance, metadataInstance)).ToList();

                // Vérification des droits
                if (CheckMetadataAccess(metadataInstance, allowedMetadataTypeIds, domainIds, allowedStateIds))
                {
                    // An empty redirect URL means the instance cannot be opened in consultation
                    // mode, so no card is made for it.
                    var redirectUrl = _metadataUrlProvider.ComputeRedirectUrl(metadataInstance, rights, MetadataRedirectionModes.Consultation);
                    if (string.IsNullOrEmpty(redirectUrl))
                    {
                        continue;
                    }

                    var singleModel = new DashboardMetadataInstanceSubscriptionViewModel(fieldValueEvaluator);
                    singleModel.Load(metadataInstance, TranslationContext, _userService, rights, NavigationContextManager,
                        _metadataInstanceService, _metadataUrlProvider, _updateWorkflowService, _metadataInstanceHierarchyService, _workflowEngine, events);
                    singleModel.RedirectUrl = redirectUrl;

                    dashboardMetadataInstanceSubscriptionViewModels.Add(singleModel);
                }
            }

            // Cards are re-sorted by ActionTime, which the view model sets during Load. The final
            // order can therefore differ from the event order that was used to pick them.
            model.DashboardMetadataInstanceSubscriptionViewModels = dashboardMetadataInstanceSubscriptionViewModels
                .OrderByDescending(x => x.ActionTime)
                .ToList();

            return model;
        }

        /// <summary>
        /// Builds weekly axis points by stepping back seven days from now while the point is still
        /// strictly after the cut-off. Example: with a cut-off 20 days ago, the points are now,
        /// now−7d and now−14d. Because the first point is now, any cut-off in the past yields at
        /// least one point.
        /// </summary>
        private DashboardStatisticsGraphViewModel GetStatisticsGraphForDashboard(DateTime nonDeletedBeforeDateTime)
        {
            var model = new DashboardStatisticsGraphViewModel();

            // palier d'une semaine sur l'axe des X
            for (var i = DateTime.Now; i > nonDeletedBeforeDateTime; i = i.AddDays(-7))
            {
                model.AxeX.Add(i);
            }

            // The ascending order is required because the series builder uses each previous point
            // as the start of the next interval.
            model.AxeX = model.AxeX.OrderBy(x => x).ToList();

            return model;
        }


        /// <summary>
        /// For each axis point, keeps the instances that exist at that moment: created on or before
        /// the point and either not deleted or deleted after it. Both series are computed from that
        /// same selection. The current point then becomes the start of the next interval; the first
        /// point has no start, so its interval falls back to the seven days before it.
        /// </summary>
        private void BuildStatisticsGraphValuesOfMetadataAdded(DashboardStatisticsGraphViewModel model, List<MetadataInstance> metadataInstances)
        {
            DateTime? dateTimeStart = null;

            foreach (var dateAxeX in model.AxeX)
            {
                var selectionValuesOfMetadataInstance = metadataInstances
                    .Where(m => m.CreationTime <= dateAxeX && (m.DeleteTime == null || m.DeleteTime > dateAxeX))
                    .ToList();

                BuildStatisticsGraphValuesOfMetadataAdded(model, selectionValuesOfMetadataInstance, dateAxeX, dateTimeStart);
                BuildStatisticsGraphValuesOfMetadataUpdated(model, selectionValuesOfMetadataInstance, dateAxeX, dateTimeStart);

                dateTimeStart = dateAxeX;
            }
        }


        /// <summary>
        /// Counts instances created inside the interval, with both bounds inclusive, and stores the
        /// count under the interval's end. Example: with axis points P1 &lt; P2, an instance
        /// created strictly between them is counted at P2 only. Dictionary.Add would throw on a
        /// repeated key, which distinct axis points never produce.
        /// </summary>
        private void BuildStatisticsGraphValuesOfMetadataAdded(DashboardStatisticsGraphViewModel model, List<MetadataInstance> metadataInstances, DateTime dateTimeEnd, DateTime? dateTimeStart = null)
        {
            if (dateTimeStart == null)
            {
                dateTimeStart = dateTimeEnd.AddDays(-7);
            }

            var nonDeletedMetadataInstancePerPeriod = metadataInstances.Where(mi => mi.CreationTime <= dateTimeEnd && (mi.CreationTime >= dateTimeStart)).Count();
            model.NumbersOfMetadataInstancesAddedByWeeks.Add(dateTimeEnd, nonDeletedMetadataInstancePerPeriod);
        }


        /// <summary>
        /// Counts instances that have at least one field value created inside the interval, with
        /// both bounds inclusive. An instance with several such values still adds only one. This
        /// series does not check whether the instance itself was created in that interval.
        /// </summary>
        private void BuildStatisticsGraphValuesOfMetadataUpdated(DashboardStatisticsGraphViewModel model, List<MetadataInstance> metadataInstances, DateTime dateTimeEnd, DateTime? dateTimeStart = null)
        {
            var nonDeletedMetadataInstancePerPeriod = 0;

            if (dateTimeStart == null)
            {
                dateTimeStart = dateTimeEnd.AddDays(-7);
            }

            foreach (var m in metadataInstances)
            {
                var fieldValues = m.FieldValues.GetList(FieldValuesFilterEnum.None);

                if (fieldValues.Any(fv => fv.CreationTime <= dateTimeEnd && (fv.CreationTime >= dateTimeStart)))
                {
                    nonDeletedMetadataInstancePerPeriod++;
                }
            }
            model.NumbersOfMetadataInstancesUpdatedByWeeks.Add(dateTimeEnd, nonDeletedMetadataInstancePerPeriod);
        }


        [HttpPost]
        public IActionResult LoadLiveMetadataInstance(List<long> domainIds)
        {
            if (domainIds.Any())
            {
                //Get all the workflow states the acting user is allowed to see
                var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

                var informationType = _metadataTypeService.GetByName("Informations");

                // Get the user rights only on allowed domains for portal
                var rights = ActiveUserRightsProvider.GetNavigationRights();
                var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

                //Only get metadata subjects in selects domains and roles
                var activeDomains = _securityService.GetOwnedRoleAndDomains(NavigationContextManager.User);
                var allActiveDomainRoles = activeDomains.Where(dr => domainIds.Contains(dr.DomainId.Value) && selectedRoles.Contains(dr.RoleId.Value)).ToList();
                var metadataSubjectsWithRightsForDomains = rights.AllUserDomainRoleMetadataRights
                    .Where(drmr => allActiveDomainRoles.Any(dr => dr.DomainId == drmr.DomainId && dr.RoleId == drmr.RoleId) && drmr.MetadataTypeId == informationType.Id && drmr.AllowRead)
                    .Select(drmr => drmr.DomainId.Value)
                    .Distinct()
                    .ToList();

                // Unlike the statistics actions, neither a title field id nor a date is passed to
                // the fetch here.
                var metadataInstancesInformation = _metadataInstanceService.GetForSingleMetadataType(informationType.Id.Value,
                    allowedStates,
                    metadataSubjectsWithRightsForDomains).ToList();

                var model = GetLatestCreatedAndUpdatedMetadataInstances(metadataInstancesInformation);

                return PartialView("~/Areas/Dashboard/Views/_LiveMetadataInstances.cshtml", model);
            }

            return null;
        }

        /// <summary>
        /// Portal users get the domains that are active for the portal in the navigation context.
        /// Other users get the domain of every role-domain pair they hold. That second list is not
        /// made distinct, so a domain held under two roles appears twice, which does not change the
        /// Contains checks that use it. DomainId.Value throws for a pair without a domain.
        /// </summary>
        private List<long> GetActiveDomainIdsForPortal(INavigationRightsCache rights)
        {
            List<long> domainIds;

            if (rights.HavePortalAccess)
            {
                domainIds = NavigationContextManager.ActiveDomainsForPortal.ToList();
            }
            else
            {
                domainIds = rights.AllUserRoleAndDomains.Select(rd => rd.DomainId.Value).ToList();
            }

            return domainIds;
        }

        /// <summary>
        /// Picks the first menu the user can reach, in priority order: portal, then advanced
        /// module, with personal space as the fallback.
        /// </summary>
        private string GetDashboardActiveMenu(INavigationRightsCache navigationRightsCache)
        {
            string activeMenuPath;
            
            if (UserHasAccessToApplicationFeature("FunctionalityAccess_Portal", null, navigationRightsCache))
            {
                activeMenuPath = "Portal";
            }
            else if (UserHasAccessToApplicationFeature("FunctionalityAccess_AdvancedModule", null, navigationRightsCache))
            {
                activeMenuPath = "Advanced module";
            }
            else
            {
                activeMenuPath = "PersonalSpace";
            }

            return activeMenuPath;
        }
            
        private DashboardStatisticsViewModel GetStatisticsForDashboard(ICollection<MetadataInstance> metadataInstancesByRightAndDomain, MetadataType informationType,
            List<long> domainIds, DateTime lastSixMonths)
        {
            var model = new DashboardStatisticsViewModel();

            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // Users with neither portal nor advanced module access get a model with nothing filled
            // in.
            if (!rights.HavePortalAccess && !rights.HaveAdvancedModuleAccess)
            {
                return model;               
            }

            // The statistics service context is set to the active domain. If
            // NavigationContextManager is null, the null-conditional passes null instead of
            // throwing.
            _statisticsService.SetContext(NavigationContextManager?.ActiveDomain);

            // An instance is kept only when it has neither a delete time nor a delete user and its
            // domain is requested. GetDomainId().Value throws for an instance without a domain.
            var metadataInformationsCollection = metadataInstancesByRightAndDomain.Where(m =>
                   m.DeleteTime == null &&
                   m.DeleteUserId == null &&
                   domainIds.Contains(m.GetDomainId().Value))
               .ToList();

            // The custom format pads the count to twelve digits in groups of three separated by
            // literal spaces, and the trim then strips leading zeros and spaces. Example: 1234
            // becomes "000 000 001 234" and then "1 234". A count of 0 trims to an empty string,
            // which is replaced by "0" below.
            var numberMetadataInstanceDisplay = metadataInformationsCollection.Count().ToString("000 000 000 000");
            numberMetadataInstanceDisplay = numberMetadataInstanceDisplay.TrimStart('0', ' ');

            if (string.IsNullOrEmpty(numberMetadataInstanceDisplay))
            {
                numberMetadataInstanceDisplay = "0";
            }

            // Both the raw count and its grouped label are set. The right check that follows
            // accepts a read right under any role, not only the selected ones, as long as its
            // domain is requested.
            model.MetadataTypeId = informationType.Id.Value;
            model.MetadataTypeMainLabel = informationType.GetLabel();
            model.NumberOfMetadataInstances = metadataInformationsCollection.Count;
            model.NumberOfMetadataInstancesLabel = numberMetadataInstanceDisplay;

            //Checking if user has the right to read this type informations
            model.UserHasRights = rights.AllUserDomainRoleMetadataRights.Any(drmr => drmr.MetadataTypeId == informationType.Id &&
                                                                                     drmr.AllowRead &&
                                                                                     domainIds.Contains(drmr.DomainId.Value));

            return model;
        }

        /// <summary>
        /// Narrows the user's metadata rights to the portal or role domains and the selected roles,
        /// then asks the statistics service for data quality figures on the Informations type. A
        /// right with a null role id throws through .Value.
        /// </summary>
        private void GetDataQualityStatisticsForDashboard(ref DashboardStatisticsViewModel model, INavigationRightsCache userRights)
        {
            var domainIds = GetActiveDomainIdsForPortal(userRights);

            var userMetadataTypeRights = userRights.AllUserDomainRoleMetadataRights
                .Where(drmr => domainIds.Contains(drmr.DomainId.GetValueOrThrow("Unable to resolve domain id")) &&
                               NavigationContextManager.SelectedRoleIds.Contains(drmr.RoleId.Value))
                .ToList();

            var informationType = _metadataTypeService.GetByName("Informations");

            var dataQuality =
                _statisticsService.GetDataQualityStatisticsForType(informationType, userMetadataTypeRights);
        }

        /// <summary>
        /// Returns 0 unless the user has a read right on Informations under a selected role in one
        /// of the given domains. Otherwise it counts instances whose state is among those where the
        /// user can execute a transition, and instances with no state are never counted. Example:
        /// allowed states {3, 5} and instance states 3, 4, none and 5 give 2.
        /// </summary>
        private int GetNumberOfPendingWorkflowTransitions(INavigationRightsCache rights, List<MetadataInstance> metadataInstancesInformation, MetadataType informationType, List<long> domainIds)
        {
            var userRights = rights.AllUserDomainRoleMetadataRights
                .Where(drmr => domainIds.Contains(drmr.DomainId.Value) &&
                               NavigationContextManager.SelectedRoleIds.Contains(drmr.RoleId.Value));

            var informationsMetadataTypeRight = userRights.Any(drmr => drmr.AllowRead && drmr.MetadataTypeId == informationType.Id.Value);

            if (!informationsMetadataTypeRight)
            {
                return 0;
            }

            var allowedStates = _workflowEngine.GetAllowedStatesWithExecutableTransition(NavigationContextManager.User)
                .ToList();

            var metadataPendingWorkflowTransitions = metadataInstancesInformation
                .Count(mi => mi.StateId.HasValue && allowedStates.Contains(mi.StateId.Value));

            return metadataPendingWorkflowTransitions;
        }

        
        /// <summary>
        /// Configures one field value evaluator for consultation with the user's rights and has
        /// LoadLatestCreatedAndUpdatedMetadata fill the live model with it.
        /// </summary>
        private DashboardLiveMetadataInstancesViewModel GetLatestCreatedAndUpdatedMetadataInstances(List<MetadataInstance> allMetadataInstances)
        {
            var model = new DashboardLiveMetadataInstancesViewModel();

            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // Init contexte du service
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Consultation,
                new UserRights(rights),
                NavigationContextManager.User);

            LoadLatestCreatedAndUpdatedMetadata(ref model, allMetadataInstances, rights, fieldValueEvaluator);

            return model;
        }

        /// <summary>
        /// Takes the 13 newest never-updated instances by creation time and the 13 most recently
        /// updated instances by update time, giving up to 26 candidates. Candidates without a
        /// consultation URL are dropped, and the rest are sorted by ActionTime and cut back to 13.
        /// Example: 13 created and 13 updated candidates, all with URLs, leave the 13 latest
        /// actions across both groups.
        /// </summary>
        private void LoadLatestCreatedAndUpdatedMetadata(ref DashboardLiveMetadataInstancesViewModel model,
            List<MetadataInstance> allMetadataInstances, INavigationRightsCache navigationRights, IFieldValueEvaluator fieldValueEvaluator)
        {
            var viewModels = new List<DashboardCreatedAndUpdatedMetadataInstancesViewModel>();

            // The split depends only on whether UpdateTime has a value, so each instance falls in
            // exactly one group and is never built twice.
            var latestCreatedMetadataInstances = allMetadataInstances.Where(x => !x.UpdateTime.HasValue)
                .OrderByDescending(x => x.CreationTime).Take(13);

            var latestUpdatedMetadataInstances = allMetadataInstances.Where(x => x.UpdateTime.HasValue)
                .OrderByDescending(x => x.UpdateTime).Take(13);

            var metadataInstances = latestCreatedMetadataInstances.Concat(latestUpdatedMetadataInstances);
            foreach (var mi in metadataInstances)
            {
                var redirectUrl = _metadataUrlProvider.ComputeRedirectUrl(mi, navigationRights, MetadataRedirectionModes.Consultation);
                if (string.IsNullOrEmpty(redirectUrl))
                {
                    continue;
                }

                var viewModel = new DashboardCreatedAndUpdatedMetadataInstancesViewModel(fieldValueEvaluator);
                viewModel.Load(mi, TranslationContext, _userService, navigationRights, NavigationContextManager, _metadataInstanceService, _metadataUrlProvider, _updateWorkflowService, _metadataInstanceHierarchyService, _workflowEngine);
                viewModel.RedirectUrl = redirectUrl;

                viewModels.Add(viewModel);
            }

            model.DashboardCreatedAndUpdatedMetadataInstancesViewModels = viewModels
                .OrderByDescending(x => x.ActionTime).Take(13).ToList();
        }
        

        [HttpPost]
        public IActionResult TopUserComments()
        {
            var userCommentsViewModel = new UserCommentsListViewModel();
            userCommentsViewModel.ForDashboard = true;

            // Comments are ordered newest first, so the scan below keeps the most recent visible
            // ones. The ordering is deferred and is evaluated again for the id list and for the
            // loop.
            var allComments = _userCommentService.GetAll().OrderByDescending(u => u.CreationTime);

            var rights = ActiveUserRightsProvider.GetNavigationRights();

            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            // Unlike the other loading actions, this one uses the portal's active domains rather
            // than requested domain ids.
            var activeDomainsForPortal = NavigationContextManager.ActiveDomainsForPortal.Cast<long?>().ToList();

            // on récupère les droit de l'user globalement
            var drmr = rights.AllUserDomainRoleMetadataRights;

            var userMetadataTypeAndDomains = drmr.Where(drmr => drmr.AllowRead &&
                                                                selectedRoles.Contains(drmr.RoleId.Value) &&
                                                                activeDomainsForPortal.Contains(drmr.DomainId.Value))
                                                 .ToList();


            //Get all the workflow states the acting user is allowed to see
            var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            // Caches the comment right per domain id, so the right service is asked once per
            // domain however many comments share that domain.
            var metadataDomainIdAndCommentsVisibility = new Dictionary<long, UserCommentsRight>();

            // MetadataId.Value throws for a comment without a metadata id. All referenced
            // instances are loaded in one database call and matched to each comment in the loop.
            var metadataIds = allComments.Select(c => c.MetadataId.Value).ToList();
            var metadataInstancesByIdsFromDatabase = _metadataInstanceService.GetByIdsFromDataBase(metadataIds);
            foreach (var userComment in allComments)
            {
                var metadata = metadataInstancesByIdsFromDatabase.Where(m => m.Id.Value == userComment.MetadataId.Value).FirstOrDefault();
                // Comments whose instance is missing or deleted are skipped.
                if (metadata != null && !metadata.IsDeleted)
                {

                    var metadataDomainId = metadata.GetDomainId();
                    UserCommentsRight rightsUserComment;

                    if (metadataDomainIdAndCommentsVisibility.ContainsKey(metadataDomainId.Value))
                    {
                        rightsUserComment = metadataDomainIdAndCommentsVisibility[metadataDomainId.Value];
                    }
                    else
                    {
                        rightsUserComment = _userCommentsRightService.GetRightForDomain(rights, metadataDomainId);
                        metadataDomainIdAndCommentsVisibility.Add(metadataDomainId.Value, rightsUserComment);
                    }

                    // Reading comments must be allowed in the instance's domain, and that domain
                    // must also be active for the portal.
                    if (rightsUserComment.Read && activeDomainsForPortal.Contains(metadata.GetDomainId().GetValueOrThrow()))
                    {
                        // If the metadata have a workflow status, check if the firstuser is allowed to see the status
                        if (metadata.StateId.HasValue)
                        {
                            if (!allowedStates.Contains(metadata.StateId.Value))
                            {
                                continue;
                            }
                        }

                        // Return 6 comments corresponding to metadata instances accessibles for the user
                        if (userMetadataTypeAndDomains.Any(ur => ur.MetadataTypeId == metadata.MetadataTypeId && selectedRoles.Contains(ur.RoleId.Value) && metadataDomainId == ur.DomainId.Value))
                        {
                            // A comment is kept only when the user can read the instance's type in
                            // its domain under a selected role and the built card has a
                            // consultation URL.
                            var userCommentViewModel = CreateCommentModel(userComment, rights, metadata);
                            if (userCommentViewModel.RedirectUrl.HasValue())
                            {
                                userCommentsViewModel.Comments.Add(userCommentViewModel);
                            }
                            // The limit is checked only after a comment passes every check, so the
                            // scan stops once six visible comments are collected. With fewer than
                            // six, the whole list is scanned.
                            if (userCommentsViewModel.Comments.Count == 6)
                            {
                                break;
                            }
                        }
                    }
                }
                
                
            }

            // The list is returned as JSON, unlike the other loading actions, which return partial
            // views.
            return Json(userCommentsViewModel);

        }

        /// <summary>
        /// Builds one comment card for listing use and points it at the instance's consultation
        /// page. When the comment's creator is set and that user is found, the card also gets the
        /// creator's medium avatar. The redirect URL can be empty, and TopUserComments drops such
        /// cards.
        /// </summary>
        private UserCommentViewModel CreateCommentModel(UserComment userComment, INavigationRightsCache rights, MetadataInstance metadataInstance)
        {
            var model = new UserCommentViewModel(UITranslationProvider, _userService, _tagTransformationManager, ActiveUserRightsProvider, _metadataInstanceService, _metadataTypePictureService, _dataTypeService);
            model.SetContext();

            model.Load(userComment, null, metadataInstance, DataUsageEnum.Listing);

            model.RedirectUrl = _metadataUrlProvider.ComputeRedirectUrl(metadataInstance, rights, MetadataRedirectionModes.Consultation);
            model.RedirectMetadata = true;
            
            if (userComment.CreationUserId.HasValue)
            {
                var user =_userService.GetById(userComment.CreationUserId.Value);
                if (user != null)
                {
                    var createdUserAvatar = _userPictureService.GetForUser(user,
                        UserPicturePredefinedFormats.Medium);

                    model.CreateUserAvatar = createdUserAvatar;
                }
            }

            return model;
        }


        public IActionResult LoadUserTasks(List<long> domainIds)
        {

            var model = new DashboardTaskViewModel();

            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // Init contexte du service
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Consultation,
                new UserRights(rights),
                NavigationContextManager.User);

            var userTaskIds = _assignmentService.GetAssignedTaskIdsForUser(NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));
            var roleTaskIds = _assignmentService.GetAssignedTaskIdsForRoles(selectedRoles);

            // Task ids assigned directly to the user and those assigned to any selected role are
            // merged by Union without duplicates. Example: role tasks {2, 7} and user tasks {1, 2}
            // give {2, 7, 1}.
            var allUserTaskIds = roleTaskIds.Union(userTaskIds).ToList();

            // Only non-closed tasks among those ids are kept. The query is deferred until
            // LoadMetadataTasksModel enumerates it.
            var allUserTasks = _taskService.GetNonClosedTasks().Where(t => allUserTaskIds.Contains(t.Id.Value));

            var metaDataIdsForTaskIds = _metadataTaskService.GetMetadataIdsForTasks(allUserTaskIds);
            // Metadata ids from every task are flattened, so all linked instances load in one
            // database call.
            var metadataIdsForTasks = metaDataIdsForTaskIds.SelectMany(x => x.Value).ToList();
            var allMetadataInstancesByIdsForMetaDataTasks = _metadataInstanceService.GetByIdsFromDataBase(metadataIdsForTasks);
            
            var allMetadataTasksForTasks = _metadataTaskService.GetAllMetadataTasksForTasks(allUserTaskIds);

            LoadMetadataTasksModel(domainIds, rights, selectedRoles, allUserTasks, allMetadataTasksForTasks, allMetadataInstancesByIdsForMetaDataTasks,
                fieldValueEvaluator, model);

            return PartialView("~/Areas/Dashboard/Views/_MetadataTasks.cshtml", model);
        }

        /// <summary>
        /// For each task, takes its first metadata task link and the instance that link points to.
        /// The task is kept when the access check and the URL check both pass. The cards are then
        /// ordered by deadline, and the five earliest are kept.
        /// </summary>
        private void LoadMetadataTasksModel(List<long> domainIds, INavigationRightsCache rights, List<long> selectedRoles, IEnumerable<Task> allUserTasks,
            List<MetadataTask> allMetadataTasks, List<MetadataInstance> allMetadataInstancesForTasks,
            IFieldValueEvaluator fieldValueEvaluator,
            DashboardTaskViewModel model)
        {
            // On construit un tableau des metadataTypes autorisées pour l'utilisateur
            var allowedMetadataTypeIds = rights.AllUserDomainRoleMetadataRights.Where(domainRolemetadataRight =>
                                                                                                 domainIds.Contains(domainRolemetadataRight.DomainId.Value) &&
                                                                                                 selectedRoles.Contains(domainRolemetadataRight.RoleId.Value) &&
                                                                                                 domainRolemetadataRight.AllowRead)
                                                                                         .Select(domainRolemetadataRight => domainRolemetadataRight.MetadataTypeId.Value)
                                                                                         .Distinct()
                                                                                         .ToList();

            //Get all the workflow states the acting user is allowed to see
            var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            var dashboardMetadataTaskViewModels = new List<DashboardMetadataTasksViewModel>();
            foreach (var taskToDisplay in allUserTasks)
            {
                var metadataTask =
                    allMetadataTasks.FirstOrDefault(mt => mt.TaskId == taskToDisplay.Id);

                // A task with no link gives a null id, so no instance matches and the task is
                // skipped.
                var metadata = allMetadataInstancesForTasks.FirstOrDefault(m => m.Id == metadataTask?.MetadataId.GetValueOrThrow($"Unable to get the metadata for the task with id {taskToDisplay.Id}"));

                // Vérification des droits
                if (metadata != null && CheckMetadataAccess(metadata, allowedMetadataTypeIds, domainIds, allowedStates))
                {
                    var redirectUrl = _metadataUrlProvider.ComputeRedirectUrl(metadata, rights, MetadataRedirectionModes.Consultation);
                    if (string.IsNullOrEmpty(redirectUrl))
                    {
                        continue;
                    }

                    var dashboardMetadataTaskMetadataInstancesViewModels = new DashboardMetadataTasksViewModel(fieldValueEvaluator);
                    dashboardMetadataTaskMetadataInstancesViewModels.Load(metadata, taskToDisplay, TranslationContext, _userService, rights, NavigationContextManager,
                        _metadataInstanceService, _metadataUrlProvider, _updateWorkflowService, _metadataInstanceHierarchyService, _workflowEngine);

                    dashboardMetadataTaskMetadataInstancesViewModels.RedirectUrl = redirectUrl;

                    dashboardMetadataTaskViewModels.Add(dashboardMetadataTaskMetadataInstancesViewModels);
                }
            }

            // Earliest deadlines come first. Every qualifying task is built before the list is cut
            // to five.
            model.DashboardMetadataTasksViewModel = dashboardMetadataTaskViewModels.OrderBy(t => t.DeadLine).Take(5)
                .ToList();
        }

        /// <summary>
        /// Grants access when the instance's type is allowed, its domain is among the given ones
        /// and, if it has a workflow state, that state is allowed. Instances without a state pass
        /// on type and domain alone. Example: an allowed type and domain with state 4, checked
        /// against allowed states {3, 5}, returns false.
        /// </summary>
        private bool CheckMetadataAccess(MetadataInstance metadataInstance, List<long> allowedMetadataTypeIds, List<long> domainIds, List<long> allowedStateIds)
        {
            // Vérification des droits
            if (allowedMetadataTypeIds.Contains(metadataInstance.MetadataTypeId.GetValueOrThrow("Unable to resolve Metadata Type Id")) &&
                domainIds.Contains(metadataInstance.GetDomainId().GetValueOrThrow("Unable to resolve domaine id of metadata")))
            {
                // On vérifie que la métadonnée porte un état opérationnel ET que l'user a le droit d'accéder à cet état
                if (metadataInstance.StateId.HasValue)
                {
                    return allowedStateIds.Contains(metadataInstance.StateId.Value);
                }

                return true;
            }

            return false;
        }
    }
}
