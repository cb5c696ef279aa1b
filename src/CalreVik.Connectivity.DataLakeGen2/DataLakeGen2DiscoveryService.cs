/*
 * Implements the database discovery contract for Data Lake Gen2: the storage account maps to a
 * server, each file system to a container, and each file to a file element. CollectData and
 * TestConnection open the connection through the shared provider. GetContainers and Getfiles then
 * read the provider's DataLakeServiceClient, so one of the first two must run before them.
 * Getfiles lists every file of a file system recursively, folds dated folders and timestamped
 * names into generic patterns, and keeps only the newest file per resulting path and name. Listing
 * errors are logged, and whatever was gathered is returned.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Connection;
using NLog;
using Azure.Storage.Files.DataLake;
using System.Text.RegularExpressions;
using Azure.Storage.Files.DataLake.Models;

namespace CalreVik.Connectivity.DataLakeGen2
{
    public class DataLakeGen2DiscoveryService : DatabaseDiscoveryServiceBase
    {
        /// <summary>
        /// Its DataLakeServiceClient is set by OpenConnection and read by GetContainers and
        /// GetAllFilePath.
        /// </summary>
        private DataLakeGen2ConnectionProvider _provider;

        public DataLakeGen2DiscoveryService(DataLakeGen2ConnectionProvider provider, ILogger logger = null) : base(logger)
        {
            _provider = provider;
        }

        public override System.Data.Common.DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
        {
            throw new NotImplementedException();
        }


        public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override DatabaseElement GetDatabase(string database)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DatabaseElement> GetDatabases()
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DBLinkElement> GetDBLinks(string parentPath)
        {
            throw new NotImplementedException();
        }

        public override DatabaseElement GetEntryDatabase()
        {
            throw new NotImplementedException();
        }

        public override SchemaElement GetEntryResearchSchema()
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override SchemaElement GetSchema(string database, string schema, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
        {
            throw new NotImplementedException();
        }

        protected override void ExtractColumns()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractConstraints()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractDatabases()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractDBLink()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractFunctions()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractSchemata()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractStoredProcedures()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractSynonym()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractTables()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractViews()
        {
            throw new NotImplementedException();
        }


        public override DBServerElement GetEntryServer()
        {
            // The account name is the only server identity available, so an empty one stops
            // discovery here.
            if (string.IsNullOrEmpty(_provider.Account))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }
            var server = new DBServerElement();
            server.Name = _provider.Account;

            return server;
        }




        /// <summary>
        /// The elements argument is not consulted: every call rebuilds the client, and a failure is
        /// logged before it is rethrown.
        /// </summary>
        public override void CollectData(DatabaseElementsEnum elements)
        {
            try
            {
                Logger.Trace("Open connection from database");
                OpenConnection();

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }

        }

        protected override void CloseConnection()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each call builds a fresh client through the provider and replaces any earlier one.
        /// </summary>
        protected override void OpenConnection()
        {
            _provider.Connection();
        }

        public List<ContainerElement> GetContainers()
        {
            List<ContainerElement> containerElements = new List<ContainerElement>();
            // Needs a built client: before OpenConnection the property is null, and this line
            // throws outside the try. The pageable sequence is fetched lazily, so service errors
            // surface inside the loop below.
            var containers = _provider.DataLakeServiceClient.GetFileSystems();

            try
            {

                foreach (var container in containers)
                {
                    // Uid joins account and file system with a dot; account myaccount with file
                    // system raw gives myaccount.raw.
                    containerElements.Add(new ContainerElement()
                    {
                        Uid = _provider.Account + "." + container.Name,
                        Name = container.Name,
                    });
                }
            }
            catch (Exception e)
            {

                // A failure partway through paging keeps the containers already read, so the list
                // may be partial rather than empty.
                Logger.Error(e);
            }


             return containerElements;
        }
        public List<FileElement> Getfiles(string name)
        {
            List<FileElement> fileElements = new List<FileElement>();
            try
            {
                // GetAllFilePath catches listing errors itself. If DeleteSameFileToKeepTheLast
                // throws, the list assigned on this line is returned without deduplication.
                fileElements = GetAllFilePath(name);

                fileElements = DeleteSameFileToKeepTheLast(fileElements);


            }
            catch (Exception e)
            {

                Logger.Error(e);
            }
            
            return fileElements;
        }
        #region Private functions

        private List<FileElement> GetAllFilePath(string fileSystem)
        {
            List<FileElement> fileElements = new List<FileElement>();
            // Creating this client does not call the service; a missing file system only fails
            // once GetPaths is enumerated, inside the try.
            DataLakeFileSystemClient client = _provider.DataLakeServiceClient.GetFileSystemClient(fileSystem);

            try
            {
                // One recursive listing returns every path below the file system root, directories
                // included.
                foreach (PathItem pathItem in client.GetPaths(recursive: true))
                {
                    

                    // IsDirectory is nullable, so entries with no value are dropped along with
                    // directories.
                    if (pathItem.IsDirectory == false)
                    {
                        string name = Path.GetFileName(pathItem.Name);

                        // For path sales/x/orders.csv in file system raw of account myaccount:
                        // Name is orders.csv, Uid is sales/x/orders.csv, Path starts as
                        // myaccount/raw/ and is refined later, and InternalIdentifiant is
                        // myaccount/raw/sales/x/orders.csv.
                        fileElements.Add(new FileElement()
                        {
                            Name = name,
                            Uid = pathItem.Name ?? "",
                            Path = _provider.Account + "/" + fileSystem + "/",
                            Container = client.Name,
                            ModificationDate = pathItem.LastModified.DateTime,
                            InternalIdentifiant = $"{_provider.Account}/{fileSystem}/{pathItem.Name}"
                        });

                    }
                }

            }
            catch (Exception ex)
            {
                // Only the message is logged, and files collected before the failure are still
                // returned.
                Logger.Error("Error during files recovery in container " + fileSystem + ", " + ex.Message);

            }

            return fileElements;
        }
        /// <summary>
        /// Rewrites each file's Path and Name in place, then keeps one file per rewritten Path plus
        /// Name. Uid is not changed, so the real relative location stays available on the returned
        /// elements.
        /// </summary>
        private List<FileElement> DeleteSameFileToKeepTheLast(List<FileElement> files)
        {
            List<FileElement> fileToReturn = new List<FileElement>();

            // Each Getfiles call covers one file system, so this normally yields a single group.
            var grouped = files.GroupBy(f => f.Container);

            foreach(var group in grouped)
            {
                if(group.Count() > 0)
                {
                    foreach(var file in group)
                    {

                        // The greedy startPath makes the match use the last year/month/day run
                        // whose year begins with 20. Month and day take one or two digits, and a
                        // slash must come before the year, so a date at the very start of the Uid
                        // doesn't match.
                        var dateRegexEng = new Regex(@"(?<startPath>.*)\/(?<horodate>20\d\d\/\d{1,2}\/\d{1,2})");
                        var match = dateRegexEng.Match(file.Uid);

                        if (match.Success)
                        {
                            var horodate = match.Groups["horodate"].Value;

                            // For Uid sales/<year>/<m>/<d>/orders.csv the Path becomes
                            // myaccount/raw/sales/yyyy/mm/dd, so every day folder of one series
                            // maps to the same Path.
                            file.Path = file.Path + match.Groups["startPath"].Value + "/yyyy/mm/dd";
                            // Slashes are removed before the comparison, so folder digits match
                            // only when the file name writes them the same way; a folder 5 does
                            // not match 05 in the name.
                            file.Name = VerifyNameHorodate(file.Name, horodate.Replace("/",""));
                        }
                        else if (file.Uid.Contains('/'))
                        {
                            // An undated file gets its directory appended without a trailing
                            // slash; a file at the root keeps the account/file system/ prefix
                            // alone.
                            file.Path = file.Path + file.Uid.Substring(0, file.Uid.LastIndexOf('/'));
                        }
                    }

                    // Sorting by modification date before grouping puts the newest file last in
                    // each Path-plus-Name group, because GroupBy keeps source order; among equal
                    // dates, the one listed later is kept.
                    foreach (var groupPath in group.OrderBy(group => group.ModificationDate).GroupBy(group => group.Path + group.Name))
                    {
                        var fileToAdd = groupPath.Last();

                        fileToReturn.Add(fileToAdd);

                        
                    }
                }
            }

            return fileToReturn;
        }

        /// <summary>
        /// Cuts the name at the first occurrence of the date, drops the rest up to the extension,
        /// and inserts a fixed placeholder. The extension is taken from the first dot. With date
        /// &lt;yyyymmdd&gt;, orders_&lt;yyyymmdd&gt;_1030.csv becomes orders_yyyymmddhhMMsss.csv. A
        /// name that doesn't contain the date is returned unchanged.
        /// </summary>
        private string VerifyNameHorodate(string name, string date)
        {
            if (name.Contains(date))
            {
                int extensionIndex = name.IndexOf('.');
                string extension = extensionIndex >= 0 ? name.Substring(extensionIndex) : "";
                name = name.Substring(0, name.IndexOf(date));
                name = name + "yyyymmddhhMMsss" + extension;

            }
            return name;
        }

        
        #endregion Private functions

        #region Connection

        /// <summary>
        /// Success means the client could be built, not that the credentials were accepted. Any
        /// exception becomes a LoggingConnectivityError message instead of propagating; this
        /// includes a null provider, which already fails inside OpenConnection.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            ConnectionResult result = new ConnectionResult();

            try
            {
                OpenConnection();

                if (_provider != null && _provider.IsConnected())
                {
                    // Set only when the provider holds a built client after OpenConnection.
                    result.IsConnectionOk = true;
                }
            }
            catch (Exception ex)
            {
                result.ReturnMessages.Add(new Models.Cartography.Elements.GlobalConnectivityMessage()
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError",
                });
            }

            return result;
        }

        #endregion Connection
    }
}
