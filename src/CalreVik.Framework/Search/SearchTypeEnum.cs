namespace CalreVik.Framework.Search
{
    /// <summary>
    /// How a search was run: on keywords (full text) or through the AI search index
    /// </summary>
    public enum SearchTypeEnum
    {
        Keyword,
        AiSearch
    }
}
