namespace CalreVik.Framework.UIComponentModel
{
	/// <summary>
	/// La traduction du UIModel en output "technique"
	/// </summary>
	public class ValueListChoiceSelectListItem
	{
		public string ValueListChoiceLabel { get; set; }
		/// <summary>
		/// The id is not nullable; DisplayOrder may be null when the list has no ordering.
		/// </summary>
		public long ValueListChoiceId { get; set; }
		public bool Selected { get; set; }
		public int? DisplayOrder { get; set; }

	}
}
