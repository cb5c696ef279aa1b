#region Using directives

using System.ComponentModel.DataAnnotations;

#endregion

namespace CalreVik.Front.UI.Models.Search
{
	/// <summary>
    /// Filter metadata search results view model
    /// </summary>
    public class FilterMetadataSearchResultsViewModel
    {
        /// <summary>
        /// Instantiates a new instance of FilterMetadataSearchResultsViewModel
        /// </summary>
        public FilterMetadataSearchResultsViewModel() { }

        /// <summary>
        /// Text
        /// </summary>
        public string text { get; set; }

		/// <summary>
        /// Domains
        /// </summary>
        public string [] roleDomains { get; set; }

		/// <summary>
        /// Fields by metadatas
        /// </summary>
        public string [] fieldsMetadataTypes { get; set; }

        /// <summary>
        /// Property names are lower camel case, unlike the rest of the models. They presumably
        /// match the request field names used for model binding, so renaming one would stop that
        /// value from binding.
        /// </summary>
        public string[] workflowState { get; set; }

        /// <summary>
        /// Search option with full text option
        /// </summary>
        public bool fullTextOption { get; set; }

        /// <summary>
        /// Search option with case sensitive option
        /// </summary>
        public bool caseSensitiveOption { get; set; }

        /// <summary>
        /// Search option with starts with option
        /// </summary>
        public bool startsWithOption { get; set; }

        /// <summary>
        /// Group by category option id
        /// </summary>
        public int groupByFilterEnumId { get; set; }
    }
}
