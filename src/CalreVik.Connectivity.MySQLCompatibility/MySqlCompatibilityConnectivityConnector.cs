/*
 * Abstract connector for MySQL-compatible sources that turns discovery-service data into
 * cartography results. TestConnection and Discover delegate to the service, and on failure they
 * log the message with the stack trace and rethrow. Discover collects only database-level data and
 * returns a flat list of databases. DatabaseTraverse collects every element kind and builds a tree
 * of server, database, schemas and their tables, views, functions and stored procedures. In both
 * paths CollectData is called before the getters that read from the service.
 */
using System;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.MySQLCompatibility;

public abstract class MySqlCompatibilityConnectivityConnector : DatabaseConnectivityConnectorBase
{
    protected MySqlCompatibilityConnectivityConnector(IDatabaseDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null)
        : base(discoveryService, parameters, logger)
    {
    }

    /// <summary>
    /// The identifier is ignored and an empty result is always returned.
    /// </summary>
    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        return new CartographyResult();
    }

    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from MySql Compatibility");
            return DiscoveryService.TestConnection();
        }
        catch (Exception ex)
        {
            Logger.Error(ex.Message + " " + ex.StackTrace);
            // A bare throw keeps the original stack trace; logging happens first so the failure is
            // recorded even if the caller swallows it.
            throw;
        }
    }

    public override ICartographyResult Discover()
    {
        try
        {
            Logger.Info("Processing data from MySql Compatibility");
            var result = new CartographyResult();
            // Only the Databases kind is requested here, and the returned databases are added
            // without any schema children.
            DiscoveryService.CollectData(DatabaseElementsEnum.Databases);
            var databases = DiscoveryService.GetDatabases().ToList();
            
            Logger.Debug("Processing project and parameter");
            foreach (var database in databases)
            {
                result.AddElement(database);
            }
            
            
            Logger.Info("End of data processing from  MySql Compatibility.");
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
        Logger.Info("Processing data from MySql Compatibility");
        var result = new CartographyResult();
        
        var dbServer = DiscoveryService.GetEntryServer();
        // The return value of this call is not used.
        DiscoveryService.GetEntryResearchSchema();
        
        Logger.Debug("Processing database " + databaseName);
        DiscoveryService.CollectData(DatabaseElementsEnum.All);
        
        var database = DiscoveryService.GetDatabase(databaseName);
        foreach (var schemaOwner in DiscoveryService.GetSchemata(database.Name, database.InternalIdentifiant))
        {
            // The lists are materialized so that columns added below attach to the same table and
            // view instances that are then added to the schema; with a lazily built sequence, a
            // second enumeration could yield new objects without columns.
            var tables = DiscoveryService.GetTables(schemaOwner.Name, string.Empty, schemaOwner.InternalIdentifiant).ToList();
            var views = DiscoveryService.GetViews(schemaOwner.Name, schemaOwner.InternalIdentifiant).ToList();
            var functions = DiscoveryService.GetFunctions(schemaOwner.Name, schemaOwner.InternalIdentifiant).ToList();
            var storedProcedures = DiscoveryService.GetStoredProcedures(schemaOwner.Name, schemaOwner.InternalIdentifiant).ToList();

            // Only tables and views receive columns; functions and stored procedures are attached
            // without children.
            foreach (var table in tables)
            {
                table.AddElements(DiscoveryService.GetColumns(schemaOwner.Name, table.Name, table.InternalIdentifiant));
            }

            foreach (var view in views)
            {
                view.AddElements(DiscoveryService.GetColumns(schemaOwner.Name, view.Name, view.InternalIdentifiant));
            }

            schemaOwner.AddElements(tables);
            schemaOwner.AddElements(views);
            schemaOwner.AddElements(functions);
            schemaOwner.AddElements(storedProcedures);
            database.AddElement(schemaOwner);
        }
        
        // The database is attached only after all of its schemas are filled, and the result holds
        // one server containing one database.
        dbServer.AddElement(database);
        
        result.AddElement(dbServer);
        
        Logger.Info("End of data processing from MySql Compatibility");

        // The guard prevents the text summary from being built when debug logging is off.
        if (Logger.IsDebugEnabled)
        {
            Logger.Debug("Result found : " + result.BuildTextSummary());
        }
        
        return result;
    }
}
