/*
 * Serves the administration pages for security roles: listing, creating, editing and deleting
 * roles, and setting which application features and metadata field categories each role may use.
 * Edits post back to RoleAction, which saves the role through the role management service and then
 * compares the submitted feature and metadata choices against the stored rights. RoleDetails
 * builds the same form by pairing every feature with the role's stored right and its licence
 * state. RoleDelete and RolesDelete remove roles and then repair the signed-in user's session
 * navigation context when one of their selected roles is gone. CheckRolesAssignments reports which
 * workflows and open tasks use given roles.
 */
namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    using Framework.Helpers;
    using Microsoft.AspNetCore.Mvc;
    using NLog;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Entities.Security;
    using CalreVik.BLL.Core.Services.Abstractions;
    using Common.Models.Security;
    using Contracts.Constants;
    using Contracts.Constants.ApplicationFeatures;
    using Contracts.Constants.RouteKeys;
    using Front.BLL.MVC.Models;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.Roles;
    using CalreVik.BLL.Services.Licence;
    using CalreVik.BLL.Services.Security.RoleManagement;
    using Front.BLL.Notification;
    using Front.BLL.Session;
    using CalreVik.BLL.Core.Entities.Features;
    using Framework.Extensions;
    using CalreVik.BLL.Core.Entities.Meta;
    using Microsoft.AspNetCore.Authorization;
    using Front.BLL.MVC.RightManagement;
    using Front.BLL.MVC.Controllers;
    using CalreVik.BLL.Core.Services.Scheduler;
    using CalreVik.BLL.Services.Security.UserSecurity;
    using CalreVik.BLL.Services.NavigationContext;
    using Contracts.Constants.Licences;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using Front.UI.Areas.Common.Models.Security;
    using CalreVik.BLL.Services.Security;
    using CalreVik.BLL.Core.Authentication;
    using CalreVik.BLL.Core.Services.Abstractions.Task;
    using CalreVik.BLL.Core.Entities.Security.Associations;
    using CalreVik.BLL.Core.Entities.Tasks;
    using Models.ApplicationFeature;
    using Contracts.Constants.Scheduler;

    [Area(AreaKeys.Administration)]
    [FeatureRequirement(ApplicationFeaturesKeys.Security_Roles)]
    public class RolesController : CalreVikControllerBase
    {
        /// <summary>
        /// Dependencies injected through the constructor and only read afterwards; each action uses
        /// only some of them.
        /// </summary>
        private readonly IRoleService _roleService;
        private readonly IRoleManagementService _roleManagementService;
        private readonly IApplicationFeatureCategoryService _applicationFeatureCategoryService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IRoleRightFeatureService _roleRightFeatureService;
        private readonly IRoleRightMetadataService _roleRightMetadataService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IFieldCategoryService _fieldCategoryService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly ITransitionService _transitionService;
        private readonly IWorkflowService _workflowService;
        private readonly IUrlHelper _urlHelper;
        private readonly IRoleRightWorkflowTransitionService _roleRightWorkflowTransitionService;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IUserService _userService;
        private readonly IUserContextManager _userContextManager;
        private readonly ITaskService _taskService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataTaskService _metadataTaskService;
        private readonly IStatesHistoryService _statesHistoryService;
        private readonly ITaskStateService _taskStateService;

        public RolesController(
            IRoleService roleService,
            IRoleManagementService roleManagement,
            IApplicationFeatureCategoryService applicationFeatureCategoryService,
            IApplicationFeatureService applicationFeatureService,
            IRoleRightFeatureService roleRightFeatureService,
            IRoleRightMetadataService roleRightMetadataService,
            IMetadataTypeService metadataTypeService,
            IFieldCategoryService fieldCategoryService,
            ILicenceManagementService licenceManagementService,
            IScheduleTechnologyService scheduleTechnologyService,
            ITransitionService transitionService,
            IWorkflowService workflowService,
            IUrlHelper urlHelper,
            IRoleRightWorkflowTransitionService roleRightWorkflowTransitionService,
            IUserSecurityService userSecurityService,
            IUserService userService,
            IUserContextManager userContextManager,
            ITaskService taskService,
            IMetadataInstanceService metadataInstanceService,
            IMetadataTaskService metadataTaskService,
            IStatesHistoryService statesHistoryService,
            ITaskStateService taskStateService
        )
        {
            _roleService = roleService;
            _roleManagementService = roleManagement;
            _applicationFeatureCategoryService = applicationFeatureCategoryService;
            _applicationFeatureService = applicationFeatureService;
            _roleRightFeatureService = roleRightFeatureService;
            _roleRightMetadataService = roleRightMetadataService;
            _metadataTypeService = metadataTypeService;
            _fieldCategoryService = fieldCategoryService;
            _licenceManagementService = licenceManagementService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _transitionService = transitionService;
            _workflowService = workflowService;
            _urlHelper = urlHelper;
            _roleRightWorkflowTransitionService = roleRightWorkflowTransitionService;
            _userSecurityService = userSecurityService;
            _userService = userService;
            _userContextManager = userContextManager;
            _taskService = taskService;
            _metadataInstanceService = metadataInstanceService;
            _metadataTaskService = metadataTaskService;
            _statesHistoryService = statesHistoryService;
            _taskStateService = taskStateService;
        }

        /// <summary>
        /// Entry point that sends the browser on to RolesList. The model is passed as route values,
        /// so its public properties become values of the redirect URL rather than a view model.
        /// </summary>
        public IActionResult Index()
        {
            var calreVikViewModelBase = new CalreVikViewModelBase
            {
                AreaLabel = AreaKeys.Administration,
                ControllerLabel = ControllerKeys.Roles,
                ActionLabel = ActionKeys.RolesList,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = AreaKeys.Administration,
            };
            return RedirectToAction(ActionKeys.RolesList, calreVikViewModelBase);
        }

        [RequireAuthentication]
        public IActionResult RolesList()
        {
            // Only layout and tracking flags are set here; no role data is loaded by this action.
            var model = new CalreVikViewModelBase
            {
                AreaLabel = AreaKeys.Administration,
                ControllerLabel = ControllerKeys.Roles,
                ActionLabel = ActionKeys.RolesList,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = AreaKeys.Administration,
            };

            return View(model);
        }


        /// <summary>
        /// Feeds the Kendo grid. Every role from GetAllOrdered is projected into a
        /// RoleGridViewModel, and ToDataSourceResult applies the paging, sorting and filtering
        /// described by the request before the result is serialized as JSON. The projection is
        /// deferred, so it runs inside ToDataSourceResult.
        /// </summary>
        public IActionResult GetAllRole([DataSourceRequest] DataSourceRequest request)
        {
            var roles = _roleService.GetAllOrdered()
                .Select(r =>
                {
                    var viewModel = new RoleGridViewModel();
                    viewModel.LoadRole(r);
                    return viewModel;
                });

            return Json(roles.ToDataSourceResult(request));
        }

        [RequireAuthentication]
        public IActionResult RoleCreate()
        {
            // The create page uses the shared RoleAction view with an empty model; RoleDetails
            // fills the same view for editing, and the form posts back to RoleAction.
            var viewModel = new RoleActionViewModel
            {
                AreaLabel = AreaKeys.Administration,
                ControllerLabel = ControllerKeys.Roles,
                ActionLabel = ActionKeys.RoleCreate,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = AreaKeys.Administration
            };

            return View(ActionKeys.RoleAction, viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult RoleAction(RoleActionViewModel roleActionViewModel)
        {
            // Invalid input redisplays the form with the posted values and validation messages,
            // without calling any service.
            if (!ModelState.IsValid)
            {
                return View(ActionKeys.RoleAction, roleActionViewModel);
            }

            // Update creates or updates the role record itself; the returned status, id and name
            // drive the notification and the redirect below.
            var result = _roleManagementService.Update(roleActionViewModel);

            // A label already used by another role is reported as an error on the form and nothing else is saved.
            if (result.ActionStatus == RoleManageResultEnum.AlreadyExist)
            {
                ModelState.AddModelError(
                    "roleExist",
                    RoleManageResultEnum.AlreadyExist
                    .GetDescription());
                return View(ActionKeys.RoleAction, roleActionViewModel);
            }

            // Feature and metadata rights are saved only for an existing role. Their grids are
            // filled only by RoleDetails, so a new role gets them after the redirect to its
            // details page.
            if (!roleActionViewModel.IsNew)
            {
                // The five feature groups go through the same diff routine one after the other,
                // each with the role id from the posted model.
                SaveApplicationFeatures(roleActionViewModel.ApplicationFeatureAdministrationCategories.ApplicationFeatureCategories,
                                        roleActionViewModel.Id.Value);
                SaveApplicationFeatures(roleActionViewModel.ApplicationFeatureOrganizationCategories.ApplicationFeatureCategories,
                                        roleActionViewModel.Id.Value);
                SaveApplicationFeatures(roleActionViewModel.ApplicationFeatureModule.ApplicationFeatureCategories,
                                        roleActionViewModel.Id.Value);
                SaveApplicationFeatures(roleActionViewModel.ApplicationFeatureDocumentation.ApplicationFeatureCategories,
                                        roleActionViewModel.Id.Value);
                SaveApplicationFeatures(roleActionViewModel.ApplicationFeatureImport.ApplicationFeatureCategories,
                                       roleActionViewModel.Id.Value);
                // Metadata rights are saved last, from the grid rows of metadata type and field
                // category.
                SaveRoleRightMetadata(roleActionViewModel.MetadataRightGridRowViewModel, roleActionViewModel.Id.Value);
            }

            // Navigation rights are reloaded so the current user's menus reflect the role change.
            ActiveUserRightsProvider.ReloadNavigationRights();
            var infoMessage = result.ActionStatus.GetDescription();
            var userNotificationManager = GetService<IUserNotificationManager>();
            var notification = new UserNotification("success", infoMessage, result.RoleName);
            userNotificationManager.RegisterNotification(notification);

            // Redirecting after the post keeps a browser refresh from resubmitting the form, and
            // RoleDetails rereads the saved role.
            return RedirectToAction(ActionKeys.RoleDetails, new { id = result.RoleId });
        }

        [RequireAuthentication]
        public IActionResult RoleDetails(int id)
        {
            // Caches are cleared first so the rights read below come from storage and not from
            // values cached before the latest save.
            _roleRightFeatureService.ClearCache();
            _roleRightMetadataService.ClearCache();

            // A role that is not found, such as one opened from a stale link, sends the user back
            // to the list.
            var role = _roleService.GetById(id, false, true);
            if (role == null)
            {
                return RedirectToAction(ActionKeys.RolesList);
            }

            var viewModel = new RoleActionViewModel
            {
                AreaLabel = AreaKeys.Administration,
                ControllerLabel = ControllerKeys.Roles,
                ActionLabel = ActionKeys.RoleDetails,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = AreaKeys.Administration
            };

            // Load copies the role's own fields; the feature groups are filled below.
            viewModel.Load(role);

            //Administration
            var administrationsCategories = _applicationFeatureCategoryService.GetAdministrationFeatures().ToList();
            GenerateApplicationFeatureCategoryModel(administrationsCategories,
                viewModel.ApplicationFeatureAdministrationCategories.ApplicationFeatureCategories,
                role);
            viewModel.ApplicationFeatureAdministrationCategories.Load();

            //Organization
            var organizationCategories = _applicationFeatureCategoryService.GetOrganizationFeatures().ToList();
            GenerateApplicationFeatureCategoryModel(organizationCategories,
                viewModel.ApplicationFeatureOrganizationCategories.ApplicationFeatureCategories,
                role);
            viewModel.ApplicationFeatureOrganizationCategories.Load();

            //Module
            var moduleCategories = _applicationFeatureCategoryService.GetModuleFeatures().ToList();
            GenerateApplicationFeatureCategoryModel(moduleCategories,
                viewModel.ApplicationFeatureModule.ApplicationFeatureCategories,
                role);
            viewModel.ApplicationFeatureModule.Load();

            //Documentation
            var documentationCategories = _applicationFeatureCategoryService.GetDocumentationFeatures().ToList();
            GenerateApplicationFeatureCategoryModel(documentationCategories,
                viewModel.ApplicationFeatureDocumentation.ApplicationFeatureCategories,
                role);
            viewModel.ApplicationFeatureDocumentation.Load();

            // Import
            var importCategories = _applicationFeatureCategoryService.GetImportFeatures().ToList();
            GenerateApplicationFeatureCategoryModel(importCategories,
                viewModel.ApplicationFeatureImport.ApplicationFeatureCategories,
                role);
            viewModel.ApplicationFeatureImport.Load();

            return View(ActionKeys.RoleAction, viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult RoleDelete(RoleActionViewModel roleActionViewModel)
        {
            // An invalid post or a missing id returns to the list without deleting anything.
            if (!ModelState.IsValid || !roleActionViewModel.Id.HasValue)
            {
                return RedirectToAction(ActionKeys.RolesList);
            }

            var userNotificationManager = GetService<IUserNotificationManager>();

            // Both flags are taken before deletion, while the context still lists the role. The
            // first says the user has this role selected; the second says it is their only
            // selected role, so the context must be rebuilt. Example: selected {3, 7} and deleting
            // 3 gives true and false; selected {3} gives true and true.
            var hasCurrentRolesChange = NavigationContextManager.SelectedRoleIds.Contains(roleActionViewModel.Id.Value);
            var shouldRefreshContext = hasCurrentRolesChange && NavigationContextManager.SelectedRoleIds.Count() == 1;
            var currentUserId = NavigationContextManager.UserId.Value;
            // The deletion is done on behalf of the current user. The result lists users whose
            // rights fell back to a default and carries the status that chooses the notification.
            var result = _roleManagementService.RoleDelete(roleActionViewModel.Id.Value, currentUserId);
            // Users who fell back to a default right trigger an info notice, whatever the outcome
            // of the deletion.
            if (result.UserWithDefaultRight.Any())
            {
                var notification = new UserNotification
                {
                    Message = UITranslationProvider.GetLabel("UI.Administration.RolesDelete", "affectDefaultRightAfterDeletion", null),
                    Type = "info"
                };
                userNotificationManager.RegisterNotification(notification);
            }
            if (result.ActionStatus == RoleManageResultEnum.DeleteSuccess)
            {
                // Navigation state is repaired only when the deletion succeeded; a failed deletion
                // leaves the session untouched.
                ManageNavigationRightsOnRolesDelete(new List<long> { roleActionViewModel.Id.Value }, hasCurrentRolesChange, shouldRefreshContext);

                var infoMessage = result.ActionStatus.GetDescription();
                var notification = new UserNotification("success", infoMessage, roleActionViewModel.InternalName);
                userNotificationManager.RegisterNotification(notification);
            }
            else
            {
                // A role that may not be deleted gives an info notice; every other failure status
                // gives an error notice.
                var infoMessage = "";
                if (result.ActionStatus == RoleManageResultEnum.DeleteErrorNonDeletable)
                {
                    infoMessage = result.ActionStatus.GetDescription();
                    var notification = new UserNotification("info", infoMessage, roleActionViewModel.InternalName);
                    userNotificationManager.RegisterNotification(notification);
                }
                else
                {
                    infoMessage = result.ActionStatus.GetDescription();
                    var notification = new UserNotification("error", infoMessage, roleActionViewModel.InternalName);
                    userNotificationManager.RegisterNotification(notification);
                }
            }

            // After deletion the user may no longer hold the roles feature in the current domain;
            // in that case they are sent to the dashboard instead of the role list.
            if (CheckIfUserHasSecurityRoleRights())
            {
                return RedirectToAction(ActionKeys.RolesList);
            }

            return RedirectToAction(ActionKeys.Index, ControllerKeys.Dashboard, new { area = "Dashboard" });
        }


        /// <summary>
        /// Brings the signed-in user's session in line after roles are removed, and does nothing
        /// unless a deleted role was selected. Cached menus are dropped and rights reloaded. Then
        /// either the whole context is rebuilt for the user, when no selected role remains, or the
        /// selection is narrowed to the remaining roles and the active domain is moved if none of
        /// them grants it.
        /// </summary>
        private void ManageNavigationRightsOnRolesDelete(List<long> deletedRoleIds, bool currentRightsChange, bool refreshContext)
        {
            if (currentRightsChange)
            {
                // Menus stored in session are removed so they are not reused with the old rights.
                ContextAccessor.RemoveFromSession(SessionKeys.MainNavigationMenu);
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                //Force Reload of security rights
                ActiveUserRightsProvider.ReloadNavigationRights();

                if (refreshContext)//We must reinitialize the context
                {
                    // The user is reloaded by id and the context is set up anew for them.
                    _userContextManager.InitializeContextForUser(_userService.GetById(NavigationContextManager.UserId.Value, false));
                }
                else//We update the current selected roles otherwise
                {
                    // Rights are read after the reload above and then filtered to the roles still
                    // selected.
                    var securityRights = ActiveUserRightsProvider.GetNavigationRights(false);
                    // Example: selected {3, 7, 9} with {3} deleted leaves {7, 9}.
                    var newSelectedRoleIds = NavigationContextManager.SelectedRoleIds.Except(deletedRoleIds);

                    var newRoleAndDomainForCurrentRole = securityRights
                             .AllUserRoleAndDomains
                             .Where(rd => newSelectedRoleIds.Contains(rd.RoleId.Value));

                    var authorizedDomainForUpdatedRoles = newRoleAndDomainForCurrentRole.Select(rd => rd.Domain).ToList();
                    var newSelectedDomain = NavigationContextManager.ActiveDomain;
                    var newSelectedActiveRoleIdsForCurrentDomain = NavigationContextManager.ActiveRoleIdsForCurrentDomain;
                    // Portal domains are narrowed to those still granted through a remaining role;
                    // the active domain and its role ids are kept unless the check below replaces
                    // them.
                    var newSelectedActiveDomainIdsForCurrentPortal = NavigationContextManager.ActiveDomainsForPortal.Intersect(authorizedDomainForUpdatedRoles.Select(d => d.Id.Value));
                    //Current Domain is no longer available, we must recalculate it
                    if (!authorizedDomainForUpdatedRoles.Contains(NavigationContextManager.ActiveDomain))
                    {
                        // The first domain still granted becomes active, and its active role ids
                        // become the remaining roles bound to it. Example: remaining pairs (7, D2)
                        // and (9, D2) with the old active domain D1 gone give D2 with roles {7,
                        // 9}.
                        newSelectedDomain = authorizedDomainForUpdatedRoles.First();
                        newSelectedActiveRoleIdsForCurrentDomain = newRoleAndDomainForCurrentRole.Where(rd => rd.DomainId == newSelectedDomain.Id)
                             .Select(rd => rd.RoleId.Value);
                    }
                    // Every other context value is passed back unchanged, so only the domain, the
                    // selected roles and the portal domains move.
                    NavigationContextManager.Set(
                       NavigationContextManager.User,
                       NavigationContextManager.ActiveLanguage,
                       newSelectedDomain,
                       newSelectedRoleIds,
                       newSelectedActiveRoleIdsForCurrentDomain,
                       newSelectedActiveDomainIdsForCurrentPortal,
                       NavigationContextManager.ActiveDomainsForMarketplace,
                       NavigationContextManager.UserTimeZone,
                       NavigationContextManager.StartPageId,
                       NavigationContextManager.StartPageParameter

                   );
                }
            }
        }

        /// <summary>
        /// Reports whether the given roles are used by workflow transitions or by open tasks. Any
        /// usage returns the shared popin partial that lists it; otherwise an empty JSON object is
        /// returned, which the caller has to tell apart from the HTML partial.
        /// </summary>
        public IActionResult CheckRolesAssignments(List<long> roleIds)
        {
            List<AttachedWorkflowListForRoleModel> assignedWorkflows = GetWorkflowAssignmentsForRoles(roleIds);
            List<AttachedTaskListForRoleModel> assignedTasks = GetTaskAssignmentsForRoles(roleIds);

            RoleUsageViewModel model = new RoleUsageViewModel();

            if (assignedWorkflows.Any() || assignedTasks.Any())
            {
                model.AssignedWorkflows = assignedWorkflows;
                model.AssignedTasks = assignedTasks;

                return PartialView("~/Areas/Common/Views/Security/_RoleUsagePopinContent.cshtml", model);
            }
            else
            {
                return new JsonResult(new { });
            }
        }

        /// <summary>
        /// Lists, per role, the workflows reached by the transitions that role is allowed to
        /// perform. Each role id with at least one transition gives one entry; roles without any
        /// are absent.
        /// </summary>
        private List<AttachedWorkflowListForRoleModel> GetWorkflowAssignmentsForRoles(List<long> roleIds)
        {
            List<AttachedWorkflowListForRoleModel> model = new List<AttachedWorkflowListForRoleModel>();

            var rightfulTransitions = _roleRightWorkflowTransitionService.GetByRoleIds(roleIds);
            // Example: rights (role 3, transition 10), (3, 11) and (5, 10) give {3: [10, 11], 5:
            // [10]}.
            Dictionary<long, List<long>> involvedRoleTransitions = rightfulTransitions.GroupBy(wr => wr.RoleId.Value)
                .ToDictionary(g => g.Key, g => g.Select(wr => wr.TransitionId.Value).ToList());

            var selectedRoleIds = NavigationContextManager.SelectedRoleIds;
            // Whether the current user may customize workflows is worked out once from their
            // selected roles and copied into every entry.
            bool currUserHasWorkflowCustomizationRights = _userSecurityService.RolesHaveApplicationFeature(selectedRoleIds, ApplicationFeaturesKeys.Customization_WorkFlow);

            foreach (KeyValuePair<long, List<long>> involvedRoleTransition in involvedRoleTransitions)
            {
                Role role = _roleService.GetById(involvedRoleTransition.Key, false);
                var attachedModel = new AttachedWorkflowListForRoleModel()
                {
                    HasWorkflowCustomizationRights = currUserHasWorkflowCustomizationRights,
                    RoleLabel = role.GetLabel()
                };
                var transitions = _transitionService.GetByIds(involvedRoleTransition.Value);
                // A workflow is taken from each transition's arrival state without removing
                // repeats, so two transitions into the same workflow list it twice.
                var workflowsIds = transitions.Select(t => t.ArrivalState.WorkflowId).ToList();
                foreach (long workflowId in workflowsIds)
                {
                    var wf = _workflowService.GetById(workflowId, false);
                    var workFlowViewModel = new WorkflowSimpleViewWithLinkViewModel();
                    workFlowViewModel.Load(wf, _urlHelper);
                    attachedModel.Workflows.Add(workFlowViewModel);
                }
                model.Add(attachedModel);
            }
            return model;
        }

        /// <summary>
        /// Lists, per role, the tasks that are not closed, with one row per metadata instance
        /// attached to each task. All lookups are batched across every task id first, and each
        /// role's tasks are then filtered and expanded from those dictionaries.
        /// </summary>
        private List<AttachedTaskListForRoleModel> GetTaskAssignmentsForRoles(List<long> roleIds)
        {
            List<AttachedTaskListForRoleModel> model = new List<AttachedTaskListForRoleModel>();

            var selectedRoleIds = NavigationContextManager.SelectedRoleIds;
            // The current user's task management right is worked out once and copied into every
            // entry.
            bool currUserHasTaskManagementRights = _userSecurityService.RolesHaveApplicationFeature(selectedRoleIds, ApplicationFeaturesKeys.Management_Tasks);

            // The task planner URL is built once and passed to each task row.
            string taskPlannerUrl = _urlHelper.Action(ActionKeys.Index, ControllerKeys.TasksManagement, new { area = AreaKeys.Organization });

            var tasksByRoles = _taskService.GetTasksForRoleIds(roleIds);
            var taskIds = tasksByRoles.SelectMany(x => x.Value.Select(t => t.Id.Value)).ToList();

            var tasksMetadatas = _metadataTaskService.GetMetadataIdsForTasks(taskIds);
            var tasksMetadataIds = tasksMetadatas.SelectMany(x => x.Value).ToList();
            // Metadata is fetched in one call and keyed by id. Ids missing from the result are
            // dropped from each task's list on the next line, so a task whose metadata no longer
            // exists gets an empty list.
            var metadataDictionary = _metadataInstanceService.GetByIdsFromDataBase(tasksMetadataIds, true).ToDictionary(m => m.Id);
            var taskMetadataDictionary = tasksMetadatas.ToDictionary(x => x.Key, x => x.Value.Where(m => metadataDictionary.ContainsKey(m)).Select(m => metadataDictionary[m]).ToList());
            // Only tasks that have a state history appear in this dictionary, keyed by task id.
            var currentTaskStates = _statesHistoryService.GetCurrentStateHistoriesForTasks(taskIds);

            // The closed state is looked up once, by its name, for the comparison below.
            var closedTaskState = _taskStateService.GetByName("Closed");

            foreach (var taskByRole in tasksByRoles)
            {
                // A task counts unless its current state is the closed one; a task with no state
                // history is kept. The filter is lazy and runs inside the loop below.
                IEnumerable<Task> involvedTasks = taskByRole.Value.Where(task =>
                {
                    if (currentTaskStates.ContainsKey(task.Id.Value))
                    {
                        return closedTaskState.Id != currentTaskStates[task.Id.Value].TaskStateId;
                    }

                    return true;
                });

                Role role = _roleService.GetById(taskByRole.Key, false);
                var attachedModel = new AttachedTaskListForRoleModel()
                {
                    HasTaskManagementRights = currUserHasTaskManagementRights,
                    RoleLabel = role.GetLabel()
                };

                foreach (Task task in involvedTasks)
                {
                    // A task with no metadata entry adds no row, and metadata marked deleted is
                    // skipped.
                    List<MetadataInstance> metadatas = taskMetadataDictionary.ContainsKey(task.Id.Value)
                    ? taskMetadataDictionary[task.Id.Value]
                    : null;

                    if (metadatas != null)
                    {
                        foreach (var metadata in metadatas)
                        {
                            if (!metadata.IsDeleted)
                            {
                                var taskModel = new TaskSimpleViewModel();
                                taskModel.Load(metadata, task, taskPlannerUrl);
                                attachedModel.Tasks.Add(taskModel);
                            }
                        }
                    }
                }

                // A role whose tasks yield no row is left out, unlike workflows, where every role
                // with a transition is listed.
                if (attachedModel.Tasks.Any())
                {
                    model.Add(attachedModel);
                }
            }
            return model;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult RolesDelete(List<long> roleIds)
        {
            UserNotification notification;
            var notifications = new List<UserNotification>();
            var deleteSuccess = string.Empty;
            var deleteError = string.Empty;
            var deleteCloudTechnologyError = string.Empty;
            var deleteForbidden = string.Empty;


            // An empty selection deletes nothing and returns a bare array with one info notice,
            // not the object returned at the end.
            if (!roleIds.Any())
            {
                notification = new UserNotification
                {
                    NameEntity = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty", null),
                    Message = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty", null),
                    Type = "info"
                };
                notifications.Add(notification);
                return Ok(notifications);
            }

            var currentUserId = NavigationContextManager.UserId.Value;
            // Deletion is done on behalf of the current user; results are materialized so they can
            // be indexed below.
            var results = _roleManagementService.RolesDelete(roleIds, currentUserId).ToList();
            // A refused or failed role stays selected; the results come one per id, in order.
            var deletedRoleIds = roleIds.Where((id, index) => results[index].ActionStatus == RoleManageResultEnum.DeleteSuccess).ToList();

            // Navigation state only needs updating when at least one of the roles deleted is
            // part of the user's current selection.
            var hasCurrentRolesChange = NavigationContextManager.SelectedRoleIds.Intersect(deletedRoleIds).Any();
            // This is true when every selected role was deleted. With no selected
            // roles, Except yields nothing and this is also true, but hasCurrentRolesChange is
            // then false, so nothing is refreshed.
            var shouldRefreshContext = !NavigationContextManager.SelectedRoleIds.Except(deletedRoleIds).Any();

            //Update navigation context
            ManageNavigationRightsOnRolesDelete(deletedRoleIds, hasCurrentRolesChange, shouldRefreshContext);
            // When any result asks for it, the portal menu cached in session is removed.
            if (results.Any(r => r.RefreshPortal))
            {
                if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
                {
                    //Refresh will occurs.   
                    ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                }
            }

            // One shared info notice covers every role whose deletion moved users to a default
            // right.
            if (results.SelectMany(r => r.UserWithDefaultRight).Any())
            {
                notification = new UserNotification
                {
                    Message = UITranslationProvider.GetLabel("UI.Administration.RolesDelete", "affectDefaultRightAfterDeletion", null),
                    Type = "info"
                };
                notifications.Add(notification);
            }

            // Role names are gathered into comma-terminated lists per outcome. Example: successes
            // for roles A and B give "A,B,", trimmed to "A,B" below. AlreadyExist and any other
            // status add nothing.
            foreach (var result in results)
            {
                switch (result.ActionStatus)
                {
                    case RoleManageResultEnum.DeleteSuccess:
                        deleteSuccess += result.RoleName + ",";
                        break;
                    case RoleManageResultEnum.DeleteErrorNonDeletable:
                        deleteForbidden += result.RoleName + ",";
                        break;
                    case RoleManageResultEnum.DeleteErrorFeature:
                        deleteCloudTechnologyError = deleteCloudTechnologyError + result.RoleName + ",";
                        break;
                    case RoleManageResultEnum.Error:
                        deleteError += result.RoleName + ",";
                        break;
                    case RoleManageResultEnum.AlreadyExist:
                    default: continue;
                }
            }

            if (!string.IsNullOrEmpty(deleteSuccess))
            {
                // Rights are reloaded only when at least one role was deleted.
                ActiveUserRightsProvider.ReloadNavigationRights();
                var roleMessages = RoleManageResultEnum.DeleteSuccessMultiple.GetDescription();
                notification = new UserNotification("success", roleMessages, deleteSuccess.Trim(','));
                notifications.Add(notification);
            }

            if (!string.IsNullOrEmpty(deleteForbidden))
            {
                var roleMessages = RoleManageResultEnum.DeleteErrorNonDeletable.GetDescription();
                notification = new UserNotification("error", roleMessages, deleteForbidden.Trim(','));
                notifications.Add(notification);
            }

            if (!string.IsNullOrEmpty(deleteCloudTechnologyError))
            {
                var roleMessages = RoleManageResultEnum.DeleteErrorFeature.GetDescription();
                notification = new UserNotification("error", roleMessages, deleteCloudTechnologyError.Trim(','));
                notifications.Add(notification);
            }

            if (!string.IsNullOrEmpty(deleteError))
            {
                var roleMessages = RoleManageResultEnum.DeleteError.GetDescription();
                notification = new UserNotification("error", roleMessages, deleteError.Trim(','));
                notifications.Add(notification);
            }

            // Notices are ordered by message length, longest first.
            notifications = notifications.OrderByDescending(r => r.Message.Length).ToList();

            // The flag is computed after deletion and the context update, so it reflects the
            // user's remaining rights.
            return Ok(new { notifications, ableToConfigureSecurity = CheckIfUserHasSecurityRoleRights() });
        }

        private bool CheckIfUserHasSecurityRoleRights()
        {
            // Asks the security service whether the active roles for the current domain carry the
            // Security_Roles feature; both deletion actions use the answer to decide where the
            // user goes next.
            return _userSecurityService.RolesHaveApplicationFeature(NavigationContextManager.ActiveRoleIdsForCurrentDomain,
                ApplicationFeaturesKeys.Security_Roles);
        }

        /// <summary>
        /// Turns the posted checkboxes of one feature group into inserts and physical deletes of
        /// RoleRightFeature rows. Only features with HaveLicencing set are considered, so the
        /// stored right of an unlicensed feature is left as it is. A checked feature with no stored
        /// right is added, an unchecked one with a stored right is deleted, and an unchanged one
        /// causes no write. Example: feature 12 checked with nothing stored adds (role, 12).
        /// </summary>
        private void SaveApplicationFeatures(IEnumerable<ApplicationFeatureCategoryViewModel> applicationFeatures, long roleId)
        {
            var roleRightApplicationFeaturesToAdd = new List<RoleRightFeature>();
            var roleRightApplicationFeaturesToDelete = new List<RoleRightFeature>();
            // The role is read once and its id used for every right lookup in the loop.
            var role = _roleService.GetById(roleId, false, false);

            foreach (var applicationFeatureCategoriy in applicationFeatures)
            {
                foreach (var applicationFeatureCategoriyApplicationFeature in applicationFeatureCategoriy.ApplicationFeatures)
                {
                    if (applicationFeatureCategoriyApplicationFeature.HaveLicencing)
                    {
                        var applicationFeature = _applicationFeatureService.GetById(applicationFeatureCategoriyApplicationFeature.Id, false);
                        var rightFeature = _roleRightFeatureService.GetByRoleAndApplicationFeature(role.Id, applicationFeature.Id);

                        if (applicationFeatureCategoriyApplicationFeature.Checked)
                        {
                            if (rightFeature == null)
                            {
                                roleRightApplicationFeaturesToAdd.Add(new RoleRightFeature(roleId, applicationFeatureCategoriyApplicationFeature.Id));
                            }
                        }
                        else if (rightFeature != null)
                        {
                            roleRightApplicationFeaturesToDelete.Add(rightFeature);
                        }
                    }
                }
            }

            // Deletes run before inserts, each once per group after the whole group has been
            // compared.
            _roleRightFeatureService.DeleteListPhysical(roleRightApplicationFeaturesToDelete);
            _roleRightFeatureService.SaveList(roleRightApplicationFeaturesToAdd);
        }

        /// <summary>
        /// Writes the read, edit, extended edit and delete flags for each metadata type and field
        /// category row of the role. A row with no stored right creates one; a stored right has its
        /// flags overwritten and is saved again. A row with every right disabled and nothing stored
        /// is skipped.
        /// </summary>
        private void SaveRoleRightMetadata(List<MetadataRightGridRowViewModel> metadataStructures, long roleId)
        {
            var roleRightMetadatasToAdd = new List<RoleRightMetadata>();
            var roleRightMetadatasToDelete = new List<RoleRightMetadata>();
            Role role = _roleService.GetById(roleId, false);

            foreach (var metadataStructure in metadataStructures)
            {
                var category = _fieldCategoryService.GetById(metadataStructure.MetadataFieldCategoryStructure.FieldCategory.Id, false);
                var metadataType = _metadataTypeService.GetById(metadataStructure.MetadataType.Id.Value, false);
                var roleRightMetadata = _roleRightMetadataService
                    .GetForFieldCategoryMetadataTypeAndRole(category, metadataType, role);

                // A stored right with every right disabled is queued for deletion and also falls
                // through to the update below. Because the deletion runs after the save, it ends
                // up removed.
                if (metadataStructure.MetadataFieldCategoryStructure.Right.AllRightDisable)
                {
                    if (roleRightMetadata == null)
                    {
                        continue;
                    }
                    roleRightMetadatasToDelete.Add(roleRightMetadata);
                }

                if (roleRightMetadata == null)
                {
                    var newRoleRightMetadata = new RoleRightMetadata
                    {
                        FieldCategoryId = metadataStructure.MetadataFieldCategoryStructure.FieldCategory.Id,
                        AllowDelete = metadataStructure.MetadataFieldCategoryStructure.Right.Delete,
                        AllowEdition = metadataStructure.MetadataFieldCategoryStructure.Right.Edit,
                        AllowExtendedEdition = metadataStructure.MetadataFieldCategoryStructure.Right.EditExtended,
                        AllowRead = metadataStructure.MetadataFieldCategoryStructure.Right.Read,
                        MetadataTypeId = metadataStructure.MetadataType.Id,
                        RoleId = roleId
                    };
                    roleRightMetadatasToAdd.Add(newRoleRightMetadata);
                }
                else
                {
                    roleRightMetadata.AllowDelete = metadataStructure.MetadataFieldCategoryStructure.Right.Delete;
                    roleRightMetadata.AllowEdition = metadataStructure.MetadataFieldCategoryStructure.Right.Edit;
                    roleRightMetadata.AllowExtendedEdition = metadataStructure.MetadataFieldCategoryStructure.Right.EditExtended;
                    roleRightMetadata.AllowRead = metadataStructure.MetadataFieldCategoryStructure.Right.Read;
                    roleRightMetadatasToAdd.Add(roleRightMetadata);
                }
            }

            // The save runs before the physical deletion.
            _roleRightMetadataService.SaveList(roleRightMetadatasToAdd);
            _roleRightMetadataService.DeleteListPhysical(roleRightMetadatasToDelete);
        }

        /// <summary>
        /// Appends one view model per category to the given list, each holding one entry per
        /// feature with its licence state and whether the role has it. A feature shows as checked
        /// only when the role has a stored right and the feature is licensed. A category is checked
        /// when all its features are, which includes a category with no features.
        /// </summary>
        private void GenerateApplicationFeatureCategoryModel(List<ApplicationFeatureCategory> applicationFeatureCategories,
                                                             List<ApplicationFeatureCategoryViewModel> applicationFeatureCategoryViewModels,
                                                             Role role)
        {
            foreach (var category in applicationFeatureCategories)
            {
                var viewModelAdministration = new ApplicationFeatureCategoryViewModel();
                viewModelAdministration.Load(category);
                applicationFeatureCategoryViewModels.Add(viewModelAdministration);
                var applicationFeatures = _applicationFeatureService.GetByCategory(category);

                foreach (var applicationFeature in applicationFeatures)
                {
                    var viewModel = new ApplicationFeatureViewModel();
                    viewModel.Load(applicationFeature);
                    var rightFeature = _roleRightFeatureService.GetByRoleAndApplicationFeature(role.Id, applicationFeature.Id);

                    if (category.InternalName == ApplicationFeatureCategoriesKeys.Import_BDD ||
                        category.InternalName == ApplicationFeatureCategoriesKeys.Import_CSV ||
                        category.InternalName == ApplicationFeatureCategoriesKeys.Import_ETL ||
                        category.InternalName == ApplicationFeatureCategoriesKeys.Import_Datavizualisation)
                    {
                        // In import categories a feature is licensed through the schedule
                        // technology whose internal name matches the feature's.
                        var technology = _scheduleTechnologyService.GetByInternalName(applicationFeature.InternalName);

                        if (applicationFeature.InternalName == ApplicationFeaturesKeys.Import_CSVResults)
                        {
                            // The CSV results feature is licensed when the licence covers the CSV
                            // technologies whose job is the CSV job.
                            var importCsvResultConnectivities = _scheduleTechnologyService.GetByCategory(ScheduleTechnologyCategoryKeys.Csv).Where(t => t.JobInternalName == ScheduleJobKeys.Csv);

                            viewModel.HaveLicencing = _licenceManagementService.GetLicenceByTechnologyConnectivity(importCsvResultConnectivities);
                        }
                        else if (technology.InternalName == ScheduleTechnologyKeys.Csv_DataQuality_Automatic || technology.InternalName == ScheduleTechnologyKeys.Csv_DataQuality)
                        {
                            // The data quality CSV technologies need both the QUAL module and a
                            // licence for that technology.
                            viewModel.HaveLicencing = _licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL)
                                                      && _licenceManagementService.GetLicenceByTechnologyConnectivity(technology.SingleItemAsEnumerable());
                        }
                        else
                        {
                            viewModel.HaveLicencing = _licenceManagementService.GetLicenceByTechnologyConnectivity(technology.SingleItemAsEnumerable());
                        }
                    }
                    else if (applicationFeature.InternalName == ApplicationFeaturesKeys.FunctionalityAccess_ReadUserDataQuality ||
                             applicationFeature.InternalName == ApplicationFeaturesKeys.Management_DataQualityManagement)
                    {
                        // These data quality features depend only on the QUAL module being
                        // available.
                        viewModel.HaveLicencing = _licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL);
                    }
                    else if (applicationFeature.InternalName == ApplicationFeaturesKeys.Settings_SsoAuthentication)
                    {
                        // SSO authentication needs an authentication module to be available.
                        viewModel.HaveLicencing = _licenceManagementService.ExistAuthenticationModuleAvailable();
                    }
                    else if (applicationFeature.InternalName == ApplicationFeaturesKeys.Documentation_Visualization)
                    {
                        viewModel.HaveLicencing = _licenceManagementService.IsModuleAvailable(LicenceModuleCode.DOC);
                    }
                    else if (applicationFeature.InternalName == ApplicationFeaturesKeys.Customization_Synonym ||
                             applicationFeature.InternalName == ApplicationFeaturesKeys.Customization_Weighting)
                    {
                        // Synonym and weighting customization depend on the AISEARCH module.
                        viewModel.HaveLicencing = _licenceManagementService.IsModuleAvailable(LicenceModuleCode.AISEARCH);
                    }
                    else
                    {
                        // Any other feature needs no licence.
                        viewModel.HaveLicencing = true;
                        viewModel.Checked = rightFeature != null;
                    }
                    // The final checked state needs both a stored right and a licence; for
                    // example, a stored right on an unlicensed feature shows unchecked.
                    viewModel.Checked = rightFeature != null && viewModel.HaveLicencing;
                    viewModelAdministration.ApplicationFeatures.Add(viewModel);
                }
                viewModelAdministration.Checked = viewModelAdministration.ApplicationFeatures.All(c => c.Checked);
            }
        }

        /// <summary>
        /// NLog logger named after this controller's class.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
