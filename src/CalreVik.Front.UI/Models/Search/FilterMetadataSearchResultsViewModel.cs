/*
 * Carries the filters of a metadata search: free text, selected role domains, field metadata types
 * and workflow states, three text-matching switches and the chosen grouping.
 */
namespace CalreVik.Front.UI.Models.Search
{
	public class FilterMetadataSearchResultsViewModel
	{
		public FilterMetadataSearchResultsViewModel()
		{

		}

		public string text { get; set; }
		public string[] roleDomains { get; set; }
		public string[] fieldsMetadataTypes { get; set; }
		public string[] workflowState { get; set; }
		public bool fullTextOption { get; set; }
		public bool caseSensitiveOption { get; set; }
		public bool startsWithOption { get; set; }
		public int groupByFilterEnumId { get; set; }
	}
}
