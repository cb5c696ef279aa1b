/*
 * Maps a report server catalogue into cartography elements. CollectData runs two queries on the
 * Catalog table over the open connection and keeps the rows in one DataSet; every later lookup
 * reads that DataSet, not the database. OpenConnection must run before CollectData, and
 * CollectData before GetRepositories, GetRepository and GetDocuments, which throw while the Folder
 * table is missing. Repositories are built recursively from ParentID links, each folder carrying
 * its subfolders and reports. When content was loaded, a report's definition is decoded and
 * AnalyzeReport turns it into data sources, queries and semantic layers attached to the report.
 */
using System.Data;
using System.Text;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical.Connectivity;
using Microsoft.Data.SqlClient;
using NLog;

namespace CalreVik.Connectivity.SSRS
{
    /// <summary>
    /// Discovers the folders and reports of a Reporting Services catalogue by reading the report
    /// server database (table Catalog), and reads each report definition (.rdl) through ReportXml.
    /// </summary>
    public class SSRSDiscoveryService : ReportingDiscoveryServiceBase
    {
        /// <summary>
        /// Names of the DataTables that CollectData fills in the DataSet; they are not database
        /// tables.
        /// </summary>
        private const string FolderTable = "Folder";
        private const string ReportTable = "Report";

        private readonly SqlServerConnectionProvider _dbConnectionProvider;
        /// <summary>
        /// Set by OpenConnection and used by Fill; CloseConnection tolerates it still being null.
        /// </summary>
        private SqlConnection _dbConnection;
        /// <summary>
        /// Cache of the catalogue rows, null until the first CollectData and replaced by each later
        /// call.
        /// </summary>
        private DataSet _dataSet;

        public SSRSDiscoveryService(SqlServerConnectionProvider dbConnectionProvider, ILogger logger, ISqlParserService sqlParserService) : base(logger, sqlParserService)
        {
            _dbConnectionProvider = dbConnectionProvider;
        }

        public override void OpenConnection()
        {
            Logger.Info("Opening connection to SSRS");
            try
            {
                _dbConnection = (SqlConnection)_dbConnectionProvider.GetConnection();
                _dbConnection.Open();
            }
            catch (Exception ex)
            {
                // Any failure while getting or opening the connection is wrapped, keeping the
                // cause as the inner exception.
                throw new ConnectivityConnectionException("SSRS", "An error has occured during the SSRS connection opening", ex);
            }
        }

        public override void CloseConnection()
        {
            _dbConnection?.Close();
        }

