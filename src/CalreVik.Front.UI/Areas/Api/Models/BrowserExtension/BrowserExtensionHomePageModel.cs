/*
 * Groups what the browser extension home page needs, which is the display language, a search bar
 * model and two widget models.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionHomePageModel
{
    public ILanguage Language { get; set; }
    public BrowserExtensionSearchBarModel SearchBarModel { get; set; }
    public BrowserExtensionWidgetLastVisualizationModel WidgetLastVisualizationModel { get; set; } 
    public BrowserExtensionWidgetLastFavoritesUpdatesModel WidgetLastFavoritesUpdatesModel { get; set; }

    /// <summary>
    /// The constructor creates each sub-model, so they are non-null on a new instance, while
    /// Language stays null until it is assigned.
    /// </summary>
    public BrowserExtensionHomePageModel()
    {
        SearchBarModel = new BrowserExtensionSearchBarModel();
        WidgetLastVisualizationModel = new BrowserExtensionWidgetLastVisualizationModel();
        WidgetLastFavoritesUpdatesModel = new BrowserExtensionWidgetLastFavoritesUpdatesModel();
    }
}
