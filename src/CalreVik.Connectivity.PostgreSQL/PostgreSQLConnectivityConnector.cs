/*
 * Turns a PostgreSQL discovery service into cartography results and leaves all catalog access to
 * that service. TestConnection and Discover wrap their calls in a block that logs the exception
 * message and stack trace before rethrowing. DatabaseTraverse asks the service to collect every
 * element kind first, then builds the tree from the server down through the database, its schemas,
 * and their tables and views to their columns. Each level's InternalIdentifiant becomes the parent
 * path of the level below it.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;

namespace CalreVik.Connectivity.PostgreSQL
{
    public class PostgreSQLConnectivityConnector : DatabaseConnectivityConnectorBase
    {
        public PostgreSQLConnectivityConnector(IDatabaseDiscoveryService discoveryService, ConnectivityParameters parameters, NLog.ILogger logger = null)
            : base(discoveryService, parameters, logger)
        {
        }

        /// <summary>
        /// The identifiant argument is not used, and the result comes back empty.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            return new CartographyResult();
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from PostgreSQL");

                return DiscoveryService.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // A bare throw rethrows the caught exception with its original stack trace.
                throw;
            }
        }

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from Oralc");
                var cartographyResult = new CartographyResult();

                DiscoveryService.CollectData(Models.Cartography.Elements.Databases.DatabaseElementsEnum.Databases);

                // Calling ToList runs the enumeration once, so the loop below adds a fixed set of
                // elements.
                var databases = DiscoveryService.GetDatabases().ToList();

                Logger.Debug("Processing project and parameter");

                foreach (var database in databases)
                    cartographyResult.AddElement(database);

                Logger.Info("End of data processing from Genio.");

                return cartographyResult;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        protected override ICartographyResult DatabaseTraverse(string databaseName)
        {
            Logger.Info("Processing data from PostgreSQL");
            var cartographyResult = new CartographyResult();

            var entryServer = DiscoveryService.GetEntryServer();

            Logger.Debug("Processing database " + databaseName);

            // The service's GetSchemata, GetTables, GetViews and GetColumns throw
            // InvalidOperationException unless their DataSet tables are filled, so collection must
            // come before those calls.
            DiscoveryService.CollectData(Models.Cartography.Elements.Databases.DatabaseElementsEnum.All);

            // The database identifier has the form Server.name(PostgreSQL). For server "srv" and
            // database "sales" it is "srv.sales(PostgreSQL)", and schema "public" then becomes
            // "srv.sales(PostgreSQL).public".
            var database = DiscoveryService.GetDatabase(databaseName);

            foreach (var schema in DiscoveryService.GetSchemata(database.Name, database.InternalIdentifiant))
            {
                // The empty database argument has no effect, because the PostgreSQL service
                // filters tables by schema name only.
                var tables = DiscoveryService.GetTables(schema.Name, "", schema.InternalIdentifiant).ToList();
                var views = DiscoveryService.GetViews(schema.Name, schema.InternalIdentifiant).ToList();

                foreach (var table in tables)
                {
                    table.AddElements(DiscoveryService.GetColumns(schema.Name, table.Name, table.InternalIdentifiant));
                }

                foreach (var view in views)
                {
                    view.AddElements(DiscoveryService.GetColumns(schema.Name, view.Name, view.InternalIdentifiant));
                }

                // Tables and views are attached after their columns are added, so each one already
                // carries its columns.
                schema.AddElements(tables);
                schema.AddElements(views);
                database.AddElement(schema);
            }

            entryServer.AddElement(database);
            cartographyResult.AddElement(entryServer);

            Logger.Info("End of data processing from Oracle.");
            // The check keeps the text summary from being built when debug logging is off.
            if(Logger.IsDebugEnabled)
                Logger.Debug("Result found : " + cartographyResult.BuildTextSummary());

            return cartographyResult;
        }
    }
}
