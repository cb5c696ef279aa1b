/*
 * Serves the administration screens for domain groups: a list page, the Kendo grid data behind it,
 * a create and details form that share one view, and the posts that save, delete one group or
 * delete a selection. Reads go through IDomainGroupService and writes through
 * IDomainGroupManagementService. Each write result is turned into a UserNotification. Single-group
 * outcomes are registered with IUserNotificationManager, while the multi-delete returns its
 * notifications as the response body. Successful adds and deletes reload the current user's
 * navigation rights before responding.
 */
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Security.DomainGroupManagement;
using CalreVik.Contracts.Constants;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.DomainGroups;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// The area and feature requirement apply to every action, but RequireAuthentication is set per
    /// action, so Index, GetAllDomainGroups and the three POST actions carry none of their own.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Security_Domains")]
    public class DomainGroupsController : CalreVikControllerBase
    {
        /// <summary>
        /// Read side: the ordered list for the grid and single lookups for the details page.
        /// </summary>
        private readonly IDomainGroupService _domainGroupService;
        /// <summary>
        /// Write side: save and delete calls, and it is also handed to every grid row view model.
        /// </summary>
        private readonly IDomainGroupManagementService _domainGroupManagementService;
        
        public DomainGroupsController(IDomainGroupService domainGroupService, IDomainGroupManagementService domainGroupManagementService )
        {
            _domainGroupService = domainGroupService;
            _domainGroupManagementService = domainGroupManagementService;
        }
        /// <summary>
        /// The bare controller route only forwards to the list page.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction("DomainGroupsList");
        }
        [RequireAuthentication]
        public IActionResult DomainGroupsList()
        {
            // The labels tell the shared layout which area, controller and action are current, and
            // enable the help, profile button and action tracking under the "Administration"
            // context.
            CalreVikViewModelBase vm = new CalreVikViewModelBase()
            {
                AreaLabel = "Administration",
                ControllerLabel = "DomainGroups",
                ActionLabel = "DomainGroupsList",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("DomainGroupsList", vm);
        }

        /// <summary>
        /// Answers the Kendo grid's read requests; the DataSourceRequest carries the grid's paging,
        /// sorting and filtering.
        /// </summary>
        public IActionResult GetAllDomainGroups([DataSourceRequest] DataSourceRequest request)
        {
            // Select is lazy, so each row view model is built only when ToDataSourceResult
            // enumerates the sequence.
            var domainGroupsGridVms = _domainGroupService.GetAllOrdered()
                .Select(dg=>
                {
                    // Each row gets the management service so LoadDomainGroup can fill the grid
                    // columns from the entity.
                    var vm = new DomainGroupsGridViewModel(_domainGroupManagementService);
                    vm.LoadDomainGroup(dg);
                    return vm;
                });

            // Rows are re-sorted by label before the grid's own request is applied. With a page
            // size of 10, page 2 yields the 11th to 20th labels in that order unless the grid asks
            // for another sort.
            return Json(domainGroupsGridVms.OrderBy(d=>d.DomainGroupLabel).ToDataSourceResult(request));
        }

        [RequireAuthentication]
        [HttpGet]
        public IActionResult DomainGroupCreate()
        {
            
            // Nothing is loaded, so the form opens empty in the same DomainGroupAction view that
            // details uses, and it posts to the same save action.
            DomainGroupActionViewModel viewModel = new DomainGroupActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "DomainGroups",
                ActionLabel = RouteKeys.ActionKeys.DomainGroupCreate,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            return View("DomainGroupAction", viewModel);
        }
        [HttpGet]
        [RequireAuthentication]
        public IActionResult DomainGroupDetails(long id)
        {
            DomainGroupActionViewModel viewModel = new DomainGroupActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "DomainGroups",
                ActionLabel = RouteKeys.ActionKeys.DomainGroupDetails,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            // An id of 0, the default for long, means no group was asked for, and the user is sent
            // back to the list.
            if (id != default)
            {
                var domainGroup = _domainGroupService.GetById(id);
                viewModel.LoadDomainGroup(domainGroup);

                return View("DomainGroupAction", viewModel);
            }
            return RedirectToAction("DomainGroupsList");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DomainGroupAction(DomainGroupActionViewModel domainGroupActionViewModel)
        {
            // Resolved from the request's services rather than injected; every branch below
            // registers through it.
            var notificationsManager = this.GetService<IUserNotificationManager>();
            if (ModelState.IsValid)
            {
                // The result carries both an outcome enum, whose description becomes the user
                // message, and the id of the saved group.
                var result = _domainGroupManagementService.Save(domainGroupActionViewModel);

                var message = result.DomainGroupManagementResultEnum.GetDescription();
                // A duplicate re-renders the posted values with a model error under
                // "domainAlreadyExists" and an error notification, so nothing the user typed is
                // lost.
                if (result.DomainGroupManagementResultEnum == DomainGroupManagementResultEnum.AlreadyExist)
                {
                    ModelState.AddModelError("domainAlreadyExists", message);
                    UserNotification notification = new UserNotification(UserNotificationTypes.Error,message,domainGroupActionViewModel.InternalName);
                    notificationsManager.RegisterNotification(notification);

                    return View("DomainGroupAction", domainGroupActionViewModel);
                }

                if (result.DomainGroupManagementResultEnum == DomainGroupManagementResultEnum.AddSuccess ||
                    result.DomainGroupManagementResultEnum == DomainGroupManagementResultEnum.UpdateSuccess)
                {
                    // Only an add reloads navigation rights; an update keeps the current ones.
                    if (result.DomainGroupManagementResultEnum== DomainGroupManagementResultEnum.AddSuccess)
                    {
                        ActiveUserRightsProvider.ReloadNavigationRights();
                    }
                    
                    UserNotification notification = new UserNotification(UserNotificationTypes.Success, message,domainGroupActionViewModel.InternalName);
                    notificationsManager.RegisterNotification(notification);
                    // Redirecting after a successful post shows the saved group by its returned
                    // id, so refreshing the page does not resubmit the form.
                    return RedirectToAction("DomainGroupDetails", new { id = result.DomainGroupId });
                }

                // An error also redirects to details by the returned id. If that id is 0,
                // DomainGroupDetails sends the user on to the list.
                if (result.DomainGroupManagementResultEnum == DomainGroupManagementResultEnum.Error)
                {
                    UserNotification notification = new UserNotification(UserNotificationTypes.Error, message,domainGroupActionViewModel.InternalName);
                    notificationsManager.RegisterNotification(notification);

                    return RedirectToAction("DomainGroupDetails", new { id = result.DomainGroupId});
                }
            }

            // Reached when the model is invalid or the outcome is none of the values handled
            // above; the form is shown again with a generic translated "invalidForm" error.
            ModelState.AddModelError(string.Empty, this.UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"));

            return View("DomainGroupAction",domainGroupActionViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DomainGroupDelete(DomainGroupActionViewModel domainGroupActionViewModel)
        {

            // An invalid model or a missing Id falls straight through to the list redirect with no
            // notification.
            if (ModelState.IsValid)
            {
                if (domainGroupActionViewModel.Id.HasValue)
                {
                    var notificationsManager = this.GetService<IUserNotificationManager>();

                    // GetValueOrThrow is reached only after the HasValue check just above.
                    var deleteDomainGroupResult = _domainGroupManagementService.DomainGroupDelete(domainGroupActionViewModel.Id.GetValueOrThrow());
                    if (deleteDomainGroupResult.DomainGroupManagementResultEnum == DomainGroupManagementResultEnum.DeleteSuccess)
                    {
                        ActiveUserRightsProvider.ReloadNavigationRights();
                        var message = DomainGroupManagementResultEnum.DeleteSuccess.GetDescription();
                        var notification = new UserNotification(UserNotificationTypes.Success, message,domainGroupActionViewModel.InternalName);
                        notificationsManager.RegisterNotification(notification);
                    }
                    else
                    {
                        // Any outcome other than DeleteSuccess is reported with the Error
                        // description, not with the description of the enum actually returned.
                        var message = DomainGroupManagementResultEnum.Error.GetDescription();
                        var notification = new UserNotification(UserNotificationTypes.Error, message,domainGroupActionViewModel.InternalName);
                        notificationsManager.RegisterNotification(notification);
                    }
                }
            }
            return RedirectToAction("DomainGroupsList");
        }

        /// <summary>
        /// Called by the grid's multi-delete. It answers 200 with a list of notifications for the
        /// client to show, never with a redirect.
        /// </summary>
        [HttpPost]
        public IActionResult DomainGroupsListDelete(List<long> selectedDomainGroupsIds, [DataSourceRequest] DataSourceRequest request)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            UserNotification notification;

            // Names are collected as comma-terminated strings, one for deleted groups and one for
            // groups that failed.
            string deletedDomainGroupsList = string.Empty;
            string notDeletedDomainGroupsList = string.Empty;

            // An empty selection returns a single Info notification, using the same translated
            // label as both entity name and message, without calling the service.
            if (!selectedDomainGroupsIds.Any())
            {
                notification = new UserNotification
                {
                    NameEntity = this.UITranslationProvider.GetLabel("UI.Administration.DomainDelete", "noSelectedDomainToDelete"),
                    Message = this.UITranslationProvider.GetLabel("UI.Administration.DomainDelete", "noSelectedDomainToDelete"),
                    Type = UserNotificationTypes.Info
                };

                notifications.Add(notification);
                return Ok(notifications);
            }

            // One result per group, each carrying its outcome and the group name.
            var deleteResults = _domainGroupManagementService.DomainGroupsListDelete(selectedDomainGroupsIds);

                foreach (var result in deleteResults)
                {
                    // Outcomes other than DeleteSuccess and DeleteError add nothing to either
                    // list.
                    if (result.DomainGroupManagementResultEnum == DomainGroupManagementResultEnum.DeleteSuccess)
                    {
                        // Rights are reloaded once for each successful deletion, not once per
                        // request.
                        ActiveUserRightsProvider.ReloadNavigationRights();
                        // For groups A and B the string grows "A," then "A,B,", and Trim(',')
                        // below turns it into "A,B".
                        deletedDomainGroupsList = $"{deletedDomainGroupsList}{result.DomainGroupName},";
                    }
                    else if (result.DomainGroupManagementResultEnum == DomainGroupManagementResultEnum.DeleteError)
                    {
                        notDeletedDomainGroupsList = $"{notDeletedDomainGroupsList}{result.DomainGroupName},";
                    }
                }

                if (!string.IsNullOrEmpty(deletedDomainGroupsList))
                {
                    var message = DomainGroupManagementResultEnum.DeleteSuccessMultiple.GetDescription();
                    // All deleted names share one Success notification.
                    notification = new UserNotification(UserNotificationTypes.Success, message,deletedDomainGroupsList.Trim(','));
                    notifications.Add(notification);
                }
                
                if (!string.IsNullOrEmpty(notDeletedDomainGroupsList))
                {
                    var message = DomainGroupManagementResultEnum.DeleteErrorMultiple.GetDescription();
                    // All failed names share one Error notification, so the response holds at most
                    // two notifications.
                    notification = new UserNotification(UserNotificationTypes.Error, message,notDeletedDomainGroupsList.Trim(','));
                    notifications.Add(notification);
                }
                // When both notifications exist, the one whose message text is longer comes first
                // in the returned list.
                notifications = notifications.OrderByDescending(r => r.Message.Length)
                    .ToList();
                return Ok(notifications);
            
         
        }
    }
}
