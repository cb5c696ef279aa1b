/*
 * Reads BigQuery metadata through a client from the injected provider and maps the project,
 * datasets, tables, views and columns into cartography elements. The client lives in _client:
 * CollectData and TestConnection open it, CloseConnection drops it, and each Get method that calls
 * the API throws InvalidOperationException while it is null, so CollectData must come first. Names
 * and identifiers come from the provider's project id and from the dataset and table references
 * the API returns. Hooks with no BigQuery counterpart do nothing or return null.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Connection;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;

using CalreVik.Framework.Exceptions.Technical;
using System.Diagnostics.CodeAnalysis;
using CalreVik.Connectivity.Models.Cartography.Constants;

using Google.Cloud.BigQuery.V2;


namespace CalreVik.Connectivity.BigQuery
{
    /// <summary>
    /// Discovery service for BigQuery; it reads metadata through the client API instead of an ADO
    /// connection, so the Extract overrides are left empty.
    /// </summary>
    public class BigQueryDiscoveryService : DatabaseDiscoveryServiceBase
    {
        /// <summary>
        /// Assigned once in the constructor; it is the only source of the project id and of new
        /// clients, and every method that reads ProjectId goes through it.
        /// </summary>
        private readonly BigQueryConnectionProvider? _provider;
        /// <summary>
        /// Shared by all the API-backed Get methods; it is replaced on each OpenConnection and set
        /// to null by CloseConnection.
        /// </summary>
        private BigQueryClient? _client;

        public BigQueryDiscoveryService(BigQueryConnectionProvider provider, global::NLog.ILogger logger = null)
            : base(logger)
        {
            _provider = provider;
        }

        /// <summary>
        /// Returns a result instead of throwing: any failure is recorded as a
        /// LoggingConnectivityError message, and IsConnectionOk stays false.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            ConnectionResult result = new ConnectionResult();
            try
            {
                // Builds a fresh client through the provider, replacing any client already held,
                // so a test that follows CollectData discards the client opened there.
                OpenConnection();
                if(_client != null)
                {
                    // A dataset listing request is sent to BigQuery to verify access before
                    // success is reported.
                    _client.ListDatasets().Take(1).ToList();
                    // Only reached when the listing request returned without throwing; if it
                    // throws, the close below is skipped and the client opened above stays
                    // assigned.
                    result.IsConnectionOk = true;  
                    CloseConnection();
                }
             
                        }
            catch (Exception e)
            {
                // Only the exception's message is kept, not its type or stack trace; for provider
                // failures this is the TechnicalException text, not the inner error's.
                result.ReturnMessages.Add(new GlobalConnectivityMessage
                {
                    ComplementMessage = e.Message, ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return result;
        }


        protected override void OpenConnection()
        {
            // Each call makes a new credential and client; a failure comes out as the provider's
            // TechnicalException, and _client keeps its previous value.
            _client = _provider.GetBigQueryCLient();
        }
        protected override void CloseConnection()
        {
          // Closing just drops the client reference, so any later Get call throws until the client
          // is opened again.
          _client = null;
        }
        public string? GetProjectName()
        {
            return _provider.ProjectId;
        }
        /// <summary>
        /// An iterator: none of the body runs until the result is enumerated, so the null-client
        /// check and the table request happen then, not at the call.
        /// </summary>
        public override IEnumerable<ColumnElement> GetColumns(string schema, string tableName, string parentPath)
        {
            Logger.Trace("Start creating Columns");
            // Implementation du collecteur
            if(_client == null)
            {
                throw new InvalidOperationException("No BigQuery client initialized");
            }

           
            // One metadata request for the table, addressed by the provider's project, the dataset
            // named by schema, and the table name.
            var bigQueryTable = _client.GetTable(_provider.ProjectId, schema,tableName);
            // Both null-conditional steps cover tables that declare no constraints or no primary
            // key; in those cases no column is marked as a key.
            var primaryKeys = bigQueryTable.Resource.TableConstraints?.PrimaryKey?.Columns;

            // Only top-level fields are read; nested record fields are not turned into columns.
            foreach (var column in bigQueryTable.Schema.Fields)
            {
            // A column allows nulls only when its mode is exactly NULLABLE; REQUIRED, REPEATED or
            // a missing mode all give false.
            var dataType = new SqlDataType{
                TypeName = column.Type,
                AllowsNull = column.Mode == "NULLABLE"
            };
                // Example: under DatabaseTraverse the path is "proj(BigQuery).ds.orders", so
                // column "id" gets "proj(BigQuery).ds.orders.id".
                yield return new ColumnElement()
                {
                Name = column.Name,
                PrimaryKey = primaryKeys != null && primaryKeys.Contains(column.Name),
                Description = column.Description,
                DataType = dataType,
                InternalIdentifiant = parentPath +"."+column.Name         
                };
            }
        }

        /// <summary>
        /// Works without an open client, since it reads only the provider; name and identifier are
        /// both the project id.
        /// </summary>
        public override DBServerElement GetEntryServer()
        {
           // Checks for a missing project id up front, so an empty server name never enters the
           // tree.
           if(string.IsNullOrEmpty(_provider.ProjectId))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }
             var server = new DBServerElement();
                server.Name = _provider.ProjectId;
                server.InternalIdentifiant = _provider.ProjectId ?? "";
                return server;
        }

        /// <summary>
        /// Also an iterator, so the client check and the listing run on first enumeration; the
        /// parentPath passed in is only used as the identifier prefix.
        /// </summary>
        public override IEnumerable<SchemaElement> GetSchemata(string? database, string parentPath)
        {
            Logger.Trace("Start creating databases");
           if(_client == null)
            {
                throw new InvalidOperationException("No BigQuery client initialized");
            }

            // The datasets are listed with the project the client was created for; the database
            // argument is not used.
            List<BigQueryDataset>? result = _client.ListDatasets().ToList();

           
            // ToList above has already fetched every dataset before the first one is yielded.
            foreach (var dataset in result)
                    
            {
                var schema = new SchemaElement();
                // Name and Uid are both the bare dataset id, so they are equal for every schema
                // built here.
                schema.Name = dataset.Reference.DatasetId;
                schema.Uid = dataset.Reference.DatasetId;
                // With an empty parentPath, as Discover passes, the identifier becomes
                // ".datasetId".
                schema.InternalIdentifiant = parentPath + "." +dataset.Reference.DatasetId  ;
                yield return schema;
            }
            Logger.Trace("End creating databases");
        }
        /// <summary>
        /// Not an iterator, so the client check and the dataset request run as soon as this is
        /// called.
        /// </summary>
        public override SchemaElement GetSchema(string? database, string schema, string parentPath)
        {
            Logger.Trace("Start creating database");
           if(_client == null)
            {
                throw new InvalidOperationException("No BigQuery client initialized");
            }

           // Looks up the dataset by id within the client's default project; the database argument
           // is not used.
           var dataset  = _client.GetDataset(schema);
                    
            
                var schemaResult = new SchemaElement();
                schemaResult.Name = dataset.Reference.DatasetId;
                schemaResult.Uid = dataset.Reference.DatasetId;
                schemaResult.InternalIdentifiant = parentPath + "." +dataset.Reference.DatasetId  ;
            
            return schemaResult;
        }
        
        /// <summary>
        /// Always a single-element list: in this model the project is the one and only database.
        /// </summary>
        public override IEnumerable<DatabaseElement> GetDatabases() {
        // Needs no client and makes no request. Example: project "proj" gives the identifier
        // "proj(BigQuery)", which DatabaseTraverse passes on as the schema's parent path.
        Logger.Trace("Start creating databases");
        var result = new List<DatabaseElement>();
            {
                result.Add( new DatabaseElement
                {
                    Name = _provider.ProjectId,
                    Uid = _provider.ProjectId,
                    Technology ="BigQuery",
                    InternalIdentifiant = _provider.ProjectId  +"(BigQuery)"
                });
            }
            return result;
        }

        /// <summary>
        /// Name and Uid come from the argument, but the identifier always comes from the provider's
        /// project, so every name given yields the same identifier.
        /// </summary>
        public override DatabaseElement GetDatabase(string database)
        {
            Logger.Trace("Start creating database");
           
                var result =  new DatabaseElement
                {
                    Name =database,
                    Uid = database,
                    Technology ="BigQuery",
                    InternalIdentifiant = _provider.ProjectId  +"(BigQuery)"
                };
            
            return result;
        }
        /// <summary>
        /// Lazy like the other iterators; the database argument is not read, and the dataset is
        /// fetched and its tables listed on enumeration.
        /// </summary>
        public override IEnumerable<TableElement> GetTables(string schema, string? database, string parentPath)
        {
            Logger.Trace("Start creating tables");
            if(_client == null)
            {
                throw new InvalidOperationException("No BigQuery client initialized");
            }
            // Tables and views come from the same listing, split by resource type; GetViews
            // repeats this call.
            var tablelist =  _client.GetDataset( schema).ListTables();
            foreach (var table in tablelist)
            {
                // Any resource type other than VIEW is returned as a table here.
                if(table.Resource.Type != "VIEW" ){
                var tableReturn = new TableElement();
                tableReturn.Name = table.Reference.TableId;
                // The reference's ETag is stored in Description.
                tableReturn.Description = table.Reference.ETag;
                tableReturn.ElementType = TableElementTypeEnum.Table;
                // Uid is dataset.table, which stays unique across datasets within the project.
                tableReturn.Uid = table.Reference.DatasetId  + "." + table.Reference.TableId;
                // Built from parentPath and the table id, so a table's identifier matches the
                // prefix GetColumns receives for it in DatabaseTraverse.
                tableReturn.InternalIdentifiant = parentPath +"."+table.Reference.TableId;
                yield return tableReturn;
                }
            }
            Logger.Trace("End creating tables");
        }
        
        /// <summary>
        /// Each call opens a new client whatever flags are passed; errors are logged and rethrown
        /// unchanged, so callers still see the provider's TechnicalException.
        /// </summary>
        public override void CollectData(DatabaseElementsEnum elements) {
          try
            {
                
                Logger.Trace("Open connection from database");
                this.OpenConnection();
                
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                throw;
            }
            }

        /// <summary>
        /// Mirror of GetTables with the filter inverted, so the two together cover each listed
        /// entry exactly once; it sends its own dataset and listing requests.
        /// </summary>
        public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
        {
            Logger.Trace("Start creating View");
            if(_client == null)
            {
                throw new InvalidOperationException("No BigQuery client initialized");
            }
            var tablelist =  _client.GetDataset( schema).ListTables();
            foreach (var table in tablelist)
            {
                if(table.Resource.Type == "VIEW" ){
                var view = new ViewElement();
                view.Name = table.Reference.TableId;
                view.Description = table.Reference.ETag;
                view.ElementType = TableElementTypeEnum.View;
                view.Uid = table.Reference.DatasetId  + "." + table.Reference.TableId;
                view.InternalIdentifiant = parentPath +"."+table.Reference.TableId;
                yield return view;
                }
            }
            Logger.Trace("End creating View");
        }

        /// <summary>
        /// The Extract hooks are empty because every element is built on demand by the Get methods
        /// above.
        /// </summary>
        protected override void ExtractColumns()
        {
        }
        protected override void ExtractDatabases()
        {
        }
        protected override void ExtractTables()
        {
        }

        public override DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns null rather than an empty sequence; the procedure, constraint, synonym, task,
        /// stream and DB link getters and the two entry getters below do the same, so callers must
        /// check for null.
        /// </summary>
        public override IEnumerable<FunctionElement>? GetFunctions(string schema, string parentPath)
        {
            return null;
        }
        public override IEnumerable<StoredProcedureElement>? GetStoredProcedures(string schema, string parentPath)
        {
            return null;
        }
        public override IEnumerable<ConstraintElementBase>? GetConstraints(string? schema, string? table, string? parentPath)
        {
            return null;
        }
        public override DatabaseElement? GetEntryDatabase()
        {
            return null;
        }
        public override SchemaElement? GetEntryResearchSchema()
        {
            return null;
        }
        public override IEnumerable<SynonymElement>? GetSynonyms(string? database, string parentPath)
        {

            return null;
        }
        public override IEnumerable<TasksElement>? GetTasks(string schema, string? database, string parentPath)
        {
            return null;
        }
        public override IEnumerable<StreamElement>? GetStreams(string schema, string? database, string parentPath)
        {
            return null;
        }
        public override IEnumerable<DBLinkElement>? GetDBLinks(string parentPath)
        {
            return null;
        }
        /// <summary>
        /// Empty for the same reason as the other Extract hooks: views are read on demand by
        /// GetViews.
        /// </summary>
        protected override void ExtractViews()
        {
        }
        protected override void ExtractFunctions()
        {
        }
        protected override void ExtractStoredProcedures()
        {
        }
        protected override void ExtractSchemata()
        {
        }
        protected override void ExtractConstraints()
        {
        }
        protected override void ExtractSynonym()
        {
        }
        protected override void ExtractDBLink()
        {
        }
    }
}
