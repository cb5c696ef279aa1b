/*
 * A text and value pair for combobox suggestions, where the value is a long id; the empty
 * constructor leaves Text null and Value zero.
 */
namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class ComboboxSuggestionImpactAnalysisViewModel
    {
        public ComboboxSuggestionImpactAnalysisViewModel()
        {
        }

        public ComboboxSuggestionImpactAnalysisViewModel(string text, long value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public long Value { get; set; }
    }
}
