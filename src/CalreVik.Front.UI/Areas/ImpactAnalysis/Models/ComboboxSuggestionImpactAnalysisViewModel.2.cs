namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// Combobox suggestion list for navigation window
    /// </summary>
    public class ComboboxSuggestionImpactAnalysisViewModel
    {
        public ComboboxSuggestionImpactAnalysisViewModel() { }

        /// <summary>
        /// Text is the label shown in the navigation combo box, and Value is the id that a
        /// selection returns.
        /// </summary>
        public ComboboxSuggestionImpactAnalysisViewModel(string text, long value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// Get or set text label
        /// </summary>
        public string Text { set; get; }

        /// <summary>
        /// Get or set value label
        /// </summary>
        public long Value { set; get; }
    }
}
