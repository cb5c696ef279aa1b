/*
 * Holds one value-list choice's label and its icon as Base64.
 */
#nullable enable
namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionValueListChoiceModel
{
    public string? Label { get; set; }

    public string? Base64Icon { get; set; }
}
