/*
 * Holds one key whose value drops the Key suffix of its constant name.
 */
namespace CalreVik.Contracts.Constants.UI
{
    public static class TempDataKeys
    {
        public const string KendoNotificationsKey = "KendoNotifications";
    }
}
