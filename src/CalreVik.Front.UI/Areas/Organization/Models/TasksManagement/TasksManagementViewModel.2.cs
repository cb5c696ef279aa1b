using System.Collections.Generic;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Organization.Models.TasksManagement
{
    /// <summary>
    /// View model for the task management user screen.
    /// </summary>
    public class TasksManagementViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// List of assigned tasks.
        /// </summary>
        public List<TasksManagementGridViewModel> TasksAssignedToUser { get; set; }

        /// <summary>
        /// List of tasks created by the user.
        /// </summary>
        public List<TasksManagementGridViewModel> TasksCreatedByUser { get; set; }
        
        /// <summary>
        /// Indicate if the user has the tasks administration.
        /// </summary>
        public bool UserHasTasksAdministration { get; set; }


        /// <summary>
        /// ctor.
        /// </summary>
        public TasksManagementViewModel()
        {
            // Route and screen options for the task management index page: help, profile button
            // and action tracking under the Management context.
            ControllerLabel = "TasksManagement";
            ActionLabel = "Index";
            AreaLabel = "Organization";
            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
            ActiveActionTracking = true;
            ActionTrackingContext = "Management";
        }
    }
}
