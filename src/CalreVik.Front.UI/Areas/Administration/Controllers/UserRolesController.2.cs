/*
 * Serves the administration screens that list, add, save and delete a user's role-in-domain
 * assignments. Grid reads come from the user-role service and are shaped by Kendo's data source
 * request. The add popup is a partial view filled from the user record. Save and delete answer
 * with a list of user notifications in an HTTP 200 result, even when the notification type is
 * "error", and reload navigation rights after a change succeeds. When a delete selection is as
 * large as the user's role list, the default "Everyone" role in the common domain is either spared
 * or added back.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.UserRoles;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [FeatureRequirement("Security_Users")]
    [Area("Administration")]
    public class UserRolesController : CalreVikControllerBase
    {
        /// <summary>
        /// Injected services, assigned once in the constructor and only read afterwards.
        /// </summary>
        private readonly IUserRoleService _userRoleService;
        private readonly IUserService _userService;
        private readonly IDomainService _domainService;
        private readonly IRoleService _roleService;
        private readonly IUserRoleManagementService _userRoleManagementService;

        public UserRolesController(IUserRoleService userRoleService,
                               IUserService userService,
                               IDomainService domainService,
                               IRoleService roleService,
                               IUserRoleManagementService userRoleManagementService)
       {
            _userRoleService = userRoleService;
            _userService = userService;
            _domainService = domainService;
            _roleService = roleService;
            _userRoleManagementService = userRoleManagementService;
        }

        public IActionResult GetUserRoles(long userId, [DataSourceRequest] DataSourceRequest request)
        {
            // Each user-role entity is projected into a grid row; ToDataSourceResult then applies
            // the paging, sorting and filtering carried by the Kendo request.
            var userRoles = _userRoleService.GetForUser(userId).Select(urg =>
            {
                UserRolesGridViewModel item = new UserRolesGridViewModel();
                item.LoadUserRole(urg);

                return item;
            });

            return Json(userRoles.ToDataSourceResult(request));
        }
        public IActionResult AddUserRole(long id)
        {
            AddUserRoleViewModel viewModel = new AddUserRoleViewModel();
            // The user is loaded by id only to fill the popup model; the popup itself is rendered
            // from the "_AddUserRole" partial.
            User user = _userService.GetById(id, false, false);
            viewModel.LoadUserForPopup(user);

            return PartialView("_AddUserRole", viewModel);
        }
        [HttpPost]
        public IActionResult UserRolesDelete(List<long> selectedUserRolesIds, long userId, [DataSourceRequest] DataSourceRequest request)
        {
            List<UserNotification> result = new();

            // An empty selection returns an info notification without touching data, with the same
            // label used as both entity name and message.
            if (!selectedUserRolesIds.Any())
            {
                UserNotification emptyMessage = new UserNotification
                {
                    NameEntity = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Message = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Type = "info"
                };

                result.Add(emptyMessage);

                return Ok(result);
            }

            var userRoles = _userRoleService.GetForUser(userId);
            // The posted ids are user-role ids. The sorted set drops duplicates, so "5, 5, 7"
            // counts as two rows in the comparisons below.
            SortedSet<long> sortedRoleIds = new SortedSet<long>(selectedUserRolesIds);

            // When the management service reports false for these ids, nothing is deleted and an
            // error notification is returned.
            if (!_userRoleManagementService.CheckIfOtherUsersHaveSameSecurityAccessByRoles(sortedRoleIds))
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "deleteRoleAndDomainNotPossible"), "");

            var userRolesAllDomain = _userRoleService.GetAll();
            // The selected ids are matched against every user role returned by GetAll, and rows
            // without an Id are skipped.
            var userRolesToDelete = userRolesAllDomain.Where(ug => ug.Id != null && sortedRoleIds.Contains((long)ug.Id)).ToList();

            try
            {
                var defaultRole = _roleService.GetByName("Everyone");
                var commonDomain = _domainService.GetCommonDomain();
                // This finds the default assignment, the "Everyone" role in the common domain, if
                // it is part of the selection.
                var defaultUserRole = userRolesToDelete.FirstOrDefault(urd => urd.DomainId == commonDomain.Id && urd.RoleId == defaultRole.Id);

                var defaultUserRoles = GetUserRolesForNotification(userRolesToDelete);
                // Example: a user has 3 roles and all 3 are selected, including the default. The
                // counts match (3 == 3), so the default is removed from the list, leaving 2 rows
                // to delete.
                if (userRoles.Count() == userRolesToDelete.Count && defaultUserRole != null)
                {
                    userRolesToDelete = userRolesToDelete.Where(urd => urd.Id != defaultUserRole.Id).ToList();

                    UserNotification impossibleDeleteDefaultRole = new UserNotification
                    {
                        Message = UITranslationProvider.GetLabel("UI.Administration.RolesDelete", "impossibleDeleteDefaultRole"),
                        Type = "info"
                    };

                    result.Add(impossibleDeleteDefaultRole);
                }

                _userRoleService.DeleteListPhysical(userRolesToDelete);

                // This compares against the count after any exclusion. In the example above, 3 !=
                // 2, so nothing is re-added. If a user has 2 roles, neither of them the default,
                // and both are selected, then 2 == 2 and the default role is assigned after
                // deletion.
                if (userRoles.Count() == userRolesToDelete.Count)
                {
                    _userRoleManagementService.AddDefaultUserRoleForUser(userId);

                    UserNotification addDefaultRole = new UserNotification
                    {
                        Message = UITranslationProvider.GetLabel("UI.Administration.RolesDelete", "addDefaultRole"),
                        Type = "info"
                    };

                    result.Add(addDefaultRole);
                }

                // This runs only after the deletion and any re-add succeed, so the reload sees the
                // final assignments.
                ActiveUserRightsProvider.ReloadNavigationRights();

                // The role/domain labels are produced lazily and enumerated here by string.Join,
                // after the deletion.
                UserNotification userNotification = new UserNotification("success", UITranslationProvider.GetLabel("Generic.Notifications", "deleteSuccessRoleDomainFromUser"), string.Join(", ", defaultUserRoles));
                result.Add(userNotification);

                return Ok(result);
            }
            catch (Exception e)
            {
                // The full exception text is appended to the translated error label. Only the
                // steps inside the try are covered: the emptiness check, the management check and
                // GetAll run before it.
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "deleteErrorRoleDomainFromUser") + e.ToString(), "");
            }
        }

        [HttpPost]
        public IActionResult SaveUserRoles([FromBody] UserRolesListSaveViewModel listUserRoles)
        {
            // The posted view model is converted to entities that still carry the role and domain
            // services.
            List<UserRole> userRole = UnLoad(listUserRoles);

            // The deduplicated list only feeds the notification text. SaveList below receives the
            // list returned by UnLoad.
            List<UserRole> userRoleNoDuplicates = _userRoleService.RemoveDuplicatesUserRoles(userRole);
            var userRolesForNotification = GetUserRolesForNotification(userRoleNoDuplicates);

            try
            {
                _userRoleService.SaveList(userRole);
                // Navigation rights are reloaded only when SaveList returns without throwing.
                ActiveUserRightsProvider.ReloadNavigationRights();

                return Notification("success", UITranslationProvider.GetLabel("Generic.Notifications", "insertSuccessRoleDomainForUser"), string.Join(", ", userRolesForNotification));
            }
            catch (Exception e)
            {
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "insertErrorRoleDomainForUser") + e.ToString(), "");
            }
        }

        private List<UserRole> UnLoad(UserRolesListSaveViewModel userRolesListSaveViewModel)
        {
            List<UserRole> userRoles = new List<UserRole>();
            foreach (var userRole in userRolesListSaveViewModel.ListUserRoles)
            {
                // Only the user, role and domain ids are copied, and every posted entry becomes
                // one entity in the same order.
                UserRole item = new UserRole(_roleService, _domainService);
                item.UserId = userRole.UserId;
                item.RoleId = userRole.RoleId;
                item.DomainId = userRole.DomainId;
                userRoles.Add(item);
            }

            return userRoles;
        }

        /// <summary>
        /// Méthode permettant d'afficher des notifications après certaines actions
        /// </summary>
        /// <param name="userNotificationTypes">Permet d'affiche les notifcation en fonction de son type (info, success, error)</param>
        /// <param name="message">Permet d'être afficher à l'utilsateur, cela peut se sert de traduction ex) UITranslationProvider.GetLabel("UI.Administration.RolesDelete", "confirmDelete")</param>
        /// <param name="entityName">Afficher le nom de l'entitée concerné par les donnée afficher en haut de la notification</param>
        /// <returns></returns>
        private IActionResult Notification(string userNotificationTypes, string message, string entityName)
        {
            // A single notification is wrapped in a list so the client always receives the same
            // list shape that the delete action builds.
            List<UserNotification> result = new List<UserNotification>();

            UserNotification userNotification = new UserNotification
            {
                NameEntity = entityName,
                Message = message,
                Type = userNotificationTypes
            };

            result.Add(userNotification);

            return Ok(result);
        }

        private IEnumerable<string> GetUserRolesForNotification(IEnumerable<UserRole> userRoles)
        {
            // The result is a lazy sequence of "(role label, domain label)" strings; Role and
            // Domain are read only when the caller enumerates it.
            return userRoles.Select(x => $"({x.Role.GetLabel()}, {x.Domain.GetLabel()})");
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
