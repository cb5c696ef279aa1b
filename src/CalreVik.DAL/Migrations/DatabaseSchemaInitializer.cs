using CalreVik.DAL.Model;
using EvolveDb.Dialect;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace CalreVik.DAL.Migrations
{
    /// <summary>
    /// Brings a PostgreSQL database to the schema, views and routines of the Database folder (embedded
    /// SQL scripts, applied in version order by Evolve, each once). A SQL Server database keeps
    /// the schema it was installed with.
    /// </summary>
    public class DatabaseSchemaInitializer
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly CalreVikContextProvider _contextProvider;

        public DatabaseSchemaInitializer(CalreVikContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }

        public void ApplySchema()
        {
            using var context = _contextProvider.GetContextInstance<CalreVik7Entities>();
            if (!context.Database.IsNpgsql())
            {
                return;
            }

            var evolve = new EvolveDb.Evolve(context.Database.GetDbConnection(), message => Logger.Info(message), DBMS.PostgreSQL)
            {
                EmbeddedResourceAssemblies = new[] { typeof(DatabaseSchemaInitializer).Assembly },
                EmbeddedResourceFilters = new[] { "CalreVik.DAL.Database" },
                IsEraseDisabled = true,
            };
            evolve.Migrate();
        }
    }
}
