/*
 * Contract for asking connected clients to reload the portal, either only for the acting user or
 * for everyone.
 */
namespace CalreVik.BLL.Services.RealTimeNotifications
{
    public interface ISignalRNotificationServiceAction
    {
        void RefreshPortal(bool redirect, bool onlyActingUser = false);
    }
}
