/*
 * Creates LiteDB database handles from the application's "LiteDb" connection string.
 */
using LiteDB;
using CalreVik.Connectivity.Core.Persistence.DbProvider;
using CalreVik.Framework.SettingsFile;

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
            // Each call opens a new LiteDatabase that the caller owns and must dispose; the
            // persistence services do this with using declarations.
            return new LiteDatabase(_appConfigurationProvider.GetConnectionString("LiteDb"));
        }
    }
}