        public override IConnectionResult TestConnection()
        {
            var result = new ConnectionResult();
            try
            {
                OpenConnection();
                // IsConnectionOk stays false unless the connection reports Open. Any exception
                // becomes a returned message instead of propagating.
                if (_dbConnection.State == ConnectionState.Open)
                {
                    result.IsConnectionOk = true;
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                result.ReturnMessages.Add(new GlobalConnectivityMessage
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }
            return result;
        }

        /// <summary>
        /// Loads the folders (Catalog type 1) and reports (type 2); the report definitions are read
        /// only when DocumentContent is asked for.
        /// </summary>
        public void CollectData(DatabaseElementsEnum elements)
        {
            // A fresh DataSet on each call, so a second call reloads the rows rather than
            // appending to them.
            _dataSet = new DataSet();
            var withContent = elements.HasFlag(DatabaseElementsEnum.DocumentContent);
            Fill(FolderTable, "SELECT ItemID, ParentID, Name, Path FROM Catalog WHERE Type = 1");
            // The Content column holds the raw definition bytes and is selected only on request.
            // Without DocumentContent, the later analysis returns no elements.
            Fill(ReportTable, "SELECT ItemID, ParentID, Name, Path, Description, CreationDate, ModifiedDate"
                + (withContent ? ", Content" : "") + " FROM Catalog WHERE Type = 2");
        }

        private void Fill(string table, string query)
        {
            using var adapter = new SqlDataAdapter(query, _dbConnection);
            // The adapter names the DataTable after the table argument, takes its columns from the
            // query result, and uses the connection opened by OpenConnection.
            adapter.Fill(_dataSet, table);
        }

        /// <summary>
        /// The top-level folders, those right under the catalogue root (Path "/name").
        /// </summary>
        public override IEnumerable<RepositoryElement> GetRepositories()
        {
            EnsureLoaded();
            // Keeps paths whose only '/' is the first character. "/Finance" is kept;
            // "/Finance/Monthly" is not, because its last '/' is at index 8.
            return _dataSet.Tables[FolderTable].Rows.Cast<DataRow>()
                .Where(r => r["Path"].ToString().LastIndexOf('/') == 0)
                .Select(BuildRepository)
                .ToList();
        }

        public override RepositoryElement GetRepository(string repositoryName)
        {
            EnsureLoaded();
            // The match is on the ItemID text; returns null when no folder matches.
            var row = _dataSet.Tables[FolderTable].Rows.Cast<DataRow>().FirstOrDefault(r => r["ItemID"].ToString() == repositoryName);
            return row == null ? null : BuildRepository(row);
        }

        private void EnsureLoaded()
        {
            // Only the folder table is checked, since CollectData fills the Report table in the
            // same call.
            if (_dataSet == null || !_dataSet.Tables.Contains(FolderTable))
            {
                throw new InvalidOperationException("Folder data have not been loaded");
            }
        }

        private RepositoryElement BuildRepository(DataRow folder)
        {
            // ItemID as text is the key that the children's ParentID values are compared with.
            var id = folder["ItemID"].ToString();
            var repository = new RepositoryElement
            {
                Name = folder["Name"].ToString(),
                Uid = id,
                Url = folder["Path"].ToString(),
                InternalIdentifiant = "SSRS" + folder["Path"]
            };
            // Recursion on ParentID. Each folder scans the whole folder table and the whole report
            // table for its children, so the work grows with the number of folders times the
            // number of rows.
            foreach (var child in _dataSet.Tables[FolderTable].Rows.Cast<DataRow>().Where(r => r["ParentID"].ToString() == id))
            {
                repository.AddElement(BuildRepository(child));
            }
            foreach (var report in _dataSet.Tables[ReportTable].Rows.Cast<DataRow>().Where(r => r["ParentID"].ToString() == id))
            {
                repository.AddElement(BuildDocument(report));
            }
            return repository;
        }

        /// <summary>
        /// Description and both dates use 'as', so a database NULL (DBNull) becomes null instead of
        /// throwing.
        /// </summary>
        private static DocumentElement BuildDocument(DataRow report)
        {
            return new DocumentElement
            {
                Name = report["Name"].ToString(),
                Uid = report["ItemID"].ToString(),
                Path = report["Path"].ToString(),
                Description = report["Description"] as string,
                CreatedAt = report["CreationDate"] as DateTime?,
                UpdatedAt = report["ModifiedDate"] as DateTime?,
                Technology = "SSRS",
                InternalIdentifiant = "SSRS" + report["Path"]
            };
        }

        /// <summary>
        /// Reads the definition of the report and returns its data sources and one semantic layer
        /// per dataset; the queries are attached to the report.
        /// </summary>
        public IEnumerable<ICartographyElement> GetSemanticLayerAndMoreDocumentInformation(DocumentElement report)
        {
            // Finds the stored row by the report's Uid, which BuildDocument set to the ItemID.
            var row = _dataSet.Tables[ReportTable].Rows.Cast<DataRow>().FirstOrDefault(r => r["ItemID"].ToString() == report.Uid);
            // Returns an empty list when the report is unknown, when content was not loaded, or
            // when the stored value is NULL.
            if (row == null || !row.Table.Columns.Contains("Content") || row["Content"] is not byte[] content)
            {
                return new List<ICartographyElement>();
            }
            // Decodes the bytes as UTF-8. A leading byte order mark, which GetString keeps as
            // U+FEFF, is removed before the XML is parsed.
            return AnalyzeReport(report, Encoding.UTF8.GetString(content).TrimStart('\uFEFF'));
        }

        /// <summary>
        /// Turns a report definition into data sources, queries and semantic layers. A definition
        /// that cannot be read leaves a warning on the report.
        /// </summary>
        public List<ICartographyElement> AnalyzeReport(DocumentElement report, string reportDefinition)
        {
            var elements = new List<ICartographyElement>();
            ReportXml.Report definition;
            try
            {
                definition = ReportXml.GetReportXml(reportDefinition);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Not possible to read the definition of the report " + report.Name);
                // A parse failure is logged and flagged with DocumentAnalysisError. The report
                // then yields no elements rather than stopping the run.
                report.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("DocumentAnalysisError", ""));
                return elements;
            }

            var datasources = new Dictionary<string, DatasourceElement>();
            // A missing DataSources section counts as an empty list; data sets and fields below
            // are handled the same way.
            foreach (var source in definition.DataSources?.DataSource ?? new List<ReportXml.DataSource>())
            {
                var datasource = new DatasourceElement
                {
                    Name = source.Name,
                    Uid = report.Uid + "@" + source.Name,
                    ConnectionString = source.ConnectionProperties?.ConnectString ?? source.DataSourceReference,
                    Extension = source.ConnectionProperties?.DataProvider,
                    CredentialRetrieval = source.ConnectionProperties?.IntegratedSecurity,
                    InternalIdentifiant = report.InternalIdentifiant + "." + source.Name
                };
                // Indexed by name so that data sets can find their source; with a repeated name
                // the last entry wins.
                datasources[source.Name] = datasource;
                report.AddElement(datasource);
                elements.Add(datasource);
            }

            foreach (var dataSet in definition.DataSets?.DataSet ?? new List<ReportXml.DataSet>())
            {
                var query = new QueryElement
                {
                    Name = dataSet.Name,
                    Uid = report.Uid + "@" + dataSet.Name,
                    Sql = dataSet.Query?.CommandText,
                    Technology = "SSRS",
                    InternalIdentifiant = report.InternalIdentifiant + "." + dataSet.Name
                };
                // The layer shares the query's Uid and identifier, so each data set yields a pair
                // keyed alike: report Uid "R1" and data set "Sales" both give "R1@Sales".
                var semanticLayer = new SemanticLayerElement
                {
                    Name = dataSet.Name,
                    Uid = query.Uid,
                    Definition = dataSet.Query?.CommandText,
                    SemanticLayerType = "SSRS",
                    Technology = "SSRS",
                    InternalIdentifiant = query.InternalIdentifiant
                };
                foreach (var field in dataSet.Fields?.Field ?? new List<ReportXml.Field>())
                {
                    var semanticLayerObject = new SemanticLayerObjectElement
                    {
                        Name = field.Name,
                        Uid = query.Uid + "." + field.Name,
                        FormuleSelect = field.DataField,
                        TypeObject = field.TypeName,
                        SemanticLayer = semanticLayer,
                        Technology = "SSRS",
                        InternalIdentifiant = query.InternalIdentifiant + "." + field.Name
                    };
                    // The same field object is added to both the layer and the query, so the two
                    // hold one shared instance.
                    semanticLayer.AddElement(semanticLayerObject);
                    query.AddElement(semanticLayerObject);
                }
                // Links the layer to its source by name; a missing or unknown name leaves
                // ServerName unset.
                if (dataSet.Query?.DataSourceName != null && datasources.TryGetValue(dataSet.Query.DataSourceName, out var datasource))
                {
                    semanticLayer.ServerName = datasource.ConnectionString;
                }
                report.AddElement(query);
                report.AddElement(semanticLayer);
                // Only data sources and semantic layers are returned; the queries are reachable
                // only through the report.
                elements.Add(semanticLayer);
            }
            return elements;
        }

        public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null)
        {
            EnsureLoaded();
            // A null or empty repositoryUid returns every report in the catalogue, not only the
            // top-level ones.
            return _dataSet.Tables[ReportTable].Rows.Cast<DataRow>()
                .Where(r => string.IsNullOrEmpty(repositoryUid) || r["ParentID"].ToString() == repositoryUid)
                .Select(BuildDocument)
                .ToList();
        }

        public override DocumentElement GetDocument(string documentName)
        {
            // Matches on Name across all folders, so with duplicate names the first row loaded
            // wins.
            return GetDocuments().FirstOrDefault(d => d.Name == documentName);
        }

        public override IEnumerable<WorksheetElement> GetWorksheets(string documentName)
        {
            throw new NotImplementedException();
        }

        public override WorksheetElement GetWorksheet(string documentName, string worksheetName)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DatasourceElement> GetDatasources()
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<UserElement> GetUsers()
        {
            throw new NotImplementedException();
        }

        public override ServerElement GetEntryServer()
        {
            throw new NotImplementedException();
        }

        public override RepositoryElement GetEntrySite()
        {
            throw new NotImplementedException();
        }
    }
}
