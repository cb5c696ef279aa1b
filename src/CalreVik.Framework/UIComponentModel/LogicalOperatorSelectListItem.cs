using CalreVik.Framework.Maths;

namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the logical operator select2
/// </summary>
public class LogicalOperatorSelectListItem
{
    /// <summary>
    ///     Value
    /// </summary>
    public LogicOperatorEnum Value { get; set; }

    /// <summary>
    ///     Label
    /// </summary>
    public string Label { get; set; }
}
