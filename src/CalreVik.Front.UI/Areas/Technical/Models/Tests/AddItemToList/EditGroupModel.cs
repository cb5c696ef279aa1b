/*
 * Holds an optional group id; null means none.
 */
namespace CalreVik.Front.UI.Areas.Technical.Models.Tests.AddItemToList;

public class EditGroupModel
{
    public long? Id { get; set; }
}
