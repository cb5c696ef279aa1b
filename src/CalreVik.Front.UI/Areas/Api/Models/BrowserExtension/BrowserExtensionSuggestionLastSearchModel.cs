/*
 * Holds previous search texts and a language for extension suggestions; the constructor starts the
 * list empty so entries can be appended.
 */
#nullable enable
namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionSuggestionLastSearchModel
{
    public BrowserExtensionSuggestionLastSearchModel()
    {
        LastSearchPerformed = new List<BrowserExtensionSuggestionLastSearchPerformed>();
    }

    public List<BrowserExtensionSuggestionLastSearchPerformed> LastSearchPerformed { get; set; }

    public CalreVik.BLL.Core.Entities.Globalization.ILanguage? Language { get; set; }
}
