/*
 * Holds the text of one earlier search for suggestions.
 */
#nullable enable
namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionSuggestionLastSearchPerformed
{
    public string? SearchText { get; set; }
}
