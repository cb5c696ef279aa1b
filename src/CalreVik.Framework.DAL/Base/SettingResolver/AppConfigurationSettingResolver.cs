/*
 * Resolves two data-access settings from the application configuration: the request timeout and
 * the database provider name. Each looks its setting up by name and falls back to a constant when
 * the setting is missing. The timeout also falls back when its text isn't an integer.
 */
using CalreVik.Contracts.Constants;
using CalreVik.Framework.SettingsFile;

namespace CalreVik.Framework.DAL.Base.SettingResolver
{
    /// <summary>
    /// Reads the settings of the application configuration, with the defaults of SettingConsts.
    /// </summary>
    public class AppConfigurationSettingResolver : ISettingResolver
    {
        private readonly IAppConfigurationProvider _configurationProvider;

        public AppConfigurationSettingResolver(IAppConfigurationProvider configurationProvider)
        {
            _configurationProvider = configurationProvider;
        }

        public int ResolveTimeoutEntityFrameworkRequest()
        {
            // HasSetting is checked first, so a missing key never reaches GetSetting. A value such
            // as "30s" fails TryParse and gives the default.
            if (_configurationProvider.HasSetting(SettingConsts.TimeoutEntityFrameworkSettingName)
                && int.TryParse(_configurationProvider.GetSetting(SettingConsts.TimeoutEntityFrameworkSettingName), out var timeout))
            {
                return timeout;
            }

            return SettingConsts.DefaultTimeoutEntityFrameworkRequest;
        }

        public string ResolveDatabaseProvider()
        {
            return _configurationProvider.HasSetting(DatabaseProviderSettingName)
                ? _configurationProvider.GetSetting(DatabaseProviderSettingName)
                : DefaultDatabaseProvider;
        }

        public const string DatabaseProviderSettingName = "DatabaseProvider";
        public const string DefaultDatabaseProvider = "SqlServer";
    }
}
