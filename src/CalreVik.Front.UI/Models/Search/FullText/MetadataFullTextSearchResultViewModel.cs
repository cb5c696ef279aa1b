using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Search.FullText
{
    /// <summary>
    /// Model used for the display of the visuals metadatas found from a fulltext search
    /// </summary>
    [Serializable]
    public class MetadataFullTextSearchResultViewModel : CalreVikViewModelBase
    {

        /// <summary>
        /// option to know if a search must be case sensitive
        /// </summary>
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Total result registered from a fulltext search
        /// </summary>
        public long TotalResultCount { get; set; }

        /// <summary>
        /// If true, result are displayed without the search header displayed (independent search box)
        /// </summary>
        public bool IsAdvancedSearch { get; set; }

        /// <summary>
        /// Used mostly for Rdf search
        /// If true, after searching, related filters are reloaded
        /// </summary>
        public bool ReloadFilters { get; set; }

        public string ActiveMenuPath { get; set; }

        public List<MetadataBlockFilterableResultViewModel> MetadataBlocks { get; set; }

        /// <summary>
        /// Calculated value that analyses the searched text to be displayed
        /// </summary>
        public string MetadataSearchText { get; set; }

        /// <summary>
        /// List of Metadata type fiter (chechkbox list that allows the user to filter on metadatatype)
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> MetadataTypesFilter { get; set; }

        /// <summary>
        /// List of domain filter (checkbox list that allows the user to filter on domains)
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> DomainFilter { get; set; }

        /// <summary>
        /// List of options that allows search filter on metadatas by possible Images
        /// </summary>
        public IEnumerable<SelectListItem> GroupByFilterOptions { get; set; }

        /// <summary>
        /// Views can enumerate these collections without null checks. MetadataTypesFilter and
        /// DomainFilter are not created here and stay null until they are assigned.
        /// </summary>
        public MetadataFullTextSearchResultViewModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
            MetadataBlocks = new List<MetadataBlockFilterableResultViewModel>();
            GroupByFilterOptions = new List<SelectListItem>();
            GroupsOfMetadatas = new List<string>();
            MetadataTypeMainLabelFields = new Dictionary<long, List<long>>();
            DomainIds = new List<long>();
            MetadataTypeIds = new List<long>();
        }

        /// <summary>
        /// Option used to filter the result on metadatatype type
        /// </summary>
        public int GroupByFilterEnumId { get; set; }

        public bool ErrorSearch { get; set; }

        public bool ErrorTimeout { get; set; }

        public bool IsSearchMoreAction { get; set; }

        /// <summary>
        /// Starts empty and is never null after construction.
        /// </summary>
        public List<string> GroupsOfMetadatas { get; set; }

        public String PatternExactMatch { get; set; }

        public bool IsNewSearch { get; set; }

        public string MetadataSearchTextProtected
        {
            get;
            set;
        }

        public List<long> DomainIds
        {
            get;
            set;
        }

        public List<long> MetadataTypeIds
        {
            get;
            set;
        }

        /// <summary>
        /// InitDefaultSearchParameters sets this to 1. ElementResultViewModel sets its own
        /// SearchMode to 0.
        /// </summary>
        public int SearchMode
        {
            get;
            set;
        }

        public int ExactPhrase
        {
            get;
            set;
        }

        public int InclusiveMode
        {
            get;
            set;
        }

        /// <summary>
        /// Each Previous* value is kept separately from its current counterpart. Nothing in this
        /// class copies one into the other, so callers must update both.
        /// </summary>
        public int PreviousSearchMode
        {
            get;
            set;
        }

        public int PreviousExactPhraseMode
        {
            get;
            set;
        }

        public int PreviousInclusiveMode
        {
            get;
            set;
        }

        public bool PreviousCaseSensitiveOption
        {
            get;
            set;
        }

        public bool DisplayThresholdAlert
        {
            get;
            set;
        }

        /// <summary>
        /// Maps a metadata type id to a list of field ids. Starts as an empty dictionary.
        /// </summary>
        public Dictionary<long, List<long>> MetadataTypeMainLabelFields
        {
            get;
            set;
        }

        /// <summary>
        /// Afterwards the current and Previous* values are equal: modes 1, 1 and 0, with case
        /// sensitivity off.
        /// </summary>
        public void InitDefaultSearchParameters()
        {
            this.SearchMode = 1;
            this.ExactPhrase = 1;
            this.InclusiveMode = 0;
            this.CaseSensitive = false;
            this.PreviousSearchMode = 1;
            this.PreviousExactPhraseMode = 1;
            this.PreviousInclusiveMode = 0;
            this.PreviousCaseSensitiveOption = false;
        }
    }
}
