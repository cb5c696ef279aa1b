/*
 * Holds one option for an editor drop-down: its text, its numeric value and its element type.
 * These are set together by the three-argument constructor, or one by one after the parameterless
 * constructor.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.EditorTemplates
{
    public class DropDownListViewModel
    {
        public DropDownListViewModel()
        { }

        public DropDownListViewModel(string text, long value, string elementType)
        {
            EntityLabelName = text;
            EntityId = value;
            ElementType = elementType;
        }
        public string EntityLabelName { get; set; }
        public long EntityId { get; set; }
        public string ElementType { get; set; }
    }
}
