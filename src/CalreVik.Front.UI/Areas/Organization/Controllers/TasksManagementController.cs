/*
 * Serves the Organization area's task management page: Index builds the page model with the
 * task-administration flag and a one-domain flag, GetAllTasksCombined returns every open
 * non-deleted task as Kendo grid JSON to administrators only, and DeleteTasksAdministration hands
 * the ids to the base class's DeleteTasks and returns its notifications as JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Organization.Models.TasksManagement;

namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
    [Area("Organization")]
    [FeatureRequirement("Management_Tasks")]
    public class TasksManagementController : TasksControllerBase
    {
        public TasksManagementController() : base() { }

        [RequireAuthentication]
        public IActionResult Index()
        {
            var navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();

            var model = new TasksManagementViewModel(this.ContextAccessor);

            var tasksAdministrationApplicationFeature = ApplicationFeatureService.GetByInternalName("Management_Administration_Tasks");
            // Unlike GetAllTasksCombined, there is no null check here: the
            // Management_Administration_Tasks feature must exist, or reading its Id throws.
            model.UserHasTasksAdministration = navigationRightsCache.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == tasksAdministrationApplicationFeature.Id);

            model.OnlyOneDomainAccess = UserHasAccesToOnlyOneDomain();

            return View(model);
        }

        public IActionResult GetAllTasksCombined([DataSourceRequest] DataSourceRequest request)
        {
            var tasksAdministrationApplicationFeature = ApplicationFeatureService.GetByInternalName("Management_Administration_Tasks");
            // Answers 403 both when the feature is not defined and when none of the user's
            // domain-role feature grants matches it.
            if (tasksAdministrationApplicationFeature == null
                || !ActiveUserRightsProvider.GetNavigationRights().UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == tasksAdministrationApplicationFeature.Id))
            {
                return StatusCode(403);
            }

            var tasks = TaskService.GetAllNonDeleted().ToList();
            var taskIds = tasks.Select(t => t.Id.Value).ToList();
            var notClosedTaskIds = ExcludeClosedTask(taskIds);
            // Filtering the loaded list rather than reloading keeps the same task objects in their
            // original order; Contains scans the id list once per task.
            var notClosedTasks = tasks.Where(t => notClosedTaskIds.Contains(t.Id.Value)).ToList();

            var taskGridItems = LoadTaskGridItemsFromTasks(notClosedTasks);

            // Kendo paging, sorting and filtering run in memory over the full list.
            return Json(taskGridItems.ToDataSourceResult(request));
        }

        public IActionResult DeleteTasksAdministration(List<long> taskIds)
        {
            var userNotifications = DeleteTasks(taskIds);
            return Json(userNotifications);
        }
    }
}
