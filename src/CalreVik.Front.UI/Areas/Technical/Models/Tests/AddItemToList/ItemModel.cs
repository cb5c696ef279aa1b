/*
 * Holds an item's name and an ID kept as a string.
 */
namespace CalreVik.Front.UI.Areas.Technical.Models.Tests.AddItemToList;

public class ItemModel
{
    public string ItemName { get; set; }
    public string ItemID { get; set; }
}
