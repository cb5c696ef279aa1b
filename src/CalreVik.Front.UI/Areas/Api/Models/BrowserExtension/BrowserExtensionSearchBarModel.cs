/*
 * Holds the search text and language for the extension's search bar.
 */
#nullable enable
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionSearchBarModel
{
    public string? ContentSearch { get; set; }

    public ILanguage? Language { get; set; }
}
