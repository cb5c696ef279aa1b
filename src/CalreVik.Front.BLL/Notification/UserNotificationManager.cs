/*
 * Queues user notifications for a later request. They are kept as one JSON array string under the
 * "KendoNotifications" TempData key of the current HTTP context. Registering deserializes the
 * stored list, appends the new item and reserializes; clearing sets the entry to null.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using System.Runtime.Serialization;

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
            List<UserNotification> notifications;

            // The list is stored as a JSON string, a form TempData can hold. A null entry starts a
            // new one-item list.
            if (tempData["KendoNotifications"] == null)
            {
                notifications = new List<UserNotification> {notification};
            }
            else
            {
                notifications = JsonConvert.DeserializeObject<List<UserNotification>>(tempData["KendoNotifications"].ToString());
                notifications.Add(notification);
            }
            // Reading a TempData key marks it for removal, so writing it back keeps the list
            // available to the next request.
            tempData["KendoNotifications"] = JsonConvert.SerializeObject(notifications);
        }

        /// <summary>
        /// The entry is cleared whatever notification is passed.
        /// </summary>
        public void ClearNotificationList(UserNotification notification)
        {
            var tempData = GetTempData();
            tempData["KendoNotifications"] = null;
        }

        /// <summary>
        /// TempData is resolved on each call from the current HttpContext, so this only works
        /// inside a request.
        /// </summary>
        private ITempDataDictionary GetTempData()
        {
            return _tempDataDictionaryFactory.GetTempData(_httpContextAccessor.HttpContext);
        }
    }

    /// <summary>
    /// The keys written in GetObjectData must match those read by the protected constructor.
    /// </summary>
    [Serializable]
    public class UserNotification : ISerializable
    {
        public string NameEntity { get; set; }
        public string Message { get; set; }
        public string Type { get; set; }

        public UserNotification()
        {
        }

        protected UserNotification(SerializationInfo info, StreamingContext context)
        {
            NameEntity = info.GetString("NameEntity");
            Message = info.GetString("Message");
            Type = info.GetString("Type");
        }

        /// <summary>
        /// Arguments come in the order type, message, then an optional entity name.
        /// </summary>
        public UserNotification(string type, string message, string nameEntity= null)
        {
            Message = message;
            NameEntity = nameEntity;
            Type = type;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("NameEntity", NameEntity);
            info.AddValue("Message", Message);
            info.AddValue("Type", Type);
        }
    }

    public class UserNotificationTypes
    {
        /// <summary>
        /// The values are lowercase strings; Warning is "warn".
        /// </summary>
        public const string Success = "success";
        public const string Error = "error";
        public const string Info = "info";
        public const string Warning = "warn";
    }
}
