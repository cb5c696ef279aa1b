/*
 * Manages which user groups a single user belongs to, through a popup and a grid. AddGroups
 * renders the popup, and GetUserGroups feeds its multiselect with matching groups the user is not
 * yet in. SaveUserInUserGroups stores the chosen memberships, while GetUserGroupsByUser and
 * UserInUserGroupsDelete list and remove them. Both writes reload navigation rights after the
 * service call and answer with a one-item notification list built by Notification. Removal is
 * refused when the role management service reports that no other user keeps the same security
 * access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using CalreVik.Contracts.Constants;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Security_Users")]
    public class UserInUserGroupsController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserGroupService _userGroupService;
        private readonly IUserService _userService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly IUserGroupRoleManagementService _userGroupRoleManagementService;

        public UserInUserGroupsController(IUserGroupService userGroupService, IUserService userService,
            IUserInUserGroupService userInUserGroupService, IUserGroupRoleManagementService userGroupRoleManagementService)
        {
            _userGroupService = userGroupService;
            _userService = userService;
            _userInUserGroupService = userInUserGroupService;
            _userGroupRoleManagementService = userGroupRoleManagementService;
        }

        public IActionResult AddGroups(long userId)
        {
            var result = new AddUserInUserGroupsViewModel();
            var user = _userService.GetById(userId, false,false);
            result.LoadUserForWindow(user);
            return PartialView("_AddUserIntoUserGroupsPopup", result);
        }

        /// <summary>
        /// Needs both search text and a userId; otherwise an empty list is returned. Matching is a
        /// case-insensitive ordinal substring test on the group label, so "adm" matches
        /// "Administrators".
        /// </summary>
        public IActionResult GetUserGroups(string text, long? userId)
        {
            IEnumerable<UserInUserGroup> userInUserGroups; 
            var result = new List<UserGroupsMultiSelectViewModel>();
            var compare = CultureInfo.InvariantCulture.CompareInfo;
            if (!string.IsNullOrWhiteSpace(text) && userId.HasValue)
            {
                // Every membership row is fetched, and each candidate group is excluded if any row
                // links it to this userId.
                userInUserGroups = _userInUserGroupService.GetAll();
                var searchUserGroups = _userGroupService.GetAll().Where(ug =>
                    compare.IndexOf(ug.GetLabel(), text, CompareOptions.OrdinalIgnoreCase) >= 0 &&
                    !userInUserGroups.Any(x => x.UserId == userId && x.UserGroupId == ug.Id))
                    .Select(u =>
                    {
                        var userGroupsMultiSelectViewModel = new UserGroupsMultiSelectViewModel();
                        userGroupsMultiSelectViewModel.LoadUserGroupsForMultiSelect(u);
                        return userGroupsMultiSelectViewModel;
                    });
                
                result.AddRange(searchUserGroups);
            }
            return Json(result);
        }

        [HttpPost]
        public IActionResult SaveUserInUserGroups(long currentUser, List<long> selectedGroupsIds)
        {
            var user = _userService.GetById(currentUser,false, false);

            // Builds one membership per selected group id for this user; duplicate ids in the
            // selection produce duplicate entries.
            var userListToAdd = selectedGroupsIds.Select(userGroupId => new UserInUserGroup(_userGroupService)
            {
                UserGroupId = userGroupId, UserId = currentUser
            }).ToList();

            try
            {
                // Group labels are read before SaveList so that the success message can name the
                // groups that were added.
                var userInUserGroupList = userListToAdd.Select(y => y.UserGroup.GetLabel()).ToList();
                _userInUserGroupService.SaveList(userListToAdd);
                // Rights are reloaded after the save so that navigation reflects the new
                // memberships.
                ActiveUserRightsProvider.ReloadNavigationRights();
                return Notification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "insertSuccessUIUG",
                    string.Join(", ",userInUserGroupList)), user.Login);
            }
            catch (Exception e)
            {
                // Any failure in labelling or saving becomes an error notification that carries
                // the exception text, keyed to the user's login.
                return Notification("error", e.ToString(), user.Login);
            }
        }

        /// <summary>
        /// Wraps a single notification in a list and returns it with 200 OK, which matches the
        /// response shape of the other grid actions.
        /// </summary>
        private IActionResult Notification(string userNotificationTypes, string message, string entityName)
        {
            List<UserNotification> notificationResultList = new List<UserNotification>();
            UserNotification userNotification = new UserNotification
            {
                NameEntity = entityName,
                Message = message,
                Type = userNotificationTypes
            };
            notificationResultList.Add(userNotification);
            return Ok(notificationResultList);
        }

        [HttpPost]
        public IActionResult GetUserGroupsByUser(long userId, [DataSourceRequest] DataSourceRequest request)
        {
            var result = new List<UserInUserGroupsGridViewModel>();
            // Unlike the other lookups, this one passes true as the third argument, and the
            // membership collection is then read from the returned user.
            var user = _userService.GetById(userId, false, true);
            var userInUserGroups = user.UserInUserGroups;
            foreach (var userInUserGroup in userInUserGroups)
            {
                var userGroup = userInUserGroup.UserGroup;
                var viewModel = new UserInUserGroupsGridViewModel();
                viewModel.Load(userInUserGroup, userGroup);
                result.Add(viewModel);
            }

            // Every row is built first; Kendo then pages, filters and sorts them according to the
            // request.
            return Json(result.ToDataSourceResult(request));
        }

        [HttpPost]
        public IActionResult UserInUserGroupsDelete(List<long> selectedUserInUserGroupIds, long userId, [DataSourceRequest] DataSourceRequest request)
        {

            List<UserNotification> userNotificationList = new List<UserNotification>();
            if (!selectedUserInUserGroupIds.Any())
            {
                var userNotification = new UserNotification
                {
                    NameEntity = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Message = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Type = "info"
                };
                userNotificationList.Add(userNotification);
                return Ok(userNotificationList);
            }

            var userInUserGroups = _userInUserGroupService.GetAll();
            // Rows without an Id are skipped, and only the selected ids decide which rows are
            // removed; userId itself is not used to filter them.
            var currentUserInUserGroups = userInUserGroups.Where(ug => ug.Id != null && selectedUserInUserGroupIds.Contains(ug.Id.Value)).ToList();

            // The check is given this user and the distinct ids of the affected groups; a false
            // result returns an error keyed to the user's login, and nothing is deleted.
            if (!_userGroupRoleManagementService.CheckIfOtherUsersHaveSameSecurityAccessWhenDeletingUserInUserGroup(
                new[] { userId }, 
                currentUserInUserGroups.Select(y => y.UserGroup.Id.Value).Distinct()))
            {
                return Notification("error", 
                    UITranslationProvider.GetLabel("Enum.EnumUserRegistrationResult", "noOtherUsersWithSameSecurityFeatures"),
                    _userService.GetById(userId, false,false).Login);
            }


            try
            {
                // Labels are captured before the physical delete so that the success message can
                // still list the removed groups.
                var userInUserGroupList = currentUserInUserGroups.Select(y => y.UserGroup.GetLabel()).ToList();
                _userInUserGroupService.DeleteListPhysical(currentUserInUserGroups);
                ActiveUserRightsProvider.ReloadNavigationRights();
                return Notification("success", UITranslationProvider.GetLabel("Generic.Notifications", "deleteSuccessUIUGFromUser"),
                    string.Join(", ", userInUserGroupList));
            }
            catch (Exception e)
            {
                // The translated error label is followed directly by the exception text, with an
                // empty entity name.
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "deleteErrorUIUGFromUser") + e.ToString(),
                    "");
            }
        }
    }
}
