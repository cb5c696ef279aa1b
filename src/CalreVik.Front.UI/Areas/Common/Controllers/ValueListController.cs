/*
 * Serves JSON to client-side scripts for value lists. The POST action creates a new choice in a
 * given list and reports the outcome as notifications. The GET action returns a field's choices as
 * select-list items. It picks the field's domain property for the active navigation domain,
 * falling back to a property without a domain, then loads that property's value list choices.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;
using System.Collections.Generic;
using System.Linq;


namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class ValueListController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IValueListChoicesManagementService _valueListChoicesManagementService;
        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;
        private readonly IValueListChoiceService _valueListChoiceService;

        public ValueListController(IValueListChoicesManagementService valueListChoicesManagementService, IFieldDomainPropertiesService fieldDomainPropertiesService, IValueListChoiceService valueListChoiceService)
        {
            _valueListChoicesManagementService = valueListChoicesManagementService;
            _fieldDomainPropertiesService = fieldDomainPropertiesService;
            _valueListChoiceService = valueListChoiceService;
        }

        [HttpPost]
        public IActionResult AddNewValueListChoice(long? valueListId, string choiceName)
        {
            var notificationList = new List<UserNotification>();
            if (valueListId.HasValue)
            {
                // The typed text is used as both Name and InternalName of the new choice.
                var valueListChoiceResult = _valueListChoicesManagementService.Save(new ListChoice() { Name = choiceName, InternalName = choiceName }, valueListId.Value, null, true, null);
                // The result enum's description becomes the notification text shown to the user.
                var message = Framework.Helpers.EnumTools.GetDescription(valueListChoiceResult.ValueListChoicesResultEnum);
                // Any outcome other than these three leaves the notification array empty while
                // still returning the id.
                if (valueListChoiceResult.ValueListChoicesResultEnum == ValueListChoicesResultEnum.Creation)
                {
                    notificationList.Add(new UserNotification("success", message, choiceName));
                }
                else if (valueListChoiceResult.ValueListChoicesResultEnum == ValueListChoicesResultEnum.ErrorWhileCreating)
                {
                    notificationList.Add(new UserNotification("error", message, choiceName));
                }
                else if (valueListChoiceResult.ValueListChoicesResultEnum == ValueListChoicesResultEnum.NameAlreadyExists)
                {
                    notificationList.Add(new UserNotification("error", message, choiceName));
                }

                // Id is null whenever the result carries no choice object.
                return Json(new { Id = valueListChoiceResult.ValueListChoice?.Id, NotificationArray = notificationList });
            }
            // Without a list id nothing is saved and the response body is JSON null.
            return Json(null);
        }
        [HttpGet]
        public IActionResult GetValueListChoicesForField(long id)
        {
            var jsonReturn = new List<SelectListItem>();
            long? domainId = NavigationContextManager.ActiveDomain.Id;
            // Every field-domain property is loaded and then filtered in memory to the requested
            // field.
            var listFielDomainProperty = _fieldDomainPropertiesService.GetAll().Where(fdp => fdp.FieldId == id).ToList();
            // Example: a field with one property in domain 2 and one with no domain yields the
            // first when the active domain is 2, and the domainless one for any other domain.
            var fieldDomainProperty = listFielDomainProperty.FirstOrDefault(fdp => fdp.DomainId == domainId) ?? listFielDomainProperty.FirstOrDefault(fdp => !fdp.DomainId.HasValue);
            // With neither match the error is logged and an empty array is returned, so the client
            // gets an empty list rather than an error.
            if (fieldDomainProperty == null)
            {
                Logger.Error("Impossible to retrieve a FieldDomainProperty for field with ID : " + id.ToString() + " and Domain with ID : " + domainId.ToString());
                return Json(jsonReturn);
            }
            var valueListId = fieldDomainProperty.ValueListId.GetValueOrThrow("Impossible to retrieve ValueListId from FieldDomainProperty with ID : " + fieldDomainProperty.Id.ToString());
            var valueListChoices = _valueListChoiceService.GetAllByValueListId(valueListId);
            // Each choice becomes a SelectListItem with its label as text and its id as the value.
            jsonReturn = valueListChoices.Select(vlc => new SelectListItem(vlc.GetLabel(), vlc.Id.ToString())).ToList();
            return Json(jsonReturn);
        }
    }
}
