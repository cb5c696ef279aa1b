namespace CalreVik.BLL.Core.Services.Abstractions.Settings
{
    /// <summary>
    /// Service methods for application settings.
    /// </summary>
    public interface IApplicationSettingHelperService
    {
        /// <summary>
        /// Returns the timeout for stored procedure execution.
        /// </summary>
        /// <returns>Timeout value for stored procedure execution.</returns>
        int GetTimeoutForStoredProcedureExecution();

        /// <summary>
        /// Returns the timeout for stored procedure re-execution.
        /// </summary>
        /// <returns>Timeout value for stored procedure re-execution.</returns>
        int GetTimeoutForStoredProcedureReexecution();


        /// <summary>
        /// Returns default batch size for bulk save.
        /// </summary>
        /// <returns>Default batch size for bulk save.</returns>
        int GetDefaultBatchSizeForBulkSave();

        /// <summary>
        /// Returns default threshold for search result.
        /// </summary>
        /// <returns>Default threshold for search result.</returns>
        int GetDefaultThresholdSearchResult();

        /// <summary>
        /// Returns default threshold for asynchronous export.
        /// </summary>
        /// <returns>Default threshold for asynchronous export.</returns>
        int GetDefaultThresholdAsyncExport();

        /// <summary>
        /// Returns default number of days for export file expiration.
        /// </summary>
        /// <returns>Default number of days for export file expiration.</returns>
        int GetDefaultExportExpirationDays();

        /// <summary>
        /// Returns default number of days for stored procedure expiration.
        /// </summary>
        /// <returns>Default number of days for stored procedure expiration.</returns>
        int GetDefaultStoredProcedureExpirationDays();

        /// <summary>
        /// Returns default number of days for recycle bin history.
        /// </summary>
        /// <returns>Default number of days for recycle bin history.</returns>
        int GetDefaultRecycleBinHistoryDays();

        /// <summary>
        /// Returns history days for data marketplace statistics.
        /// </summary>
        /// <returns>History days for data marketplace statistics.</returns>
        int GetDataMarketplaceHistoryDaysForStatistics();
    }
}
