/*
 * Describes one field value found by a search, with its label and two match flags.
 */
namespace CalreVik.Front.UI.Models.Search
{
	public class SearchedFieldValueViewModel
	{
		public string FieldLabel { get; set; }
		public string FieldValue { get; set; }
		public bool IsPartOfMainLabel { get; set; }
		public bool IsExactMatch { get; set; }
	}
}
