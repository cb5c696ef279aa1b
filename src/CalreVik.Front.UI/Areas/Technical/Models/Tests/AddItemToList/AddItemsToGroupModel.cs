/*
 * Names a group by label and numeric id.
 */
namespace CalreVik.Front.UI.Areas.Technical.Models.Tests.AddItemToList;

public class AddItemsToGroupModel
{
    public string GroupLabel { get; set; }
    public long GroupId { get; set; }
}
