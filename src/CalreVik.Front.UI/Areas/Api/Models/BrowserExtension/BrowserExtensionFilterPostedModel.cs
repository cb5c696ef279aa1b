/*
 * Holds the filter ID arrays posted by the browser extension, one each for metadata types, domains
 * and tags.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionFilterPostedModel
{
    public long[] MetadataTypesFilter { get; set; }
    public long[] DomainsFilter { get; set; }
    public long[] TagsFilter { get; set; }
}
