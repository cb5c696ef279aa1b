/*
 * Serves the administration screens that link a user group, a role and a domain. It answers Kendo
 * grid reads with view models that resolve display names through the services, and returns
 * label/id suggestion lists for role, domain and group comboboxes. It also renders the add dialog
 * for one group. Batch saves skip pairs that already exist, and batch deletes are all-or-nothing.
 * Every write that changes assignments is followed by a reload of the active users' navigation
 * rights, and each outcome is sent back as a JSON list of notifications.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [FeatureRequirement("Security_Users")]
    [Area("Administration")]
    public class UserGroupRoleController : CalreVikControllerBase
    {
        private readonly IUserGroupService _userGroupService;
        private readonly IRoleService _roleService;
        private readonly IUserGroupRoleService _userGroupRoleService;
        private readonly IDomainService _domainService;
        private readonly IUserGroupRoleManagementService _userGroupRoleManagementService;


        public UserGroupRoleController(IUserGroupService userGroupService, IRoleService roleService, IUserGroupRoleService userGroupRoleService, IDomainService domainService, IUserGroupRoleManagementService userGroupRoleManagementService)
        {
            this._userGroupService = userGroupService;
            this._roleService = roleService;
            this._userGroupRoleService = userGroupRoleService;
            this._domainService = domainService;
            this._userGroupRoleManagementService = userGroupRoleManagementService;
        }

        /// <summary>
        /// Select is deferred, so a view model is built only when the data source result enumerates
        /// it. Each model gets the three services it needs to resolve names in LoadForUserGroup.
        /// The rows are ordered by DomainName first, and then the grid request applies its own
        /// paging, filtering and sorting.
        /// </summary>
        public IActionResult GetUserGroupRoles(long userGroupId, [DataSourceRequest] DataSourceRequest request)
        {
            var users = _userGroupRoleService.GetForUserGroup(userGroupId).Select(ugr =>
            {
                UserGroupRoleGridViewModel model = new UserGroupRoleGridViewModel(_domainService, _roleService, _userGroupService);
                model.LoadForUserGroup(ugr);
                return model;
            });

            return Json(users.OrderBy(r => r.DomainName).ToDataSourceResult(request));
        }


        /// <summary>
        /// Same as the user-group read, but it fills rows through LoadForDomain and applies no
        /// ordering of its own before the grid request.
        /// </summary>
        public IActionResult GetUserGroupRolesForDomain(long domainId, [DataSourceRequest] DataSourceRequest request)
        {
            var users = _userGroupRoleService.GetForDomain(domainId).Select(ugr =>
            {
                UserGroupRoleGridViewModel model = new UserGroupRoleGridViewModel(_domainService, _roleService, _userGroupService);
                model.LoadForDomain(ugr);
                return model;
            });

            return Json(users.ToDataSourceResult(request));
        }

        /// <summary>
        /// The dialog model carries only the id of the group that was looked up, so the partial
        /// view opens already bound to that group.
        /// </summary>
        public IActionResult AddUserGroupRole(long id)
        {
            var bbs = _userGroupService.GetById(id);
            UserGroupRoleActionViewModel viewModel = new UserGroupRoleActionViewModel();
            viewModel.CurrentGroup = bbs.Id.Value;

            return PartialView("_AddUserGroupRole", viewModel);
        }

        /// <summary>
        /// Builds a suggestion for every role in the service's order, then narrows the list by a
        /// case-insensitive substring match when text is given. For example, "adm" keeps a label
        /// such as "Admin". A null or empty text returns the full list.
        /// </summary>
        public IActionResult GetRoles(string text)
        {
            var roles = _roleService.GetAllOrdered();
            List<ComboboxSuggestionViewModel> listSuggestion = new List<ComboboxSuggestionViewModel>();

            foreach (var role in roles)
            {
                listSuggestion.Add(new ComboboxSuggestionViewModel(role.GetLabel(), role.Id.Value));
            }

            if (!string.IsNullOrEmpty(text))
                listSuggestion = listSuggestion.Where(r => r.Text.ToLower().Contains(text.ToLower())).ToList();

            return new JsonResult(listSuggestion);
        }

        public IActionResult GetDomains(string text)
        {
            // Domains come from GetAll, not an ordered query, so suggestions follow whatever order
            // the service returns.
            var domains = _domainService.GetAll();
            List<ComboboxSuggestionViewModel> listSuggestion = new List<ComboboxSuggestionViewModel>();

            foreach (var domain in domains)
            {
                listSuggestion.Add(new ComboboxSuggestionViewModel(domain.GetLabel(), domain.Id.Value));
            }

            if (!string.IsNullOrEmpty(text))
                listSuggestion = listSuggestion.Where(d => d.Text.ToLower().Contains(text.ToLower())).ToList();

            return new JsonResult(listSuggestion);
        }

        /// <summary>
        /// Uses the same build-then-filter pattern as GetRoles, over the ordered user groups.
        /// </summary>
        public IActionResult GetUserGroups(string text)
        {
            List<ComboboxSuggestionViewModel> listSuggestion = new List<ComboboxSuggestionViewModel>();

            var groups = _userGroupService.GetAllOrdered();

            foreach (var group in groups)
            {
                listSuggestion.Add(new ComboboxSuggestionViewModel(group.GetLabel(), group.Id.Value));
            }

            if (!string.IsNullOrEmpty(text))
                listSuggestion = listSuggestion.Where(g => g.Text.ToLower().Contains(text.ToLower())).ToList();

            return new JsonResult(listSuggestion);
        }

        public IActionResult SaveUserGroupRoles([FromBody] UserGroupRolesListSaveViewModel listUserGroupRoles)
        {
            List<UserNotification> listUserNotification = new List<UserNotification>();

            List<string> rightsAdded = new List<string>();
            List<string> rightsExists = new List<string>();
            List<UserGroupRole> rightsToAdd = new List<UserGroupRole>();

            // An empty selection returns a single info notice, and nothing is saved or reloaded.
            if (!listUserGroupRoles.ListUserGroupRoles.Any())
            {
                var info = UITranslationProvider.GetLabel("Ui.Administration.UserGroupRole", "noSelectItems");
                UserNotification notificationInfo = new UserNotification("info", info, string.Empty);
                listUserNotification.Add(notificationInfo);

                return new JsonResult(listUserNotification);
            }


            // Any item whose group, role or domain cannot be found is skipped without a notice.
            foreach (var item in listUserGroupRoles.ListUserGroupRoles)
            {
                var currentGroup = _userGroupService.GetById(item.GroupId);
                var role = _roleService.GetById(item.RoleId);
                var domain = _domainService.GetById(item.DomainId);
                /*to add*/
                if (role != null && domain != null && currentGroup != null)
                {
                    // Checks the stored assignments; this reloads all of them from the service for
                    // each item in the batch.
                    var rightExist = _userGroupRoleService.GetAll().FirstOrDefault(r => r.DomainId == domain.Id.Value && r.RoleId == role.Id.Value && r.UserGroupId == currentGroup.Id.Value);
                    // Checks the pending batch so that the same triple sent twice is inserted only
                    // once.
                    var rightExistCurrent = rightsToAdd.FirstOrDefault(r => r.DomainId == domain.Id.Value && r.RoleId == role.Id.Value && r.UserGroupId == currentGroup.Id.Value);


                    // Outcome example: for items A, A, B where only B is already stored, A is
                    // added and labelled once, the second A matches the pending batch and is
                    // dropped without a notice, and B is listed as existing.
                    if (rightExist == null && rightExistCurrent == null)
                    {
                        rightsToAdd.Add(new UserGroupRole(currentGroup.Id.Value, role.Id.Value, domain.Id.Value));
                        rightsAdded.Add(currentGroup.GetLabel() + "/" + role.GetLabel() + "/" + domain.GetLabel());
                    }
                    else if (rightExist != null && rightExistCurrent == null)
                    {
                        rightsExists.Add(currentGroup.GetLabel() + "/" + role.GetLabel() + "/" + domain.GetLabel());
                    }
                }
            }

            if (rightsAdded.Any())
            {
                var success = UITranslationProvider.GetLabel("Ui.Administration.UserGroupRole", "successAddNotif");
                // The detail text joins each added "group/role/domain" label with semicolons.
                UserNotification notificationSuccess = new UserNotification("success", success, string.Join(";", rightsAdded.ToArray()));
                listUserNotification.Add(notificationSuccess);
            }

            if (rightsExists.Any())
            {
                var error = UITranslationProvider.GetLabel("Ui.Administration.UserGroupRole", "errorAddNotif");
                UserNotification notificationError = new UserNotification("error", error, string.Join(";", rightsExists.ToArray()));
                listUserNotification.Add(notificationError);
            }

            // Saving happens after the notices are built and is also reached when rightsToAdd is
            // empty; the navigation rights are reloaded below, after this save runs.
            _userGroupRoleService.SaveList(rightsToAdd);

            // Rights are reloaded only when at least one new assignment was queued, so a batch
            // made only of existing or invalid items leaves them untouched.
            if (rightsAdded.Any())
                ActiveUserRightsProvider.ReloadNavigationRights();

            // The list can be empty when every item failed its lookups, because no notice is built
            // for that case.
            return new JsonResult(listUserNotification); ;
        }


        /// <summary>
        /// Deletion is all-or-nothing. The selected records are removed only if every id resolves
        /// to a record and passes the management service's check.
        /// </summary>
        public IActionResult DeleteUserGroupRole(List<long> listId, [DataSourceRequest] DataSourceRequest request)
        {
            List<UserNotification> listUserNotification = new List<UserNotification>();
            List<UserGroupRole> listRecord = new List<UserGroupRole>();

            if (!listId.Any())
            {
                var info = UITranslationProvider.GetLabel("Ui.Administration.UserGroupRole", "noSelectItems");
                UserNotification notificationInfo = new UserNotification("info", info, string.Empty);
                listUserNotification.Add(notificationInfo);

                return new JsonResult(listUserNotification);
            }

            foreach (var id in listId)
            {
                // A missing record is not added to listRecord, so it alone makes the counts differ
                // and blocks the whole delete.
                var user = _userGroupRoleService.GetById(id);

                // The check is made with the record's UserGroupId, one call per selected id.
                if (user != null && _userGroupRoleManagementService.CheckIfAnotherGroupOrUserHaveSameSecurityAccessByDirect(user.UserGroupId))
                {
                    listRecord.Add(user);
                }
            }

            // Example: with three ids where one fails the check, listRecord holds two, 2 ≠ 3, so
            // an error notice is returned and nothing is deleted.
            if (listId.Count == listRecord.Count)
            {
                // Rights are reloaded only after a physical delete, never on the error path.
                _userGroupRoleService.DeleteListPhysical(listRecord);
                ActiveUserRightsProvider.ReloadNavigationRights();

                var success = UITranslationProvider.GetLabel("Ui.Administration.UserGroupRole", "successDelete");
                UserNotification notificationSuccess = new UserNotification("success", success, string.Empty);
                listUserNotification.Add(notificationSuccess);
            }
            else
            {
                var error = UITranslationProvider.GetLabel("Ui.Administration.UserGroupRole", "errorDeleteNotif");
                UserNotification notificationError = new UserNotification("error", error, string.Empty);
                listUserNotification.Add(notificationError);
            }

            return new JsonResult(listUserNotification);
        }
    }
}
