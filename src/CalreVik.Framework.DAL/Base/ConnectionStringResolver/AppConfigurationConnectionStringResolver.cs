/*
 * Resolves connection names by asking the application configuration provider.
 */
using CalreVik.Framework.SettingsFile;

namespace CalreVik.Framework.DAL.Base.ConnectionStringResolver
{
    /// <summary>
    /// Reads the connection strings of the application configuration.
    /// </summary>
    public class AppConfigurationConnectionStringResolver : IConnectionStringResolver
    {
        private readonly IAppConfigurationProvider _configurationProvider;

        public AppConfigurationConnectionStringResolver(IAppConfigurationProvider configurationProvider)
        {
            _configurationProvider = configurationProvider;
        }

        /// <summary>
        /// Passes the name through unchanged and returns the provider's string as is; nothing is
        /// cached or validated here.
        /// </summary>
        public string Resolve(string connectionName)
        {
            return _configurationProvider.GetConnectionString(connectionName);
        }
    }
}
