/*
 * Builds the HTML fragments for four dashboard widgets. Each is a POST action that returns a
 * partial view: recently viewed metadata, recent exports, latest updates on favorites, and open
 * tasks. Apart from the exports widget, each action reads the user's navigation rights and sets up
 * an IFieldValueEvaluator in Portal mode with those rights. It then narrows the user's domain-role
 * metadata rights to chosen domains and roles, and keeps only items that pass the read and
 * workflow-state checks and yield a non-empty portal-sheet redirect URL. Lists are capped at
 * eight, five, four and three items and sorted before rendering.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.Contracts.Constants;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services;
using CalreVik.BLL.Services.Favorite;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Widgets;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Models.Widgets.LastFavoritesUpdates;
using CalreVik.Front.UI.Models.Widgets.LastVisualization;
using CalreVik.Front.UI.Models.Widgets.MyExports;
using CalreVik.Front.UI.Models.Widgets.MyTasks;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Export;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Controllers.Widgets
{
    public class WidgetController : CalreVikControllerBase
    {
        /// <summary>
        /// Shared by all controller instances; only the exports action writes to it, once for each
        /// export that fails to load.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #region Constructor

        /// <summary>
        /// Nothing is injected here; the services used below are reached through members of
        /// CalreVikControllerBase.
        /// </summary>
        public WidgetController() { }

        #endregion
        #region Actions

        /// <summary>
        /// Walks the user's sessions and pages through their action trackings in the chosen
        /// contexts. It collects up to eight distinct metadata instances the user may still read,
        /// then sorts them. For MarketplaceSearch, the contexts, metadata types and domains are all
        /// narrowed to the data marketplace.
        /// </summary>
        [HttpPost]
        public IActionResult LoadWidgetLastMetadataVisualizedForUser(LastVisualizationWidgetContextEnum context)
        {
            var model = new WidgetLastVisualizationModel();
            var metadataVisualized = new List<WidgetLastMetadataInstanceVisualizedModel>();
            // Throws when no current user id can be resolved, before any data is read.
            var userId = NavigationContextManager.UserId.GetValueOrThrow("unable to resolve current user id");
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            // The evaluator must have its Portal mode, rights and user set before it is handed to
            // each item model below.
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rights), NavigationContextManager.User);
            // MarketplaceSearch keeps only visible types flagged UsedForDataMarketplace; any other
            // context keeps every visible type. The query is not materialized, so each Contains
            // test in the loop runs it again.
            var allowedMetadataTypesIds = MetadataTypeService.GetAllVisible()
                .Where(mt => context != LastVisualizationWidgetContextEnum.MarketplaceSearch || mt.UsedForDataMarketplace)
                .Select(mt => mt.Id!.Value);
            //get the last action tracking id ordered desc for the user
            var sessionsTrackingIds = SessionManagementService.GetAllOrderedDescSessionsForUserWithoutApi(userId).Select(s => s.Id!.Value).ToList();
            // Context ids that the trackings must belong to; see GetContextListForVisualization.
            var contextIds = GetContextListForVisualization(context);
            var userSelectedRoleIds = NavigationContextManager.SelectedRoleIds;
            IEnumerable<long> restrictedDomainIds;
            // Outside the marketplace, the domains are those where the user holds one of the
            // currently selected roles; for MarketplaceSearch they are the active marketplace
            // domains.
            if (context != LastVisualizationWidgetContextEnum.MarketplaceSearch)
            {
                restrictedDomainIds = rights.AllUserRoleAndDomains.Where(rd => userSelectedRoleIds.Contains(rd.RoleId!.Value))
                    .Select(rd => rd.DomainId!.Value)
                    .Distinct()
                    .ToList();
            }
            else
            {
                restrictedDomainIds = NavigationContextManager.ActiveDomainsForMarketplace;
            }

            var allAllowedStates = WorkflowEngine.GetAllowedState(NavigationContextManager.User);
            // Domain-role pairs lying in those domains and on a selected role; a metadata right
            // counts only if its domain and role match one of these pairs. This is deferred and is
            // re-evaluated for each right tested.
            var restrictedRights = rights.AllUserRoleAndDomains.Where(dr =>
            restrictedDomainIds.Contains(dr.DomainId!.Value) &&
            userSelectedRoleIds.Contains(dr.RoleId!.Value));
            // Session ids are split into groups of SettingConsts.MaximumElementsForCriteria. The
            // unconditional break at the end of the loop body means only the first group is ever
            // searched.
            var groupedSessionsTrackingIds = sessionsTrackingIds.SplitList(SettingConsts.MaximumElementsForCriteria);
            foreach (var sessionTrackingIds in groupedSessionsTrackingIds)
            {
                // Trackings are read in pages of 500; i is the offset of the next page and grows
                // by the page size after each read.
                var maxActionTrackingsNumberToCheck = 500;
                var i = 0;
                List<CalreVik.BLL.Core.Entities.Statistic.ActionTracking> actionTrackings;
                do
                {
                    // Trackings without a metadata instance are dropped after the page is read,
                    // and the do-while tests this filtered list. A page of 500 whose trackings all
                    // lack an instance therefore ends the search, even if later pages hold some.
                    actionTrackings = ActionTrackingManagementService
                        .GetLastActionTrackingForSessionAndContextIds(i, maxActionTrackingsNumberToCheck, sessionTrackingIds, contextIds)
                        .Where(at => at.MetadataInstanceId != null)
                        .ToList();
                    i += maxActionTrackingsNumberToCheck;

                    var metadataInstanceIds = actionTrackings.Select(at => at.MetadataInstanceId!.Value).ToList();
                    var metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds);
                    // Indexes the page's instances by id so each tracking finds its instance
                    // without a scan; a tracking whose instance is not returned is skipped.
                    var metadataInstancesById = metadataInstances.ToDictionary(m => m.Id);
                    foreach (var actionTracking in actionTrackings)
                    {
                        if (metadataInstancesById.TryGetValue(actionTracking.MetadataInstanceId, out var metadataInstance))
                        {
                            var metadataDomainId = metadataInstance.GetDomainId();
                            // An instance is kept when its type is allowed and a right with
                            // AllowRead exists for its type in the instance's own domain, on a
                            // pair from restrictedRights. Example: an instance of type 7 in domain
                            // 3 is kept if domain 3 is restricted-in and the user has a read right
                            // for type 7 in domain 3 on a selected role.
                            if (allowedMetadataTypesIds.Contains(metadataInstance.MetadataTypeId.Value) &&
                                rights.AllUserDomainRoleMetadataRights.Any(drmr =>
                                    drmr.MetadataTypeId == metadataInstance.MetadataTypeId &&
                                    restrictedRights.Any(r =>
                                        drmr.DomainId == metadataDomainId &&
                                        r.DomainId == drmr.DomainId &&
                                        r.RoleId == drmr.RoleId) &&
                                    drmr.AllowRead))
                            {
                                // An instance with no workflow state passes; one with a state must
                                // be in a state allowed for the user.
                                if (metadataInstance.StateId != null && !allAllowedStates.Contains(metadataInstance.StateId.Value))
                                {
                                    continue;
                                }
                                // An instance viewed several times appears once, built from the
                                // first tracking met during the scan.
                                if (!metadataVisualized.Any(mv => mv.Id == metadataInstance.Id))
                                {
                                    var isMarketPlace = context == LastVisualizationWidgetContextEnum.MarketplaceSearch;
                                    var redirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadataInstance, rights, MetadataRedirectionModes.PortalSheet, forMarketplace: isMarketPlace);
                                    // Instances with no portal-sheet URL are dropped and do not
                                    // count toward the limit of eight.
                                    if (!string.IsNullOrEmpty(redirectUrl))
                                    {
                                        var metadataViewModel = new WidgetLastMetadataInstanceVisualizedModel(fieldValueEvaluator, ContextAccessor);
                                        metadataViewModel.Load(
                                            metadataInstance,
                                            TranslationContext,
                                            UserService,
                                            rights,
                                            NavigationContextManager,
                                            MetadataInstanceService,
                                            MetadataUrlProvider,
                                            UpdateWorkflowService,
                                            MetadataInstanceHierarchyService,
                                            WorkflowEngine,
                                            ValueListChoiceService,
                                            actionTracking);
                                        metadataViewModel.RedirectUrl = redirectUrl;
                                        metadataVisualized.Add(metadataViewModel);
                                    }
                                }
                                // Reaching eight ends the tracking loop here and the paging loop
                                // below; the session-group loop stops after its first pass anyway.
                                if (metadataVisualized.Count == 8)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (metadataVisualized.Count == 8)
                    {
                        break;
                    }
                } while (actionTrackings.Any());

                break;
            }

            // Final order is by action time, newest first, regardless of the order in which the
            // scan found the items.
            model.WidgetLastMetadataInstanceVisualizedModels = metadataVisualized.OrderByDescending(m => m.ActionTime).ToList();

            return PartialView(@"~/Views/Widgets/LastVisualization/_WidgetLastMetadataInstanceVisualized.cshtml", model);
        }

        /// <summary>
        /// Every context yields the Data Marketplace context id. SimpleSearch adds Portal and
        /// Advanced Module, giving three ids, while MarketplaceSearch or any other value keeps just
        /// the one.
        /// </summary>
        private List<long> GetContextListForVisualization(LastVisualizationWidgetContextEnum context)
        {
            var dataMarketplaceContext = ContextManagementService.GetContextByName("Data Marketplace");
            var contextIds = new List<long>
            {
                dataMarketplaceContext.Id!.Value
            };
            if (context == LastVisualizationWidgetContextEnum.SimpleSearch)
            {
                var portalContext = ContextManagementService.GetContextByName("Portal");
                contextIds.Add(portalContext.Id!.Value);
                var advancedModule = ContextManagementService.GetContextByName("Advanced Module");
                contextIds.Add(advancedModule.Id!.Value);
            }

            return contextIds;
        }

        /// <summary>
        /// Builds the exports widget for the acting user from their most recent finished exports.
        /// </summary>
        [HttpPost]
        public IActionResult LoadWidgetExportsForUser()
        {
            var widgetMyExports = new WidgetMyExportsModel();
            var userId = NavigationContextManager.UserId!.GetValueOrThrow("Unable to resolve acting user");
            // Only finished exports (Success or Error, the states the export services write) are kept,
            // and API-triggered ones are excluded. Take(5) runs before loading, so a failed load leaves fewer than five rows.
            var exportsFiles = ExportFileService.GetByUserId(userId)
                .Where(e => (e.ExportState == ExportStateEnum.Success || e.ExportState == ExportStateEnum.Error) && e.ExportContextKey != "Api")
                .OrderByDescending(e => e.CreationTime)
                .Take(5);
            var performedExports = new List<WidgetMyExportPerformedModel>();
            foreach (var exportsFile in exportsFiles)
            {
                // Each export loads in its own try block, so a file that fails to load drops only
                // its own row rather than failing the whole widget.
                try
                {
                    var performedExport = new WidgetMyExportPerformedModel();
                    performedExport.Load(exportsFile, MetadataTypeService, MetadataInstanceService, TagService, ExportFilePathService, ExportServiceBase);
                    performedExports.Add(performedExport);
                }
                catch (Exception e)
                {
                    // Only the export id and the exception message are logged; the exception
                    // object itself is not passed to the logger.
                    Logger.Error($"Error occurred while loading the export file - Id : {exportsFile.Id} - Message : {e.Message}");
                }
            }

            widgetMyExports.MyExports = performedExports;

            return PartialView(@"~/Views/Widgets/MyExports/_WidgetMyExportPerformed.cshtml", widgetMyExports);
        }

        /// <summary>
        /// Builds the favorites widget. The Dashboard context limits rights to the portal's active
        /// domains, while any other context leaves domainIds empty, which the rights filter below
        /// treats as no domain restriction.
        /// </summary>
        [HttpPost]
        public IActionResult LoadWidgetLastFavoritesUpdatesForUser(LastFavoritesUpdatesContextEnum context)
        {
            var model = new WidgetLastFavoritesUpdatesViewModel { Context = context };

            var domainIds = new List<long>();
            if (context == LastFavoritesUpdatesContextEnum.Dashboard)
            {
                domainIds = NavigationContextManager.ActiveDomainsForPortal.ToList();
            }

            var rights = ActiveUserRightsProvider.GetNavigationRights();

            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            // A right is kept when its role is currently selected and, if domainIds is non-empty,
            // its domain is listed. Example: for Dashboard with active domains 1 and 2, a right in
            // domain 3 is dropped; in another context it would be kept.
            var domainRoleAndMetadataRights = rights.AllUserDomainRoleMetadataRights.Where(drmr => (!domainIds.Any() || domainIds.Contains(drmr.DomainId!.Value)) && selectedRoles.Contains(drmr.RoleId!.Value)).ToList();

            var allowedStates = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            var favorites = FavoriteService.GetForUser(NavigationContextManager.UserId!.GetValueOrThrow("Unable to resolve acting user")).ToList();
            var metadataInstancesWithEvents = MetadataInstanceSearchService.GetFavoritesMetadataInstanceForDashboard(favorites, DateTime.MinValue);
            model.LastFavoritesUpdates = GetLastFavoritesUpdates(metadataInstancesWithEvents, domainRoleAndMetadataRights, allowedStates, rights);

            return PartialView(@"~/Views/Widgets/LastFavoritesUpdates/_WidgetLastFavoritesUpdates.cshtml", model);
        }

        /// <summary>
        /// Takes the 16 newest favorite events, walks them newest first, and keeps up to four
        /// distinct instances the user can read and open. Because only 16 events are examined,
        /// fewer than four may come back. If the 16 newest events cover just two instances, the
        /// widget shows two even when older favorites exist.
        /// </summary>
        private List<FavoriteMetadataForWidgetViewModel> GetLastFavoritesUpdates(List<FavoriteEventTime> metadataInstancesWithEvents, List<DomainRoleMetadataRights> allowedRights, List<long> allowedStateIds, INavigationRightsCache userRights)
        {
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(userRights), NavigationContextManager.User);
            var limitedMetadataInstancesWithEvents = metadataInstancesWithEvents.OrderByDescending(mie => mie.EventTime).Take(16);
            var lastFavoritesUpdates = new List<FavoriteMetadataForWidgetViewModel>();
            foreach (var metadataInstanceWithEvent in limitedMetadataInstancesWithEvents)
            {
                // Exit the loop if we have reached the requested number of elements
                if (lastFavoritesUpdates.Count == 4)
                {
                    break;
                }

                var metadataInstance = metadataInstanceWithEvent.MetadataInstance;

                // Join may create duplicate so take the one with the a higher date
                if (!lastFavoritesUpdates.Any(si => si.MetadataInstance.Id == metadataInstance.Id))
                {
                    // Events are gathered from the full list, not only the 16 examined, so the
                    // item model receives every event for the instance.
                    var matchingEvents = metadataInstancesWithEvents.Where(x => x.MetadataInstance == metadataInstance).ToList();

                    var userHasRightAccess = MetadataInstanceRightAccessService.UserHasRightAccess(NavigationContextManager.User, metadataInstance, allowedRights, allowedStateIds);
                    if (userHasRightAccess)
                    {
                        var redirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadataInstance, userRights, MetadataRedirectionModes.PortalSheet);
                        if (!string.IsNullOrEmpty(redirectUrl))
                        {
                            var widgetMetadataInstanceModel = new FavoriteMetadataForWidgetViewModel();
                            widgetMetadataInstanceModel.InnerLoad(
                                metadataInstance,
                                fieldValueEvaluator,
                                matchingEvents);
                            widgetMetadataInstanceModel.RedirectUrl = redirectUrl!;
                            lastFavoritesUpdates.Add(widgetMetadataInstanceModel);
                        }
                    }

                }
            }

            // Re-sorted newest first by the ActionTime each model holds after loading.
            return lastFavoritesUpdates
                .OrderByDescending(x => x.ActionTime)
                .ToList();
        }

        /// <summary>
        /// Builds the tasks widget from open tasks assigned to the user, or to a role that grants
        /// the ReadMetadataTasks feature. When the user has no such role, the model is rendered
        /// with no tasks.
        /// </summary>
        [HttpPost]
        public IActionResult LoadUserTasks()
        {

            var model = new WidgetMyTasksModel();
            var domainIds = new List<long>();
            // Task metadata is checked against the portal's active domains.
            domainIds = NavigationContextManager.ActiveDomainsForPortal.ToList();
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            var appFeatureReadTask = ApplicationFeatureService.GetByName("FunctionalityAccess_ReadMetadataTasks");
            // Roles come from every domain-role feature entry for the read-tasks feature, not only
            // from the selected roles, and may repeat.
            var selectedRolesReadTask = rights.UserDomainRoleApplicationFeature
                .Where(udraf => udraf.ApplicationFeatureId == appFeatureReadTask.Id)
                .Select(udraf => udraf.RoleId!.Value)
                .ToList();
            if (selectedRolesReadTask.Any())
            {
                var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
                fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rights), NavigationContextManager.User);
                var userTaskIds = AssignmentService.GetAssignedTaskIdsForUser(NavigationContextManager.UserId!.GetValueOrThrow("Unable to resolve acting user"));
                var groupTaskIds = AssignmentService.GetAssignedTaskIdsForRoles(selectedRolesReadTask);
                // Union removes task ids assigned both directly and through a role, so each task
                // is shown at most once.
                var allUserTaskIds = groupTaskIds.Union(userTaskIds).ToList();
                // Keeps non-closed tasks whose id is in the assigned set; this filter is deferred
                // until LoadMetadataTasksModel enumerates it.
                var allUserTasks = TaskService.GetNonClosedTasks().Where(t => allUserTaskIds.Contains(t.Id!.Value));
                var allMetadataIdsForTasks = MetadataTaskService.GetMetadataIdsForTasks(allUserTaskIds);
                // The per-task metadata id collections are flattened so all linked instances load
                // in a single call.
                var metadataIds = allMetadataIdsForTasks.SelectMany(x => x.Value).ToList();
                var allMetadatatInstancesForTasks = MetadataInstanceService.GetByIdsFromDataBase(metadataIds);
                var allMetadataTaskForUser = MetadataTaskService.GetAllMetadataTasksForTasks(allUserTaskIds);

                LoadMetadataTasksModel(domainIds, rights, selectedRolesReadTask, allUserTasks, allMetadataTaskForUser, allMetadatatInstancesForTasks, fieldValueEvaluator, model);
            }
            return PartialView(@"~/Views/Widgets/MyTasks/_WidgetMyTasksContent.cshtml", model);
        }

        /// <summary>
        /// Turns each open task into a widget item when its first linked metadata instance exists,
        /// is readable under rights limited to the given domains and roles, and has a portal-sheet
        /// URL. It then keeps the three that expire soonest.
        /// </summary>
        private void LoadMetadataTasksModel(List<long> domainIds, INavigationRightsCache rights, List<long> selectedRoles, IEnumerable<CalreVik.BLL.Core.Entities.Tasks.Task> allUserTasks,
            List<CalreVik.BLL.Core.Entities.Tasks.MetadataTask> allMetadataTasks, List<CalreVik.BLL.Core.Entities.Meta.MetadataInstance> allMetadataInstancesForTasks,
            IFieldValueEvaluator fieldValueEvaluator, WidgetMyTasksModel model)
        {
            var domainRoleAndMetadataRights = rights.AllUserDomainRoleMetadataRights.Where(drmr => domainIds.Contains(drmr.DomainId!.Value) && selectedRoles.Contains(drmr.RoleId!.Value)).ToList();

            var allowedStates = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
            var myTasks = new List<WidgetMyTasksItemModel>();
            foreach (var taskToDisplay in allUserTasks)
            {
                // Only the first MetadataTask found for a task is used, so a task linked to
                // several instances shows just one of them.
                var metadataTask = allMetadataTasks.FirstOrDefault(mt => mt.TaskId == taskToDisplay.Id);
                // With no MetadataTask, the conditional chain yields null and the search compares
                // each instance id with null.
                var metadata = allMetadataInstancesForTasks.FirstOrDefault(m => m.Id == metadataTask?.MetadataId!.GetValueOrThrow($"Unable to get the metadata for the task with id {taskToDisplay.Id}"));
                var userHasRightAccess = MetadataInstanceRightAccessService.UserHasRightAccess(NavigationContextManager.User, metadata, domainRoleAndMetadataRights, allowedStates);
                // Both conditions are needed, since metadata is null when the task has no linked
                // or loaded instance.
                if (metadata is not null && userHasRightAccess)
                {
                    var redirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadata, rights, MetadataRedirectionModes.PortalSheet);
                    if (!string.IsNullOrEmpty(redirectUrl))
                    {
                        var widgetMyTaskItemModel = new WidgetMyTasksItemModel();
                        widgetMyTaskItemModel.InnerLoad(
                            metadata,
                            taskToDisplay,
                            fieldValueEvaluator);
                        widgetMyTaskItemModel.RedirectUrl = redirectUrl!;
                        myTasks.Add(widgetMyTaskItemModel);
                    }
                }
            }
            // Sorting uses only the date part of ExpirationDate and LINQ ordering is stable, so
            // tasks due the same day keep their input order. Example: tasks due on days 3, 1, 1, 5
            // and 2 keep the two due on day 1 and the one due on day 2.
            model.MyTasks = myTasks.OrderBy(t => t.ExpirationDate.Date).Take(3).ToList();
        }
        #endregion
    }
}
