#region Using directives

using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Search.FullText;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#endregion

namespace CalreVik.Front.UI.Models.Result
{
    /// <summary>
    /// View model for a name of an item, with its id and all possibles tabs (aka : Final search result view model)
    /// </summary>
    [Serializable]
    public class ElementResultTabItemViewModel
    {
        /// <summary>
        /// EndLessScrolling controller handling this tab list view
        /// </summary>
        public EndLessScrollingControllerListViewEnum EndLessScrollingControllerEnum { get; set; }

        public ResultViewEnum ResultView { get; set; }

        /// <summary>
        /// If set at true, enable the impact analysis mode from the result display
        /// </summary>
        public bool AISearchEnabled { get; set; }

        /// <summary>
        /// Tab header
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Is for all option
        /// </summary>
        public bool IsForAll { get; set; }

        /// <summary>
        /// Menu key
        /// </summary>
        public string MenuKey { get; set; }

        /// <summary>
        /// Group by filter id
        /// </summary>
        public int? GroupByFilterEnumId { get; set; }

        /// <summary>
        /// Domain ids
        /// </summary>
        public List<long> DomainIds { get; set; }

        /// <summary>
        /// Tag ids
        /// </summary>
        public List<long> TagIds { get; set; }

        /// <summary>
        /// List of metadata type ids
        /// </summary>
        public List<long> MetadataTypeIds { get; set; }

        /// <summary>
        /// Holds nullable ids, so an entry may be null. Keep this type in step with
        /// FilterResultViewModel.TechnologiesFilter.
        /// </summary>
        public List<long?> TechnologyIds { get; set; }

        public List<long?> RankingIds { get; set; }

        /// <summary>
        /// Tab index
        /// </summary>
        public long IndexHeader { get; set; }
        /// <summary>
        /// Main metadata interface elements
        /// </summary>
        public MetadataBlockFullTextViewModel MetadataBlock { get; set; }

        /// <summary>
        /// Dictionary containing the main label fields of used metadatatype
        /// </summary>
        public Dictionary<long, List<long>> MetadataTypeMainLabelFields { get; set; }

        /// <summary>
        /// True if this query is a search more select query, false otherwise
        /// </summary>
        public bool IsSearchMoreAction { get; set; }

        /// <summary>
        /// Current search text
        /// </summary>
        public string MetadataSearchText { get; set; }

        /// <summary>
        /// Instantiate a new instance of ElementResultTabItemViewModel class)
        /// </summary>
        public ElementResultTabItemViewModel ()
        {
            // Starting the collections empty lets the view iterate them without null checks.
            // Header and MetadataBlock still default to null.
            MetadataTypeMainLabelFields = new Dictionary<long, List<long>>();

            DomainIds = new List<long>();
            TagIds = new List<long>();
            MetadataTypeIds = new List<long>();
        }
    }

    /// <summary>
    /// View model for an element result
    /// </summary>
    public class ElementResultViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// Result view type
        /// </summary>
        public ResultViewEnum ResultView { get; set; }

        /// <summary>
        /// Menu key
        /// </summary>
        public string MenuKey { get; set; }

        /// <summary>
        /// Main metadata interface elements
        /// </summary>
        public List<MetadataBlockFullTextViewModel> MetadataBlocks { get; set; }

        /// <summary>
        /// Available fields by metadata types
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> MetadataTypesFilter { get; set; }

        /// <summary>
        /// Available tags
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> TagsFilter { get; set; }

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
        /// Selected filter ids, each starting as an empty list in the constructor.
        /// </summary>
        public List<long> DomainIds { get; set; }

        public List<long> TagIds { get; set; }

        public List<long> MetadataTypeIds { get; set; }

        /// <summary>
        /// Left null by the constructor. Views must handle the case where no redirect is given.
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Case sensitive requested
        /// </summary>
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Total result founds
        /// </summary>
        public long TotalResultCount { get; set; }

        /// <summary>
        /// Total results count displayed to the user
        /// </summary>
        /// <remarks>
        /// Full text search result number is limited to rank 2 (stemm). 
        /// idexed level(1|253) = STEMMING, if > 2, it's an exact match
        /// </remarks>
        public long TotalResultDisplayedCount { get; set; }

        /// <summary>
        /// Advanced search choice
        /// </summary>
        public bool IsAdvancedSearch { get; set; }

        /// <summary>
        /// Reload filters
        /// </summary>
        public bool ReloadFilters { get; set; }

        /// <summary>
        /// Search textual content
        /// </summary>
        public string MetadataSearchText { get; set; }

        /// <summary>
        /// Protected search textual content
        /// </summary>
        public string MetadataSearchTextProtected { get; set; }

        [Display(Name = "Search the exact sequence of keywords")]
        public int SearchMode { get; set; }

        [Display(Name = "Search metadata with exactly this text")]
        public int ExactPhrase { get; set; }

        [Display(Name = "Should the search be inclusive")]
        public int InclusiveMode { get; set; }

        [Display(Name = "Previous search mode")]
        public int PreviousSearchMode { get; set; }

        [Display(Name = "Previous exact phrase mode")]
        public int PreviousExactPhraseMode { get; set; }

        [Display(Name = "Previous inclusive mode")]
        public int PreviousInclusiveMode { get; set; }

        [Display(Name = "Case sensitive")]
        public bool PreviousCaseSensitiveOption { get; set; }

        /// <summary>
        /// True if this query is a search more select query, false otherwise
        /// </summary>
        public bool IsSearchMoreAction { get; set; }

        /// <remarks>
        /// Metadata instance view model used for AjaxGrid
        /// </remarks>
        public List<FullTextSearchMetadataInstanceResult> MetadataInstances { get; set; }

