/*
 * Serves the task management page and the JSON rows for its Kendo grids. Three feeds each gather
 * task ids: tasks assigned to the current user directly or through owned roles, tasks the user
 * created, or every task for holders of the administration feature. Each feed then drops tasks
 * whose current state is "Closed" and loads the metadata instances linked to the remaining tasks,
 * keeping only those in workflow states the user may see. It builds one grid row per task through
 * LoadUserTaskManagement and keeps only rows that have both a metadata label and an assignment. A
 * separate action deletes a batch of tasks and turns the outcome into notifications.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Tasks;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Organization.Models.TasksManagement;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.Front.BLL.Notification;

namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
    /// <summary>
    /// Routed under the Organization area, and every action is gated by the FeatureRequirement
    /// attribute for Management_Tasks.
    /// </summary>
    [Area("Organization")]
    [FeatureRequirement("Management_Tasks")]
    public class TasksManagementController : CalreVik.Front.BLL.MVC.Controllers.CalreVikControllerBase
    {
        private readonly IStatesHistoryService _statesHistoryService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IAssignmentService _assignmentService;
        private readonly IUserSecurityService _userSecurityService;
        private readonly ITaskService _taskService;
        private readonly IRoleService _roleService;
        private readonly IUserService _userService;
        private readonly ITaskStateService _taskStateService;
        private readonly IMetadataTaskService _metadataTaskService;
        private readonly IStateService _stateService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataUrlProvider _metadataUrlProvider;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IMetadataTasksManagementService _metadataTasksManagementService;
        private readonly IWorkflowEngine _workflowEngine;
        /// <summary>
        /// All collaborators arrive through constructor injection and are stored unchanged in
        /// readonly fields.
        /// </summary>
        public TasksManagementController(IStatesHistoryService statesHistoryService, INavigationContextManager navigationContextManager,
            IAssignmentService assignmentService, IUserSecurityService userSecurityService, ITaskService taskService, IRoleService roleService,
            IUserService userService, ITaskStateService taskStateService, IMetadataTaskService metadataTaskService, IStateService stateService,
        IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
        IMetadataTypePictureService metadataTypePictureService, IApplicationFeatureService applicationFeatureService, IMetadataTasksManagementService metadataTasksManagementService, IWorkflowEngine workflowEngine)

        {
            _statesHistoryService = statesHistoryService;
            _navigationContextManager = navigationContextManager;
            _assignmentService = assignmentService;
            _userSecurityService = userSecurityService;
            _taskService = taskService;
            _roleService = roleService;
            _userService = userService;
            _taskStateService = taskStateService;
            _metadataTaskService = metadataTaskService;
            _stateService = stateService;
            _metadataInstanceService = metadataInstanceService;
            _metadataUrlProvider = metadataUrlProvider;
            _metadataTypePictureService = metadataTypePictureService;
            _applicationFeatureService = applicationFeatureService;
            _metadataTasksManagementService = metadataTasksManagementService;
            _workflowEngine = workflowEngine;
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            var TasksManagementViewModel = new TasksManagementViewModel();
            // The view uses this flag to offer the administration grid. It is true when any of the
            // user's domain-role features has the same id as the Management_Administration_Tasks
            // feature.
            var tasksAdministrationApplicationFeature = _applicationFeatureService.GetByInternalName("Management_Administration_Tasks");
            TasksManagementViewModel.UserHasTasksAdministration =
                rights.UserDomainRoleApplicationFeature.Any(draf =>
                    draf.ApplicationFeatureId == tasksAdministrationApplicationFeature.Id);
            return View(TasksManagementViewModel);
        }

        public IActionResult GetAllTasksForUser([DataSourceRequest] DataSourceRequest request)
        {
            // Assigned tasks are collected twice, by user id and by owned role ids. Reading
            // UserId.Value requires a user in the navigation context.
            var ownedRolesIds = _userSecurityService.GetOwnedRoles(_navigationContextManager.User).ToList();
            var assignedTasksIdsForUser = _assignmentService.GetAssignedTaskIdsForUser(_navigationContextManager.UserId.Value);
            var assignedTasksIdsForRolesList = _assignmentService.GetAssignedTaskIdsForRoles(ownedRolesIds);
            // Union removes duplicates, so a task assigned both to the user and to one of their
            // roles yields a single row.
            var allUserTasksIds = assignedTasksIdsForRolesList.Union(assignedTasksIdsForUser).ToList();

            allUserTasksIds = ExcludeClosedTask(allUserTasksIds);
            // Keeps only non-deleted tasks whose id survived the closed-state filter. Contains on
            // a List scans it once per task.
            var tasks = _taskService.GetAllNonDeleted().Where(t => allUserTasksIds.Contains(t.Id.Value));
            // metadataTasksManageable holds the metadata instances already filtered by allowed
            // workflow state, while metadataTasks holds the task-to-metadata links. Both are
            // handed to every row.
            var metadataTasksManageable = GetMetadataForTasks(allUserTasksIds);
            var metadataTasks = _metadataTaskService.GetAllMetadataTasksForTasks(allUserTasksIds);
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            // Maps each state id to its display colour for the rows. ToDictionary throws if two
            // states share an id.
            var statesDictionary = _stateService.GetAll().ToDictionary(s => s.Id, s => s.DisplayColor);


            List<TasksManagementGridViewModel> TasksManagementGridViewModels = new List<TasksManagementGridViewModel>();
            foreach (var task in tasks)
            {
                var tasksManagementViewModel = new TasksManagementGridViewModel();
                tasksManagementViewModel.LoadUserTaskManagement(task, metadataTasks, metadataTasksManageable, _assignmentService, _roleService, _statesHistoryService, _userService, _taskStateService, _metadataUrlProvider, rights, _metadataTypePictureService, statesDictionary);
                // Rows that LoadUserTaskManagement left without a metadata label or an assignment
                // entity are dropped and never reach the grid.
                if (tasksManagementViewModel.MetadataInstanceLabel != null && tasksManagementViewModel.AssignmentEntity != null)
                {
                    TasksManagementGridViewModels.Add(tasksManagementViewModel);
                }
            }

            // Kendo applies the request's paging, sorting and filtering to the fully built list in
            // memory, so every row is loaded before a page is cut.
            var tasksManagementViewModels = TasksManagementGridViewModels.ToDataSourceResult(request);
            return Json(tasksManagementViewModels);
        }

        public IActionResult GetAllTasksCreatedByUser([DataSourceRequest] DataSourceRequest request)
        {
            // Keyed by task id so the loop can fetch each task after the id list has been
            // filtered. ToDictionary throws on a duplicate id.
            var tasks = _taskService.GetNonDeletedTasksCreatedByUser(_navigationContextManager.UserId.Value).ToDictionary(t => t.Id.Value);
            var tasksList = tasks.Keys.ToList();
            tasksList = ExcludeClosedTask(tasksList);
            var metadataTasksManageable = GetMetadataForTasks(tasksList);
            var metadataTasks = _metadataTaskService.GetAllMetadataTasksForTasks(tasksList);
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            var statesDictionary = _stateService.GetAll().ToDictionary(s => s.Id, s => s.DisplayColor);
            List<TasksManagementGridViewModel> TasksManagementGridViewModels = new List<TasksManagementGridViewModel>();
            // Iterates the filtered id list rather than the dictionary, so closed tasks are
            // skipped even though they are still in the dictionary.
            foreach (var taskid in tasksList)
            {
                var tasksManagementViewModel = new TasksManagementGridViewModel();
                tasksManagementViewModel.LoadUserTaskManagement(tasks[taskid], metadataTasks, metadataTasksManageable, _assignmentService, _roleService, _statesHistoryService, _userService, _taskStateService, _metadataUrlProvider, rights, _metadataTypePictureService, statesDictionary);
                if (tasksManagementViewModel.MetadataInstanceLabel != null && tasksManagementViewModel.AssignmentEntity != null)
                {
                    TasksManagementGridViewModels.Add(tasksManagementViewModel);
                }
            }
            var tasksManagementViewModels = TasksManagementGridViewModels.ToDataSourceResult(request);

            return Json(tasksManagementViewModels);
        }

        public IActionResult GetAllTasksCombined([DataSourceRequest] DataSourceRequest request)
        {

            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            var tasksAdministrationApplicationFeature = _applicationFeatureService.GetByInternalName("Management_Administration_Tasks");
            // The null check short-circuits before the feature's Id is read. A missing feature
            // therefore also yields 403 instead of an exception.
            if (tasksAdministrationApplicationFeature == null
                || !ActiveUserRightsProvider.GetNavigationRights().UserDomainRoleApplicationFeature.Any(draf =>
                    draf.ApplicationFeatureId == tasksAdministrationApplicationFeature.Id))
            {
                return StatusCode(403);
            }

            // Loads every non-deleted task into memory, keyed by id, because the administration
            // grid covers all tasks.
            var allNondeltedTasks = _taskService.GetAllNonDeleted().ToList().ToDictionary(t => t.Id.Value);
            var allnondeltedTasksIds = allNondeltedTasks.Keys.ToList();
            allnondeltedTasksIds = ExcludeClosedTask(allnondeltedTasksIds);

            var metadataTasksManageable = GetMetadataForTasks(allnondeltedTasksIds);
            var metadataTasks = _metadataTaskService.GetAllMetadataTasksForTasks(allnondeltedTasksIds);
            var statesDictionary = _stateService.GetAll().ToDictionary(s => s.Id, s => s.DisplayColor);

            List<TasksManagementGridViewModel> TasksManagementGridViewModels = new List<TasksManagementGridViewModel>();
            foreach (var taskid in allnondeltedTasksIds)
            {
                var tasksManagementViewModel = new TasksManagementGridViewModel();
                tasksManagementViewModel.LoadUserTaskManagement(allNondeltedTasks[taskid], metadataTasks, metadataTasksManageable, _assignmentService, _roleService, _statesHistoryService, _userService, _taskStateService, _metadataUrlProvider, rights, _metadataTypePictureService, statesDictionary);
                if (tasksManagementViewModel.MetadataInstanceLabel != null && tasksManagementViewModel.AssignmentEntity != null)
                {
                    TasksManagementGridViewModels.Add(tasksManagementViewModel);
                }
            }

            var tasksManagementViewModels = TasksManagementGridViewModels.ToDataSourceResult(request);
            return Json(tasksManagementViewModels);
        }

        //s'assurer que les tasks ne sont pas fermées
        private List<long> ExcludeClosedTask(List<long> taskIds) 
        {

            // Returns the current state history per task id. The indexer below throws
            // KeyNotFoundException for any id without an entry.
            var currentTaskStates = _statesHistoryService.GetCurrentStateHistoriesForTasks(taskIds);

            // The closed state is found by its name, so renaming that state would stop the filter
            // from matching.
            var closedTaskState = _taskStateService.GetByName("Closed");

            // Order is preserved. For example, with ids [5, 7, 9] where task 7's current state is
            // Closed, the result is [5, 9].
            taskIds = taskIds.Where(tid => currentTaskStates[tid].TaskStateId != closedTaskState.Id).ToList();
            return taskIds;

        }

        /// <summary>
        /// Rights are passed to the management service, which decides whether the user may delete.
        /// The action only converts the returned enum into notifications.
        /// </summary>
        public IActionResult DeleteTasksAdministration(List<long> taskIds)
        {
            UserNotification userNotification = null;
            // When neither branch below matches, the list stays empty and is serialized as an
            // empty JSON array.
            List<UserNotification> userNotificationsList = new List<UserNotification>(); ;
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            var tasksDeletionResult = _metadataTasksManagementService.DeleteList(taskIds, rights);
            // Only DeleteListSuccess and NoRightToDeleteTask produce a notification. Any other result returns an
            // empty list.
            if (tasksDeletionResult.TaskManagementResultEnum == TaskManagementResultEnum.DeleteListSuccess)
            {
                // The notification text is the description attached to the enum value, tagged with
                // the "success" type.
                userNotification = new UserNotification("success", tasksDeletionResult.TaskManagementResultEnum.GetDescription(), null);
                userNotificationsList.Add(userNotification);
            }
            if (tasksDeletionResult.TaskManagementResultEnum == TaskManagementResultEnum.NoRightToDeleteTask)
            {
                // The same description mechanism is used here, tagged with the "error" type so the
                // client can style it differently.
                userNotification = new UserNotification("error", tasksDeletionResult.TaskManagementResultEnum.GetDescription(), null);
                userNotificationsList.Add(userNotification);
            }

            return Json(userNotificationsList);
        }

        private List<MetadataInstance> GetMetadataForTasks(List<long> taskIds) 
        {
            // Each entry maps to a collection of metadata ids, and SelectMany flattens them into
            // one list. An instance linked to several tasks can appear more than once in that
            // list.
            var metadataTasksManageableIds = _metadataTaskService.GetMetadataIdsForTasks(taskIds);
            var metadataInstanceIds = metadataTasksManageableIds.SelectMany(x => x.Value).ToList();
            var metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true);
            // Asks the workflow engine which states the current user may see. The result is listed
            // once so Contains below does not re-run the query.
            var allowedStateIds = _workflowEngine.GetAllowedState(this.NavigationContextManager.User).ToList();
            // Instances with no state are always kept. For example, with allowed states {2, 3}, an
            // instance in state 3 stays, one in state 4 is removed, and one with a null StateId
            // stays.
            metadataInstances = metadataInstances.Where(m => !m.StateId.HasValue || allowedStateIds.Contains(m.StateId.Value)).ToList();
            return metadataInstances;
        }

    }
}
