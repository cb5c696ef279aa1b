using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Models.Search.FullText
{
    /// <summary>
    /// Marked Serializable. Every member type must stay serializable for this model to be
    /// serialized.
    /// </summary>
    [Serializable]
    public class MetadataFullTextSearchResultViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// Lists and the dictionary start empty so views can iterate them without null checks.
        /// MetadataTypesFilter and DomainFilter are not initialised and can be null.
        /// </summary>
        public MetadataFullTextSearchResultViewModel()
        {
            MetadataBlocks = new List<MetadataBlockFullTextViewModel>();
            MetadataInstances = new List<FullTextSearchMetadataInstanceResult>();
            GroupByFilterOptions = new List<SelectListItem>();
            GroupsOfMetadatas = new List<string>();
            MetadataTypeMainLabelFields = new Dictionary<long, List<long>>();

            DomainIds = new List<long>();
            MetadataTypeIds = new List<long>();
        }

        #region Additionnal parameters

        /// <summary>
        /// Case sensitive requested
        /// </summary>
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Total result founds
        /// </summary>
        public long TotalResultCount { get; set; }

        /// <summary>
        /// Advanced search choice
        /// </summary>
        public bool IsAdvancedSearch { get; set; }

        /// <summary>
        /// Reload filters
        /// </summary>
        public bool ReloadFilters { get; set; }

        /// <summary>
        /// Active menu path
        /// </summary>
        public string ActiveMenuPath { get; set; }

        /// <summary>
        /// Search textual content
        /// </summary>
        public string MetadataSearchText { get; set; }

        /// <summary>
        /// Protected search textual content
        /// </summary>
        public string MetadataSearchTextProtected { get; set; }

        /// <summary>
        /// The mode values are stored as ints so they bind and post back as plain numbers. They
        /// hold FullTextSearch enum values, as InitDefaultSearchParameters shows.
        /// </summary>
        [Display(Name = "Search the exact sequence of keywords")]
        public int SearchMode { get; set; }

        [Display(Name = "Search metadata with exactly this text")]
        public int ExactPhrase { get; set; }

        [Display(Name = "Should the search be inclusive")]
        public int InclusiveMode { get; set; }

        /// <summary>
        /// The Previous* values keep the options of the last search, so a change of mode can be
        /// detected against the current values.
        /// </summary>
        [Display(Name = "Previous search mode")]
        public int PreviousSearchMode { get; set; }

        [Display(Name = "Previous exact phrase mode")]
        public int PreviousExactPhraseMode { get; set; }

        [Display(Name = "Previous inclusive mode")]
        public int PreviousInclusiveMode { get; set; }

        [Display(Name = "Case sensitive")]
        public bool PreviousCaseSensitiveOption { get; set; }

        /// <summary>
        /// Main metadata interface elements
        /// </summary>
        public List<MetadataBlockFullTextViewModel> MetadataBlocks { get; set; }

        /// <summary>
        /// Available fields by metadata types
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> MetadataTypesFilter { get; set; }

        /// <summary>
        /// Available domain roles
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> DomainFilter { get; set; }

        /// <summary>
        /// List of available group by filter options
        /// </summary>
        public IEnumerable<SelectListItem> GroupByFilterOptions { get; set; }

        /// <summary>
        /// Selected value of group by filter
        /// </summary>
        public int GroupByFilterEnumId { get; set; }

        /// <summary>
        /// True if there is an error in the query, false otherwise
        /// </summary>
        public bool ErrorSearch { get; set; }

        /// <summary>
        /// True is there is a timeout in the query, false otherwise
        /// </summary>
        public bool ErrorTimeout { get; set; }

        /// <summary>
        /// Search more action triggered
        /// </summary>
        public bool IsSearchMoreAction { get; set; }

        /// <summary>
        /// Metadata instance view model used for AjaxGrid
        /// </summary>
        public List<FullTextSearchMetadataInstanceResult> MetadataInstances { get; set; }

        /// <summary>
        /// Group names shown when results are grouped. This starts as an empty list.
        /// </summary>
        public List<string> GroupsOfMetadatas { get; set; }

        /// <summary>
        /// Not initialised here, so this can be null, unlike in ElementResultViewModel where it
        /// starts empty.
        /// </summary>
        public string PatternExactMatch { get; set; }

        /// <summary>
        /// Is a new search
        /// </summary>
        public bool IsNewSearch { get; set; }

        /// <summary>
        /// Selected domain and metadata type ids. Both start as empty lists.
        /// </summary>
        public List<long> DomainIds { get; set; }

        public List<long> MetadataTypeIds { get; set; }

        /// <summary>
        /// Display threshold alert
        /// </summary>
        public bool DisplayThresholdAlert { get; set; }

        // MetadataType Id, MainField Id
        /// <summary>
        /// Dictionary containing the main label fields of used metadatatype
        /// </summary>
        public Dictionary<long, List<long>> MetadataTypeMainLabelFields { get; set; }

        #endregion

        /// <summary>
        /// Resets the current and previous options to the same defaults: OR mode, normal search,
        /// not inclusive, case insensitive. Because both sets match, the first search sees no mode
        /// change.
        /// </summary>
        public void InitDefaultSearchParameters()
        {
            SearchMode = (int)FullTextSearchSearchModeEnum.Or;
            ExactPhrase = (int)FullTextSearchExactPhraseEnum.NormalSearch;
            InclusiveMode = (int)FullTextSearchInclusiveMode.NotInclusive;
            CaseSensitive = false;

            PreviousSearchMode = (int)FullTextSearchSearchModeEnum.Or;
            PreviousExactPhraseMode = (int)FullTextSearchExactPhraseEnum.NormalSearch;
            PreviousInclusiveMode = (int)FullTextSearchInclusiveMode.NotInclusive;
            PreviousCaseSensitiveOption = false;
        }
    }
}
