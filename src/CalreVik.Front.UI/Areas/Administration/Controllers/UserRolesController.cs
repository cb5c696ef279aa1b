/*
 * An MVC controller in the Administration area, gated by the "Security_Users" feature, that lists,
 * deletes and saves the role-in-domain assignments of one user. Grid reads go through
 * GetUserRoles, which turns each assignment into a grid view model and lets Kendo's
 * DataSourceResult apply the grid request. Delete and save call the user-role services and then
 * reload navigation rights through ActiveUserRightsProvider. Both answer with a list of
 * UserNotification objects wrapped in Ok, so the client gets the same shape on success and on
 * error. Deleting keeps or restores the "Everyone" role in the common domain so a user is not left
 * without any assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Administration.Models.UserRoles;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.MVC.RightManagement;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Security_Users")]
    public class UserRolesController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserRoleService _userRoleService;
        private readonly IUserService _userService;
        private readonly IDomainService _domainService;
        private readonly IRoleService _roleService;
        private readonly IUserRoleManagementService _userRoleManagementService;

        public UserRolesController(IUserRoleService userRoleService, IUserService userService, IDomainService domainService, IRoleService roleService, IUserRoleManagementService userRoleManagementService) : base()
        {
            _userRoleService = userRoleService;
            _userService = userService;
            _domainService = domainService;
            _roleService = roleService;
            _userRoleManagementService = userRoleManagementService;
        }

        /// <summary>
        /// The Select is lazy: each view model is built only when ToDataSourceResult enumerates the
        /// sequence, and paging, sorting and filtering from the request run over all of the user's
        /// assignments.
        /// </summary>
        public IActionResult GetUserRoles(long userId, [DataSourceRequest] DataSourceRequest request)
        {
            var userRoles = _userRoleService.GetForUser(userId).Select(urg =>
            {
                var userRolesGridViewModel = new UserRolesGridViewModel();
                userRolesGridViewModel.LoadUserRole(urg);
                return userRolesGridViewModel;
            });
            return Json(userRoles.ToDataSourceResult(request));
        }

        /// <summary>
        /// Loads the user by id and renders the _AddUserRole partial for the popup with that user's
        /// data.
        /// </summary>
        public IActionResult AddUserRole(long id)
        {
            var addUserRoleViewModel = new AddUserRoleViewModel();
            var user = _userService.GetById(id, false, false);
            addUserRoleViewModel.LoadUserForPopup(user);
            return PartialView("_AddUserRole", addUserRoleViewModel);
        }

        /// <summary>
        /// The ids in selectedUserRolesIds are UserRole ids, because they are matched against each
        /// assignment's Id and not against RoleId. Every outcome, errors included, returns HTTP 200
        /// with a list of notifications.
        /// </summary>
        [HttpPost]
        public IActionResult UserRolesDelete(List<long> selectedUserRolesIds, long userId, [DataSourceRequest] DataSourceRequest request)
        {
            var userNotifications = new List<UserNotification>();
            // An empty selection returns one info notification without calling any service. A null
            // list would throw inside Any().
            if (!selectedUserRolesIds.Any())
            {
                var userNotification = new UserNotification()
                {
                    NameEntity = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Message = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Type = "info"
                };
                userNotifications.Add(userNotification);
                return Ok(userNotifications);
            }

            var userRoles = _userRoleService.GetForUser(userId);
            // The SortedSet collapses duplicate ids, so [5, 5, 7] becomes {5, 7}, and it serves as
            // the lookup set for Contains below.
            var sortedRoleIds = new SortedSet<long>(selectedUserRolesIds);

            // If the service reports false, nothing is deleted and a single error notification is
            // returned.
            if (_userRoleManagementService.CheckIfOtherUsersHaveSameSecurityAccessByRoles(sortedRoleIds))
            {
                // Only this user's assignments with a matching Id are kept. Selected ids that
                // belong to no assignment of this user are dropped without notice.
                var userRolesToDelete = userRoles
                    .Where(ug => ug.Id.HasValue && sortedRoleIds.Contains(ug.Id.Value))
                    .ToList();
                try
                {
                    var defaultRole = _roleService.GetByName("Everyone");
                    var commonDomain = _domainService.GetCommonDomain();
                    var defaultUserRole = userRolesToDelete.FirstOrDefault(urd =>
                    urd.DomainId == commonDomain.Id &&
                    urd.RoleId == defaultRole.Id
                    );

                    // Example: the user has 3 assignments, one of them Everyone in the common
                    // domain, and all 3 are selected. The counts match and the default is found,
                    // so it is taken out of the list, 2 are deleted and an info notice is added.
                    // If Everyone was the only assignment, the list becomes empty and the method
                    // returns with just that notice.
                    if (userRoles.Count() == userRolesToDelete.Count && defaultUserRole != null)
                    {
                        userRolesToDelete = userRolesToDelete.Where(urd => urd.Id != defaultUserRole.Id).ToList();
                        var userNotof = new UserNotification()
                        {
                            Message = UITranslationProvider.GetLabel("UI.Administration.RolesDelete", "impossibleDeleteDefaultRole"),
                            Type = "info"
                        };
                        userNotifications.Add(userNotof);
                        if (userRolesToDelete.Count == 0)
                            return Ok(userNotifications);

                    }
                    // The names sequence is lazy, so the labels are read at string.Join after the
                    // delete, from the same in-memory objects.
                    var userRolesNames = GetUserRolesForNotification(userRolesToDelete);
                    _userRoleService.DeleteListPhysical(userRolesToDelete);
                    // This branch runs only when every assignment was selected and none of them
                    // was the default pair. When the default was withheld above, the count is one
                    // lower than the total and no default is added again.
                    if (userRoles.Count() == userRolesToDelete.Count)
                    {
                        _userRoleManagementService.AddDefaultUserRoleForUser(userId);
                        var userNotDefaulRole = new UserNotification()
                        {
                            Message = UITranslationProvider.GetLabel("UI.Administration.RolesDelete", "addDefaultRole"),
                            Type = "info"
                        };
                        userNotifications.Add(userNotDefaulRole);
                    }
                    ActiveUserRightsProvider.ReloadNavigationRights();
                    var userNot = new UserNotification("success", UITranslationProvider.GetLabel("Generic.Notifications", "deleteSuccessRoleDomainFromUser"), string.Join(", ", userRolesNames));
                    userNotifications.Add(userNot);
                    return Ok(userNotifications);
                }
                catch (Exception ex)
                {
                    // Any exception from the lookups, the delete or the default insertion is
                    // reported with the exception text appended to the label, and the entity name
                    // is left empty.
                    return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "deleteErrorRoleDomainFromUser") + ex.ToString(), "");
                }
            }
            else
            {
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "deleteRoleAndDomainNotPossible"), "");
            }
        }

        [HttpPost]
        public IActionResult SaveUserRoles([FromBody] UserRolesListSaveViewModel listUserRoles)
        {
            var updateUserRoles = UnLoad(listUserRoles);
            // The list returned here, not updateUserRoles, supplies the names shown in the success
            // message.
            List<UserRole> userRolesDuplicates = _userRoleService.RemoveDuplicatesUserRoles(updateUserRoles);
            var addedUserRoleNames = GetUserRolesForNotification(userRolesDuplicates);
            try
            {
                // SaveList receives updateUserRoles after the duplicate-removal call has seen it.
                _userRoleService.SaveList(updateUserRoles);
                ActiveUserRightsProvider.ReloadNavigationRights();
                return Notification("success", UITranslationProvider.GetLabel("Generic.Notifications", "insertSuccessRoleDomainForUser"), string.Join(", ", addedUserRoleNames));
            }
            catch (Exception ex)
            {
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "insertErrorRoleDomainForUser") + ex.ToString(), "");
            }
        }

        /// <summary>
        /// Each posted item becomes a UserRole built with the role and domain services, copying
        /// only UserId, RoleId and DomainId. A null ListUserRoles throws in the foreach.
        /// </summary>
        private List<UserRole> UnLoad(UserRolesListSaveViewModel userRolesListSaveViewModel)
        {
            var userRoles = new List<UserRole>();
            foreach (var urd in userRolesListSaveViewModel.ListUserRoles)
            {
                UserRole userRole = new UserRole(_roleService, _domainService)
                {
                    UserId = urd.UserId,
                    RoleId = urd.RoleId,
                    DomainId = urd.DomainId
                };
                userRoles.Add(userRole);

            }
            return userRoles;
        }
        /// <summary>
        /// Wraps one notification in a list so error and simple results match the list shape that
        /// UserRolesDelete returns.
        /// </summary>
        private IActionResult Notification(string userNotificationTypes, string message, string entityName)
        {
            var userNotifications = new List<UserNotification>();
            var userNotification = new UserNotification()
            {
                NameEntity = entityName,
                Message = message,
                Type = userNotificationTypes
            };
            userNotifications.Add(userNotification);
            return Ok(userNotifications);
        }

        /// <summary>
        /// Formats each assignment as "(role label, domain label)", for example "(Editors,
        /// Common)". The result is lazy and reads Role and Domain on each UserRole when it is
        /// enumerated.
        /// </summary>
        private IEnumerable<string> GetUserRolesForNotification(IEnumerable<UserRole> userRoles)
        {
            return userRoles.Select(x => $"({x.Role.GetLabel()}, {x.Domain.GetLabel()})");
        }
    }
}
