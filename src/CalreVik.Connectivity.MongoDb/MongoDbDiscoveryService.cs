/*
 * Discovers the structure of a MongoDB deployment for the cartography base class by querying a
 * MongoClient built from the connection provider. CollectData and TestConnection both open a
 * client into the shared _client field; the Get methods then query that field directly, mapping
 * databases to database and schema elements, collections to tables and document field names to
 * untyped columns. TestConnection disposes the client in its finally block. Collection listing
 * applies ElementInSchema include and exclude filters, turned into case-insensitive anchored regex
 * queries on collection names.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using MongoDB.Bson;
using MongoDB.Driver;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;

namespace CalreVik.Connectivity.MongoDb;

public class MongoDbDiscoveryService : DatabaseDiscoveryServiceBase
{
    /// <summary>
    /// Field of a command reply that signals success; a successful ping reply carries ok equal to
    /// 1.
    /// </summary>
    private const string MongoDbOk = "ok";

    private readonly MongoDbConnectionProvider _dbConnectionProvider;

    /// <summary>
    /// Replaced by each OpenConnection and disposed by CloseConnection; the Get methods dereference
    /// it, so CollectData has to run before them.
    /// </summary>
    private MongoClient _client;

    public MongoDbDiscoveryService(MongoDbConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
        : base(logger)
    {
        _dbConnectionProvider = dbConnectionProvider;
    }


    /// <inheritdoc />
    public override IConnectionResult TestConnection()
    {
        // Failures do not propagate: a reply without ok equal to 1 and any exception both become a
        // message keyed LoggingConnectivityError.
        var testResult = new ConnectionResult();
        try
        {
            OpenConnection();

            // Get the database API
            var database = _client.GetDatabase("admin");

            // Execute the command
            var commandResult = database.RunCommand<BsonDocument>(new BsonDocument("ping", 1));
            // Contains is checked first because indexing a BsonDocument by a missing name throws.
            if (commandResult.Contains(MongoDbOk) && commandResult[MongoDbOk] == 1)
            {
                testResult.IsConnectionOk = true;
            }
            else
            {
                // The raw reply document is placed in the message so the unexpected answer is
                // visible.
                testResult.ReturnMessages.Add(new GlobalConnectivityMessage
                    { ComplementMessage = $"Ping command did not return ok:1, {commandResult}", ScheduleMessageKey = "LoggingConnectivityError" });
            }
        }
        catch (Exception e)
        {
            Logger.Error(e.Message);
            // Messages are capped at 1000 characters plus '...'; e.g. a 1500-character message
            // keeps its first 1000 characters.
            var message = e.Message.Length > 1000 ? e.Message[..1000] + "..." : e.Message;
            testResult.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = message, ScheduleMessageKey = "LoggingConnectivityError" });
        }

        finally
        {
            // Runs on every path, so after TestConnection the shared client is disposed and
            // CollectData must open a new one before any Get call.
            CloseConnection();
        }

        return testResult;
    }

    /// <inheritdoc />
    public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
    {
        // Because the method is an iterator, this query runs on first enumeration; schema is used
        // as the database and table as the collection, and every document of the collection is
        // loaded.
        var documents = _client.GetDatabase(schema).GetCollection<BsonDocument>(table).Find(new BsonDocument()).ToList();

        // Gather unique keys across all documents (columns)
        var columns = new HashSet<string>();
        foreach (var document in documents)
        {
            foreach (var element in document.Elements)
            {
                // The set keeps one entry per top-level field name, so documents {a:1,b:{c:2}} and
                // {a:3,d:4} give the columns a, b and d; nested fields are not expanded.
                columns.Add(element.Name);
            }
        }

        // Return the columns as metadata (since MongoDB is schemaless)
        foreach (var column in columns)
        {
            var columnElement = new ColumnElement();
            columnElement.Name = column;
            // Column paths extend the table path, e.g. 'cluster0.sales(MongoDB).sales.orders' plus
            // field 'total' gives 'cluster0.sales(MongoDB).sales.orders.total'.
            columnElement.Uid = parentPath + "." + column;
            columnElement.InternalIdentifiant = parentPath + "." + column;
            columnElement.DataType = new SqlDataType(); // Data isn't typed, so we return a generic result
            yield return columnElement;
        }
    }

    /// <inheritdoc />
    public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
    {
        // The server applies the include and exclude filter to collection names, and ToList
        // fetches all matching names before the first yield.
        var collections = _client.GetDatabase(database).ListCollectionNames(GetCollectionsByPatterns()).ToList();
        foreach (var collection in collections)
        {
            // The path extends the schema identifiant, e.g. 'cluster0.sales(MongoDB).sales' and
            // collection 'orders' give 'cluster0.sales(MongoDB).sales.orders'.
            var path = parentPath + "." + collection;
            var tableElement = new TableElement();
            tableElement.Name = collection;
            tableElement.Description = string.Empty;
            tableElement.ElementType = TableElementTypeEnum.Table;
            tableElement.Uid = path;
            tableElement.InternalIdentifiant = path;
            yield return tableElement;
        }
    }


    /// <inheritdoc />
    public override DatabaseElement GetDatabase(string database)
    {
        // Uses the same identifiant format as GetDatabases, e.g. server 'cluster0' and database
        // 'sales' give 'cluster0.sales(MongoDB)', so nodes from both methods carry equal
        // identifiers.
        var globalIdentifiant =
            $"{_dbConnectionProvider.Server}.{database}(MongoDB)";
        var cartographyTreeElement = new DatabaseElement();
        cartographyTreeElement.Name = database;
        cartographyTreeElement.Technology = "MongoDB";
        cartographyTreeElement.Uid = globalIdentifiant;
        cartographyTreeElement.InternalIdentifiant = globalIdentifiant;
        return cartographyTreeElement;
    }

    /// <inheritdoc />
    public override IEnumerable<DatabaseElement> GetDatabases()
    {
        // Only names are listed; each becomes a database element with no children.
        var databases = _client.ListDatabaseNames().ToList();
        foreach (var database in databases)
        {
            var globalIdentifiant =
                $"{_dbConnectionProvider.Server}.{database}(MongoDB)";
            var cartographyTreeElement = new DatabaseElement();
            cartographyTreeElement.Name = database;
            cartographyTreeElement.Description = string.Empty;
            cartographyTreeElement.Uid = globalIdentifiant;
            cartographyTreeElement.InternalIdentifiant = globalIdentifiant;
            yield return cartographyTreeElement;
        }
    }

    /// <inheritdoc />
    public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
    {
        // MongoDB has no schema level, so exactly one schema named after the database fills that
        // tree level, with path parentPath + '.' + database.
        var schemaElement = new SchemaElement();
        schemaElement.Name = database;
        schemaElement.InternalIdentifiant = parentPath + "." + database;
        yield return schemaElement;
    }

    /// <inheritdoc />
    public override DBServerElement GetEntryServer()
    {
        // The host is the root node's name and identifiant, so an empty host stops the traversal
        // here.
        if (string.IsNullOrEmpty(_dbConnectionProvider.Server))
        {
            throw new InvalidOperationException("No entry server specified in connection");
        }
        var serverElement = new DBServerElement();
        serverElement.Name = _dbConnectionProvider.Server;
        serverElement.InternalIdentifiant = _dbConnectionProvider.Server;
        return serverElement;
    }

    /// <inheritdoc />
    public override void CollectData(DatabaseElementsEnum elements)
    {
        // Nothing is pre-collected whatever flags are passed; opening the client is enough because
        // the Get methods query the server when enumerated.
        OpenConnection();
    }

    /// <inheritdoc />
    protected override void OpenConnection()
    {
        try
        {
            // A new client is built on every call and stored in _client.
            var uri = _dbConnectionProvider.GetConnectionString();

            if (string.IsNullOrEmpty(uri))
            {
                throw new InvalidOperationException("Connection URI cannot be null or empty.");
            }

            // Set the ServerApi field of the settings object to Stable API version 1
            var settings = MongoClientSettings.FromConnectionString(uri);
            settings.ServerApi = new ServerApi(ServerApiVersion.V1);
            _client = new MongoClient(settings);
        }
        catch (Exception e)
        {
            // Any failure, including an unparsable URI rejected by FromConnectionString, is
            // wrapped with the ConnectivityOpeningConnectionError code and keeps the original as
            // inner exception.
            throw new TechnicalException(TechnicalExceptionCodesEnum.ConnectivityOpeningConnectionError, "An error has occured during the MongoDB connection opening", e);
        }
    }

    /// <inheritdoc />
    protected override void CloseConnection()
    {
        // The null-conditional call makes closing before any open a no-op.
        _client?.Dispose();
    }

    /// <summary>
    /// Turns wildcard patterns into {name: /regex/i} filter documents; null or empty input gives an
    /// empty list, which the caller treats as no constraint. E.g. ' Order*' is trimmed to 'Order*',
    /// escaped to 'Order\*', rewritten to 'Order.*' and anchored as ^Order.*$, matching 'orders'
    /// but not 'myorders'.
    /// </summary>
    private static List<BsonDocument> BuildRegexDocuments(string[] patterns)
    {
        var result = new List<BsonDocument>();

        if (patterns == null || patterns.Length == 0)
        {
            return result;
        }

        foreach (var rawPattern in patterns)
        {
            // Escape special regex chars except '*'; convert '*' to '.*' and anchor to full name
            var escaped = Regex.Escape(rawPattern.Trim())
                .Replace("\\*", ".*");

            // use case-insensitive regex match
            var regex = "^" + escaped + "$";

            result.Add(new BsonDocument("name",
                new BsonRegularExpression(regex, "i")));
        }

        return result;
    }

    private ListCollectionNamesOptions GetCollectionsByPatterns()
    {
        // Only the first filter whose key starts with ElementInSchema and ends with Include is
        // used, split on ';' without empty entries, e.g. 'cust*;;orders' gives 'cust*' and
        // 'orders'; with no such key the result is null.
        var includePatterns = ConnectivityFilters.Where(f =>
            f.Key.StartsWith("ElementInSchema") && f.Key.EndsWith("Include"))
            .Select(f => f.Value.Split(';', StringSplitOptions.RemoveEmptyEntries)).FirstOrDefault();


        var excludePatterns = ConnectivityFilters.Where(f =>
            f.Key.StartsWith("ElementInSchema") && f.Key.EndsWith("Exclude"))
            .Select(f => f.Value.Split(';', StringSplitOptions.RemoveEmptyEntries)).FirstOrDefault();

        var includeDocuments = BuildRegexDocuments(includePatterns);
        var excludeDocuments = BuildRegexDocuments(excludePatterns);

        BsonDocument filter;

        // Include alone keeps names matching any pattern ($or), exclude alone drops names matching
        // any ($nor), both are combined with $and, and with neither the empty filter lists every
        // collection. E.g. include 'cust*' with exclude '*tmp' keeps 'customers' but drops
        // 'cust_tmp'.
        if (includeDocuments.Any() && excludeDocuments.Any())
        {
            const string andKey = "$and";
            var andOperator = new BsonArray
            {
                new BsonDocument("$or", new BsonArray(includeDocuments)),
                new BsonDocument("$nor", new BsonArray(excludeDocuments))
            };
            filter = new BsonDocument(andKey, andOperator);
        }
        else if (includeDocuments.Any())
        {
            filter = new BsonDocument("$or", new BsonArray(includeDocuments));
        }
        else if (excludeDocuments.Any())
        {
            filter = new BsonDocument("$nor", new BsonArray(excludeDocuments));
        }
        else
        {
            filter = new BsonDocument();
        }

        var options = new ListCollectionNamesOptions { Filter = filter };

        return options;
    }

    // A MongoDB server holds databases of collections only: CollectData just opens the client and
    // the Get calls query it directly, so the extraction steps and the other element kinds are empty.
    protected override void ExtractColumns() { }
    protected override void ExtractViews() { }
    protected override void ExtractFunctions() { }
    protected override void ExtractStoredProcedures() { }
    protected override void ExtractDatabases() { }
    protected override void ExtractSchemata() { }
    protected override void ExtractTables() { }
    protected override void ExtractConstraints() { }
    protected override void ExtractSynonym() { }
    protected override void ExtractDBLink() { }

    public override IEnumerable<ViewElement> GetViews(string schema, string parentPath) => [];
    public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath) => [];
    public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath) => [];
    public override IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath) => [];
    public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath) => [];
    public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath) => [];
    public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath) => [];
    public override IEnumerable<DBLinkElement> GetDBLinks(string parentPath) => [];
    /// <summary>
    /// There is no entry database or research schema, so these return null rather than an element.
    /// </summary>
    public override DatabaseElement GetEntryDatabase() => null;
    public override SchemaElement GetEntryResearchSchema() => null;

    public override SchemaElement GetSchema(string database, string schema, string parentPath)
    {
        // Built from the arguments alone without a server call, using the same path rule as
        // GetSchemata.
        return new SchemaElement { Name = schema, InternalIdentifiant = parentPath + "." + schema };
    }

    /// <summary>
    /// Collections are not read through ADO.NET, so there is no adapter to preview them with.
    /// </summary>
    public override DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
    {
        throw new NotSupportedException("MongoDB collections have no SQL adapter");
    }
}
