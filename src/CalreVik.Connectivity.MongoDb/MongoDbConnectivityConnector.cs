/*
 * Exposes MongoDB discovery to the connector framework by logging and delegating each request to
 * the injected discovery service. TestConnection forwards directly, and Discover opens the
 * service's client through CollectData and then returns the databases as a flat list.
 * DatabaseTraverse builds a server > database > schema > table > column tree for one database.
 * ExtendDiscover returns an empty result. Failures in TestConnection and Discover are logged with
 * their stack trace and rethrown unchanged.
 */
using System;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.MongoDb;

/// <inheritdoc />
public class MongoDbConnectivityConnector : DatabaseConnectivityConnectorBase
{
    public MongoDbConnectivityConnector(IDatabaseDiscoveryService discoveryService, Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null)
        : base(discoveryService, parameters, logger)
    {
    }

    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        return new CartographyResult();
    }

    /// <inheritdoc />
    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from MongoDB");
            return DiscoveryService.TestConnection();
        }
        catch (Exception e)
        {
            Logger.Error($"{e.Message} {e.StackTrace}");
            throw;
        }

    }

    /// <inheritdoc />
    public override ICartographyResult Discover()
    {
            
        try
        {
            Logger.Info("Processing data from MongoDB");
            var result = new CartographyResult();
            // CollectData is what opens the client in the discovery service, so it must run before
            // GetDatabases, which queries that client; the flag passed here is not otherwise acted
            // on.
            DiscoveryService.CollectData(DatabaseElementsEnum.SchemataL2);
               
            // ToList runs the lazy database listing here, inside the try, so server errors are
            // logged before being rethrown.
            foreach (var database in DiscoveryService.GetDatabases().ToList())
            {
                result.AddElement(database);
            }
            Logger.Info("End of data processing from MongoDB.");
               
            return result;
        }
        catch (Exception e)
        {
            Logger.Error($"{e.Message} {e.StackTrace}");
            throw;
        }
    }

    /// <inheritdoc />
    protected override ICartographyResult DatabaseTraverse(string databaseName)
    {
        Logger.Info("Processing data from MongoDB");
        var result = new CartographyResult();
        Logger.Debug("Processing database " + databaseName);

        // Throws InvalidOperationException before any server call when the provider has no host.
        var entryServer = DiscoveryService.GetEntryServer();
        DiscoveryService.CollectData(DatabaseElementsEnum.SchemataL2 | DatabaseElementsEnum.TablesOrViewsInformation | DatabaseElementsEnum.ColumnsInformation);
        var databaseNode = DiscoveryService.GetDatabase(databaseName);
            
        // GetSchemata yields exactly one schema named after the database, so this loop body runs
        // once per traversal.
        foreach (var schema in DiscoveryService.GetSchemata(databaseNode.Name, databaseNode.InternalIdentifiant))
        {
            // The schema argument is empty because GetTables lists collections by database; the
            // collection filters apply, and table paths extend the schema identifiant.
            var tables = DiscoveryService
                .GetTables(string.Empty, databaseNode.Name, schema.InternalIdentifiant)
                .ToList();
            foreach (var table in tables)
            {
                // The database name goes in the schema slot because GetColumns treats that
                // argument as the database; columns are the union of field names across the
                // collection's documents.
                table.AddElements(DiscoveryService.GetColumns(databaseNode.Name, table.Name, table.InternalIdentifiant));
            }

            schema.AddElements(tables);
            databaseNode.AddElement(schema);
        }
        // The database node is attached only after its whole subtree is filled, so the result
        // holds a single complete branch.
        entryServer.AddElement(databaseNode);
        result.AddElement(entryServer);
        Logger.Info("End of data processing from MongoDB");
        // The guard skips building the text summary when debug logging is off.
        if (Logger.IsDebugEnabled)
        {
            Logger.Debug("Result found : " + result.BuildTextSummary());
        }

        return result;

    }
}
