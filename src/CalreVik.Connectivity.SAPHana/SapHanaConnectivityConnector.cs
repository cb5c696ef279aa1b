/*
 * Runs SAP HANA discovery for the connector layer by handing every step to the injected discovery
 * service and building a result tree from what it returns. TestConnection and Discover log any
 * exception with its stack trace and rethrow it unchanged, so callers still see the failure.
 * Discover asks the service to collect database-level data, then adds each database to a flat
 * result. DatabaseTraverse collects every schema-level element type in one call, then nests
 * tables, views, functions and procedures under each schema, schemas under the database and the
 * database under the server entry. Each collection call has to run before the Get calls that read
 * its data.
 */
namespace CalreVik.Connectivity.SAPHana;

using System;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using System.Linq;

/// <summary>
/// Connector for SAPHana connections
/// </summary>
public class SapHanaConnectivityConnector : DatabaseConnectivityConnectorBase
{
    public SapHanaConnectivityConnector(IDatabaseDiscoveryService discoveryService, Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null)
        : base(discoveryService, parameters, logger)
    {
    }

    /// <inheritdoc />
    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from SAP Hana");
            return this.DiscoveryService.TestConnection();
        }
        catch (Exception ex)
        {
            Logger.Error(ex.Message + " " + ex.StackTrace);
            throw;
        }
    }

    /// <inheritdoc />
    public override ICartographyResult Discover()
    {
        try
        {
            Logger.Info("Processing data from SAP Hana");
            var result = new CartographyResult();

            // Only the database element type is requested, and that is the data the GetDatabases
            // call below reads.
            this.DiscoveryService.CollectData(DatabaseElementsEnum.DATABASE);

            // ToList runs the service's lazy sequence once, before the loop adds each database to
            // the result.
            var databases = this.DiscoveryService.GetDatabases().ToList();
            Logger.Debug("Processing project and parameter");
            foreach (var database in databases)
            {
                result.AddElement(database);
            }

            Logger.Info("End of data processing from SAP Hana.");
            return result;
        }
        catch (Exception ex)
        {
            Logger.Error(ex.Message + " " + ex.StackTrace);
            throw;
        }
    }

    /// <inheritdoc />
    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    protected override ICartographyResult DatabaseTraverse(string databaseName)
    {
        Logger.Info("Processing data from SAP Hana");
        var result = new CartographyResult();

        // GetEntryServer throws when the provider has no server name, which stops the traversal
        // before any data is collected.
        var serverEntry = this.DiscoveryService.GetEntryServer();
        Logger.Debug("Processing database " + databaseName);
        // One combined flag set asks for every element type the schema loop reads: tables, views,
        // functions, procedures and columns, plus key and constraint data.
        this.DiscoveryService.CollectData(DatabaseElementsEnum.SCHEMA | DatabaseElementsEnum.STORED_PROCEDURE | DatabaseElementsEnum.FUNCTION | DatabaseElementsEnum.TABLE | DatabaseElementsEnum.VIEW |
                DatabaseElementsEnum.COLUMN | DatabaseElementsEnum.REFERENCECONSTRAINT | DatabaseElementsEnum.CHECKCONSTRAINT |
                DatabaseElementsEnum.PRIMARYKEY | DatabaseElementsEnum.UNIQUEKEY | DatabaseElementsEnum.DEFAULTCONSTRAINT);
        // GetDatabase takes the first row matching the name, so an unknown name throws here.
        var database = this.DiscoveryService.GetDatabase(databaseName);
        foreach (var schema in this.DiscoveryService.GetSchemata(database.Name, database.InternalIdentifiant))
        {
            // An empty database name is passed, so tables are selected by schema name alone.
            var tables = this.DiscoveryService.GetTables(schema.Name, string.Empty, schema.InternalIdentifiant).ToList();
            var views = this.DiscoveryService.GetViews(schema.Name, schema.InternalIdentifiant).ToList();
            var functions = this.DiscoveryService.GetFunctions(schema.Name, schema.InternalIdentifiant).ToList();
            var storedProcedures = this.DiscoveryService.GetStoredProcedures(schema.Name, schema.InternalIdentifiant).ToList();
            // Columns are attached to each table and view before those are added to the schema, so
            // the schema receives complete elements.
            foreach (var table in tables)
            {
                // Columns are filtered by schema name and parent name.
                table.AddElements(this.DiscoveryService.GetColumns(schema.Name, table.Name, table.InternalIdentifiant));
            }

            foreach (var viewElement in views)
            {
                viewElement.AddElements(this.DiscoveryService.GetColumns(schema.Name, viewElement.Name, viewElement.InternalIdentifiant));
            }

            schema.AddElements(tables);
            schema.AddElements(views);
            schema.AddElements(functions);
            schema.AddElements(storedProcedures);
            database.AddElement(schema);
        }

        // The result holds one root, the server element, with this database and all of its schemas
        // nested under it.
        serverEntry.AddElement(database);
        result.AddElement(serverEntry);

        Logger.Info("End of data processing from SAP Hana");

        // The guard skips building the text summary when debug logging is off.
        if (Logger.IsDebugEnabled)
        {
            Logger.Debug("Result found : " + result.BuildTextSummary());
        }

        return result;
    }
}
