/*
 * Holds a search's result cards and the language they were built for; the constructor starts with
 * an empty result list.
 */
#nullable enable
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionSearchResultItemsModel
{
    public List<BrowserExtensionSearchResultItemModel> Results { get; set; }

    public ILanguage? Language { get; set; }

    public BrowserExtensionSearchResultItemsModel(ILanguage language)
    {
        Language = language;
        Results = new List<BrowserExtensionSearchResultItemModel>();
    }
}
