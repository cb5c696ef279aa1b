namespace CalreVik.BLL.Core.Entities.FullTextSearch
{
    /// <summary>
    /// Full-text search options kept by the search result models as integers; only the default of
    /// each is used (the models reset the search mode to the literal 0, matching Or).
    /// </summary>
    public enum FullTextSearchSearchModeEnum
    {
        Or = 0
    }

    public enum FullTextSearchExactPhraseEnum
    {
        NormalSearch = 0
    }

    public enum FullTextSearchInclusiveMode
    {
        NotInclusive = 0
    }
}
