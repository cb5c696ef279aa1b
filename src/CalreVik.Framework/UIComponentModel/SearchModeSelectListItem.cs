using CalreVik.Framework.FullTextSearch;

namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the search mode select2
/// </summary>
public class SearchModeSelectListItem
{
    /// <summary>
    ///     Value
    /// </summary>
    public SearchModeEnum Value { get; set; }

    /// <summary>
    ///     Label
    /// </summary>
    public string Label { get; set; }
}
