/*
 * Maps a Starburst source into a cartography result by delegating all data access to the injected
 * discovery service, with the DiscoveryService and Logger members coming from the base class.
 * TestConnection and Discover log the start of work, call the service and, on any exception, log
 * its message and stack trace and rethrow it. Discover asks the service to collect the database
 * level and returns the databases as a flat list. DatabaseTraverse collects all databases, then
 * builds one tree for a single named database: entry server, database, schemas, and under each
 * schema its tables and views with their columns, plus its functions.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using System;
using System.Linq;

namespace CalreVik.Connectivity.Startburst
{
    public class StarburstConnectivityConnector : DatabaseConnectivityConnectorBase
    {
        /// <summary>
        /// The service, parameters and optional logger all go to the base constructor; this class
        /// keeps no state of its own.
        /// </summary>
        public StarburstConnectivityConnector(IDatabaseDiscoveryService discoveryService, Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null)
            : base(discoveryService, parameters, logger)
        {
        }

        public override Models.Connection.IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from Starburst");

                return DiscoveryService.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // The bare throw rethrows the same exception with its original stack, so callers
                // still see the failure after it is logged.
                throw;
            }
        }

        public override ICartographyResult Discover()
        {
            CartographyResult result;
            result = new();

            try
            {
                Logger.Info("Processing data from Starburst");
                // Collection is requested before GetDatabases is read, which is the order both
                // discovery methods keep: CollectData first, then the Get calls.
                DiscoveryService.CollectData(DatabaseElementsEnum.Databases);

                // The sequence is copied into a list once, before any elements are added to the
                // result.
                var elements = DiscoveryService.GetDatabases().ToList();

                Logger.Debug("Processing project and parameter");
                // Each database becomes a top-level element with no schemas; nesting is only built
                // by DatabaseTraverse.
                foreach (var databaseElement in elements)
                {
                    result.AddElement(databaseElement);
                }

                Logger.Info("End of data processing from Starburst.");

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            throw new NotImplementedException();
        }

        protected override ICartographyResult DatabaseTraverse(string databaseName)
        {
            Logger.Info("Processing data from Starburst");

            // Initialiser la structure du résultat
            CartographyResult resultat = new();

            // Obtenir le serveur d'entrée
            DBServerElement serveurEntree = DiscoveryService.GetEntryServer();

            // Collecter les bases de données
            Logger.Debug($"Processing database {databaseName}");

            // Here the AllDatabases level is collected, unlike the Databases level used by
            // Discover, before the named database is looked up.
            DiscoveryService.CollectData(DatabaseElementsEnum.AllDatabases);

            DatabaseElement baseDonnees = DiscoveryService.GetDatabase(databaseName);

            // Schemata are looked up by the database's name and its internal identifier, and each
            // schema is filled in before it is attached to the database.
            foreach (SchemaElement schemaElement in DiscoveryService.GetSchemata(baseDonnees.Name, baseDonnees.InternalIdentifiant))
            {
                // The three lists are materialised first so the same element objects can get their
                // columns and then be attached to the schema.
                var tablesSchema = DiscoveryService.GetTables(schemaElement.Name, "", schemaElement.InternalIdentifiant).ToList();
                var viewsSchema = DiscoveryService.GetViews(schemaElement.Name, schemaElement.InternalIdentifiant).ToList();
                var functionsSchema = DiscoveryService.GetFunctions(schemaElement.Name, schemaElement.InternalIdentifiant).ToList();

                // Récupérer les colonnes associées à chaque table
                foreach (TableElement table in tablesSchema)
                {
                    // Ajouter les colonnes directement à la liste des éléments de la table
                    table.AddElements(DiscoveryService.GetColumns(schemaElement.Name, table.Name, table.InternalIdentifiant));
                }

                // Récupérer les colonnes associées à chaque vue
                foreach (var viewElement in viewsSchema)
                {
                    // View columns come from the same GetColumns call as table columns, keyed by
                    // schema name, view name and the view's internal identifier.
                    viewElement.AddElements(DiscoveryService.GetColumns(schemaElement.Name, viewElement.Name, viewElement.InternalIdentifiant));
                }

                // Ajouter les tables, vues et fonctions au schéma
                schemaElement.AddElements(tablesSchema);
                // Tables, then views, then functions are added to the schema in that order.
                schemaElement.AddElements(viewsSchema);
                schemaElement.AddElements(functionsSchema);

                // Ajouter le schéma à la liste des schémas de la base de données
                baseDonnees.AddElement(schemaElement);
            }

            // Ajouter la base de données au serveur
            serveurEntree.AddElement(baseDonnees);

            // Ajouter le serveur au résultat
            resultat.AddElement(serveurEntree);

            // Retourner le résultat de l'opération
            Logger.Info("End of data processing from Starburst");

            // The check skips building the text summary of the whole tree when debug logging is
            // off.
            if (Logger.IsDebugEnabled)
                Logger.Debug("Result found : " + resultat.BuildTextSummary());

            // The result holds one root: the entry server, which holds the single traversed
            // database.
            return resultat;

        }

    }
}
