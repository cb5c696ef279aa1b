/*
 * String values for UserNotification.Type; note that Warning's value is warn, not warning.
 */
namespace CalreVik.Front.BLL.Notification
{
    public class UserNotificationTypes
    {
        public const string Success = "success";

        public const string Error = "error";

        public const string Info = "info";

        public const string Warning = "warn";
    }
}
