/*
 * Contract to register a notification and to clear the list for one.
 */
namespace CalreVik.Front.BLL.Notification;

public interface IUserNotificationManager
{
    void RegisterNotification(UserNotification notification);
    void ClearNotificationList(UserNotification notification);
}
