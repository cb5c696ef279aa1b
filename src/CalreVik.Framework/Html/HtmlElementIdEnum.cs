namespace CalreVik.Framework.Html
{
    /// <summary>
    /// Ids of the tabstrips of the metadata pages; the client scripts read them by name.
    /// </summary>
    public enum HtmlElementIdEnum
    {
        TABSTRIP_TASK,
        TABSTRIP_COMMENTS,
        TABSTRIP_ASSOCIATIONS,
        TABSTRIP_IMPACT_ANALYSIS
    }
}
