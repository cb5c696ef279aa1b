namespace CalreVik.Framework.UIComponentModel
{
  /// <summary>
  /// La traduction du UIModel en output "technique"
  /// </summary>
  public class MetadataTypeSelectListItem
  {
	/// <summary>
	/// The dictionary key.
	/// </summary>
	public long? MetadataTypeId { get; set; }
	/// <summary>
	/// The dictionary value. This must be a string type.
	/// </summary>
	public string MetadataTypeLabel { get; set; }

	/// <summary>
	/// Nullable; a type may have no display order.
	/// </summary>
	public long? MetadataTypeDisplayOrder { get; set; }

	/// <summary>
	/// Category values sit on each item so the list can be grouped by category without a second
	/// lookup.
	/// </summary>
	public long? MetadataCategoryId { get; set; }
	public string MetadataCategoryLabel { get; set; }
	public long? MetadataCategoryDisplayOrder { get; set; }
  }
}
