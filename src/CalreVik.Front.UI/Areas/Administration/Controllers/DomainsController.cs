/*
 * Serves the Administration pages that list, create, edit and delete security domains, and manages
 * which users and user groups hold roles in a given domain. Page actions build a view model with
 * area, controller and action labels and render a view. Grid and combobox endpoints return Kendo
 * data source results or plain JSON. Writes go through the management services, and after changes
 * to domains or role assignments the controller calls
 * ActiveUserRightsProvider.ReloadNavigationRights. Outcomes reach the user in one of two ways: as
 * notifications registered with IUserNotificationManager before a redirect, or as lists of
 * UserNotification returned in the response body.
 */
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using CalreVik.BLL.Services.Security.DomainGroupManagement;
using CalreVik.BLL.Services.Security.DomainManagement;
using CalreVik.Contracts.Constants;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.Domains;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Administration.Models.Users;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Utilities;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// The Security_Domains feature requirement covers every action here. RequireAuthentication is
    /// added only on DomainsList, DomainCreate and DomainDetails, and not on the grid, JSON,
    /// partial-view, post or delete endpoints.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Security_Domains")]
    public class DomainsController : CalreVikControllerBase
    {
        #region Services

        private readonly IDomainService _domainService;
        private readonly IDomainManagementService _domainManagementService;
        private readonly IDomainGroupManagementService _domainGroupManagementService;
        private readonly IRoleService _roleService;
        private readonly IUserGroupRoleService _userGroupRoleService;
        private readonly IUserRoleService _userRoleService;
        private readonly IUserGroupService _userGroupService;
        private readonly IUserService _userService;
        private readonly IUserGroupRoleManagementService _userGroupRoleManagementService;
        private readonly IUserRoleManagementService _userRoleManagementService;
        private readonly IUserSecurityService _userSecurityService;
        /// <summary>
        /// Used only after a domain deletion, to rebuild the current user's context when the
        /// deleted domain touched it.
        /// </summary>
        private readonly IUserContextManager _userContextManager;

        private readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public DomainsController(IDomainService domainService,
            IDomainManagementService domainManagementService,
            IDomainGroupManagementService domainGroupManagementService, IRoleService roleService,
            IUserGroupRoleService userGroupRoleService, IUserRoleService userRoleService,
            IUserGroupService userGroupService, IUserService userService,
            IUserGroupRoleManagementService userGroupRoleManagementService,
            IUserRoleManagementService userRoleManagementService,
            IUserSecurityService userSecurityService,
            IUserContextManager userContextManager)
        {
            _domainService = domainService;
            _domainManagementService = domainManagementService;
            _domainGroupManagementService = domainGroupManagementService;
            _roleService = roleService;
            _userGroupRoleService = userGroupRoleService;
            _userRoleService = userRoleService;
            _userGroupService = userGroupService;
            _userService = userService;
            _userGroupRoleManagementService = userGroupRoleManagementService;
            _userSecurityService = userSecurityService;
            _userContextManager = userContextManager;
            _userRoleManagementService = userRoleManagementService;
        }

        #endregion Services

        #region Routes

        /// <summary>
        /// The controller has no page of its own at this route and sends the browser to the domain
        /// list.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction(RouteKeys.ActionKeys.DomainsList);
        }

        [RequireAuthentication]
        public IActionResult DomainsList()
        {
            var model = new CalreVikViewModelBase
            {
                AreaLabel = RouteKeys.AreaKeys.Administration,
                ControllerLabel = RouteKeys.ControllerKeys.Domains,
                ActionLabel = RouteKeys.ActionKeys.DomainsList,

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = RouteKeys.AreaKeys.Administration
            };

            return View(RouteKeys.ActionKeys.DomainsList, model);
        }

        /// <summary>
        /// Feeds the domain grid. Every domain from the service is wrapped in a DomainGridViewModel
        /// and ordered by InternalName. Kendo's ToDataSourceResult then applies the paging, sorting
        /// and filtering carried by the request to that in-memory sequence.
        /// </summary>
        public IActionResult GetAllDomains([DataSourceRequest] DataSourceRequest request)
        {
            var domains = _domainService.GetAll()
                .Select(d =>
                {
                    // Each domain gets a new grid model. LoadDomain fills it from the entity,
                    // using the translation provider and the two management services passed in.
                    DomainGridViewModel model = new DomainGridViewModel(UITranslationProvider, _domainManagementService, _domainGroupManagementService);
                    model.LoadDomain(d);
                    return model;
                })
                .OrderBy(x=>x.InternalName);

            return Json(domains
                    .OrderBy(d => d.InternalName)
                    .ToDataSourceResult(request));
        }

        /// <summary>
        /// Creation and details render the same DomainAction view; creation passes a model with no
        /// domain loaded.
        /// </summary>
        [RequireAuthentication]
        public IActionResult DomainCreate()
        {
            var model = new DomainActionViewModel
            {
                AreaLabel = RouteKeys.AreaKeys.Administration,
                ControllerLabel = RouteKeys.ControllerKeys.Domains,
                ActionLabel = RouteKeys.ActionKeys.DomainCreate,

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = RouteKeys.AreaKeys.Administration

            };

            return View(RouteKeys.ActionKeys.DomainAction, model);
        }

        [HttpGet]
        [RequireAuthentication]
        public IActionResult DomainDetails(long id)
        {
            var model = new DomainActionViewModel
            {
                AreaLabel = RouteKeys.AreaKeys.Administration,
                ControllerLabel = RouteKeys.ControllerKeys.Domains,
                ActionLabel = RouteKeys.ActionKeys.DomainDetails,

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = RouteKeys.AreaKeys.Administration
            };

            // An id of 0 is treated as "no domain" and sends the user back to the list without
            // loading anything.
            if (id != 0)
            {
                var domain = _domainService.GetById(id);
                model.LoadDomain(domain);
                return View(RouteKeys.ActionKeys.DomainAction, model);
            }
            return RedirectToAction(RouteKeys.ActionKeys.DomainsList);
        }

        /// <summary>
        /// Handles the create/edit form. Save decides the outcome, and the result enum picks one of
        /// four branches. A duplicate name, or renaming a common domain without the right,
        /// redisplays the form with a model error. Success or error registers a notification and
        /// redirects to the details page.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DomainAction(DomainActionViewModel domainActionViewModel)
        {

            IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();

            if (ModelState.IsValid)
            {
                DomainManagementResult domainManagementResult = _domainManagementService.Save(domainActionViewModel);
                // The enum's description text is reused as the message in every branch below.
                string resultLabel = domainManagementResult.DomainManagementResultEnum.GetDescription();

                // On a duplicate name, the form is shown again with InternalName set back to the
                // name the service returned. The error is attached under the DomainAlreadyExists
                // key.
                if (domainManagementResult.DomainManagementResultEnum == DomainManagementResultEnum.AlreadyExist)
                {
                    ModelState.AddModelError(FormKeys.Notifications.DomainAlreadyExists, resultLabel);
                    domainActionViewModel.InternalName = domainManagementResult.DomainName;
                    return View(RouteKeys.ActionKeys.DomainAction, domainActionViewModel);
                }
                if (domainManagementResult.DomainManagementResultEnum == DomainManagementResultEnum.UnauthorizedCommonDomainRenaming)
                {
                    ModelState.AddModelError(FormKeys.Notifications.DomainIsCommon, resultLabel);
                    domainActionViewModel.InternalName = domainManagementResult.DomainName;
                    return View(RouteKeys.ActionKeys.DomainAction, domainActionViewModel);
                }
                else if (domainManagementResult.DomainManagementResultEnum == DomainManagementResultEnum.AddSuccess
                    || domainManagementResult.DomainManagementResultEnum == DomainManagementResultEnum.UpdateSuccess)
                {
                    // Only an addition reloads the navigation rights; an update redirects without
                    // reloading them.
                    if (domainManagementResult.DomainManagementResultEnum == DomainManagementResultEnum.AddSuccess)
                    {
                        ActiveUserRightsProvider.ReloadNavigationRights();
                    }
                    UserNotification notificationSuccess = new UserNotification(FormKeys.Notifications.Success, resultLabel, domainActionViewModel.InternalName);
                    userNotificationManager.RegisterNotification(notificationSuccess);
                    // Redirecting after success means a browser refresh reloads the details page
                    // rather than posting the form again. The id comes from the save result, so
                    // the redirect also works for a domain that was just created.
                    return RedirectToAction(RouteKeys.ActionKeys.DomainDetails, new { id = domainManagementResult.DomainId });
                }
                else if (domainManagementResult.DomainManagementResultEnum == DomainManagementResultEnum.Error)
                {
                    UserNotification notificationSuccess = new UserNotification(FormKeys.Notifications.Error, resultLabel, domainActionViewModel.InternalName);
                    userNotificationManager.RegisterNotification(notificationSuccess);
                    return RedirectToAction(RouteKeys.ActionKeys.DomainDetails, new { id = domainManagementResult.DomainId });
                }
            }

            // Reached in two cases: when model validation fails, and when Save returns a value
            // that none of the branches above handle. Either way the form is redisplayed with a
            // generic invalid-form error.
            ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.InvalidForm));
            return View(RouteKeys.ActionKeys.DomainAction, domainActionViewModel);
        }

        /// <summary>
        /// Deletes the domain and returns, as JSON, the URL the client should go to next. When Id
        /// is null nothing is deleted, but a URL is still returned.
        /// </summary>
        [HttpPut]
        public JsonResult DomainDelete(DomainDeleteViewModel domainDeleteModel)
        {
            if (domainDeleteModel.Id != null)
            {
                // Despite its name, transferDomain holds the domain being deleted and is passed
                // first. transferDomainEntitity is the optional domain given as TransferDomainId;
                // it is passed second and stays null when none was chosen.
                var transferDomain = _domainService.GetById(domainDeleteModel.Id.GetValueOrThrow("The domain id is not filled in"));
                Domain transferDomainEntitity = null;

                if (domainDeleteModel.TransferDomainId != null)
                {
                    transferDomainEntitity = _domainService.GetById(domainDeleteModel.TransferDomainId.GetValueOrThrow("The domain id is not filled in"));
                }

                DomainDelete(transferDomain, transferDomainEntitity);
            }

            // The rights check runs after the deletion and any context rebuild. If the roles
            // active for the current domain no longer carry Security_Domains, the client is sent
            // to the dashboard instead of the domain list.
            if (CheckIfUserHasSecurityDomainRights())
            {
                return new JsonResult(Url.Action(RouteKeys.ActionKeys.DomainsList, RouteKeys.ControllerKeys.Domains, new { area = RouteKeys.AreaKeys.Administration }));
            }
            else
            {
                // The cached "NavigationMenu" session entry is dropped before the client is sent
                // to the dashboard.
                ContextAccessor.RemoveFromSession("NavigationMenu");
                return new JsonResult(Url.Action("Index", "Dashboard", new { area = "Dashboard" }));
            }

        }

        /// <summary>
        /// Checks if user has security domain rights
        /// </summary>
        /// <returns></returns>
        private bool CheckIfUserHasSecurityDomainRights()
        {

            // Looks the feature up against the role ids that NavigationContextManager holds as
            // active for the user's current domain.
            return _userSecurityService.RolesHaveApplicationFeature(NavigationContextManager.ActiveRoleIdsForCurrentDomain, Contracts.Constants.ApplicationFeatures.ApplicationFeaturesKeys.Security_Domains);
        }

        /// <summary>
        /// Returns the delete confirmation popup, carrying only the domain id and its display
        /// label.
        /// </summary>
        public IActionResult ConfirmDomainDelete(long id)
        {
            var model = new DomainDeleteViewModel();
            var domain = _domainService.GetById(id);
            model.Id = domain.Id;
            model.DomainLabel = domain.GetLabel();
            return PartialView("_ConfirmDomainDeleteWindow", model);
        }

        /// <summary>
        /// Backs a domain combobox. It returns every non-deleted domain except exceptDomainId, as
        /// label/id suggestions in the service's order, optionally narrowed by the typed text.
        /// </summary>
        public IActionResult GetDomains(long exceptDomainId, string text)
        {
            var listDomains = _domainService.GetAllOrdered().Where(d => d.Id != exceptDomainId && d.IsDeleted == false)
                .ToList();
            List<ComboboxSuggestionViewModel> listdomainViewModels = new List<ComboboxSuggestionViewModel>();

            foreach (Domain domain in listDomains)
            {
                listdomainViewModels.Add(new ComboboxSuggestionViewModel(domain.GetLabel(), (long)domain.Id));
            }

            // Filtering is a case-insensitive substring match on the label, applied after all
            // suggestions are built. For example, text "ER" keeps a domain labelled "Western".
            // Null or empty text returns the full list.
            if (!string.IsNullOrEmpty(text))
            {
                listdomainViewModels = listdomainViewModels.Where(r => r.Text.ToLower().Contains(text.ToLower()))
                    .ToList();
            }
            return new JsonResult(listdomainViewModels);
        }

        /// <summary>
        /// Deletes the domain through the management service, passing transferDomain along. It then
        /// refreshes the user's context and navigation rights and registers an info notification.
        /// </summary>
        private void DomainDelete(Domain domain, Domain transferDomain)
        {
            
                bool needsToReload = false;

                IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();

                // The label is read before the delete so it is still available for the
                // notification at the end.
                var domainLabel = domain.GetLabel();

                var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

                // Computed before the delete, from the rights as they stand. A reload is needed
                // when the deleted domain is the active one or is among the domains reached by the
                // user's active roles.
                needsToReload = domain.Id == NavigationContextManager.ActiveDomain.Id ||
                                navigationRights.AllDomainsForActiveRoles.Contains(domain.Id.Value);
                // Nullable .Value throws if NavigationContextManager has no UserId at this point.
                var actionUserId = NavigationContextManager.UserId.Value;

                _domainManagementService.DomainDelete(domain, actionUserId, transferDomain);

                // When needed, the user is read again and the whole user context is reinitialised
                // from it.
                if (needsToReload == true)
                {
                    var user = _userService.GetById(NavigationContextManager.UserId.Value);

                    _userContextManager.InitializeContextForUser(user);
                }
                // Navigation rights are reloaded after every deletion, whether or not the context
                // was rebuilt.
                ActiveUserRightsProvider.ReloadNavigationRights();

                string deleteString = UITranslationProvider.GetLabelFormat("UI.Administration.DomainDelete", "messageDomainDeletionInProgress", domainLabel);

                var notificationSuccess = new UserNotification(FormKeys.Notifications.Info, deleteString, null);
                userNotificationManager.RegisterNotification(notificationSuccess);
            
        }

        /// <summary>
        /// Opens the popup for adding user-group roles to a domain. GetValueOrThrow fails if the
        /// loaded domain has no id.
        /// </summary>
        public IActionResult AddUserGroupRoleForDomain(long domainId)
        {
            var domain = _domainService.GetById(domainId);

            var model = new UserGroupRoleWindowViewModel
            {
                CurrentDomainId = domain.Id.GetValueOrThrow()
            };

            return PartialView("_AddUserGroupRoleForDomain", model);
        }

        /// <summary>
        /// Saves role assignments posted as JSON. The posted rows are mapped to new UserGroupRole
        /// entities, the service removes duplicates, and the labels for the success message come
        /// from the cleaned list.
        /// </summary>
        [HttpPost]
        public IActionResult SaveUserGroupRolesForDomain([FromBody] UserGroupRolesListSaveViewModel listUserGroupRoles)
        {
            List<UserGroupRole> listUserGroupRoleToSave = UnLoad(listUserGroupRoles);
            List<UserGroupRole> cleanlistUserGroupRoleToSave = _userGroupRoleService.RemoveDuplicatesUserGroupRoles(listUserGroupRoleToSave);
            // The label sequence is lazy. The role and group lookups run only when string.Join
            // enumerates it, after SaveList has finished.
            var succeedList = GetUserGroupRolesForNotification(cleanlistUserGroupRoleToSave);

            try
            {
                ActiveUserRightsProvider.ReloadNavigationRights();
                _userGroupRoleService.SaveList(cleanlistUserGroupRoleToSave);
            }
            catch (Exception e)
            {
                // The error message is the translated label followed by the full exception text,
                // and the entity name is left empty.
                return Notification(FormKeys.Notifications.Error, UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.InsertErrorRoleUserGroup) + e.ToString(), "");
            }

            return Notification(FormKeys.Notifications.Success, UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.InsertSuccessRoleUserGroup), string.Join(", ", succeedList));
        }



        /// <summary>
        /// Removes selected assignments from a domain. User-role ids and user-group-role ids arrive
        /// as separate lists. Results of both kinds are gathered into shared label lists and
        /// returned as up to three notifications, in this order: success, default role added,
        /// error.
        /// </summary>
        [HttpPost]
        public IActionResult UserRolesOrUserGroupRolesDeleteForDomain(List<long> selectedUserGroupRolesIds, List<long> selectedUserRolesIds, [DataSourceRequest] DataSourceRequest request)
        {
            List<UserNotification> notification = new List<UserNotification>();
            
            // With nothing selected, no service is called and a single info notification is
            // returned.
            if (!selectedUserGroupRolesIds.Any() && !selectedUserRolesIds.Any())
            {
                var notificationEmpty = new UserNotification { NameEntity = UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.DeleteEmpty), Message = UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.DeleteEmpty), Type = FormKeys.Notifications.Info };
                notification.Add(notificationEmpty);
                return Ok(notification);
            }

            
            List<string> roleLabelsSuccess = new List<string>();
            List<string> roleLabelsError = new List<string>();
            List<string> roleLabelsDefaultRole = new List<string>();

            // User roles are handled before group roles. Only the user-role pass can add
            // default-role labels.
            UserRolesDeleteForDomain(selectedUserRolesIds, ref roleLabelsSuccess, ref roleLabelsError, ref roleLabelsDefaultRole);
            UserGroupRolesDeleteForDomain(selectedUserGroupRolesIds, ref roleLabelsSuccess, ref roleLabelsError);
        

            if (roleLabelsSuccess.Any())
            {
                notification.Add(new UserNotification { NameEntity = string.Join(", ", roleLabelsSuccess), Message = UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.DeleteSuccessRoleUGFromDomain), Type = FormKeys.Notifications.Success });
            }

            if (roleLabelsDefaultRole.Any())
            {
                notification.Add(new UserNotification { NameEntity = string.Join(", ", roleLabelsDefaultRole), Message = UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.InsertDefaultRoleDomainForUser), Type = FormKeys.Notifications.Info });
            }

            if (roleLabelsError.Any())
            {
                notification.Add(new UserNotification { NameEntity = string.Join(", ", roleLabelsError), Message = UITranslationProvider.GetLabel(CommonKeys.FormEntry, FormKeys.Notifications.DeleteErrorRoleUGFromDomain), Type = FormKeys.Notifications.Error });
            }

            return Ok(notification);
        }

        /// <summary>
        /// Used to delete User group roles assiociatoins for domain.
        /// Will only delete roles that are duplicated on this level.
        /// 
        /// For example a prospect may be The operator and Can edit profiles in Country A.
        /// and that prospect may also be The Emitent and Can edit profiles in Country A.
        /// Therefor when deleting for that domain (transitivity).
        /// We want to remove only the other association to which the prospect is user 
        /// without removing it's direct assignation to the prospect.
        /// </summary>
        /// <param name="selectedUserGroupRolesIds"></param>
        /// <param name="roleLabelsSuccess"></param>
        /// <param name="roleLabelsError"></param>
        private void UserGroupRolesDeleteForDomain(List<long> selectedUserGroupRolesIds, ref List<string> roleLabelsSuccess, ref List<string> roleLabelsError)
        {
            // Only ids that match an existing assignment are used; unknown ids are dropped
            // silently and produce no label.
            List<UserGroupRole> successuserGroupRoleList = new List<UserGroupRole>();
            var userGroupRoles = _userGroupRoleService.GetAll();
            SortedSet<long> sortedRoleIds = new SortedSet<long>(selectedUserGroupRolesIds);
            var userGroupRolesFound = userGroupRoles.Where(ug => ug.Id.HasValue && sortedRoleIds.Contains(ug.Id.Value)).ToList();


            foreach (var userGroupToDelete in userGroupRolesFound)
            {
                // Each found assignment's user group must pass this check before anything is
                // deleted.
                if (_userGroupRoleManagementService.CheckIfAnotherGroupOrUserHaveSameSecurityAccessByDirect(userGroupToDelete.UserGroupId))
                {
                    successuserGroupRoleList.Add(userGroupToDelete);
                }
            }
            // This is an all-or-nothing gate: deletion happens only when every found assignment
            // passed the check. For example, if three are found and two pass, none are deleted and
            // no label goes into either list, so the caller reports nothing for them.
            if (successuserGroupRoleList.Count == userGroupRolesFound.Count && userGroupRolesFound.Count > 0)
            {
                foreach (var successUserGroupRoleToDelete in successuserGroupRoleList)
                {
                    string roleLabels = GetUserGroupRoleForNotification(successUserGroupRoleToDelete);
                    try
                    {
                        // Assignments are deleted one per call, so a failure marks only that one
                        // as an error. Rights are reloaded after each successful delete.
                        _userGroupRoleService.DeleteListPhysical(new List<UserGroupRole>() { successUserGroupRoleToDelete });
                        ActiveUserRightsProvider.ReloadNavigationRights();
                        roleLabelsSuccess.Add(roleLabels);
                    }
                    catch
                    {
                        roleLabelsError.Add(roleLabels);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a list of user roles associations
        /// Upon deletion of the last user role for a user a default user role is created
        /// </summary>
        /// <param name="selectedUserRolesIds"></param>
        /// <param name="roleLabelsSuccess"></param>
        /// <param name="roleLabelsError"></param>
        /// <param name="roleLabelsDefaultRole"></param>
        private void UserRolesDeleteForDomain(List<long> selectedUserRolesIds, ref List<string> roleLabelsSuccess, ref List<string> roleLabelsError, ref List<string> roleLabelsDefaultRole)
        {
            // Selected ids are matched against all user roles; unmatched ids are ignored.
            var userRoles = _userRoleService.GetAll();
            SortedSet<long> sortedRoleIds = new SortedSet<long>(selectedUserRolesIds);

            var userRolesFound = userRoles.Where(ug => ug.Id.HasValue && sortedRoleIds.Contains(ug.Id.Value)).ToList();

            foreach (var userRole in userRolesFound)
            {
                // The label is built before the delete, while the role and user can still be
                // looked up.
                string roleLabels = GetUserRoleForNotification(userRole);
                try
                {
                    // Any result other than DeleteListSuccess, and any exception, puts the label
                    // in the error list.
                    var result = _userRoleManagementService.DeleteUserRolesForDomain(userRole.Id.GetValueOrThrow());
                    if (result.UserRoleManagementResultEnum == UserRoleManagementResultEnum.DeleteListSuccess)
                    {
                        ActiveUserRightsProvider.ReloadNavigationRights();
                        roleLabelsSuccess.Add(roleLabels);
                        // The service may report that it added a default role. In that case the
                        // first user role now held by that user is read back and described with
                        // its domain for the info notification.
                        if (result.DefaultRoleAdded)
                        {
                            //This is to display the newly formed Role on the interface.
                            var userroleDefault = _userRoleService.GetAll().Where(x => x.UserId == userRole.UserId).First();
                            var roleDefaultLabels = GetUserRoleWithDomainForNotification(userroleDefault);
                            roleLabelsDefaultRole.Add(roleDefaultLabels);
                        }
                    }
                    else
                    {
                        roleLabelsError.Add(roleLabels);
                    }
                }
                catch
                {
                    roleLabelsError.Add(roleLabels);
                }
            }

        }

        /// <summary>
        /// Maps each posted row to a new UserGroupRole with only the group, role and domain ids
        /// set; no id is assigned.
        /// </summary>
        private List<UserGroupRole> UnLoad(UserGroupRolesListSaveViewModel userGroupRolesListSaveViewModel)
        {
            List<UserGroupRole> retour = new List<UserGroupRole>();

          foreach(UserGroupRolesSaveViewModel userGroupRolesSaveViewModel in userGroupRolesListSaveViewModel.ListUserGroupRoles)
            {
                UserGroupRole userGroupRole = new UserGroupRole();
                userGroupRole.UserGroupId = userGroupRolesSaveViewModel.GroupId;
                userGroupRole.RoleId = userGroupRolesSaveViewModel.RoleId;
                userGroupRole.DomainId = userGroupRolesSaveViewModel.DomainId;
                retour.Add(userGroupRole);
            }
            return retour;
        }

        /// <summary>
        /// Wraps one notification in a list and returns it with 200 OK, the same shape the bulk
        /// delete endpoint returns.
        /// </summary>
        IActionResult Notification(string userNotificationTypes, string message, string entityName)
        {

            List<UserNotification> notificationList = new List<UserNotification>();
            UserNotification userNotification = new UserNotification { NameEntity = entityName, Message = message, Type = userNotificationTypes };
            notificationList.Add(userNotification);
            return Ok(notificationList);
        }


        #endregion Routes
        #region Metheds d anotification

        /// <summary>
        /// Formats each assignment as "(role label, group label)". The result is lazy and makes two
        /// service lookups per element when enumerated.
        /// </summary>
        private IEnumerable<string> GetUserGroupRolesForNotification(IEnumerable<UserGroupRole> userGroupRoles)
        {
            return userGroupRoles.Select(x => $"({_roleService.GetById(x.RoleId).GetLabel()}, {_userGroupService.GetById(x.UserGroupId).GetLabel()})");
        }
        private string GetUserGroupRoleForNotification(UserGroupRole userGroupRole)
        {
            return $"({_roleService.GetById(userGroupRole.RoleId).GetLabel()}, {_userGroupService.GetById(userGroupRole.UserGroupId).GetLabel()})";
        }

        /// <summary>
        /// Formats "(role label, first name last name)". A missing UserId becomes 0 through
        /// GetValueOrDefault, while a missing RoleId throws.
        /// </summary>
        private string GetUserRoleForNotification(UserRole userRole)
        {
            var user = _userService.GetById(userRole.UserId.GetValueOrDefault());
            return $"({_roleService.GetById(userRole.RoleId.GetValueOrThrow()).GetLabel()}, {string.Format("{0} {1}", user.FirstName, user.LastName)})";
        }
        /// <summary>
        /// Same format, with the domain label appended from the role's Domain property, which must
        /// be loaded.
        /// </summary>
        private string GetUserRoleWithDomainForNotification(UserRole userRole)
        {
            var user = _userService.GetById(userRole.UserId.GetValueOrDefault());
            return $"({_roleService.GetById(userRole.RoleId.GetValueOrThrow()).GetLabel()}, {string.Format("{0} {1}", user.FirstName, user.LastName)}, {userRole.Domain.GetLabel()})";
        }
        #endregion

        /// <summary>
        /// Feeds the grid of a domain's assignments, merging user-group roles and user roles into
        /// one row type.
        /// </summary>
        [HttpPost]
        public IActionResult GetUserGroupOrUserRolesForDomain(long domainId, [DataSourceRequest] DataSourceRequest request)
        {
            var listUserGroupRole = _userGroupRoleService.GetForDomain(domainId);
            var listUserRole = _userRoleService.GetForDomain(domainId);

            List<UserOrUserGroupRoleViewModel> retour = new List<UserOrUserGroupRoleViewModel>();

            foreach (var userGroupRole in listUserGroupRole)
            {
                var userGroup = _userGroupService.GetById(userGroupRole.UserGroupId);

                if (userGroup != null)
                {
                    UserOrUserGroupRoleViewModel userOrUserGroupRouleViewModel = new UserOrUserGroupRoleViewModel(_roleService);
                    // Group rows get ids prefixed with "G" and user rows ids prefixed with "U", so
                    // group 5 and user 5 become "G5" and "U5" and stay distinct in one grid.
                    // Assignments whose group or user cannot be found are skipped.
                    userOrUserGroupRouleViewModel.Load(userGroupRole.RoleId, $"G{userGroup.Id}", userGroup.GetLabel(), "UserGroup", userGroupRole.Id.GetValueOrThrow());
                    retour.Add(userOrUserGroupRouleViewModel);
                }
            }

            foreach (var userRole in listUserRole)
            {
                var user = _userService.GetById(userRole.UserId.GetValueOrThrow("Impossible to retrieve UserId for UserRole : " + userRole.Id));
                if (user != null)
                {
                    UserOrUserGroupRoleViewModel userOrUserGroupRouleViewModel = new UserOrUserGroupRoleViewModel(_roleService);
                    long roleId = userRole.RoleId.GetValueOrThrow("Impossible to retrieve RoleId for userRole : " + userRole.Id);
                    userOrUserGroupRouleViewModel.Load(roleId, $"U{user.Id}", UserHelper.GetFullName(user, false), "User", userRole.Id.GetValueOrThrow());
                    retour.Add(userOrUserGroupRouleViewModel);
                }
            }
            // Rows are ordered by role name, then by item name, before Kendo applies the request.
            return Json(retour.OrderBy(r => r.RoleName).ThenBy(i => i.ItemName).ToDataSourceResult(request));
        }
    }

}
