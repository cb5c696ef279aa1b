/*
 * Serves the administration page for search synonyms: it renders the page, feeds a Kendo grid with
 * the non-deleted synonyms, saves one grid row, and deletes a batch of synonyms. Grid reads and
 * saves use Kendo's DataSourceRequest and answer with DataSourceResult JSON. Reads go through
 * ISynonymService and writes through ISynonymManagementService, with the current user id from
 * NavigationContextManager recorded on saves and deletes. Save and delete outcomes become
 * UserNotification objects whose text comes from the result enum's description format.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Synonyms;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.AiSearch;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area(Contracts.Constants.RouteKeys.AreaKeys.Administration)]
    [RequireAuthentication]
    [FeatureRequirement("Customization_Synonym")]

    public class SynonymsController : CalreVikControllerBase
    {
        private readonly ISynonymService _synonymService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly ISynonymManagementService _synonymManagementService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public SynonymsController(
            ISynonymService synonymService,
            IEntityTranslationProvider entityTranslationProvider,
            ISynonymManagementService synonymManagementService)
        {
            _synonymService = synonymService;
            _entityTranslationProvider = entityTranslationProvider;
            _synonymManagementService = synonymManagementService;
        }

        public IActionResult Index()
        {
            var model = new SynonymsCustomizationModel()
            {
                AreaLabel = Contracts.Constants.RouteKeys.AreaKeys.Administration,
                ControllerLabel = Contracts.Constants.RouteKeys.ControllerKeys.SynonymsCustomization,
                ActionLabel = Contracts.Constants.RouteKeys.ActionKeys.Index,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true
            };
            // The view is named explicitly, so the view does not have to be named after the
            // action.
            return View("AiSearchSynonymCustomization", model);
        }

        public IActionResult GetAllSynonyms([DataSourceRequest] DataSourceRequest request)
        {
            // Each entity is mapped through LoadSynonym; the query is lazy and only runs when
            // ToDataSourceResult enumerates it.
            var synonyms = _synonymService.GetAllNonDeleted(true).Select(r =>
            {
                var model = new SynonymViewModel();
                model.LoadSynonym(r);
                return model;
            });
            // Sorting by Applied descending happens before Kendo applies the request's filtering,
            // sorting and paging.
            synonyms = synonyms.OrderByDescending(s => s.Applied);
            return Json(synonyms.ToDataSourceResult(request));
        }

        [HttpPost]
        public IActionResult AddSynonymItem(String synonym)
        {
            // Only renders the item partial with the posted string as its model; nothing is saved
            // here.
            return PartialView("~/Areas/Administration/Views/Synonyms/_SynonymItem.cshtml", synonym);
        }

        [HttpPost]
        public IActionResult CreateOrUpdateSynonym([DataSourceRequest] DataSourceRequest request, SynonymViewModel synonymViewModel)
        {
            if (synonymViewModel != null && ModelState.IsValid)
            {
                // Values arrive as one comma-separated string; entries are trimmed and empty ones
                // dropped, so " car, auto,,vehicle " is stored as "car,auto,vehicle".
                var values = synonymViewModel.Values.Split(',').Select(v => v.Trim());
                var valueFiltered = values.Where(v => !String.IsNullOrEmpty(v));
                var synonym = new Synonym(_entityTranslationProvider)
                {
                    Applied = synonymViewModel.Applied,
                    Values = string.Join(",", valueFiltered),
                    CreationUserId = NavigationContextManager.UserId,
                    Id = synonymViewModel.Id,
                };
                // The trimmed name becomes the synonym's internal name and is also the name shown
                // in the notification message.
                var synonymName = synonymViewModel.Name.Trim();
                synonym.SetInternalFields(internalName: synonymName);
                var synonymManagementResult = _synonymManagementService.Save(synonym);

                // update id if needed
                if (synonymManagementResult.SynonymManagementResultEnum == SynonymManagementResultEnum.AddSuccess ||
                    synonymManagementResult.SynonymManagementResultEnum == SynonymManagementResultEnum.UpdateSuccess)
                {
                    // On add or update the service's id is copied back, so the grid row returned
                    // below carries the id assigned to a new synonym.
                    synonymViewModel.Id = synonymManagementResult.SynonymId.Value;
                }

                string notificationMessage = string.Format(synonymManagementResult.SynonymManagementResultEnum.GetDescriptionFormat(synonymName));

                UserNotification notification = null;
                // An update success, AlreadyExist or UpdateError answers with a notification
                // instead of grid data; AddSuccess and any other result fall through to the grid
                // response.
                if (synonymManagementResult.SynonymManagementResultEnum == SynonymManagementResultEnum.UpdateSuccess)
                {
                    notification = new UserNotification(UserNotificationTypes.Info, notificationMessage, null);
                    return Ok(notification);
                }
                if (synonymManagementResult.SynonymManagementResultEnum == SynonymManagementResultEnum.AlreadyExist ||
                    synonymManagementResult.SynonymManagementResultEnum == SynonymManagementResultEnum.UpdateError)
                {
                    notification = new UserNotification(UserNotificationTypes.Error, notificationMessage, null);
                    return Ok(notification);
                }
            }
            // Reached for a null or invalid model, an add success, or any unhandled result;
            // ModelState errors are passed along so the grid can show them.
            return Json(new[] { synonymViewModel }.ToDataSourceResult(request, ModelState));
        }

        [HttpPost]
        public IActionResult DeleteSynonyms(List<long> synonymIds)
        {
            var notificationList = new List<UserNotification>();
            var synonymsDeleted = new List<string>();
            var synonymsNotDeleted = new List<string>();
            // An empty selection returns a single Info notification and deletes nothing.
            if (!synonymIds.Any())
            {
                var notification = new UserNotification()
                {
                    Type = UserNotificationTypes.Info,
                    Message = UITranslationProvider.GetLabel("UI.Administration.SynonymsAction", "noSynonymSelectedNotification")
                };
                notificationList.Add(notification);
                return Json(notificationList);
            }
            foreach (var synonymId in synonymIds)
            {
                // The label is read before deleting so the synonym can still be named in the
                // messages afterwards.
                var synonym = _synonymService.GetById(synonymId);
                var synonymName = synonym.GetLabel();
                var synonymResult = _synonymManagementService.SynonymDelete(synonymId, NavigationContextManager.UserId.Value);
                // A result that is neither DeleteError nor DeleteSuccess puts the name in neither
                // list, so that synonym gets no message.
                if (synonymResult.SynonymManagementResultEnum == SynonymManagementResultEnum.DeleteError)
                {
                    synonymsNotDeleted.Add(synonymName);
                }
                if (synonymResult.SynonymManagementResultEnum == SynonymManagementResultEnum.DeleteSuccess)
                {
                    synonymsDeleted.Add(synonymName);
                }
            }
            // Failures are grouped into one notification, with names joined by commas: if "car"
            // and "auto" both fail, a single error lists "car,auto".
            if (synonymsNotDeleted.Any())
            {
                var messageNotification = SynonymManagementResultEnum.DeleteError.GetDescriptionFormat(string.Join(",", synonymsNotDeleted));
                var notification = new UserNotification(UserNotificationTypes.Error, messageNotification);
                notificationList.Add(notification);
            }
            // Successes are likewise grouped into one notification, added after any error
            // notification.
            if (synonymsDeleted.Any())
            {
                var messageNotification = SynonymManagementResultEnum.DeleteSuccess.GetDescriptionFormat(string.Join(",", synonymsDeleted));
                var notification = new UserNotification(UserNotificationTypes.Success, messageNotification);
                notificationList.Add(notification);
            }
            // The list holds zero, one or two notifications, and is empty only when no id produced
            // either outcome.
            return Json(notificationList);
        }
    }
}
