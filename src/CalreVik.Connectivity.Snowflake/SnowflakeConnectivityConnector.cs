/*
 * Turns metadata gathered by a discovery service into Snowflake cartography results. Discover does
 * a shallow pass that returns only the list of databases. DatabaseTraverse builds a full tree for
 * one database: server, database, schemas, schema objects, and the columns of tables and views.
 * Each pass first asks the service to collect the element kinds it needs and only then reads them
 * back through getters. TestConnection passes straight through to the service; DatabaseTraverse
 * also requires that service to be a SnowflakeDiscoveryService so it can check read rights.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using System;
using System.Linq;
using System.Net;
using System.Security.AccessControl;

namespace CalreVik.Connectivity.Snowflake
{
    public class SnowflakeConnectivityConnector : DatabaseConnectivityConnectorBase
    {
        /// <summary>
        /// The base class takes the service, parameters and logger and exposes them as
        /// DiscoveryService and Logger.
        /// </summary>
        public SnowflakeConnectivityConnector(IDatabaseDiscoveryService discoveryService, Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null)
            : base(discoveryService, parameters, logger)
        {
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from Snowflake");
                return DiscoveryService.TestConnection();
            }
            catch(Exception ex)
            {
                // Logs the message and stack trace; the bare rethrow keeps the original stack for
                // the caller.
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
            
        }

        public override ICartographyResult Discover()
        {
            Logger.Info("Processing data from snowflake");
            var result = new CartographyResult();

            Logger.Debug("Processing databases");
            // Only the DATABASES kind is collected, so the result holds databases without schemas
            // or deeper elements.
            DiscoveryService.CollectData(DatabaseElementsEnum.DATABASES);
            var databasesResult = DiscoveryService.GetDatabases();
            foreach (var database in databasesResult)
            {
                result.AddElement(database);
            }

            Logger.Info("End of data processing from snowflake.");
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug($"Result found : {result.BuildTextSummary()}");
            }

            return result;
        }

        /// <summary>
        /// Ignores identifiant and returns an empty result.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            var result = new CartographyResult();
            return result;
        }

        protected override ICartographyResult DatabaseTraverse(string databaseName)
        {
            Logger.Info("Processing data from snowflake");
            var result = new CartographyResult();
            var server = DiscoveryService.GetEntryServer();

            Logger.Debug($"Processing database {databaseName}");
            // Flags are OR-ed so one collection call covers every kind that the getters below
            // read.
            DiscoveryService.CollectData(
                DatabaseElementsEnum.APIS
                | DatabaseElementsEnum.DATA_SHARES
                | DatabaseElementsEnum.DATABASES
                | DatabaseElementsEnum.COLUMNS
                | DatabaseElementsEnum.DATA_PRODUCTS
                | DatabaseElementsEnum.FUNCTIONS
                | DatabaseElementsEnum.SCHEMAS
                | DatabaseElementsEnum.STORED_PROCEDURES
                | DatabaseElementsEnum.TABLES
                | DatabaseElementsEnum.VIEWS
                | DatabaseElementsEnum.STREAMS
                | DatabaseElementsEnum.SEMANTIC_VIEWS);
            var database = DiscoveryService.GetDatabase(databaseName);
            var schemata = DiscoveryService.GetSchemata(database.Name, database.InternalIdentifiant);
            foreach (var schema in schemata)
            {
                database.AddElement(schema);

                // Each list is materialized once, so the objects added to the schema are the same
                // instances that later receive columns.
                var tables = DiscoveryService.GetTables(schema.Name, database.Name, schema.InternalIdentifiant).ToList();
                var views = DiscoveryService.GetViews(schema.Name, schema.InternalIdentifiant).ToList();
                var functions = DiscoveryService.GetFunctions(schema.Name, schema.InternalIdentifiant).ToList();
                var storedProcedures = DiscoveryService.GetStoredProcedures(schema.Name, schema.InternalIdentifiant).ToList();
                // Tasks and streams, like tables, are looked up with the database name as well as
                // the schema.
                var Tasks = DiscoveryService.GetTasks(schema.Name, database.Name, schema.InternalIdentifiant).ToList();
                var streams = DiscoveryService.GetStreams(schema.Name, database.Name, schema.InternalIdentifiant).ToList();

                schema.AddElements(tables);
                schema.AddElements(views);
                schema.AddElements(functions);
                schema.AddElements(storedProcedures);
                schema.AddElements(Tasks);
                schema.AddElements(streams);

                // Argument order differs here: the schema's internal identifier comes first, then
                // database and schema names.
                var semanticViews = DiscoveryService.GetSemanticViews(schema.InternalIdentifiant, database.Name, schema.Name).ToList();

                schema.AddElements(semanticViews);

                // Columns are attached only to tables and views; other schema objects get none.
                foreach (var table in tables)
                {
                    table.AddElements(DiscoveryService.GetColumns(schema.Name, table.Name, table.InternalIdentifiant));
                }

                foreach (var view in views)
                {
                    view.AddElements(DiscoveryService.GetColumns(schema.Name, view.Name, view.InternalIdentifiant));
                }
            }

            // Data products hang off the database itself and are fetched once, after all schemas.
            var dataProducts = DiscoveryService.GetDataProducts(database.Name).ToList();
            database.AddElements(dataProducts);

            // Final nesting is result, then server, then database, with schemas beneath.
            server.AddElement(database);
            result.AddElement(server);

            // Hard cast throws InvalidCastException for any other service type; the check runs
            // after the tree is built, so partial data is still returned with the message.
            if (!((SnowflakeDiscoveryService)DiscoveryService).HaveDatabaseReadRights)
            {
                // Warning create a globalConnectivityMessage to explain to user why they didn't get stuff
                var globalConnectivityMessage = new Models.Cartography.Elements.GlobalConnectivityMessage();
                globalConnectivityMessage.ScheduleMessageKey = "NoRightOnDatabase";
                // Interpolating the enum gives its name, "Unauthorized".
                globalConnectivityMessage.ComplementMessage = $"{HttpStatusCode.Unauthorized}";
                globalConnectivityMessage.StatusMessage = CalreVik.Contracts.Constants.Scheduler.ScheduleExecutionResultStatusEnum.InError;
                result.GlobalConnectivityMessages.Add(globalConnectivityMessage);
            }
            

            Logger.Info("End of data processing from snowflake.");
            // The text summary is built only when debug logging is on, avoiding its cost
            // otherwise.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug($"Result found : {result.BuildTextSummary()}");
            }

            return result;
        }
    }
}
