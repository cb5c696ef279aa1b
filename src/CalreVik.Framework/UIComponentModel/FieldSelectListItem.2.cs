namespace CalreVik.Framework.UIComponentModel
{
  /// <summary>
  /// La traduction du UIModel en output "technique"
  /// </summary>
  public class FieldSelectListItem
  {
	/// <summary>
	/// The dictionary key. This must be a string type.
	/// </summary>
	public string FieldId { get; set; }
	/// <summary>
	/// The dictionary value. This must be a string type.
	/// </summary>
	public string FieldLabel { get; set; }

	/// <summary>
	/// Nullable, so a field may have no display order; sorting code must handle null.
	/// </summary>
	public long? FieldDisplayOrder { get; set; }
  }
}
