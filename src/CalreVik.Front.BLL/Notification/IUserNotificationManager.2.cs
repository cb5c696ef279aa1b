namespace CalreVik.Front.BLL.Notification
{
    /// <summary>
    /// Interface to manage user notifications
    /// </summary>
    public interface IUserNotificationManager
    {
        /// <summary>
        /// Register user notification
        /// </summary>
        /// <param name="notification">user notification to register</param>
        void RegisterNotification(UserNotification notification);

        /// <summary>
        /// Clear user notification list
        /// </summary>
        /// <param name="notification">user notification to clear</param>
        void ClearNotificationList(UserNotification notification);
    }
}
