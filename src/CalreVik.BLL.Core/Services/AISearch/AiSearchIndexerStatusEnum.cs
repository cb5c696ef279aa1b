namespace CalreVik.BLL.Core.Services.AISearch
{
    /// <summary>
    /// Outcome of the last AI-search indexer run.
    /// </summary>
    public enum AiSearchIndexerStatusEnum
    {
        Ok,
        Warning,
        Error,
        /// <summary>
        /// Indexer still working, so no final result yet.
        /// </summary>
        Running,
        Success = Ok,
        /// <summary>
        /// Fewer field values indexed than there are to index.
        /// </summary>
        MissingData = Warning,
        /// <summary>
        /// Indexing not complete: the administration page offers to run the indexer (its run button) with the
        /// warning sign, as for missing values.
        /// </summary>
        InProgress = Warning
    }
}
