/*
 * Serves the AJAX and partial-view endpoints for tasks attached to a metadata instance. It creates
 * and updates tasks, shows a task's detail, moves a task to another state, deletes tasks
 * logically, lists a metadata instance's non-closed tasks, searches users and roles for the
 * assignee picker, and reads a task's current assignee. Most JSON actions collect UserNotification
 * entries into a list and return them with the result. Every action that loads a
 * MetadataTaskActionViewModel first gets the ids of roles holding the
 * "Management_Administration_Tasks" feature and passes them in as canEditTask. Assignees are
 * handled as strings: "U" plus a user id, or "R" plus a role id.
 */
using System.Globalization;
using CalreVik.Front.UI.Areas.Common.Models.Tasks;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using Microsoft.AspNetCore.Mvc;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.BLL.Core.Authentication;
    using CalreVik.BLL.Core.Utilities;
    using CalreVik.BLL.Core.Entities.Security;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Services.Abstractions.Task;
    using CalreVik.BLL.Services.Tasks;
    using CalreVik.Front.BLL.Security.UserManagement;
    using CalreVik.Front.BLL.Authentication.NavigationContext;
    using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
    using CalreVik.BLL.Core.Entities;
    using CalreVik.BLL.Core.Entities.Features;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.Front.BLL.Notification;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
    using CalreVik.BLL.Core.Entities.Tasks;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Services.Tasks.TaskRight;
    using CalreVik.BLL.Services.Security;
    using Microsoft.AspNetCore.Authorization;
    using CalreVik.BLL.Services.NavigationContext;
    using Microsoft.Extensions.Logging;
    using CalreVik.BLL.Core.Entities.Abstractions;

    /// <summary>
    /// The area is "Common", which matches the ~/Areas/Common/Views/Tasks paths used by the partial
    /// views below.
    /// </summary>
    [Microsoft.AspNetCore.Mvc.Area("Common")]
    public class MetadataTasksController : CalreVikControllerBase
    {
        /// <summary>
        /// Every service is set once by the constructor and never reassigned, so all actions share
        /// the same instances.
        /// </summary>
        private readonly ITaskService _taskService;
        private readonly IMetadataTasksManagementService _metadataTasksManagementService;
        private readonly ITaskStateService _taskStateService;
        private readonly IRoleService _roleService;
        private readonly IAssignmentService _assignmentService;
        private readonly IStatesHistoryService _statesHistoryService;
        private readonly IUserService _userService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IActiveUserRightsProvider _userRightsProvider;
        private readonly IUserPictureService _userPictureService;
        private readonly ITaskRightService _taskRightService;
        private readonly IMetadataTaskService _metadataTaskService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IRoleRightFeatureService _roleRightFeatureService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        /// <summary>
        /// Translation group that GetTranslation uses to look up every label in this controller.
        /// </summary>
        private const string FeatureTranslationLabels = "TasksFeatureLabels";

        /// <summary>
        /// Only stores the injected services and does no other work. ActiveUserRightsProvider,
        /// NavigationContextManager and UITranslationProvider are not declared here, so they come
        /// from CalreVikControllerBase.
        /// </summary>
        public MetadataTasksController(ITaskService taskService,
            IMetadataTasksManagementService metadataTasksManagementService,
            ITaskStateService taskStateService,
            IRoleService roleService,
            IAssignmentService assignmentService,
            IStatesHistoryService statesHistoryService,
            IUserService userService,
            INavigationContextManager navigationContextManager,
            IActiveUserRightsProvider userRightsProvider,
            IUserPictureService userPictureService,
            ITaskRightService taskRightService,
            IMetadataTaskService metadataTaskService,
            IApplicationFeatureService applicationFeatureService,
            IRoleRightFeatureService roleRightFeatureService,
            IMetadataInstanceService metadataInstanceService
            )
        {
            _taskService = taskService;
            _metadataTasksManagementService = metadataTasksManagementService;
            _taskStateService = taskStateService;
            _roleService = roleService;
            _assignmentService = assignmentService;
            _statesHistoryService = statesHistoryService;
            _userService = userService;
            _navigationContextManager = navigationContextManager;
            _userRightsProvider = userRightsProvider;
            _userPictureService = userPictureService;
            _taskRightService = taskRightService;
            _metadataTaskService = metadataTaskService;
            _applicationFeatureService = applicationFeatureService;
            _roleService = roleService;
            _roleRightFeatureService = roleRightFeatureService;
            _metadataInstanceService = metadataInstanceService;
        }

        /// <summary>
        /// taskId is passed straight to Save, and the result reports either AddSuccess or
        /// UpdateSuccess. The JSON reply always has notifications and isSuccess, and adds the
        /// result, the loaded view model and the task id once Save has run.
        /// </summary>
        [HttpPost]
        public IActionResult MetadataTaskAction(long? taskId,
            long metadataId, 
            string name, 
            string description,
            string assignment,
            DateTime? deadLine)
        {
            UserNotification notification = null;
            List<UserNotification> notifications = new List<UserNotification>();

            MetadataTaskActionViewModel task = new MetadataTaskActionViewModel();

            // Name, assignment and deadline are required, while description may be empty. If any
            // required value is missing, the action returns isSuccess false before calling any
            // service, so nothing is saved.
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(assignment) || !deadLine.HasValue)
            {
                notification =
                    new UserNotification("error", GetTranslation("requiredTaskFieldErrorMessage"), null);
                notifications.Add(notification);
                return Json(new
                {
                    notifications,
                    isSuccess = false
                });
            }

            // The current user's navigation rights are passed to the service, which decides what
            // this user may do.
            var navigationContext = ActiveUserRightsProvider.GetNavigationRights(false);
            // Reading NavigationContextManager.UserId.Value throws InvalidOperationException when
            // there is no current user id.
            TaskManagementResult taskManagementResult =
                _metadataTasksManagementService.Save(taskId, metadataId, name, description, assignment, deadLine.Value, NavigationContextManager.UserId.Value, navigationContext);

            // Gets the roles allowed to edit tasks. The feature is found by its internal name, and
            // its role-right records are reduced to a list of RoleId values. GetByInternalName
            // must find the feature, because its Id.Value is read next.
            ApplicationFeature ownerFeature = _applicationFeatureService.GetByInternalName("Management_Administration_Tasks");

            var canEditTask = _roleRightFeatureService.GetForApplicationFeatureId(ownerFeature.Id.Value).Select(r => r.RoleId).ToList();

            // Only on add or update success is the view model filled from the returned task. In
            // every other case, Task in the response is an empty, newly created view model.
            if (taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.AddSuccess ||
                taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.UpdateSuccess)
            {
                notification =
                    new UserNotification("success", taskManagementResult.TaskManagementResultEnum.GetDescription(), null);

                task.LoadMetadataTask(taskManagementResult.Task, _assignmentService, _roleService, _statesHistoryService, _userService, _taskStateService, _navigationContextManager, _userRightsProvider, _userPictureService, canEditTask);

                notifications.Add(notification);
            }

            // Error and RoleOrUserNotFound produce an error notification. Any other result value
            // adds no notification.
            if (taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.Error ||
                taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.RoleOrUserNotFound)
            {
                notification =
                    new UserNotification("error", taskManagementResult.TaskManagementResultEnum.GetDescription(), null);
                notifications.Add(notification);
            }

            // isSuccess comes from the result's own IsSuccess flag, not from which notification
            // branch ran above.
            var result = new
            {
                notifications,
                TaskManagementResult = taskManagementResult,
                Task = task,
                isSuccess = taskManagementResult.IsSuccess,
                taskId = taskManagementResult.Task.Id.Value
            };

            return Json(result);
        }

        /// <summary>
        /// taskId is required, since .Value throws when it is null. The task is loaded, turned into
        /// a view model with the same canEditTask roles, and rendered as the _TaskDetail partial.
        /// </summary>
        public IActionResult GetTaskDetailForMetadata(long? taskId)
        {
            ApplicationFeature ownerFeature = _applicationFeatureService.GetByInternalName("Management_Administration_Tasks");

            var canEditTask = _roleRightFeatureService.GetForApplicationFeatureId(ownerFeature.Id.Value).Select(r => r.RoleId).ToList();

            MetadataTaskActionViewModel taskViewModel = new MetadataTaskActionViewModel();
            var currentTask = _taskService.GetById(taskId.Value, true);
            taskViewModel.LoadMetadataTask(currentTask, _assignmentService, _roleService, _statesHistoryService,
                _userService, _taskStateService, NavigationContextManager, ActiveUserRightsProvider, _userPictureService, canEditTask);

            var metadataTask = _metadataTaskService.GetByTaskId(taskId.Value);

            // MetadataId is not set by LoadMetadataTask. It is taken from the metadata-task link
            // record for this task, which must exist.
            taskViewModel.MetadataId = metadataTask.MetadataId.Value;

            return PartialView("~/Areas/Common/Views/Tasks/_TaskDetail.cshtml", taskViewModel);
        }

        /// <summary>
        /// The next state is looked up by name, and the move is delegated to the management
        /// service. On TransitionSuccess, the reply lists the states reachable from the new state
        /// and the new state's label. For example, moving to "Finished" offers Closed and Refused.
        /// </summary>
        public IActionResult MoveTaskToNextState(long? taskId, string nextStateInternalName, string comment)
        {
            List<TaskStateViewModel> possibleTaskStates = new List<TaskStateViewModel>();

            UserNotification notification = null;
            List<UserNotification> notifications = new List<UserNotification>();

            TaskState selectedState = _taskStateService.GetByName(nextStateInternalName);

            var navigationContext = ActiveUserRightsProvider.GetNavigationRights(false);
            TaskManagementResult taskManagementResult =
                _metadataTasksManagementService.MoveToChosenSate(taskId, selectedState, comment, navigationContext);

            if (taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.TransitionSuccess)
            {
                notification =
                    new UserNotification("success", taskManagementResult.TaskManagementResultEnum.GetDescription(), null);
                notifications.Add(notification);

                // The follow-up states are keyed on the internal name of the chosen state, which
                // is the string the switch in GetPossibleNextTaskStates compares against.
                var possibleTaskStatesEntity = GetPossibleNextTaskStates(selectedState.InternalName, _taskStateService);

                foreach (var taskState in possibleTaskStatesEntity)
                {
                    TaskStateViewModel taskStateViewModel = new TaskStateViewModel();
                    taskStateViewModel.Load(taskState);
                    possibleTaskStates.Add(taskStateViewModel);
                }

                var result = new
                {
                    notifications,
                    TaskStates = possibleTaskStates,
                    CurrentTaskStateName = taskManagementResult.CurrentTaskStateLabel
                };

                return Json(result);
            }

            // Only Error adds a notification here. Any other non-success result returns an empty
            // notifications list and no task states.
            if (taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.Error)
            {
                notification =
                    new UserNotification("error", taskManagementResult.TaskManagementResultEnum.GetDescription(), null);
                notifications.Add(notification);
            }

            return Json(new { notifications });
        }

        /// <summary>
        /// The action accepts a list, but only its first id is deleted and echoed back as TaskId.
        /// An empty list makes FirstOrDefault return 0, and 0 is what DeleteLogical receives.
        /// </summary>
        public IActionResult MetadataTaskDelete(List<long> taskId)
        {
            UserNotification notification = null;
            List<UserNotification> notifications = new List<UserNotification>();

            var navigationContext = ActiveUserRightsProvider.GetNavigationRights(false);
            TaskManagementResult taskManagementResult =
                _metadataTasksManagementService.DeleteLogical(taskId.FirstOrDefault(), navigationContext);

            if (taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.DeleteSuccess)
            {
                notification =
                    new UserNotification("success", taskManagementResult.TaskManagementResultEnum.GetDescription(), null);
                notifications.Add(notification);
            }

            // A user without delete rights gets an error notification, and the TaskId is still
            // echoed back.
            if (taskManagementResult.TaskManagementResultEnum == TaskManagementResultEnum.NoRightToDeleteTask)
            {
                notification =
                    new UserNotification("error", taskManagementResult.TaskManagementResultEnum.GetDescription(), null);
                notifications.Add(notification);
            }

            var result = new
            {
                Notifications = notifications,
                TaskId = taskId.FirstOrDefault()
            };
            return Json(result);
        }

        /// <summary>
        /// Fixed transition table: Created leads to In Progress, In Progress to Finished, Finished
        /// to Closed or Refused, and Refused back to In Progress. Any other name, including Closed,
        /// returns an empty list. Each target state is fetched by name from the service passed in.
        /// </summary>
        private List<TaskState> GetPossibleNextTaskStates(string currentTaskState,
            ITaskStateService taskStateService
            )
        {
            List<TaskState> taskStates = new List<TaskState>();
            switch (currentTaskState)
            {
                case "Created":
                {
                    taskStates.Add(taskStateService.GetByName("In Progress"));
                    break;
                }
                case "In Progress":
                {
                    taskStates.Add(taskStateService.GetByName("Finished"));
                    break;
                }
                case "Finished":
                {
                    taskStates.Add(taskStateService.GetByName("Closed"));
                    taskStates.Add(taskStateService.GetByName("Refused"));
                    break;
                }
                case "Refused":
                {
                    taskStates.Add(taskStateService.GetByName("In Progress"));
                    break;
                }
            }

            return taskStates;
        }

        /// <summary>
        /// Builds the assignee picker list with matching users first, then matching roles. Each
        /// entry id carries the "U" or "R" prefix, so a single string says both the kind and the
        /// id. For example, user 42 becomes "U42" and role 7 becomes "R7", the same format
        /// GetAssignmentByTaskId returns.
        /// </summary>
        public IActionResult GetAllRolesAndUsers(string text)
        {
            List<UsersAndRolesMultiSelectViewModel> rolesAndUsers = new List<UsersAndRolesMultiSelectViewModel>();

            // IndexOf with OrdinalIgnoreCase finds the text anywhere in the name and ignores case,
            // so "ann" matches "Joanne". A null or empty text skips both filters and returns every
            // non-deleted user and every role.
            var compare = CultureInfo.InvariantCulture.CompareInfo;
            List<Role> roles = _roleService.GetAllOrdered().ToList();
            // Both lists are fully loaded before filtering, so the search runs in memory. Roles
            // keep the order returned by GetAllOrdered.
            List<User> users = _userService.GetAllNonDeleted().ToList();

            if (!string.IsNullOrEmpty(text))
            {
                users = users.Where(u =>
                compare.IndexOf(u.GetFullName(false), text, CompareOptions.OrdinalIgnoreCase) >= 0)
                    .ToList();
            }
            
            foreach (User user in users)
            {
                // Users are labelled with GetFullName(false), the same string the filter above
                // searched.
                var activeUserViewmodel = new UsersAndRolesMultiSelectViewModel("U"+user.Id.Value.ToString(), user.GetFullName(false), "User");

                rolesAndUsers.Add(activeUserViewmodel);
            }

            if (!string.IsNullOrEmpty(text))
            {
                roles = roles.Where(r =>
                    compare.IndexOf(r.GetLabel(), text, CompareOptions.OrdinalIgnoreCase) >= 0)
                    .ToList();
            }
            
            foreach (Role role in roles)
            {
                // Roles are labelled with GetLabel, the same string the role filter searched.
                var activeUserViewmodel = new UsersAndRolesMultiSelectViewModel("R" + role.Id.Value.ToString(), role.GetLabel(), "Role");

                rolesAndUsers.Add(activeUserViewmodel);
            }

            return new JsonResult(rolesAndUsers);
        }

        /// <summary>
        /// Resolves a label in the TasksFeatureLabels group through the inherited
        /// UITranslationProvider.
        /// </summary>
        private string GetTranslation(string item)
        {
            return UITranslationProvider.GetLabel(FeatureTranslationLabels, item, null);
        }

        /// <summary>
        /// Renders the _Tasks partial for one metadata instance. It includes whether the current
        /// user may create and assign tasks there, and a view model for each of the instance's
        /// non-closed tasks.
        /// </summary>
        public IActionResult GetTasksForMetadata(long id)
        {
            MetadataTaskViewModel metadataTaskViewModel = new MetadataTaskViewModel();
            var navigationContext = ActiveUserRightsProvider.GetNavigationRights(false);
            metadataTaskViewModel.MetadataId = id;

            var metadataInstance = _metadataInstanceService.GetById(id, false, false);
            // The create-and-assign right is checked against the instance's domain.
            // GetDomainId().Value throws if the instance has no domain id.
            metadataTaskViewModel.UserCanCreateAndAssignTasks = _taskRightService.UserHasCreateAndAssignRight(new UserRights(navigationContext), metadataInstance.GetDomainId().Value);

            //получаем ролей, которые могут редактировать задачи
            ApplicationFeature ownerFeature = _applicationFeatureService.GetByInternalName("Management_Administration_Tasks");

            // The same feature-to-role lookup as in MetadataTaskAction. It runs once here and is
            // reused for every task in the loop.
            var canEditTask = _roleRightFeatureService.GetForApplicationFeatureId(ownerFeature.Id.Value).Select(r => r.RoleId).ToList();

            var tasks = _taskService.GetNonClosedTasksForMetadataId(id);

            foreach (var task in tasks)
            {
                var taskViewModel = new MetadataTaskActionViewModel();

                taskViewModel.LoadMetadataTask(task, _assignmentService, _roleService, _statesHistoryService, _userService, _taskStateService, NavigationContextManager, ActiveUserRightsProvider, _userPictureService, canEditTask);
                // Each task view model is given the requested id as its MetadataId, instead of
                // reading a link record as GetTaskDetailForMetadata does.
                taskViewModel.MetadataId = id;
                metadataTaskViewModel.MetadataTaskActionViewModels.Add(taskViewModel);
            }

            return PartialView("~/Areas/Common/Views/Tasks/_Tasks.cshtml", metadataTaskViewModel);
        }

        /// <summary>
        /// Returns the current assignee in the picker's id format. A user id takes precedence over
        /// a role id when both are set. With no current assignment, or with neither id set, the
        /// action returns null instead of a JSON value.
        /// </summary>
        public IActionResult GetAssignmentByTaskId(long taskId)
        {
            var assignment = _assignmentService.GetCurrentByTaskId(taskId);

            if (assignment != null)
            {
                if (assignment.UserId != null)
                {
                    return Json("U" + assignment.UserId.ToString());
                }
                else if (assignment.RoleId != null)
                {
                    return Json("R" + assignment.RoleId.ToString());
                }
            }

            return null;
        }
    }
}
