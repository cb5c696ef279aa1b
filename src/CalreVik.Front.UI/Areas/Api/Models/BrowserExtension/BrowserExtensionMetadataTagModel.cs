/*
 * Holds one tag's label and color for the extension preview.
 */
#nullable enable
namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionMetadataTagModel
{
    public string? Label { get; set; }

    public string? Color { get; set; }
}
