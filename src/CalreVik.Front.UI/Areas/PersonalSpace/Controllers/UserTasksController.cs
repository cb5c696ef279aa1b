/*
 * Serves the personal-space task page and two grid endpoints: one for tasks assigned to the acting
 * user directly or through owned roles, and one for tasks the user created, both without closed
 * tasks. Each endpoint gathers task ids, removes closed ones with the base ExcludeClosedTask, and
 * shapes the remaining tasks for Kendo with LoadTaskGridItemsFromTasks. Deletion is handed to the
 * base class, and its user notifications are returned as JSON.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.PersonalSpace.Models;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserTasks;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Controllers
{
    [Area("PersonalSpace")]
    public class UserTasksController : TasksControllerBase
    {

        [RequireAuthentication]
        public IActionResult Index()
        {
            var viewModel = new UserTasksViewModel(ContextAccessor)
            {
                MenuKey = "PersonalSpace_Tasks"
            };
            viewModel.OnlyOneDomainAccess = UserHasAccesToOnlyOneDomain();
            return View(viewModel);
        }

        public IActionResult GetAllTasksForUser([DataSourceRequest] DataSourceRequest request)
        {
            var roleIds = UserSecurityService.GetOwnedRoles(NavigationContextManager.User).ToList();
            var assignedTaskIdsToUser = AssignmentService.GetAssignedTaskIdsForUser(NavigationContextManager.UserId.Value);
            var assignedTaskIdsToRoles = AssignmentService.GetAssignedTaskIdsForRoles(roleIds);
            // Union drops duplicates, so a task assigned both to the user and to one of the user's
            // roles appears once.
            var allUserTaskIds = assignedTaskIdsToRoles.Union(assignedTaskIdsToUser).ToList();
            allUserTaskIds = ExcludeClosedTask(allUserTaskIds);
            // Scans all non-deleted tasks and keeps those whose id remains in the open set.
            var tasks = TaskService.GetAllNonDeleted().Where(t => allUserTaskIds.Contains(t.Id.Value)).ToList();
            var taskGridItemViewModels = LoadTaskGridItemsFromTasks(tasks);
            return Json(taskGridItemViewModels.ToDataSourceResult(request));
        }

        public IActionResult GetAllTasksCreatedByUser([DataSourceRequest] DataSourceRequest request)
        { var taskCreatedByActingUser = TaskService.GetNonDeletedTasksCreatedByUser(NavigationContextManager.UserId.Value);
            var taksIdCreatedByUser = taskCreatedByActingUser.Select(t => t.Id.Value).ToList();
            var notClosedTaskIds = ExcludeClosedTask(taksIdCreatedByUser);
            // Keeps the created tasks in their returned order, minus the closed ones.
            var task = taskCreatedByActingUser.Where(t => notClosedTaskIds.Contains(t.Id.Value)).ToList();
            var taskGridItemViewModels = LoadTaskGridItemsFromTasks(task);
            return Json(taskGridItemViewModels.ToDataSourceResult(request));
        }
        public IActionResult DeleteTasks(List<long> taskIds)
        {
            var userNotifications = base.DeleteTasks(taskIds);
            return Json(userNotifications);
        }
    }
}
