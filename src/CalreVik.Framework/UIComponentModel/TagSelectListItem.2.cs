namespace CalreVik.Framework.UIComponentModel
{
  /// <summary>
  /// La traduction du UIModel en output "technique"
  /// </summary>
  public class TagSelectListItem
  {
    /// <summary>
    /// TagId is not nullable, so an unset item carries 0.
    /// </summary>
    public string TagLabel { get; set; }
    public long TagId { get; set; }
    public bool Selected { get; set; }
    /// <summary>
    /// Priority and Color are optional and stay null when the tag has none.
    /// </summary>
    public int? Priority { get; set; }
    public string Color { get; set; }
  }
}