        public List<string> GroupsOfMetadatas { get; set; }

        public string PatternExactMatch { get; set; }

        /// <summary>
        /// Is a new search
        /// </summary>
        public bool IsNewSearch { get; set; }

        /// <summary>
        /// Display threshold alert
        /// </summary>
        public bool DisplayThresholdAlert { get; set; }

        // MetadataType Id, MainField Id
        /// <summary>
        /// Dictionary containing the main label fields of used metadatatype
        /// </summary>
        public Dictionary<long, List<long>> MetadataTypeMainLabelFields { get; set; }

        /// <summary>
        /// ARR-538 - Freemap content too small
        /// </summary>
        /// <remarks>
        /// Indicate if the freemap has enough to display or not
        /// </remarks>
        public bool ContentTooSmall { get; set; }

        /// <summary>
        /// If this analysis report is new
        /// </summary>
        public bool IsNewReport { get; set; }

        /// <summary>
        /// The initial metadata instance id (saved in analysis report metadata)
        /// </summary>
        /// <remarks>
        /// if 0 then no initial metadata instance
        /// </remarks>
        public long InitialMetadataInstanceId { get; set; }

        /// <summary>
        /// The initial metadata instance
        /// </summary>
        public MetadataInstance InitialMetadataInstance { get; set; }

        /// <summary>
        /// The initial metadata instance label
        /// </summary>
        public string InitialMetadataInstanceMainLabel { get; set; }

        /// <summary>
        /// The time when the action view was displayed for the first time (first time is when the analysis report is created)
        /// </summary>
        public DateTime? CreationTimeAnalysisReport { get; set; }

        /// <summary>
        /// The data marketplace's predefined filter whose items the page lists (its label, its element and its kind)
        /// </summary>
        public string FilterLabel { get; set; }
        public long? FilterId { get; set; }
        public CalreVik.BLL.Services.Search.FilterMenuElementEnum FilterType { get; set; }

        /// <summary>
        /// Instantiate a new instance of ElementResultViewModel class)
        /// </summary>
        public ElementResultViewModel()
        {
            // Every list, the dictionary and all three filter lists start empty, and
            // PatternExactMatch starts as an empty string, so views need no null checks on them.
            MetadataBlocks = new List<MetadataBlockFullTextViewModel>();
            MetadataInstances = new List<FullTextSearchMetadataInstanceResult>();
            GroupByFilterOptions = new List<SelectListItem>();
            GroupsOfMetadatas = new List<string>();
            MetadataTypeMainLabelFields = new Dictionary<long, List<long>>();

            DomainIds = new List<long>();
            MetadataTypeIds = new List<long>();
            TagIds = new List<long>();

            MetadataTypesFilter = new List<ItemFilterFullTextSearchViewModel>();
            TagsFilter = new List<ItemFilterFullTextSearchViewModel>();
            DomainFilter = new List<ItemFilterFullTextSearchViewModel>();

            PatternExactMatch = "";
        }

        /// <summary>
        /// SearchMode is reset to the literal 0 while PreviousSearchMode uses
        /// FullTextSearchSearchModeEnum.Or. The two match only if Or is 0. In
        /// MetadataFullTextSearchResultViewModel both fields use Or.
        /// </summary>
        public void InitDefaultSearchParameters()
        {
            SearchMode = 0;
            ExactPhrase = (int)FullTextSearchExactPhraseEnum.NormalSearch;
            InclusiveMode = (int)FullTextSearchInclusiveMode.NotInclusive;
            CaseSensitive = false;

            PreviousSearchMode = (int)FullTextSearchSearchModeEnum.Or;
            PreviousExactPhraseMode = (int)FullTextSearchExactPhraseEnum.NormalSearch;
            PreviousInclusiveMode = (int)FullTextSearchInclusiveMode.NotInclusive;
            PreviousCaseSensitiveOption = false;
        }
    }

    /// <summary>
    /// Filter result view model
    /// </summary>
    [Serializable]
    public class FilterResultViewModel
    {
        /// <summary>
        /// Menu key
        /// </summary>
        public string MenuKey { get; set; }

        /// <summary>
        /// Selected group by filter option
        /// </summary>
        public int? GroupByFilterEnumId { get; set; }

        /// <summary>
        /// Array of metadata type filter
        /// </summary>
        public long[] MetadataTypesFilter { get; set; }

        /// <summary>
        /// Array of domain filter
        /// </summary>
        public long[] DomainsFilter { get; set; }

        /// <summary>
        /// Array of tag filter
        /// </summary>
        public long[] TagsFilter { get; set; }

        /// <summary>
        /// Request counterpart of ElementResultViewModel. The mode fields carry the same int enum
        /// values posted back from the view.
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// The initial instance id follows the same 0-means-none rule as
        /// ElementResultViewModel.InitialMetadataInstanceId.
        /// </summary>
        public long InitialMetadataInstanceId { get; set; }

        public DateTime? CreationTimeAnalysisReport { get; set; }

        public string Text { get; set; }

        public bool CaseSensitiveOption { get; set; }

        public int SearchMode { get; set; }

        public int ExactPhraseMode { get; set; }

        public int InclusiveMode { get; set; }

        /// <summary>
        /// The previous values are posted back together with the current ones, so a change of
        /// search mode can be compared on the server.
        /// </summary>
        public int PreviousSearchMode { get; set; }

        public int PreviousExactPhraseMode { get; set; }

        public int PreviousInclusiveMode { get; set; }

        public bool PreviousCaseSensitiveOption { get; set; }

        /// <summary>
        /// True if this query is a search more select query, false otherwise
        /// </summary>
        public bool IsSearchMoreAction { get; set; }
    }
}
