/*
 * Wraps a database discovery service to produce cartography results for an Oracle source. Discover
 * collects only database-level elements and returns them as a flat list, while DatabaseTraverse
 * collects everything and builds a tree: entry server, database, schema, then tables, views and
 * synonyms, with columns under tables and views. Each method calls CollectData on the service
 * before reading from it. TestConnection and Discover log any exception with its stack trace and
 * rethrow it.
 */
using System;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;

namespace CalreVik.Connectivity.Oracle {
    public class OracleConnectivityConnector : DatabaseConnectivityConnectorBase {
        public OracleConnectivityConnector(IDatabaseDiscoveryService discoveryService, ConnectivityParameters parameters, NLog.ILogger logger = null)
            : base(discoveryService, parameters, logger) {
        }

        /// <summary>
        /// The identifier is ignored and an empty result is returned, so extended discovery yields
        /// no elements.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant) {
            return new CartographyResult();
        }


        public override IConnectionResult TestConnection() {
            try {
                Logger.Info("Processing test connection from Snowflake");

                return this.DiscoveryService.TestConnection();
            } catch (Exception ex) {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // A bare throw keeps the original stack trace, so callers see the service's own
                // failure after it has been logged.
                throw;
            }
        }

        public override ICartographyResult Discover() {
            try {
                Logger.Info("Processing data from Oralc");

                CartographyResult result = new();
                // Only database-level data is collected here, so the returned databases carry no
                // schemas or tables beneath them.
                DiscoveryService.CollectData(DatabaseElementsEnum.Databases);

                var databases = DiscoveryService.GetDatabases().ToList();


                Logger.Debug("Processing project and parameter");

                foreach (var sharedDb in databases) {
                    result.AddElement(sharedDb);
                }
                Logger.Info("End of data processing from Genio.");


                return result;
            } catch (Exception ex) {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Unlike Discover, there is no try/catch here, so failures reach the caller without being
        /// logged by this method.
        /// </summary>
        protected override ICartographyResult DatabaseTraverse(string databaseName) {
            Logger.Info("Processing data from Oracle");

            CartographyResult result = new();
            var secServer = DiscoveryService.GetEntryServer();
            var mainSchema = DiscoveryService.GetEntryResearchSchema();


            Logger.Debug("Processing database " + databaseName);
            // Everything is collected because the traversal below reads schemas, tables, views,
            // synonyms and columns.
            DiscoveryService.CollectData(DatabaseElementsEnum.All);
            var db = DiscoveryService.GetDatabase(databaseName);
            // The database name is passed as both schema and database name, so exactly one schema
            // is attached per database.
            var schema = DiscoveryService.GetSchema(db.Name, db.Name, db.InternalIdentifiant);
            db.AddElement(schema);
            var tables = DiscoveryService.GetTables(schema.Name, db.Name, schema.InternalIdentifiant).ToList();
            var views = DiscoveryService.GetViews(schema.Name, schema.InternalIdentifiant).ToList();
            var synonyms = DiscoveryService.GetSynonyms(schema.Name, schema.InternalIdentifiant).ToList();
            schema.AddElements(tables);
            schema.AddElements(views);
            schema.AddElements(synonyms);
            // Columns are fetched only for tables and views; synonyms get none.
            foreach (var table in tables) {
                table.AddElements(DiscoveryService.GetColumns(schema.Name, table.Name, table.InternalIdentifiant));
            }
            foreach (var view in views) {
                view.AddElements(DiscoveryService.GetColumns(schema.Name, view.Name, view.InternalIdentifiant));
            }
            // Only the server is added to the result, so the database tree is reached through it
            // as the single root.
            secServer.AddElement(db);
            result.AddElement(secServer);

            Logger.Info("End of data processing from Oracle.");
            // The guard skips building the text summary when debug logging is off.
            if (Logger.IsDebugEnabled) {
                Logger.Debug("Result found : " + result.BuildTextSummary());
            }

            return result;
        }
    }
}
