namespace CalreVik.Framework.FullTextSearch
{
    /// <summary>
    /// Default is 99 so it stays apart from the real modes if more are added.
    /// </summary>
    public enum SearchModeEnum
    {
        WholeWord = 0,
        StartWith = 1,
        SubString = 2,
        Default = 99
    }

    public enum InclusiveSearchModeEnum
    {
        AND = 0,
        OR = 1,
        Default = 99
    }

    public enum ExactPhraseModeEnum
    {
        Split = 0,
        Exact = 1,
        Default = 99
    }

    public enum AutoCompleteOriginRequestEnum
    {
        FromUI = 0,
        FromUpdateOrSave = 1,
    }
}
