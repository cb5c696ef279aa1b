/*
 * Maps a SQL Server instance into cartography results, handing every query to the discovery
 * service held by the base class. Discover returns a flat list of databases. DatabaseTraverse
 * builds a full tree for one named database: server, then database, then schemas, then tables and
 * views with their columns, plus synonyms, functions and procedures. Each of these two methods
 * calls CollectData before any Get call, asking for Databases or All. TestConnection and Discover
 * log failures with the stack trace and rethrow; DatabaseTraverse does not catch.
 */
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Connectivity.SqlServer
{
    public class SqlServerConnectivityConnector : DatabaseConnectivityConnectorBase
    {
        public SqlServerConnectivityConnector(IDatabaseDiscoveryService discoveryService, ConnectivityParameters parameters, NLog.ILogger logger = null)
            : base(discoveryService, parameters, logger)
        {
        }

        /// <summary>
        /// The identifiant argument is ignored, so every call returns an empty result.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            return new CartographyResult();
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from Sql Server");
                // The service's result is returned as is, with no added checks.
                IConnectionResult result = DiscoveryService.TestConnection();
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // A bare throw keeps the original stack trace, so callers still receive the
                // exception after it is logged.
                throw;
            }
        }

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from Sql Server");
                CartographyResult result = new CartographyResult();
                // Only the Databases category is collected before GetDatabases, and no schemas are
                // walked here.
                DiscoveryService.CollectData(DatabaseElementsEnum.Databases);
                List<DatabaseElement> databases = DiscoveryService.GetDatabases().ToList();

                Logger.Debug("Processing project and parameter");

                // Each database becomes a top-level element of the result, so an empty list yields
                // an empty result.
                foreach (var database in databases)
                {
                    result.AddElement(database);
                }

                Logger.Info("End of data processing from Sql Server.");

                return result;

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        protected override ICartographyResult DatabaseTraverse(string databaseName)
        {

            Logger.Info("Processing data from Sql Server");
            CartographyResult result = new CartographyResult();

            DBServerElement server = DiscoveryService.GetEntryServer();
            SchemaElement researchSchema = DiscoveryService.GetEntryResearchSchema();

            Logger.Debug("Processing database " + databaseName);
            // Collection of All categories runs before GetDatabase and the per-schema queries
            // below that read from it.
            DiscoveryService.CollectData(DatabaseElementsEnum.All);
            // A null return here would throw when database.Name is read in the loop.
            DatabaseElement database = DiscoveryService.GetDatabase(databaseName);

            foreach (SchemaElement schema in DiscoveryService.GetSchemata(database.Name, database.InternalIdentifiant))
            {
                List<TableElement> tables = DiscoveryService.GetTables(schema.Uid, "", schema.InternalIdentifiant).ToList();
                List<ViewElement> views = DiscoveryService.GetViews(schema.Uid, schema.InternalIdentifiant).ToList();
                List<SynonymElement> synonyms = DiscoveryService.GetSynonyms(schema.Uid, schema.InternalIdentifiant).ToList();
                List<FunctionElement> functions = DiscoveryService.GetFunctions(schema.Uid, schema.InternalIdentifiant).ToList();
                List<StoredProcedureElement> procedures = DiscoveryService.GetStoredProcedures(schema.Uid, schema.InternalIdentifiant).ToList();
                
                // Columns are attached to each table and view before these are added to the
                // schema.
                foreach(TableElement omoTable in tables)
                {
                    omoTable.AddElements(DiscoveryService.GetColumns("", omoTable.Uid, omoTable.InternalIdentifiant));
                }

                foreach (ViewElement omoView in views)
                {
                    omoView.AddElements(DiscoveryService.GetColumns("", omoView.Uid, omoView.InternalIdentifiant));
                }

                schema.AddElements(tables);
                schema.AddElements(views);
                schema.AddElements(synonyms);
                schema.AddElements(functions);
                schema.AddElements(procedures);
                // Each schema is added to the database only after all its children are attached.
                database.AddElement(schema);
            }

            // The database joins the server once, after the loop, and the server is the result's
            // only top-level element.
            server.AddElement(database);
            result.AddElement(server);

            Logger.Info("End of data processing from Sql Server");

            // The check skips building the text summary when debug logging is off.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Result found : " + result.BuildTextSummary());
            }

            return result;
        }
    }
}
