using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

/// <summary>
/// Widget of the extension home page: the records the user looked at last.
/// </summary>
public class BrowserExtensionWidgetLastVisualizationModel
{
    public ILanguage Language { get; set; }

    public List<BrowserExtensionWidgetLastMetadataVisualizedModel> MetadataVisualizedModels { get; set; } = new();
}
