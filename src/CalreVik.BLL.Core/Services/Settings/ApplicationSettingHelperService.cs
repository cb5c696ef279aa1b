/*
 * Reads integer application settings by fixed key and falls back to a built-in default when the
 * setting gives no integer. Each public getter pairs one setting key with its default and
 * delegates to the private helper. The helper asks the injected setting service for the entry and
 * converts its value. Defaults come from either StoredProcedureKeys constants or inline literals.
 */
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Consts;

namespace CalreVik.BLL.Core.Services.Settings;

public class ApplicationSettingHelperService : IApplicationSettingHelperService
{
    private readonly IApplicationSettingService _applicationSettingService;

    public ApplicationSettingHelperService(IApplicationSettingService applicationSettingService)
    {
        _applicationSettingService = applicationSettingService;
    }

    public int GetTimeoutForStoredProcedureExecution()
    {
        // The default here is taken from StoredProcedureKeys, and the reexecution getter below
        // follows the same pattern, so a change to that constant changes this fallback as well.
        return GetIntegerSettingValue("Technical_TimeOut_StoredProcedureExecution", StoredProcedureKeys.DefaultStoredProcedureTimeout);
    }

    public int GetTimeoutForStoredProcedureReexecution()
    {
        return GetIntegerSettingValue("Technical_TimeOut_StoredProcedureReexecution", StoredProcedureKeys.DefaultStoredProcedureReexecutionTimeout);
    }

    public int GetDefaultBatchSizeForBulkSave()
    {
        return GetIntegerSettingValue("Technical_BulkSave_BatchSize", 50000);
    }

    public int GetDefaultThresholdSearchResult()
    {
        return GetIntegerSettingValue("Technical_ThresholdSearchResult", 500);
    }

    public int GetDefaultThresholdAsyncExport()
    {
        return GetIntegerSettingValue("Technical_ThresholdAsyncExport", 3000);
    }

    public int GetDefaultExportExpirationDays()
    {
        return GetIntegerSettingValue("Technical_ExportExpirationDays", 7);
    }

    public int GetDefaultStoredProcedureExpirationDays()
    {
        return GetIntegerSettingValue("Technical_StoredProcedure_ExpirationDays", 30);
    }

    public int GetDataMarketplaceHistoryDaysForStatistics()
    {
        return GetIntegerSettingValue("Technical_DataMarketplaceHistoryDayForStatistic", 100);
    }

    public int GetDefaultRecycleBinHistoryDays()
    {
        return GetIntegerSettingValue("Technical_RecycleBinHistoryDays", 30);
    }

    /// <summary>
    /// When GetValueAs&lt;int&gt; yields null, the caller's default is used. For example, if
    /// Technical_ThresholdSearchResult has no integer value, GetDefaultThresholdSearchResult
    /// returns 500. When it yields a value, that value is returned as is, including zero or a
    /// negative number.
    /// </summary>
    private int GetIntegerSettingValue(string settingDefinitionKey, int defaultValue)
    {
        var result = _applicationSettingService.GetByKey(settingDefinitionKey, false);
        var value = result.GetValueAs<int>();
        if (value != null)
        {
            return value.Value;
        }

        return defaultValue;
    }
}
