using CalreVik.Framework.FullTextSearch;

namespace CalreVik.Framework.UIComponentModel
{
  /// <summary>
  /// La traduction du UIModel en output "technique"
  /// </summary>
  public class SearchModeSelectListItem
  {
    /// <summary>
    /// Holds the search mode enum; Label is only the displayed text.
    /// </summary>
    public SearchModeEnum Value { get; set; }
    public string Label { get; set; }
  }
}
