/*
 * Enums that set full-text search options: how a term matches, whether terms combine with AND or
 * OR, whether a phrase is split, and where an autocomplete request comes from. Many members are
 * aliases that share a value with another name, so they compare equal.
 */
namespace CalreVik.Framework.FullTextSearch
{
    public enum SearchModeEnum
    {
        WholeWord = 0,
        StartWith = 1,
        SubString = 2,
        Default = 99,

        // Other names used by the callers
        Substring = SubString,
        Startswith = StartWith,
        ExactKeyword = WholeWord,
        NotDefined = Default,
        UnSet = Default,
        Generic = Default,
        Standard = Default,
        /// <summary>
        /// Ai is 100, and the members after it count up with no explicit value: All is 101 and
        /// Suggestions is 107. This keeps them clear of Default at 99.
        /// </summary>
        Ai = 100,
        All,
        Any,
        AtLeastOne,
        SearchByMetadataInstances,
        SearchResult,
        Suggestion,
        Suggestions
    }

    public enum InclusiveSearchModeEnum
    {
        AND = 0,
        OR = 1,
        Default = 99,

        // Other names used by the callers
        Or = OR,
        None = Default,
        NoSelection = Default,
        NotChecked = Default,
        NotDefined = Default,
        UnSet = Default,
        /// <summary>
        /// Inclusive is 100 and Yes is 101.
        /// </summary>
        Inclusive = 100,
        Yes
    }

    public enum ExactPhraseModeEnum
    {
        Split = 0,
        Exact = 1,
        Default = 99,

        // Other names used by the callers
        ExactPhrase = Exact,
        NotExactPhrase = Split,
        No = Split,
        None = Default,
        NoSelection = Default,
        NotChecked = Default,
        NotDefined = Default,
        UnSet = Default,
        Exclusive = 100
    }

    public enum AutoCompleteOriginRequestEnum
    {
        FromUI = 0,
        FromUpdateOrSave = 1,
        /// <summary>
        /// Counts on from FromUpdateOrSave, so CsvImport is 2 and ReferencedMetadataAutoComplete is
        /// 5.
        /// </summary>
        CsvImport,
        FindMore,
        LinkedData,
        ReferencedMetadataAutoComplete
    }
}
