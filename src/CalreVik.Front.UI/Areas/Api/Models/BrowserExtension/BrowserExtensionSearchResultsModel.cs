/*
 * Pairs a search's result cards with the filters offered alongside them.
 */
#nullable enable
namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionSearchResultsModel
{
    public BrowserExtensionSearchResultItemsModel? Result { get; set; }

    public BrowserExtensionSearchFilterModel? Filters { get; set; }
}
