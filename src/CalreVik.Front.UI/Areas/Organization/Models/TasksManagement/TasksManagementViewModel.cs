/*
 * Page model for the organization tasks management screen. The constructor sets routing to
 * Organization/TasksManagement/Index, shows help and the user profile button, and tracks actions
 * under "Management".
 */
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Http;
using System;
using System.ComponentModel.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models.Abstractions;

namespace CalreVik.Front.UI.Areas.Organization.Models.TasksManagement
{
    public class TasksManagementViewModel: CalreVikViewModelBase
    {
        public TasksManagementViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            ControllerLabel = "TasksManagement";
            ActionLabel = "Index";
            AreaLabel = "Organization";

            DisplayingHelp = true;
            DisplayingUserProfileButton = true;

            ActiveActionTracking = true;
            ActionTrackingContext = "Management";
           
        }            

        /// <summary>
        /// This flag and OnlyOneDomainAccess are plain settable values that the caller fills in.
        /// </summary>
        public bool UserHasTasksAdministration { get; set; }

        public bool OnlyOneDomainAccess { get; set; }
    }
}
