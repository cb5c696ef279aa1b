/*
 * Queues user notifications in the current request's TempData under the key "KendoNotifications",
 * stored as one JSON-serialized list so they last until a later request reads them.
 * RegisterNotification reads the list, appends to it and writes it back. ClearNotificationList
 * sets the entry to null. Both resolve TempData from the current HttpContext, so they need an
 * active request.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Notification
{
    public class UserNotificationManager : IUserNotificationManager
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ITempDataDictionaryFactory _tempDataDictionaryFactory;

        public UserNotificationManager(IHttpContextAccessor httpContextAccessor, ITempDataDictionaryFactory tempDataDictionaryFactory)
        {
            _httpContextAccessor = httpContextAccessor;
            _tempDataDictionaryFactory = tempDataDictionaryFactory;
        }

        public void RegisterNotification(UserNotification notification)
        {
            var tempData = GetTempData();

            // A missing entry starts an empty list; otherwise the stored JSON string is
            // deserialized, so two registrations in one request leave a two-item list.
            var notifications = tempData["KendoNotifications"] == null
            ? new List<UserNotification>() :
            JsonConvert.DeserializeObject<List<UserNotification>>(tempData["KendoNotifications"].ToString());

            notifications.Add(notification);

            // The list must be written back as a string, because the change above only touches the
            // deserialized copy.
            tempData["KendoNotifications"] = JsonConvert.SerializeObject(notifications);
        }

        public void ClearNotificationList(UserNotification notification)
        {
            var tempData = GetTempData();
            // Setting the entry to null drops every queued notification at once.
            tempData["KendoNotifications"] = null;
        }

        private ITempDataDictionary GetTempData()
        {
            return _tempDataDictionaryFactory.GetTempData(_httpContextAccessor.HttpContext);
        }
    }
}
