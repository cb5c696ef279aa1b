using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base.ConnectionStringResolver;
using CalreVik.Framework.DAL.Base.SettingResolver;
using CalreVik.Framework.DAL.EF6;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Model
{
    /// <summary>
    /// Builds CalreVik7Entities contexts from the resolved connection string and timeout.
    /// </summary>
    public class CalreVikContextProvider : ContextProviderBase
    {
        public CalreVikContextProvider(IConnectionStringResolver connectionStringResolver, ISettingResolver settingResolver) : base(connectionStringResolver, settingResolver)
        {

        }

        /// <summary>
        /// TContext must be CalreVik7Entities or a base of it. Otherwise the "as" cast returns
        /// null and no exception is thrown.
        /// </summary>
        public override TContext GetContextInstance<TContext>()
        {
            // The connection string is looked up by the fixed name "CalreVik7Entities".
            string connectionString = ResolveConnectionString("CalreVik7Entities");
            int dbTimeOut = ResolveTimeoutEntityFrameworkRequest();
            var optionsBuilder = new DbContextOptionsBuilder<CalreVik7Entities>();
            DbContextOptionsBuilder<CalreVik7Entities> builder;
            if (string.Equals(ResolveDatabaseProvider(), "PostgreSQL", System.StringComparison.OrdinalIgnoreCase))
            {
                // The code's DateTime values are local or unspecified, like SQL Server datetime
                // columns, so they map to timestamp without time zone.
                System.AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
                builder = optionsBuilder.UseNpgsql(connectionString, c => c.CommandTimeout(dbTimeOut));
            }
            else
            {
                builder = optionsBuilder.UseSqlServer(connectionString, c => c.CommandTimeout(dbTimeOut));
            }
            // Automatic change detection is off, so callers that change tracked entities must call
            // DetectChanges before saving, or the edits may not be saved.
            var ctx = new CalreVik7Entities(builder.Options)
            {
                ChangeTracker =
                {
                    AutoDetectChangesEnabled = false,
                    LazyLoadingEnabled = true,
                }
            };

            return ctx as TContext;
        }
    }
}
