namespace CalreVik.Contracts.Constants.UI;

/// <summary>
/// Contains the different keys used for transfer data in TempData
/// </summary>
public static class TempDataKeys
{
    /// <summary>
    /// Key for the Kendo notifications
    /// </summary>
    public const string KendoNotificationsKey = "KendoNotifications";
}
