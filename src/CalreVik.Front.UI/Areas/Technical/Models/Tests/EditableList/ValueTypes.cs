/*
 * Kinds of value an editable list entry can hold; Unknown comes first, so it is the default.
 */
namespace CalreVik.Front.UI.Areas.Technical.Models.Tests.EditableList
{
    public enum ValueTypes
    {
        Unknown,
        String,
        Integer,
        Bool
    }
}
