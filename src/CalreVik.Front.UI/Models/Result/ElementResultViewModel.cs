/*
 * Carries the state of a full-text element search result page. This covers the search text and its
 * options, current and previous search modes, selected id lists and the checkbox filter lists per
 * facet. It also holds the result blocks and instances with their grouping, counts and threshold
 * flags, and the analysis report context around an initial metadata instance. Both constructors
 * run DefaultConstructor, so every list and dictionary starts empty and GroupedMetadata starts
 * null. InitDefaultSearchParameters is separate and must be called to set the search options.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Search.FullText;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Models.Result
{
    public class ElementResultViewModel : CalreVikViewModelBase
    {

        public ResultViewEnum ResultView { get; set; }

        public string MenuKey
        {
            get;
            set;
        }

        /// <summary>
        /// If set at true, enable the impact analysis mode from the result display
        /// </summary>
        public bool AISearchEnabled { get; set; }

        public List<MetadataBlockFilterableResultViewModel> MetadataBlocks { get; set; }

        /// <summary>
        /// One checkbox list per facet: metadata types, tags, domains, rankings and technologies.
        /// Each item holds an id, a label and a checked flag.
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> MetadataTypesFilter
        {
            get;
            set;
        }

        public List<ItemFilterFullTextSearchViewModel> TagsFilter
        {
            get;
            set;
        }

        public List<ItemFilterFullTextSearchViewModel> DomainFilter
        {
            get;
            set;
        }

        public List<ItemFilterFullTextSearchViewModel> RankingFilter
        {
            get;
            set;
        }

        public List<ItemFilterFullTextSearchViewModel> TechnologyFilter
        {
            get;
            set;
        }

        /// <summary>
        /// List of options that allows search filter on metadatas by possible Images
        /// </summary>
        public IEnumerable<SelectListItem> GroupByFilterOptions { get; set; }

        /// <summary>
        /// Option used to filter the result on metadatatype type
        /// </summary>
        public int GroupByFilterEnumId { get; set; }

        /// <summary>
        /// These id lists are kept apart from the checkbox lists above; nothing in this class keeps
        /// the two in step.
        /// </summary>
        public List<long> DomainIds
        {
            get;
            set;
        }

        public List<long> TagIds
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
        /// Set on its own; neither this flag nor DisplayThresholdAlert is derived from the result
        /// counts here.
        /// </summary>
        public bool ThresholdExceeded
        {
            get;
            set;
        }

        /// <summary>
        /// RankingIds and TechnologyIds hold nullable longs, unlike DomainIds, TagIds and
        /// MetadataTypeIds, so a null entry is allowed.
        /// </summary>
        public List<long?> RankingIds
        {
            get;
            set;
        }

        public List<long?> TechnologyIds
        {
            get;
            set;
        }

        public string FilterLabel
        {
            get;
            set;
        }

        public long? FilterId
        {
            get;
            set;
        }

        public CalreVik.BLL.Services.Search.FilterMenuElementEnum FilterType
        {
            get;
            set;
        }

        /// <summary>
        /// option to know if a search must be case sensitive
        /// </summary>
        public bool CaseSensitive
        {
            get;
            set;
        }

        /// <summary>
        /// Both counts are plain values set by the caller; nothing here keeps the displayed count
        /// at or below the total.
        /// </summary>
        public long TotalResultCount
        {
            get;
            set;
        }

        public long TotalResultDisplayedCount
        {
            get;
            set;
        }

        /// <summary>
        /// If true, result are displayed without the search header displayed (independent search box)
        /// </summary>
        public bool IsAdvancedSearch { get; set; }

        /// <summary>
        /// Used mostly for Rdf search
        /// If true, after searching, related filters are reloaded
        /// </summary>
        public bool ReloadFilters { get; set; }

        /// <summary>
        /// Calculated value that analyses the searched text to be displayed
        /// </summary>
        public string MetadataSearchText { get; set; }

        public string MetadataSearchTextProtected
        {
            get;
            set;
        }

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
        /// A second set of options beside the current ones; InitDefaultSearchParameters gives them
        /// their own starting values.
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

        /// <summary>
        /// If true, it means that an endless scroll on results was performed
        /// </summary>
        public bool IsSearchMoreAction
        {
            get;
            set;
        }

        public List<FilterableMetadataResult> MetadataInstances
        {
            get;
            set;
        }

        /// <summary>
        /// Group names as plain strings, separate from GroupedMetadata, which holds the instances
        /// grouped under a string key.
        /// </summary>
        public List<string> GroupsOfMetadatas
        {
            get;
            set;
        }

        /// <summary>
        /// Null after construction, so readers must check it. An IOrderedEnumerable can be a
        /// deferred LINQ query, so enumerating it twice may rerun the grouping and ordering over
        /// its source.
        /// </summary>
        public IOrderedEnumerable<IGrouping<string, FilterableMetadataResult>> GroupedMetadata { get; set; }

        public String PatternExactMatch
        {
            get;
            set;
        }

        public bool IsNewSearch { get; set; }

        public bool DisplayThresholdAlert
        {
            get;
            set;
        }

        public bool DisplayAiSearchOnError
        {
            get;
            set;
        }

        public Dictionary<long, List<long>> MetadataTypeMainLabelFields
        {
            get;
            set;
        }

        public bool ContentTooSmall { get; set; }

        public bool IsNewReport { get; set; }

        /// <summary>
        /// The id, the instance and its main label are three separate properties; setting one does
        /// not update the others.
        /// </summary>
        public long InitialMetadataInstanceId
        {
            get;
            set;
        }

        public MetadataInstance InitialMetadataInstance
        {
            get;
            set;
        }

        public string InitialMetadataInstanceMainLabel
        {
            get;
            set;
        }

        public DateTime? CreationTimeAnalysisReport { get; set; }

        /// <summary>
        /// Passes the accessor to the base class, while the parameterless constructor uses the base
        /// default. Both then run DefaultConstructor, so their initial state matches.
        /// </summary>
        public ElementResultViewModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
            DefaultConstructor();
        }

        public ElementResultViewModel()
        {
            DefaultConstructor();
        }

        /// <summary>
        /// Gives every collection property a new empty instance except GroupedMetadata, which stays
        /// null, and sets PatternExactMatch to an empty string. Lists can then be iterated without
        /// null checks.
        /// </summary>
        private void DefaultConstructor()
        {
            this.MetadataBlocks = new List<MetadataBlockFilterableResultViewModel>();
            this.MetadataInstances = new List<FilterableMetadataResult>();
            this.GroupByFilterOptions = new List<SelectListItem>();
            this.GroupsOfMetadatas = new List<string>();
            this.GroupedMetadata = null;
            this.MetadataTypeMainLabelFields = new Dictionary<long, List<long>>();
            this.DomainIds = new List<long>();
            this.MetadataTypeIds = new List<long>();
            this.TagIds = new List<long>();
            this.RankingIds = new List<long?>();
            this.TechnologyIds = new List<long?>();

            this.MetadataTypesFilter = new List<ItemFilterFullTextSearchViewModel>();
            this.TagsFilter = new List<ItemFilterFullTextSearchViewModel>();
            this.DomainFilter = new List<ItemFilterFullTextSearchViewModel>();
            this.RankingFilter = new List<ItemFilterFullTextSearchViewModel>();
            this.TechnologyFilter = new List<ItemFilterFullTextSearchViewModel>();
            this.PatternExactMatch = "";
        }

        /// <summary>
        /// Neither constructor calls this, so until it runs every option is 0 or false. It sets
        /// SearchMode to 0 but PreviousSearchMode to 1, so the current and previous modes start
        /// unequal; MetadataFullTextSearchResultViewModel's version sets both to 1. Exact phrase
        /// starts at 1, inclusive mode at 0, and both case flags at false.
        /// </summary>
        public void InitDefaultSearchParameters()
        {
            this.SearchMode = 0;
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
