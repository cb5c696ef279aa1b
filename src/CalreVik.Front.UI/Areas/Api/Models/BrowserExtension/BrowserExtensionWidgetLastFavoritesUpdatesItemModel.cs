/*
 * Builds one item of the extension's widget of recent favorite updates: the shared metadata card
 * plus the time of the latest favorite event. Load takes the newest event time, passes it through
 * ConvertToTimeZoneUser, and then runs the shared base loading.
 */
#nullable enable
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Favorite;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionWidgetLastFavoritesUpdatesItemModel : BrowserExtensionMetadataModelBase
{
    public BrowserExtensionWidgetLastFavoritesUpdatesItemModel(IWebsiteHostingHelper websiteHostingHelper,
        IBrowserExtensionService browserExtensionService) : base(websiteHostingHelper, browserExtensionService)
    {
    }

    public DateTime? ActionTime { get; set; }

    public void Load(List<FavoriteEventTime> events, MetadataInstance metadataInstance, ILanguage language,
        IMetadataTypePictureService metadataTypePictureService)
    {
        // The newest event wins; the list must hold at least one event, because its time is read
        // directly.
        var eventOfMetadata = events.OrderByDescending(e => e.EventTime).FirstOrDefault();
        ActionTime =
            DataTypeConversionManager.ConvertToTimeZoneUser(eventOfMetadata.EventTime);
        Load(metadataInstance, language, metadataTypePictureService);
    }
}
