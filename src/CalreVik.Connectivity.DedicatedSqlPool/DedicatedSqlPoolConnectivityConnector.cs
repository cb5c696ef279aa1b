/*
 * Maps a dedicated SQL pool into a cartography result by passing every query to the injected
 * discovery service. Discover gathers only database-level data and returns a flat list of
 * databases, while DatabaseTraverse gathers everything and builds a server, database, schema and
 * object tree. TestConnection and Discover log any exception with its stack trace and rethrow it.
 * ExtendDiscover returns an empty result.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using System;
using System.Linq;

namespace CalreVik.Connectivity.DedicatedSqlPool;

public class DedicatedSqlPoolConnectivityConnector : DatabaseConnectivityConnectorBase
{
    public DedicatedSqlPoolConnectivityConnector(IDatabaseDiscoveryService discoveryService, ConnectivityParameters parameters, NLog.ILogger logger = null)
        : base(discoveryService, parameters, logger)
    {
    }

    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        return new CartographyResult();
    }

    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from DedicatedSqlPool");
            // The connection result comes straight from the discovery service and is not checked
            // here.
            return DiscoveryService.TestConnection();
        }
        catch (Exception exception)
        {
            //log exception
            var msg = exception.Message + " " + exception.StackTrace;
            // The bare throw after logging keeps the original exception and stack trace for the
            // caller.
            Logger.Error(msg);
            //throw exception
            throw;
        }
    }

    public override ICartographyResult Discover()
    {
        try
        {
            Logger.Info("Processing data from DedicatedSqlPool");
            var result = new CartographyResult();

            // CollectData must run before GetDatabases so the service has data to return; only the
            // Database kind is requested here, unlike DatabaseTraverse, which asks for All.
            DiscoveryService.CollectData(DatabaseElementsEnum.Database);

            // Each database becomes its own top-level element of the result, so an empty list
            // gives an empty result.
            var databaseNames = DiscoveryService.GetDatabases().ToList();

            Logger.Debug("Processing project and parameter");
            foreach (var databaseName in databaseNames)
            {
                result.AddElement(databaseName);
            }

            Logger.Info("End of data processing from DedicatedSqlPool");

            return result;
        }
        catch (Exception exception)
        {
            //log exception
            var msg = exception.Message + " " + exception.StackTrace;
            Logger.Error(msg);
            //throw exception
            throw;
        }
    }

    /// <summary>
    /// Gathers all element kinds, then fills the named database one schema at a time; the database
    /// is attached to the server only after every schema is complete, and the server is the only
    /// element added to the result.
    /// </summary>
    protected override ICartographyResult DatabaseTraverse(string databaseName)
    {
        Logger.Info("Processing data from DedicatedSqlPool");
        var result = new CartographyResult();

        var server = DiscoveryService.GetEntryServer();
        var researchSchema = DiscoveryService.GetEntryResearchSchema();

        Logger.Debug($"Processing database {databaseName}");

        //Extract data from databases
        DiscoveryService.CollectData(DatabaseElementsEnum.All);
        var database = DiscoveryService.GetDatabase(databaseName);

        //Extract data from schemas
        var schemas = DiscoveryService.GetSchemata(database.Name, database.InternalIdentifiant);
        foreach (var schema in schemas)
        {
            //Extract data from database
            var tables = DiscoveryService.GetTables(schema.Uid, "", schema.InternalIdentifiant).ToList();
            var views = DiscoveryService.GetViews(schema.Uid, schema.InternalIdentifiant).ToList();
            var synonyms = DiscoveryService.GetSynonyms(schema.Uid, schema.InternalIdentifiant).ToList();
            var functions = DiscoveryService.GetFunctions(schema.Uid, schema.InternalIdentifiant).ToList();
            var storedProcedures = DiscoveryService.GetStoredProcedures(schema.Uid, schema.InternalIdentifiant).ToList();

            //Extract data from tables
            foreach (var table in tables)
            {
                // Columns are attached to each table or view before it goes into the schema.
                table.AddElements(DiscoveryService.GetColumns("", table.Uid, table.InternalIdentifiant));
            }

            foreach (var view in views)
            {
                view.AddElements(DiscoveryService.GetColumns("", view.Uid, view.InternalIdentifiant));
            }

            //Construction of schema elements hierarchy
            schema.AddElements(tables);
            schema.AddElements(views);
            schema.AddElements(synonyms);
            schema.AddElements(functions);
            schema.AddElements(storedProcedures);

            database.AddElement(schema);
        }

        //Giving database to server and server to result
        server.AddElement(database);
        result.AddElement(server);
        Logger.Info("End of data processing from DedicatedSqlPool");
        // The check skips building the summary string when debug logging is off.
        if (Logger.IsDebugEnabled)
        {
            Logger.Debug("Result found : " + result.BuildTextSummary());
        }
        return result;
    }
}
