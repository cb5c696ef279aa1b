/*
 * Value-list endpoints: one adds a named choice to a list and reports the outcome as
 * notifications, the other returns the choices of a field for the active domain as select-list
 * items.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;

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
            var notifications = new List<UserNotification>();

            if (valueListId != null)
            {
                var result = _valueListChoicesManagementService.Save(new ListChoice { Name = choiceName, InternalName = choiceName}, valueListId.Value);
                var notificationMessage = result.ValueListChoicesResultEnum.GetDescription();

                // AddSuccess gives a success notification. UpdateSuccess and AlreadyExist give
                // error notifications. Any other result leaves the list empty.
                if (result.ValueListChoicesResultEnum == ValueListChoicesResultEnum.AddSuccess)
                {
                    notifications.Add(new UserNotification("success", notificationMessage, choiceName));
                }
                else if (result.ValueListChoicesResultEnum == ValueListChoicesResultEnum.UpdateSuccess)
                {
                    notifications.Add(new UserNotification("error", notificationMessage, choiceName));
                }
                else if (result.ValueListChoicesResultEnum == ValueListChoicesResultEnum.AlreadyExist)
                {
                    notifications.Add(new UserNotification("error", notificationMessage, choiceName));
                }

                // valueListChoiceId is null when the save returned no choice.
                return Json(new { valueListChoiceId = result.ValueListChoice?.Id, notifications });
            }

            return Json(null);
        }

        [HttpGet]
        public IActionResult GetValueListChoicesForField(long id)
        {
            var valueListChoices = new List<SelectListItem>();
            var activeDomainId = NavigationContextManager.ActiveDomain.Id;

            // All field-domain properties are loaded and then filtered in memory by field id.
            List<FieldDomainProperty> fieldDomains = _fieldDomainPropertiesService.GetAll().Where(fdp => fdp.FieldId == id).ToList();

            // A property for the active domain is preferred. If none exists, the fallback is a
            // property with no domain.
            var fieldDomainProperty = fieldDomains.FirstOrDefault(fdp => fdp.DomainId == activeDomainId)
                                      ?? fieldDomains.FirstOrDefault(fdp => fdp.DomainId == null);

            // With no matching property, the error is logged and an empty list is returned rather
            // than an error response.
            if (fieldDomainProperty == null)
            {
                Logger.Error($@"Impossible to retrieve a FieldDomainProperty for field with ID : {id} and Domain with ID : {activeDomainId}");
                return Json(valueListChoices);
            }

            // A matching property without a value list throws, with the property id in the
            // message.
            long valueListId = fieldDomainProperty.ValueListId.GetValueOrThrow(@"Impossible to retrieve ValueListId from FieldDomainProperty with ID : " + fieldDomainProperty.Id);

            IEnumerable<ValueListChoice> choices = _valueListChoiceService.GetAllByValueListId(valueListId);

            // Each item shows the choice label as its text and the choice id as its value.
            valueListChoices = choices.Select(vlc => new SelectListItem(vlc.GetLabel(), vlc.Id.ToString())).ToList();

            return Json(valueListChoices);
        }
    }
}
