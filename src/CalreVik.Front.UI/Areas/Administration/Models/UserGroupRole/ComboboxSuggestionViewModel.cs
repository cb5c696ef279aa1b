/*
 * Holds one combobox suggestion, a display text paired with a long value, set through the
 * two-argument constructor or later through the properties.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole
{
    public class ComboboxSuggestionViewModel
    {
        public ComboboxSuggestionViewModel()
        {
        }

        public ComboboxSuggestionViewModel(string text, long value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public long Value { get; set; }
    }
}
