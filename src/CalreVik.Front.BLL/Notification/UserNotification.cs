/*
 * Holds a notification for the user, made of its type, message and optional entity name, and
 * supports .NET runtime serialization through ISerializable.
 */
using System;
using System.Runtime.Serialization;

namespace CalreVik.Front.BLL.Notification
{
    [Serializable]
    public class UserNotification : ISerializable
    {
        public UserNotification()
        {
        }

        /// <summary>
        /// This is the deserialization constructor. It reads the same three keys that GetObjectData
        /// writes, so the key names in both places must stay the same.
        /// </summary>
        protected UserNotification(SerializationInfo info, StreamingContext context)
        {
            NameEntity = info.GetString("NameEntity");
            Message = info.GetString("Message");
            Type = info.GetString("Type");
        }

        /// <summary>
        /// nameEntity may be omitted, in which case it stays null.
        /// </summary>
        public UserNotification(string type, string message, string nameEntity = null)
        {
            Message = message;
            NameEntity = nameEntity;
            Type = type;
        }

        public string NameEntity { get; set; }

        public string Message { get; set; }

        public string Type { get; set; }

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
}
