/*
 * Represents one checkable filter entry for the browser extension; the constructor sets ID and
 * label and leaves Checked false.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionItemFilterModel
{
    public string ItemLabel { get; set; }
    public long ItemId { get; set; }
    public bool Checked { get; set; }

    public BrowserExtensionItemFilterModel(long id, string label)
    {
        ItemLabel = label;
        ItemId = id;
    }
}
