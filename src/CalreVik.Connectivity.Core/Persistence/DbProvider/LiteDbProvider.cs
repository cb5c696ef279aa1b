/*
 * Opens a new LiteDatabase from the "LiteDb" connection string on every GetContextInstance call.
 * The caller owns the returned instance and must dispose it, as the persistence services do with
 * using.
 */
using LiteDB;
using CalreVik.Framework.SettingsFile;
using NLog;

namespace CalreVik.Connectivity.Core.Persistence.DbProvider
{
    public class LiteDbProvider : ILiteDbProvider
    {
        private readonly IAppConfigurationProvider _appConfigurationProvider;

        public LiteDbProvider(IAppConfigurationProvider appConfigurationProvider)
        {
            _appConfigurationProvider = appConfigurationProvider;
        }

        public LiteDatabase GetContextInstance()
        {
            var connectionString = _appConfigurationProvider.GetConnectionString("LiteDb");
            return new LiteDatabase(connectionString);
        }
    }
}
