/*
 * Maps a BigQuery project into the cartography model on top of the shared database connector base.
 * TestConnection and Discover delegate to the injected discovery service. DatabaseTraverse first
 * asks that service to collect every supported element kind, then nests tables, views and their
 * columns under one schema, database and server. Discover needs the service to be a
 * BigQueryDiscoveryService so it can read the project name. TestConnection and Discover log errors
 * with message and stack trace, then rethrow them unchanged.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Cartography.Constants;

using System;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System.Linq;

namespace CalreVik.Connectivity.BigQuery
{
    public class BigQueryConnectivityConnector : DatabaseConnectivityConnectorBase
    {
        public BigQueryConnectivityConnector(IDatabaseDiscoveryService discoveryService, Models.Parameter.ConnectivityParameters parameters, global::NLog.ILogger logger = null)
            : base(discoveryService, parameters, logger)
        {
        }

      
        #region IConnectivityConnector Method
        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from BigQuery");
                return DiscoveryService.TestConnection();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                throw;
            }
        }

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from BigQuery");
                var _Result = new CartographyResult();
                // Only the DATABASE element kind is collected before the schemata are listed,
                // unlike the wider set that DatabaseTraverse requests.
                DiscoveryService.CollectData(DatabaseElementsEnum.DATABASE);
                // The cast throws InvalidCastException if the base was given any other discovery
                // service type.
                string? projectName = ((BigQueryDiscoveryService)DiscoveryService).GetProjectName();
                var _DatabaseList = DiscoveryService.GetSchemata(projectName,"").ToList();
 
                Logger.Debug("Processing project and parameter");

                foreach (var _Database in _DatabaseList)
                {
                    _Result.AddElement(_Database);
                }

                Logger.Info("End of data processing from BigQuery.");
                return _Result;

            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                throw;
            }
        }

      

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            throw new NotImplementedException();
        }

        protected override ICartographyResult DatabaseTraverse(string schemaName)
        {
            Logger.Info("Processing data from BigQuery");
            var _Result = new CartographyResult();
            var _Server = DiscoveryService.GetEntryServer();
            Logger.Debug("Processing database " + schemaName );
                 // The flags are OR-ed into one value, so a single collection pass gathers
                 // databases, schemas, tables, columns, views, procedures, functions, constraints,
                 // links and synonyms before any getter below runs.
                 DiscoveryService.CollectData(DatabaseElementsEnum.DATABASE | DatabaseElementsEnum.SCHEMA| DatabaseElementsEnum.TABLE| DatabaseElementsEnum.ENTITIES_COLUMNS|
                 DatabaseElementsEnum.VIEW|DatabaseElementsEnum.PROCEDURES|DatabaseElementsEnum.FUNCTIONS
                 |DatabaseElementsEnum.CONSTRAINT|DatabaseElementsEnum.DB_LINKS|DatabaseElementsEnum.SYNONYM);
 
 
                // Only the first database in the collected data is used, and at least one must
                // exist because its Name and InternalIdentifiant are read next.
                var _Database = DiscoveryService.GetDatabases().FirstOrDefault();
 
                
                    var _Schema =DiscoveryService.GetSchema(_Database.Name,schemaName,_Database.InternalIdentifiant);

                    var _Tables =  DiscoveryService.GetTables(_Schema.Name, _Database.Name, _Schema.InternalIdentifiant).ToList();
                    foreach (var _Table in _Tables)
                         {
                             _Table.AddElements(DiscoveryService.GetColumns(_Schema.Name,_Table.Name,_Table.InternalIdentifiant));
                         }
                           var _Views =  DiscoveryService.GetViews(_Schema.Name, String.Empty).ToList();
                    foreach (var _View in _Views)
                         {
                             // Views are looked up and have their columns fetched with an empty
                             // identifier, whereas tables pass their InternalIdentifiant.
                             _View.AddElements(DiscoveryService.GetColumns( _Schema.Name,_View.Name,String.Empty));

                         }
                         // Views are added to the schema before tables, and the schema goes into
                         // the database before the database is attached to the server, giving one
                         // tree rooted at the server.
                         _Schema.AddElements(_Views);
                         _Schema.AddElements(_Tables);
                         _Database.AddElement(_Schema);
                         _Server.AddElement(_Database);

             _Result.AddElement(_Server);
            Logger.Info("End of data processing from BigQuery");
            // The guard skips building the text summary when debug logging is off.
            if (Logger.IsDebugEnabled) Logger.Debug("Result found : " + _Result.BuildTextSummary());
            return _Result;
        }
          #endregion
    }
}
