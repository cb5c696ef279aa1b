using CalreVik.Framework.Maths;

namespace CalreVik.Framework.UIComponentModel
{
  /// <summary>
  /// La traduction du UIModel en output "technique"
  /// </summary>
  public class LogicalOperatorSelectListItem
  {
    /// <summary>
    /// Holds the enum itself, not its label, so the selection maps straight back to the operator.
    /// </summary>
    public LogicOperatorEnum Value { get; set; }
    public string Label { get; set; }
  }
}
