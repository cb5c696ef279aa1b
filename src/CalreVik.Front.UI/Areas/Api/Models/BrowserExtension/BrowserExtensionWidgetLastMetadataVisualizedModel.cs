/*
 * Adds an optional action time to the shared browser-extension record entry, and re-exposes Load
 * under `new`, where it only forwards to the base method, so loading behaves exactly as in the
 * base class.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

/// <summary>
/// One entry in the last visualized records widget.
/// </summary>
public class BrowserExtensionWidgetLastMetadataVisualizedModel : BrowserExtensionMetadataModelBase
{
    public BrowserExtensionWidgetLastMetadataVisualizedModel(IWebsiteHostingHelper websiteHostingHelper,
        IBrowserExtensionService browserExtensionService) : base(websiteHostingHelper, browserExtensionService)
    {
    }

    /// <summary>
    /// Load here never sets this value, so it stays null unless the caller assigns it after
    /// loading.
    /// </summary>
    public DateTime? ActionTime { get; set; }

    public new void Load(MetadataInstance metadataInstance, ILanguage language, IMetadataTypePictureService metadataTypePictureService)
    {
        base.Load(metadataInstance, language, metadataTypePictureService);
    }
}
