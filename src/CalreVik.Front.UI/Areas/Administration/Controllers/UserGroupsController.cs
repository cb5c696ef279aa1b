/*
 * MVC controller for the Administration area's user groups. It serves the list page, the Kendo
 * grid data, the detail and create views, and single and bulk deletion. The GET actions build view
 * models with the same area, controller and tracking labels. Create posts are turned into a
 * UserGroup entity by GenerateUserGroupFromModel and saved through the management service's
 * Update, then redirect to the detail page. Single delete first asks the role-association service
 * whether another group or user has the same direct security access. Bulk delete sorts per-group
 * results by status into comma-joined name lists that come back as JSON notifications.
 */
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.Contracts.Constants;

using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Security_Groups")]
    public class UserGroupsController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserGroupService _userGroupService;
        private readonly IUserGroupManagementService _userGroupManagementService;
        private readonly IUserGroupRoleManagementService _userGroupRoleManagementService;
        /// <summary>
        /// The three services are split by use: the plain user group service for reads, the
        /// management service for update and delete, and the role-association service only for the
        /// pre-delete access check.
        /// </summary>
        public UserGroupsController(IUserGroupService userGroupService,
            IUserGroupManagementService userGroupManagementService, IUserGroupRoleManagementService userGroupRoleManagementService)
        {
            _userGroupService = userGroupService;
            _userGroupManagementService = userGroupManagementService;
            _userGroupRoleManagementService = userGroupRoleManagementService;
        }
        /// <summary>
        /// The bare controller route sends the browser to the list page.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction("UserGroupsList");
        }

        [RequireAuthentication]
        public IActionResult UserGroupsList()
        {
            // The DisplayingHelp, DisplayingUserProfileButton and tracking flags here are repeated
            // unchanged in the detail and create models.
            var model = new CalreVikViewModelBase
            {
                AreaLabel = "Administration",
                ControllerLabel = "UserGroups",
                ActionLabel = "UserGroupsList",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("UserGroupsList", model);
        }

        /// <summary>
        /// The Select is lazy, so each UserGroupsGridViewModel is built with the translation
        /// provider only when ToDataSourceResult enumerates the sequence.
        /// </summary>
        public IActionResult GetAllUserGroups([DataSourceRequest] DataSourceRequest request)
        {
            var userGroupsList = _userGroupService.GetAllOrdered().Select(u =>
            {
                var userGroupsGridViewModel = new UserGroupsGridViewModel(UITranslationProvider);
                userGroupsGridViewModel.LoadUserGroups(u);
                return userGroupsGridViewModel;
            });
            // Sorting by InternalName replaces the service's own ordering. ToDataSourceResult then
            // applies the paging, sorting and filtering carried in the Kendo request to this
            // in-memory sequence.
            var result = userGroupsList.OrderBy(ug =>ug.InternalName).ToDataSourceResult(request);
            return Json(result);
        }

        public IActionResult UsersGroupsViewRows()
        {
            // Materialising with ToList lets Total and Rows come from one query. The raw entities
            // are returned with no paging or mapping to view models.
            var usersGroups = _userGroupService.GetAllOrdered().ToList();
            return new JsonResult(new { Total = usersGroups.Count, Rows = usersGroups });
        }

        [RequireAuthentication]
        public IActionResult DetailUserGroup(long id)
        {
            // A missing group sends the user back to the list rather than showing an error page.
            var userGroup = _userGroupService.GetById(id, false, false);
            if (userGroup == null)
            {
                return RedirectToAction("UserGroupsList");
            }
            var userGroupActionViewModel = new UserGroupsActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "UserGroups",
                ActionLabel = RouteKeys.ActionKeys.DetailUserGroup,                
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            // Load copies the entity's values into the model after the display labels are set.
            userGroupActionViewModel.Load(userGroup);
            return View("UserGroupsAction", userGroupActionViewModel);
        }

        [RequireAuthentication]
        public IActionResult UserGroupCreate()
        {
            // Create reuses the detail view "UserGroupsAction" with an empty model; only the
            // ActionLabel tells the two modes apart.
            var userGroupActionViewModel = new UserGroupsActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "UserGroups",
                ActionLabel = RouteKeys.ActionKeys.UserGroupsCreate,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("UserGroupsAction",userGroupActionViewModel);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public IActionResult UserGroupCreate(UserGroupsActionViewModel userGroupsActionViewModel)
        {
            // On validation failure the posted model is shown again with its errors.
            if (!ModelState.IsValid)
            {
                return View("UserGroupsAction", userGroupsActionViewModel);   
            }

            var userGroup = GenerateUserGroupFromModel(userGroupsActionViewModel);           
            // Creation goes through Update. The entity's Id is whatever the posted model carried.
            var result = _userGroupManagementService.Update(userGroup);
            // A name clash adds a model error under the key "userGroupExist" and redisplays the
            // form instead of redirecting.
            if (result.ActionStatus == UserGroupManageResultEnum.AlreadyExist)
            {
                ModelState.AddModelError("userGroupExist", UITranslationProvider.GetLabel("UI.Administration.UsersGroupsCreate", "userGroupExist"));
                return View("UserGroupsAction",userGroupsActionViewModel);
            }
            // Any status other than AlreadyExist reaches this point. Its enum description becomes
            // the message of a notification typed "success".
            string message = result.ActionStatus.GetDescription();
            var userNotificationManager = GetService<IUserNotificationManager>();
            var userNotification = new UserNotification("success", message, userGroup.InternalName);
            userNotificationManager.RegisterNotification(userNotification);

            // The redirect uses the id reported by the service, not the posted model's Id, so a
            // newly created group opens on its own detail page.
            return RedirectToAction("DetailUserGroup", new { Id = result.UserGroupId });
        }

        /// <summary>
        /// Builds a detached entity from the form. InternalName and InternalDescription are trimmed
        /// with SafeTrim, and Id and IsActiveDirectoryGroup are copied as posted.
        /// </summary>
        private static UserGroup GenerateUserGroupFromModel(UserGroupsActionViewModel userGroupsActionViewModel)
        {
            var userGroup = new UserGroup();
            userGroup.SetInternalFields(userGroupsActionViewModel.InternalName.SafeTrim(), userGroupsActionViewModel.InternalDescription.SafeTrim());
            userGroup.Id = userGroupsActionViewModel.Id;
            userGroup.IsActiveDirectoryGroup = userGroupsActionViewModel.IsActiveDirectoryGroup;
            return userGroup;
        }

        [HttpPost, ValidateAntiForgeryToken]
        public IActionResult UserGroupDelete(UserGroupsActionViewModel userGroupActionViewModel)
        {
            if (!ModelState.IsValid)
            {
                // An invalid delete post returns to the list without any notification.
                return RedirectToAction("UserGroupsList");
            }
            string message = string.Empty;
            UserNotification userNotification;
            var userNotificationManager = GetService<IUserNotificationManager>();
            // Deletion is refused when no other group or user holds the same security access
            // directly. The user then gets an error notification and is sent back to the group's
            // detail page. A null Id skips both this check and the deletion.
            if (userGroupActionViewModel.Id != null && !(_userGroupRoleManagementService.CheckIfAnotherGroupOrUserHaveSameSecurityAccessByDirect((long)userGroupActionViewModel.Id)))
            {
                message = UITranslationProvider.GetLabel("Enum.EnumUserRegistrationResult", "noOtherUsersWithSameSecurityFeatures");
                userNotification = new UserNotification("error", message, userGroupActionViewModel.InternalName);
                userNotificationManager.RegisterNotification(userNotification);

                // The anonymous object { userGroupActionViewModel.Id } produces a route value
                // named Id for DetailUserGroup.
                return RedirectToAction("DetailUserGroup", new { userGroupActionViewModel.Id });
            }
            if (userGroupActionViewModel.Id != null)
            {
                // The cast relies on the null check just above.
                var result = _userGroupManagementService.UserGroupDelete((long)userGroupActionViewModel.Id);

                // Every status other than DeleteSuccess is reported as an error, using that
                // status's own description.
                if (result.ActionStatus == UserGroupManageResultEnum.DeleteSuccess)
                {
                    message = result.ActionStatus.GetDescription();
                    userNotification = new UserNotification("success", message, userGroupActionViewModel.InternalName);
                }
                else
                {
                    message = result.ActionStatus.GetDescription();
                    userNotification = new UserNotification("error", message, userGroupActionViewModel.InternalName);
                }
                userNotificationManager.RegisterNotification(userNotification);
            }
            
            // Both outcomes and a null Id end on the list page. A null Id produces no
            // notification.
            return RedirectToAction("UserGroupsList");
        }
        
        [HttpPost, ValidateAntiForgeryToken]
        public IActionResult UserGroupsDelete(List<long> selectedItems, [DataSourceRequest] DataSourceRequest request)
        {
            UserNotification userNotification;
            List<UserNotification> usernotificationList = new List<UserNotification>();
            string successUserGroups = string.Empty;
            string errorUserGroups = string.Empty;
            string userGroupsWithoutAnotherGroupOrUserSamePrivileges = string.Empty;
            // An empty selection yields a single "info" notification whose NameEntity and Message
            // both use the same "noSelectedItems" label.
            if (!selectedItems.Any())
            {
                userNotification = new UserNotification
                {
                    NameEntity = UITranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "noSelectedItems"),
                    Message = UITranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "noSelectedItems"),
                    Type = "info"
                };
                usernotificationList.Add(userNotification);
                return Ok(usernotificationList);
            }
            // The service returns one result per group, each with a status and the group's name.
            var results = _userGroupManagementService.UserGroupsDelete(selectedItems);


            // Each name is appended with a trailing comma to one of three buckets, and results
            // with any other status are dropped. For example, successes for "A" and "B" give
            // "A,B,", which Trim(',') below turns into "A,B".
            foreach (var result in results)
            {
                if (result.ActionStatus == UserGroupManageResultEnum.DeleteSuccess)
                {
                    successUserGroups = successUserGroups + result.UserGroupName + ",";
                }
                else if (result.ActionStatus == UserGroupManageResultEnum.DeleteError)
                {
                    errorUserGroups = errorUserGroups + result.UserGroupName + ",";
                }
                else if (result.ActionStatus == UserGroupManageResultEnum.DefaultApplication)
                {
                    userGroupsWithoutAnotherGroupOrUserSamePrivileges = userGroupsWithoutAnotherGroupOrUserSamePrivileges + result.UserGroupName + ",";
                }
            }

            // Each non-empty bucket adds one notification in the order success, error, info, so at
            // most three are returned.
            if (!String.IsNullOrEmpty(successUserGroups))
            {
                var message = UserGroupManageResultEnum.DeleteSuccessMultiple.GetDescription();
                userNotification = new UserNotification("success", message, successUserGroups.Trim(','));
                usernotificationList.Add(userNotification);
            }
            if (!String.IsNullOrEmpty(errorUserGroups))
            {
                var message = UserGroupManageResultEnum.DeleteErrorMultiple.GetDescription();
                userNotification = new UserNotification("error", message, errorUserGroups.Trim(','));
                usernotificationList.Add(userNotification);
            }

            // Groups reported as DefaultApplication are listed in an "info" notification that uses
            // that status's description as its message.
            if (!String.IsNullOrEmpty(userGroupsWithoutAnotherGroupOrUserSamePrivileges))
            {
                var message = UserGroupManageResultEnum.DefaultApplication.GetDescription();
                userNotification = new UserNotification("info", message, userGroupsWithoutAnotherGroupOrUserSamePrivileges.Trim(','));
                usernotificationList.Add(userNotification);
            }
            return Ok(usernotificationList);
        }

    }
}
