namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

/// <summary>
/// Widget of the extension home page: the favorites updated last.
/// </summary>
public class BrowserExtensionWidgetLastFavoritesUpdatesModel
{
    public List<BrowserExtensionWidgetLastFavoritesUpdatesItemModel> LastFavoritesUpdates { get; set; } = new();
}
