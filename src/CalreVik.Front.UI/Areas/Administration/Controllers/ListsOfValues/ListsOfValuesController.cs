/*
 * Drives the administration screens for lists of values: a grid page, JSON data endpoints for its
 * Kendo grids, a details/create form, saving, and single or batch logical deletion. Grid endpoints
 * map service entities into grid view models and let ToDataSourceResult apply the grid request.
 * The form posts to ListOfValuesAction, which turns the view model into a ValueListsEntry, saves
 * it, and picks its response from the result enum. Single delete queues a user notification and
 * redirects to the list. Batch delete instead returns the notifications in the response body for
 * the caller to show.
 */
using Autofac;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.ListsOfValues
{
    [Area("Administration")]
    [FeatureRequirement("Custom_ListOfValues")]
    public class ListsOfValuesController : CalreVikControllerBase
    {
        /// <summary>
        /// The readout service feeds the grids, the value list service loads one list for the
        /// details form, the management service saves and deletes, and the field domain properties
        /// service decides whether a list may be deleted.
        /// </summary>
        private readonly IValueListService _valueListService;
        private readonly IValueListsReadoutService _valueListsReadoutService;
        private readonly IValueListsManagementService _valueListsManagementService;
        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;

        #region Lists of values list

        public ListsOfValuesController(IValueListService valueListService,
            IValueListsReadoutService valueListsReadoutService,
            IValueListsManagementService valueListsManagementService,
            IFieldDomainPropertiesService fieldDomainPropertiesService)
        {
            _valueListService = valueListService;
            _valueListsReadoutService = valueListsReadoutService;
            _valueListsManagementService = valueListsManagementService;
            _fieldDomainPropertiesService = fieldDomainPropertiesService;
        }

        public IActionResult Index()
        {
            // Index only redirects, so the grid page has one URL that builds its view model.
            return RedirectToAction(nameof(ListsOfValuesList));
        }

        [RequireAuthentication]
        public IActionResult ListsOfValuesList()
        {
            // These labels and flags go only to the base view model consumed by the view; no list
            // data is loaded here because the grid fetches it through GetAllValueLists.
            var model = new CalreVikViewModelBase()
            {
                AreaLabel = "Administration",
                ControllerLabel = "ListOfValues",
                ActionLabel = "ListOfValuesList",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("~/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml", model);
        }

        public IActionResult GetAllValueLists([DataSourceRequest] DataSourceRequest request)
        {
            // Each entity is loaded into its own grid model, and the lists are sorted by LabelName
            // in memory before ToDataSourceResult applies the request's paging, filtering and
            // sorting, so LabelName order holds only when the grid sends no sort of its own.
            var list = _valueListsReadoutService.GetAllValueLists()
                .Select(lv =>
                {
                    var model = new ListOfValuesGridViewModel();
                    model.Load(lv);
                    return model;
                }).OrderBy(vl => vl.LabelName).ToList();

            return Json(list.ToDataSourceResult(request));
        }

        public IActionResult GetValueListPropertiesForListOfValue(long listOfValuesId, [DataSourceRequest] DataSourceRequest request)
        {
            // The flattened properties of one list are returned in service order with no sorting
            // here, so any ordering comes from the grid request alone.
            var list = _valueListsReadoutService.GetFlattenValueListProperties(listOfValuesId)
                        .Select(fd =>
                        {
                            var model = new FieldDomainPropertiesHierarchyGridViewModel();
                            model.Load(fd);
                            return model;
                        }).ToList();

            return Json(list.ToDataSourceResult(request));
        }        

        #endregion

        #region Details

        [RequireAuthentication]
        public IActionResult ListOfValuesDetails(long id)
        {
            var model = new ListsOfValuesActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "ListOfValues",
                ActionLabel = "ListOfValuesDetails",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            // An id of 0 means there is no list to show, so the user goes back to the grid instead
            // of getting an empty details form.
            if (id != 0)
            {
                var valueList = _valueListService.GetById(id);

                // ToList runs the query once so the Any check below does not run it again.
                var fieldDomainProperties = _fieldDomainPropertiesService.GetAllByValueListId(id).ToList();

                model.Load(valueList);
                // Deletion is offered only when no field domain properties use this list;
                // otherwise UserCanDeleteValueList keeps the view model's own value.
                if (!fieldDomainProperties.Any())
                {
                    model.UserCanDeleteValueList = true;
                }

                // Details and create share one view, told apart by whether the model holds a
                // loaded list.
                return View("ListsOfValuesAction", model);
            }

            return RedirectToAction("ListsOfValuesList");
        }

        #endregion

        #region Actions

        [RequireAuthentication]
        public IActionResult ListOfValuesCreate()
        {
            // No Id is set here, so the posted model reaches Save without one and the service
            // handles it as a new list.
            var model = new ListsOfValuesActionViewModel()
            {
                AreaLabel = "Administration",
                ControllerLabel = "ListOfValues",
                ActionLabel = "ListOfValuesCreate",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            return View("ListsOfValuesAction", model);
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ListOfValuesAction(ListsOfValuesActionViewModel listsOfValuesActionViewModel)
        {
            // The notification manager holds messages for the page reached after the redirect.
            var notificationManager = GetService<IUserNotificationManager>();
            // The protected check runs before model validation, so a protected list always comes
            // back with this message, whatever else is invalid.
            if (listsOfValuesActionViewModel.IsProtected)
            {
                ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("UI.Administration.ListsOfValuesAction", "messageValueListProtected"));
                return View("ListsOfValuesAction", listsOfValuesActionViewModel);
            }

            if (ModelState.IsValid)
            {
                // The save result enum drives every branch below, and its description is reused as
                // the message shown to the user.
                var vlEntry = UnloadViewModel(listsOfValuesActionViewModel);
                var resultState = _valueListsManagementService.Save(vlEntry);
                var resultMessage = resultState.ValueListsResultEnum.GetDescription();

                if (resultState.ValueListsResultEnum == ValueListsResultEnum.AlreadyExist)
                {
                    // The duplicate error is keyed to "domainAlreadyExists" rather than the empty
                    // key, so the view can show it apart from form-wide errors.
                    ModelState.AddModelError("domainAlreadyExists", resultMessage);
                    return View("ListsOfValuesAction", listsOfValuesActionViewModel);
                }

                if (resultState.ValueListsResultEnum == ValueListsResultEnum.AddSuccess ||
                    resultState.ValueListsResultEnum == ValueListsResultEnum.UpdateSuccess)
                {
                    var notification = new UserNotification("success", resultMessage, listsOfValuesActionViewModel.LabelName);
                    notificationManager.RegisterNotification(notification);

                    // On success the redirect uses the Id of the saved list from the result, since
                    // a newly created list has no Id in the posted model.
                    return RedirectToAction(nameof(ListOfValuesDetails), new { id = resultState.ValueList.Id.Value });
                }

                if (resultState.ValueListsResultEnum == ValueListsResultEnum.Error)
                {
                    var notification = new UserNotification("error", resultMessage, listsOfValuesActionViewModel.LabelName);
                    notificationManager.RegisterNotification(notification);

                    // On Error the form is shown again with the posted values so the user can
                    // retry without retyping.
                    return View("ListsOfValuesAction", listsOfValuesActionViewModel);
                }
            }

            // This is reached when the model is invalid and also when Save returns any enum value
            // not handled above, so both cases show the generic invalid-form message.
            ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"));
            return View("ListsOfValuesAction", listsOfValuesActionViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ListOfValuesDelete(ListsOfValuesActionViewModel listsOfValuesActionViewModel)
        {
            // Without an Id nothing is deleted and no notification is queued; the user is simply
            // sent back to the grid.
            if (listsOfValuesActionViewModel.Id.HasValue)
            {
                string notificationMessage;
                UserNotification notification;
                var notificationManager = GetService<IUserNotificationManager>();
                // GetValueOrThrow is safe to call here because HasValue was just checked; the
                // active language id is read with Value and so must be set.
                var result = _valueListsManagementService.DeleteLogical(listsOfValuesActionViewModel.Id.GetValueOrThrow(), NavigationContextManager.User, NavigationContextManager.ActiveLanguageId.Value, true);

                // Any result other than DeleteSuccess is reported with the Error description, so a
                // NonDeletable outcome also appears as an error here.
                if (result.ValueListsResultEnum == ValueListsResultEnum.DeleteSuccess)
                {
                    notificationMessage = ValueListsResultEnum.DeleteSuccess.GetDescription();
                    notification = new UserNotification("success", notificationMessage, listsOfValuesActionViewModel.LabelName);
                }
                else
                {
                    notificationMessage = ValueListsResultEnum.Error.GetDescription();
                    notification = new UserNotification("error", notificationMessage, listsOfValuesActionViewModel.LabelName);
                }

                notificationManager.RegisterNotification(notification);
            }

            return RedirectToAction(nameof(ListsOfValuesList));
        }

        /// <summary>
        /// Results go back to the caller as a list of notifications rather than being registered
        /// with the notification manager, because the grid stays on the page.
        /// </summary>
        public IActionResult ListsOfValuesDelete(List<long> selectedListOfValuesIds, [DataSourceRequest] DataSourceRequest request)
        {
            UserNotification notification;
            var resultNotifications = new List<UserNotification>();
            var deletedValueLists = string.Empty;
            var nonDeletedValueLists = string.Empty;
            var onlyLogicallyDeletedValueLists = string.Empty;

            // An empty selection skips the service call and returns a single info notification.
            if (!selectedListOfValuesIds.Any())
            {
                notification = new UserNotification()
                {
                    NameEntity = string.Empty,
                    Message = UITranslationProvider.GetLabel("UI.Administration.ListsOfValuesList", "noSelectedValueListToDelete"),
                    Type = "info",
                };

                resultNotifications.Add(notification);

                return Ok(resultNotifications);
            }

            var results = _valueListsManagementService.DeleteValueListsLogical(selectedListOfValuesIds, NavigationContextManager.User, NavigationContextManager.ActiveLanguageId.Value);

            // Labels are gathered into one comma-separated string per outcome; for example,
            // success for A, error for B and success for C gives "A,C," and "B,", and Trim(',')
            // later makes them "A,C" and "B". Result values outside these three are left out of
            // every notification.
            foreach (var result in results)
            {
                if (result.ValueListsResultEnum == ValueListsResultEnum.DeleteSuccess)
                {
                    deletedValueLists += result.LabelName + ",";
                }
                else if (result.ValueListsResultEnum == ValueListsResultEnum.Error)
                {
                    nonDeletedValueLists += result.LabelName + ",";
                }
                else if (result.ValueListsResultEnum == ValueListsResultEnum.NonDeletable)
                {
                    onlyLogicallyDeletedValueLists += result.LabelName + ",";
                }
            }

            // Each non-empty bucket produces exactly one notification, so the response holds at
            // most three entries.
            if (!string.IsNullOrEmpty(deletedValueLists))
            {
                var deletedRecordsMessage = ValueListsResultEnum.DeleteSuccessMultiple.GetDescription();
                notification = new UserNotification("success", deletedRecordsMessage, deletedValueLists.Trim(','));
                resultNotifications.Add(notification);
            }

            if (!string.IsNullOrEmpty(nonDeletedValueLists))
            {
                var notDeletedRecordsMessage = ValueListsResultEnum.Error.GetDescription();

                notification = new UserNotification("error", notDeletedRecordsMessage, nonDeletedValueLists.Trim(','));
                resultNotifications.Add(notification);
            }

            if (!string.IsNullOrEmpty(onlyLogicallyDeletedValueLists))
            {
                var onlyLogicallyDeletedRecordsMessage = ValueListsResultEnum.NonDeletable.GetDescription();

                notification = new UserNotification("info", onlyLogicallyDeletedRecordsMessage, onlyLogicallyDeletedValueLists.Trim(','));
                resultNotifications.Add(notification);
            }

            // The notifications are ordered by message length, longest first; a 40-character
            // message comes before a 25-character one, whatever its type.
            resultNotifications = resultNotifications.OrderByDescending(r => r.Message.Length).ToList();
            return Ok(resultNotifications);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A null model yields an empty entry instead of throwing, and the service then sees an
        /// entry with no Id and no name.
        /// </summary>
        private ValueListsEntry UnloadViewModel(ListsOfValuesActionViewModel model)
        {
            var vEntry = new ValueListsEntry();
            if (model != null)
            {
                // LabelName fills both InternalName and Name, so the form cannot set them
                // separately.
                vEntry.InternalName = model.LabelName;
                vEntry.Description = model.LabelDescription;
                vEntry.Id = model.Id;
                vEntry.Name = model.LabelName;
                vEntry.UserCanAddValues = model.UserCanAddValues;
                vEntry.MaxSelectionCount = model.MaxSelectionCount;
                // AlphabeticalSort is the inverse of the form's CustomizedSort flag:
                // CustomizedSort true stores false, and false stores true.
                vEntry.AlphabeticalSort = !model.CustomizedSort;
            }
            return vEntry;
        }

        #endregion

    }
}
