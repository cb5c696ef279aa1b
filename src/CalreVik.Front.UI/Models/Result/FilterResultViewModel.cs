using CalreVik.BLL.Services.Search;
using System;

namespace CalreVik.Front.UI.Models.Result
{
    /// <summary>
    /// Json information containing the filters selected by the user , the way it was
    /// filtered and the selected menu on which the search was performed (only applied in the filter controller action after form submit
    /// and not at the first search)
    /// </summary>
    [Serializable]
    public class FilterResultViewModel
    {
        public string MenuKey
        {
            get;
            set;
        }

        public int? GroupByFilterEnumId
        {
            get;
            set;
        }

        public bool AISearchEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// A field missing from the posted JSON leaves its array null. Treat a null array the same
        /// as an empty one.
        /// </summary>
        public long[] MetadataTypesFilter
        {
            get;
            set;
        }

        public long[] DomainsFilter
        {
            get;
            set;
        }

        public long[] TagsFilter
        {
            get;
            set;
        }

        public String RedirectUrl
        {
            get;
            set;
        }

        public long InitialMetadataInstanceId
        {
            get;
            set;
        }

        public DateTime? CreationTimeAnalysisReport { get; set; }

        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Named differently from ElementResultViewModel. This CaseSensitiveOption maps to
        /// CaseSensitive there, ExactPhraseMode to ExactPhrase, DomainsFilter to DomainFilter, and
        /// TechnologiesFilter to TechnologyFilter.
        /// </summary>
        public bool CaseSensitiveOption
        {
            get;
            set;
        }

        public int SearchMode
        {
            get;
            set;
        }

        public int ExactPhraseMode
        {
            get;
            set;
        }

        public int InclusiveMode
        {
            get;
            set;
        }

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

        /// <summary>
        /// Nullable ids, matching the List&lt;long?&gt; on the result models.
        /// </summary>
        public long?[] RankingFilter
        {
            get;
            set;
        }

        public long?[] TechnologiesFilter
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

        public FilterMenuElementEnum FilterType
        {
            get;
            set;
        }
    }
}
