/*
 * Holds the language and the domain, metadata type and tag filter lists for an extension search.
 * The constructor creates all three lists empty, so callers can add to them directly.
 */
#nullable enable
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionSearchFilterModel
{
    public ILanguage? Language { get; set; }

    public List<BrowserExtensionItemFilterModel> DomainFilters { get; set; }

    public List<BrowserExtensionItemFilterModel> MetadataTypeFilters { get; set; }

    public List<BrowserExtensionItemFilterModel> TagsFilters { get; set; }


    public BrowserExtensionSearchFilterModel()
    {
        DomainFilters = new List<BrowserExtensionItemFilterModel>();
        MetadataTypeFilters = new List<BrowserExtensionItemFilterModel>();
        TagsFilters = new List<BrowserExtensionItemFilterModel>();
    }
}
