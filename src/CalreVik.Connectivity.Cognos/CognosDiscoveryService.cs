/*
 * Pulls Cognos content-store metadata over a SQL Server connection and turns it into cartography
 * elements. CollectData runs one query per element type through Extract and stores each result as
 * a table of a shared DataSet named after that type. Every reader method checks that the tables it
 * needs are present and throws InvalidOperationException otherwise, so CollectData must run first.
 * GetRepositories and GetRepository rebuild the folder tree from PARENT_ID links. GetDocuments and
 * GetDashboards turn report and exploration rows into elements and analyze their specifications
 * against a semantic layer. GetSemanticLayer decodes that layer, caches it by CMID and shares one
 * cached set of data sources.
 */
using System.Data;
using System.IO.Compression;
using System.Text;
using IO = System.IO;

using NLog;

using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Cognos.Model;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.Data.SqlClient;

namespace CalreVik.Connectivity.Cognos
{
    /// <summary>
    /// One instance holds the loaded DataSet and two caches that are only ever added to, so every
    /// result from the getters reflects a single collection run.
    /// </summary>
    public class CognosDiscoveryService : ReportingDiscoveryServiceBase
    {
 
        #region Fields
        /// <summary>
        /// Assigned by OpenConnection and used afterwards by every SqlDataAdapter in Extract and by
        /// the state check in TestConnection.
        /// </summary>
        private SqlConnection _dbConnection;
        private readonly SqlServerConnectionProvider _dbConnectionProvider;
        /// <summary>
        /// Created on the first Extract call; each extraction adds a table whose name is the
        /// CognosElementType constant, which is the name every reader looks tables up by.
        /// </summary>
        private DataSet _dataSet;
        /// <summary>
        /// Receives the decoded specifications and definitions for parsing and builds the UI URLs
        /// of reports and dashboards.
        /// </summary>
        private CognosAnalyzer _analyzer;
        //cover the fact that multiple module may return the same module
        private readonly Dictionary<string, SemanticLayerElement> _semanticLayerAlreadyAnalyzing;
        /// <summary>
        /// Keyed by parent name and data source name joined by a dot, e.g. parent "Sales" and name
        /// "Warehouse" give "Sales.Warehouse"; filled by GetDataSources.
        /// </summary>
        private readonly Dictionary<string, DatabaseElement> _dataSources;

        #endregion

        /// <summary>
        /// Only builds the analyzer and empty caches; no connection is opened and no data is read
        /// until CollectData.
        /// </summary>
        public CognosDiscoveryService(SqlServerConnectionProvider dbConnectionProvider, ISqlParserService sqlParserService, string url, ILogger logger) : base(logger, sqlParserService)
        {
            _dbConnectionProvider = dbConnectionProvider;
            _analyzer = new CognosAnalyzer(url, logger);
            _semanticLayerAlreadyAnalyzing = new Dictionary<string, SemanticLayerElement>();
            _dataSources = new Dictionary<string, DatabaseElement>();
        }

        #region Methods

        #region Connection

        /// <summary>
        /// The cast requires the provider to return a SqlConnection; a failed cast or open is
        /// wrapped in a TechnicalException with the original exception kept as inner.
        /// </summary>
        public override void OpenConnection()
        {
            Logger.Info("Opening connection to Cognos");

            try
            {
                this._dbConnection = (SqlConnection)_dbConnectionProvider.GetConnection();
                this._dbConnection.Open();
            }
            catch (Exception ex)
            {

                throw new TechnicalException(TechnicalExceptionCodesEnum.COGNOS_CONNECTION_OPEN_ERROR, "An error has occured during the Cognos connection opening",ex);
            }
        }

        /// <summary>
        /// close the database connection
        /// </summary>
        public override void CloseConnection()
        {
            Logger.Info("Closing connection to Cognos");
           //  need to keep connection opened until the end because of Microsoft.Data.SqlClient late loading on enumerable

        }  
        /// <summary>
        /// Passes through whatever extra elements the analyzer reports; nothing in this class adds
        /// to that list.
        /// </summary>
        public List<CartographyElementBase> GetAdditionnalCartographyElement()
        {
            return _analyzer.GetAdditionnalCartographyElement();
        }

        #region Data

        /// <summary>
        /// With allElements true, all seven tables are loaded. With false, only Folder, Report and
        /// Exploration are loaded, which is enough for the repository tree but not for semantic
        /// layers. GetSemanticLayer then throws, and AnalyzeDocument turns that into a warning on
        /// each document that has a source.
        /// </summary>
        public void CollectData(bool allElements)
        { 
            try
            {
                Logger.Trace("Start to collect data from database");
                OpenConnection();
                if (allElements)
                {
                    Extract(CognosElementType.Module);
                    Extract(CognosElementType.Report);
                    Extract(CognosElementType.Exploration);
                    Extract(CognosElementType.Folder);
                    Extract(CognosElementType.DataSource );
                    Extract(CognosElementType.BaseModule);
                    Extract(CognosElementType.Model);
                }
                else
                {
                    Extract(CognosElementType.Folder);
                    Extract(CognosElementType.Report);
                    Extract(CognosElementType.Exploration);

                }
                Logger.Trace("End to collect data from database");
            }
            catch (OperationCanceledException oex)
            {
                // Cancellation is rethrown after a Debug entry so that it is not logged as an
                // error by the general handler below.
                Logger.Debug(oex,"Operation canceled");
                throw;
            }
            catch (Exception e)
            {
                this.Logger.Error(e);
                throw;
            }
            finally { CloseConnection(); } 


        }

        /// <summary>
        /// Picks the SQL for the requested type, then fills the DataSet table of that name through
        /// the connection opened in CollectData; an unknown type throws NotImplementedException
        /// before any query runs.
        /// </summary>
        private void Extract(string elementType)
        {
            string query = string.Empty;
   
            if (this._dataSet == null)
            {
                this._dataSet = new DataSet();
            }

            switch (elementType)
            {
                case CognosElementType.Module:
                    // Modules with their default name, their CBASEDEF definition (base64 text
                    // later passed to Decode) and the store id used for UI URLs; the inner joins
                    // leave out modules lacking any of these.
                    query = @"SELECT n.[CMID] as CMID
                         ,n.[NAME] as NAME
                         ,pj.CBASEDEF as MODULE_DEFINITION
                         ,id.STOREID   as ID_UI
                     FROM [CMOBJNAMES] n  
                     inner join  CMOBJECTS Po on po.cmid = n.CMID
                     inner join CMOBJPROPS86 pj on pj.CMID = n.CMID
                     INNER JOIN CMCLASSES PC ON PC.CLASSID = po.CLASSID
                     join CMSTOREIDS id on id.CMID=n.CMID
                     where pc.NAME= 'Module' and n.ISDEFAULT=1";
                    break;

                case CognosElementType.Report:
                    // Joins each report to the objects it references, so a report referencing two
                    // objects yields two rows. SOURCE_TYPE is the class name of the referenced
                    // object and TYPE is the report's own class. DESCRIPTION comes from a left
                    // join and may be DBNull.
                    query = @"SELECT
                            R.CMID   AS CMID,
                            id.STOREID   as ID_UI,
                            RN.NAME  AS NAME,
                            R.PCMID  AS PARENT_ID,
                            PN.CMID  AS SOURCE_CMID,
                            Pc.NAME  AS SOURCE_TYPE,
                            D.VALUE  AS DESCRIPTION,
                            c.NAME  AS TYPE,
                           spec.SPEC AS SPECIFICATION

                        FROM CMOBJECTS R

                        INNER JOIN CMOBJNAMES RN    ON R.CMID = RN.CMID and rn.ISDEFAULT=1
                        INNER JOIN CMCLASSES C    ON C.CLASSID = r.CLASSID
                        LEFT JOIN CMOBJPROPS3 D    ON R.CMID = D.CMID and d.ISDEFAULT=1
                        JOIN CMREFNOORD1 REF    ON REF.CMID = R.CMID 
                        JOIN CMOBJNAMES PN    ON PN.CMID = REF.REFCMID and pn.ISDEFAULT=1
                        JOIN CMOBJECTS Po    ON PN.CMID = po.CMID
                        INNER JOIN CMCLASSES PC    ON PC.CLASSID = po.CLASSID
                        Join CMOBJPROPS7 spec     on spec.CMID=  R.CMID  
                        join CMSTOREIDS id on id.CMID=r.CMID

                        WHERE c.NAME = 'Report'";
                    break;

                case CognosElementType.Exploration:
                    // Same shape as the report query without DESCRIPTION, taking references from
                    // CMREFORD1; TYPE is the exploration's own class, which GetSubRepositories
                    // reads to build a dashboard.
                    query = @"SELECT
                                R.CMID   AS CMID,
                            id.STOREID   as ID_UI,
                                RN.NAME  AS NAME,
                                r.PCMID AS PARENT_ID,
                                PN.CMID  AS SOURCE_CMID,
                                sc.NAME  AS SOURCE_TYPE,
                                pc.NAME  AS TYPE,
                                spec.SPEC  AS SPECIFICATION
                            FROM CMOBJECTS R
                            INNER JOIN CMOBJNAMES RN ON R.CMID = RN.CMID and rn.ISDEFAULT=1
                            INNER JOIN CMCLASSES PC ON PC.CLASSID = r.CLASSID
                            inner Join CMOBJPROPS7 spec  on spec.CMID=  R.CMID  
                            INNER JOIN CMREFORD1 REF  ON REF.CMID = R.CMID
                            INNER JOIN CMOBJNAMES PN ON PN.CMID = REF.REFCMID and pn.ISDEFAULT=1
                            INNER JOIN CMOBJECTS Po ON PN.CMID = po.CMID
                            INNER JOIN CMCLASSES sC ON sC.CLASSID = po.CLASSID
                            join CMSTOREIDS id on id.CMID=r.CMID
                            WHERE pc.NAME='Exploration'";
                    break;
                case CognosElementType.Folder:
                    // Folders, content and packages form the tree; rows with PARENT_ID 0 are taken
                    // as roots by GetRepositories.
                    query = @"SELECT
                            R.CMID    AS CMID
                            ,R.PCMID   AS PARENT_ID
                            ,RN.NAME   AS NAME
                            ,c.NAME  AS TYPE
                        FROM CMOBJECTS R
                        INNER JOIN CMOBJNAMES RN    ON R.CMID = RN.CMID and ISDEFAULT=1
                        INNER JOIN CMCLASSES C    ON C.CLASSID = r.CLASSID
                        WHERE c.NAME = 'Folder' or c.name ='content' or c.NAME = 'Package'";
                    break;

                case CognosElementType.DataSource:
                    // PARENT_NAME and NAME together form the key of _dataSources, and
                    // SPECIFICATION holds the connection string parsed by CognosExpressionParser.
                    query = @"SELECT
                                n.NAME as NAME,
                                n.CMID as CMID,
                                r.CONNECTSTR AS SPECIFICATION,
                                pn.NAME AS PARENT_NAME
                            FROM CMOBJPROPS52 r
                            join [CMOBJNAMES] n on n.CMID=r.CMID
                            join CMOBJECTS O on o.CMID=r.CMID
                            JOIN CMCLASSES C ON O.CLASSID=C.CLASSID
                            join CMOBJNAMES pn on pn.CMID=o.PCMID 
                            where c.NAME='dataSourceConnection'";
                    break;
                case CognosElementType.BaseModule:
                    // GRAND_PARENT_ID comes from a left join on the parent object and is what
                    // GetDataSources matches against a data source connection's CMID.
                    query = @"SELECT
                                R.CMID  AS CMID,
                                r.PCMID as PARENT_ID,
                                pr.PCMID as GRAND_PARENT_ID,
                                RN.NAME  AS NAME,
                                REF.CBASEDEF AS SPECIFICATION
                            FROM CMOBJECTS R
                            INNER JOIN CMOBJNAMES RN    ON R.CMID = RN.CMID
                            INNER JOIN CMCLASSES PC    ON PC.CLASSID = r.CLASSID
                            INNER JOIN CMOBJPROPS86 REF  ON REF.CMID = R.CMID
                            left join CMOBJECTS pr on pr.CMID= r.PCMID
                            WHERE pc.NAME = 'BaseModule' 
                            ORDER BY RN.NAME;";
                    break;
                case CognosElementType.Model:
                    // CMODEL is read as binary and given straight to Unzip in GetSemanticLayer,
                    // without the base64 step that module definitions need.
                    query = @"SELECT
                                R.CMID  AS CMID,
                            id.STOREID   as ID_UI,
                                RN.NAME  AS NAME,
                                r.PCMID as PARENT_ID,
                                spec.CMODEL AS SPECIFICATION
                            FROM CMOBJECTS R
                        INNER JOIN CMOBJNAMES RN    ON R.CMID = RN.CMID and rn.ISDEFAULT=1
                        INNER JOIN CMCLASSES C    ON C.CLASSID = r.CLASSID
                        Join CMOBJPROPS7 spec     on spec.CMID=  R.CMID  
                        join CMSTOREIDS id on id.CMID=r.CMID
                            WHERE c.NAME = 'Model'";
                    break;
                default:
                    throw new NotImplementedException("Extraction for " + elementType + " is not implemented.");
            }

            // Any failure of the query is rethrown as a TechnicalException whose message names the
            // element type.
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(query, _dbConnection);
                da.Fill(_dataSet, elementType);
            }
            catch (Exception ex)
            {
               throw new TechnicalException(TechnicalExceptionCodesEnum.COGNOS_DISCOVER_SERVICE_LOADING_ERROR,"An error has occured during the "+elementType+" extraction", ex);
            }
        }


        /// <summary>
        /// Module and base module definitions are stored as base64 text of compressed bytes;
        /// invalid base64 makes Convert.FromBase64String throw FormatException.
        /// </summary>
        private string Decode(string cbaseDef)
        {
            byte[] fileBytes = Convert.FromBase64String(cbaseDef);

            return Unzip(fileBytes);
        }

        /// <summary>
        /// Chooses the decompressor by the first two bytes. A ZIP archive contributes only its
        /// first entry, and anything else, including input shorter than two bytes, is read as GZip.
        /// The output is decoded as UTF-8.
        /// </summary>
        private string Unzip(byte[] valueInBytes)
        {
            string result = string.Empty;
            // Compares the first two bytes with the ZIP archive signature.
            bool isZip = valueInBytes.Length >= 2 && valueInBytes[0] == 0x50 && valueInBytes[1] == 0x4B;

            using IO.MemoryStream compressedStream = new IO.MemoryStream(valueInBytes);
            using IO.MemoryStream decompressedStream = new IO.MemoryStream();

            if (isZip)
            {
                using ZipArchive zipArchive = new ZipArchive(compressedStream, ZipArchiveMode.Read);
                using IO.Stream entryStream = zipArchive.Entries[0].Open();

                // Only the first entry is copied; any further entries are ignored, and an archive
                // with no entries throws when Entries[0] is read.
                entryStream.CopyTo(decompressedStream);
            }
            else
            {
                using GZipStream gZipStream = new GZipStream(compressedStream, CompressionMode.Decompress);

                // Input that is not valid GZip data fails here with InvalidDataException.
                gZipStream.CopyTo(decompressedStream);
            }

            result = Encoding.UTF8.GetString(decompressedStream.ToArray());

            return result;
        }

        #endregion Data

        #endregion Connection

        /// <summary>
        /// As an iterator, nothing runs until enumeration starts, so the missing-table check and
        /// the log lines fire on the first MoveNext rather than at the call.
        /// </summary>
        public override IEnumerable<RepositoryElement> GetRepositories()
        {
            Logger.Info("Getting repositories from Cognos");
            if (this._dataSet == null || this._dataSet.Tables == null||!this._dataSet.Tables.Contains(CognosElementType.Folder))
            {                
                  throw new InvalidOperationException("Folder data have not been loaded");                
            } 
            // Roots are rows whose parent id is 0; children of every level are found later by
            // BuildFolderTree.
            DataRow[] folderRows = this._dataSet.Tables[CognosElementType.Folder].Select("PARENT_ID=0");
            foreach(var row in folderRows)
            {
                var rootRepository = new RepositoryElement
                {
                    Name = row["NAME"].ToString(),
                    Uid = row["CMID"].ToString(),
                    InternalIdentifiant = "Cognos" + row["CMID"].ToString()
                };
                // The whole subtree is attached before the root is yielded, so a caller always
                // receives a complete branch.
                BuildFolderTree(rootRepository);


                yield return rootRepository;
            }
            Logger.Info("End getting repositories from Cognos");
        }
        /// <summary>
        /// Runs over the rows BuildFolderTree already filtered by parent. It compares PARENT_ID as
        /// text and maps by TYPE, ignoring case: Exploration becomes a dashboard and Report a
        /// document. Any other class, such as Folder, content or Package, becomes a repository
        /// whose InternalIdentifiant is the bare CMID, unlike the "Cognos" prefix given to roots.
        /// </summary>
        private IEnumerable<CartographyElementBase> GetSubRepositories(string parentId, List<DataRow> foldersRow)
        {
          IEnumerable<DataRow> folders = foldersRow.Where(r => r["PARENT_ID"]?.ToString() == parentId);
        
            foreach (var folder in folders)
            {
                if (string.Equals(folder["TYPE"]?.ToString(), CognosElementType.Exploration, StringComparison.OrdinalIgnoreCase))
                {
                    yield return new DashboardElement
                    {
                        Name = folder["NAME"].ToString(),
                        Uid = folder["CMID"].ToString(),
                        InternalIdentifiant = folder["CMID"].ToString()
                    };
                }
                else if (string.Equals(folder["TYPE"]?.ToString(), CognosElementType.Report, StringComparison.OrdinalIgnoreCase))
                {
                    yield return new DocumentElement
                    {
                        Name = folder["NAME"].ToString(),
                        Uid = folder["CMID"].ToString(),
                        InternalIdentifiant = folder["CMID"].ToString()
                    };
                }
                else
                {
                    yield return new RepositoryElement
                    {
                        Name = folder["NAME"].ToString(),
                        Uid = folder["CMID"].ToString(),
                        InternalIdentifiant = folder["CMID"].ToString()
                    };
                }
            }
        } 
        /// <summary>
        /// Collects children from the Folder table and, when loaded, from the Report and
        /// Exploration tables. It then recurses depth-first, so each child is complete before it is
        /// added to its parent.
        /// </summary>
        private void BuildFolderTree(CartographyElementBase parent)
        {
            // The parent Uid is placed into a DataTable filter expression, e.g. Uid "123" gives
            // "PARENT_ID=123", so it must be a numeric id.
            string filter = "PARENT_ID=" + parent.Uid;

            List<DataRow> foldersRow = this._dataSet.Tables[CognosElementType.Folder].Select(filter).ToList();

            if (this._dataSet.Tables.Contains(CognosElementType.Report))
                foldersRow.AddRange(this._dataSet.Tables[CognosElementType.Report].Select(filter));

            if (this._dataSet.Tables.Contains(CognosElementType.Exploration))
                foldersRow.AddRange(this._dataSet.Tables[CognosElementType.Exploration].Select(filter));

            foreach (var repositoryElement in GetSubRepositories(parent.Uid, foldersRow))
            {
                BuildFolderTree(repositoryElement);
                parent.AddElement(repositoryElement);

            }
            

        }
        /// <summary>
        /// Builds one tree rooted at the Folder row whose CMID equals identifier; the identifier
        /// goes into the filter expression unquoted.
        /// </summary>
        public override RepositoryElement GetRepository(string identifier)
        {
            Logger.Info("Getting repository from Cognos");
            if (this._dataSet == null || this._dataSet.Tables == null || !this._dataSet.Tables.Contains(CognosElementType.Folder))
            {
                throw new InvalidOperationException("Folder data have not been loaded");
            }            
            var folderRow = this._dataSet.Tables[CognosElementType.Folder].Select("CMID="+identifier)
                .FirstOrDefault(); 
            RepositoryElement rootRepository = new RepositoryElement
            {
                Name = folderRow["NAME"].ToString(),
                Uid = folderRow["CMID"].ToString(),
                InternalIdentifiant = "Cognos" + folderRow["CMID"].ToString()
            };
            BuildFolderTree(rootRepository);

            Logger.Info("End getting repository from Cognos");

            return rootRepository;
        }

        /// <summary>
        /// Returns only the layers resolved so far, which are those reached while documents and
        /// dashboards were analyzed, as a new list.
        /// </summary>
        public List<SemanticLayerElement> GetSemanticLayers()
        {
            return this._semanticLayerAlreadyAnalyzing.Values.ToList();
        }

        /// <summary>
        /// A null source type makes the lookup use the Module table.
        /// </summary>
        public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            return GetSemanticLayer(semanticLayerIdentifiant, null);
        }
        /// <summary>
        /// Returns the cached layer when the identifier was resolved before. Otherwise it reads the
        /// row from the Model table when sourceType equals "Model" ignoring case, and from the
        /// Module table in every other case. The Module table must be loaded even for a model
        /// lookup.
        /// </summary>
        public SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant,string? sourceType)
        {
            Logger.Debug("Getting semantic layer from Cognos for identifier: " + semanticLayerIdentifiant);

            //Check earlier analyzed and get it if exists
            if (this._semanticLayerAlreadyAnalyzing.TryGetValue(semanticLayerIdentifiant, out var existed))
            {
                return existed;
            }
            else
            {

                if (this._dataSet == null || this._dataSet.Tables == null || !this._dataSet.Tables.Contains(CognosElementType.Module))
                {
                    throw new InvalidOperationException("Semantic data have not been loaded");
                }
                // Data sources are resolved before the row lookup, so a missing DataSource or
                // BaseModule table fails the call even for a layer that exists.
                var datasources=GetDataSources();

                SemanticLayerElement result;
                DataRow semanticLayerRow = this._dataSet.Tables[ string.Equals(sourceType,CognosElementType.Model,StringComparison.OrdinalIgnoreCase )? CognosElementType.Model: CognosElementType.Module].Select("CMID=" + semanticLayerIdentifiant)
                    .FirstOrDefault();
                if (semanticLayerRow == null)
                {
                    throw new InvalidOperationException("Semantic layer data have not been loaded for identifier: " + semanticLayerIdentifiant);
                }
                string cmId = semanticLayerRow["CMID"].ToString();

                if (string.Equals(sourceType, CognosElementType.Model, StringComparison.OrdinalIgnoreCase))
                {
                    // Model specifications are raw compressed bytes, so they skip the base64 step
                    // used for modules.
                    string originUrl = Unzip(semanticLayerRow["SPECIFICATION"] as byte[]);
                    result = _analyzer.GetSemanticLayerWithBmtXml(originUrl, cmId, datasources);
                }
                else {

                    string packageDefinition = semanticLayerRow["MODULE_DEFINITION"]?.ToString();                
                
                    // Module definitions are base64 text of a compressed document and go through
                    // Decode.
                    string packageOrigin = Decode(packageDefinition);

                   result= _analyzer.GetSemanticLayerWithModule(packageOrigin, cmId, datasources);
                }
                 

                // Cached under the row's CMID, so later calls for the same id return this same
                // instance.
                this._semanticLayerAlreadyAnalyzing.Add(cmId, result);


                return result;
            }

        }
        /// <summary>
        /// Builds the shared map once and returns it unchanged while it holds any entry. If every
        /// connection string is blank the map stays empty, and the rows are scanned again on the
        /// next call.
        /// </summary>
        private Dictionary<string, DatabaseElement> GetDataSources()
        { 
                if (this._dataSources.Count > 0) return this._dataSources;

       
            if (this._dataSet == null || this._dataSet.Tables == null || !this._dataSet.Tables.Contains(CognosElementType.DataSource))
            {
                throw new InvalidOperationException("DataSource data have not been loaded");
            }
            foreach (DataRow dataSourceRow in this._dataSet.Tables[CognosElementType.DataSource].Select())
            {
                string dataSourceSpec = dataSourceRow["SPECIFICATION"]?.ToString();
                // Connections with a blank connection string are left out of the map entirely.
                if (string.IsNullOrWhiteSpace(dataSourceSpec)) continue;

                var result = CognosExpressionParser.ParseDataSource(dataSourceSpec);

                var db = new DatabaseElement
                {
                    Name = result.DatabaseName,
                    Technology = result.Technology
                };
                // Checked only once a non-blank connection exists, so the BaseModule table is
                // needed only when at least one data source is processed.
                if (this._dataSet == null || this._dataSet.Tables == null || !this._dataSet.Tables.Contains(CognosElementType.BaseModule))
                {
                    throw new InvalidOperationException("DataSource data have not been loaded");
                }
                string cmId= dataSourceRow["CMID"]?.ToString();
                // Base modules sit two levels below their connection, e.g. a connection with CMID
                // 42 picks up rows whose GRAND_PARENT_ID is 42.
                DataRow[] baseModules = this._dataSet.Tables[CognosElementType.BaseModule].Select("GRAND_PARENT_ID=" + cmId);
                foreach (var baseModuleRow in baseModules)
                {

                    string baseModuleSpec = baseModuleRow["SPECIFICATION"]?.ToString();
                    string packageOrigin = Decode(baseModuleSpec);
                    // Each base module definition is decoded and analyzed into the same
                    // DatabaseElement before it is stored.
                    _analyzer.AnalyzeBaseModule(packageOrigin, db);
                }


                // Dictionary.Add throws ArgumentException if two connections share both parent
                // name and name.
                this._dataSources.Add(dataSourceRow["PARENT_NAME"]+"."+dataSourceRow["NAME"], db); 
            }
              
            return this._dataSources;  
        }
        /// <summary>
        /// As an iterator, the table check runs only on enumeration. Rows whose referenced object
        /// is a package, compared ignoring case, are skipped, and every other row is analyzed as it
        /// is yielded.
        /// </summary>
        public override IEnumerable<DocumentElement> GetDocuments(string? repositoryUid=null)
        {
            if (this._dataSet == null || this._dataSet.Tables == null || !this._dataSet.Tables.Contains(CognosElementType.Report))
            {
          
                    throw new InvalidOperationException("Report data have not been loaded");
                
            }
            // With a null repositoryUid the filter is empty and DataTable.Select returns every
            // report row.
            var filter = string.IsNullOrEmpty(repositoryUid) ? string.Empty : "PARENT_ID=" + repositoryUid;
            DataRow[] reportsRow = this._dataSet.Tables[CognosElementType.Report].Select(filter);

            foreach (var reportRow in reportsRow)
            {
                if ( !string.Equals(reportRow["SOURCE_TYPE"]?.ToString(), CognosElementType.Package, StringComparison.OrdinalIgnoreCase))
                {
                    DocumentElement doc = GetDocumentFromReport(reportRow);

                    yield return doc;
                }
            }
        }
        /// <summary>
        /// Same filtering by parent as GetDocuments but with no source-type exclusion, so every
        /// exploration row becomes a dashboard.
        /// </summary>
        public IEnumerable<DashboardElement> GetDashboards(string? repositoryUid = null)
        {
            if (this._dataSet == null || this._dataSet.Tables == null || !this._dataSet.Tables.Contains(CognosElementType.Exploration))
            {
                
                    throw new InvalidOperationException("Exploration data have not been loaded");
                
            }

            var filter = string.IsNullOrEmpty(repositoryUid) ? string.Empty : "PARENT_ID=" + repositoryUid;
           DataRow[] explorationsRow = this._dataSet.Tables[CognosElementType.Exploration].Select(filter);

            foreach (var reportRow in explorationsRow)
            {
                DashboardElement doc = GetDashboardFromExploration(reportRow);

                yield return doc;
            }
        }
        /// <summary>
        /// InternalIdentifiant joins prefix, parent and id, e.g. PARENT_ID 10 and CMID 25 give
        /// "Cognos.10.25"; a DBNull DESCRIPTION becomes an empty string through ToString.
        /// </summary>
        private DocumentElement GetDocumentFromReport(DataRow reportRow)
        {
            DocumentElement rResult = new DocumentElement
            {
                Name = reportRow["NAME"].ToString(),
                Uid = reportRow["CMID"].ToString(),
                InternalIdentifiant = "Cognos" + "." + reportRow["PARENT_ID"].ToString()+"."+ reportRow["CMID"].ToString(),
                Description = reportRow["DESCRIPTION"].ToString(),
                Url= _analyzer.GenerateUrl(reportRow["ID_UI"].ToString(),"Report")
            };
            AnalyzeDocument(reportRow, rResult, true);
            return rResult;

        } 
        /// <summary>
        /// Built like a document with the same identifier pattern but no description, and with the
        /// URL generated for the "Exploration" kind.
        /// </summary>
        private DashboardElement GetDashboardFromExploration(DataRow reportRow)
        {
            DashboardElement rResult = new DashboardElement
            {
                Name = reportRow["NAME"].ToString(),
                Uid = reportRow["CMID"].ToString(),
                InternalIdentifiant = "Cognos" + "." + reportRow["PARENT_ID"].ToString() + "." + reportRow["CMID"].ToString(),
                Url = _analyzer.GenerateUrl(reportRow["ID_UI"].ToString(), "Exploration")
            };
            AnalyzeDocument(reportRow,rResult,false);
            return rResult;

        }

        /// <summary>
        /// Analyzes only rows that reference a source object, resolving the semantic layer with the
        /// row's source type so model sources go through the model path. Any exception is logged
        /// and stored as a DocumentAnalysisError warning on the element, so one failing document
        /// does not stop the enumeration in GetDocuments or GetDashboards.
        /// </summary>
        private void AnalyzeDocument(DataRow reportRow, ReportingElementBase doc,bool isReport)
        {
            Logger.Debug("Analyzing document " + doc.Name);
      
            string sourceIdentifier = reportRow["SOURCE_CMID"]?.ToString();
            string sourceType = reportRow["SOURCE_TYPE"]?.ToString();
            if (!string.IsNullOrWhiteSpace(sourceIdentifier) )
            {
                try
                {
                    SemanticLayerElement semanticLayer = GetSemanticLayer(sourceIdentifier, sourceType);
                    Logger.Debug("semanticLayer found " + semanticLayer?.Name);
                    if (isReport)
                    {
                        // The specification column holds the report's text, handed over with the
                        // resolved layer for analysis.
                        _analyzer.AnalyzeReport(reportRow["SPECIFICATION"]?.ToString(), doc, semanticLayer);

                    }
                    else
                    {
                        _analyzer.AnalyzeExploration(reportRow["SPECIFICATION"]?.ToString(), doc, semanticLayer);
                    }
                     
                }
                catch (Exception ex)
                {
                    doc.MessageElements.WarningMessages.Add(new KeyValuePair<string, string?>("DocumentAnalysisError", "Error analyzing document " + doc.Name + " with semantic layer " + sourceIdentifier));
                    Logger.Error(ex, "Error analyzing document " + doc.Name + " with semantic layer " + sourceIdentifier);
                }

            }
 
        }

 
        public override DocumentElement GetDocument(string documentName)
        {
            throw new NotImplementedException();
        }
    


        #region Worksheet


        public override IEnumerable<WorksheetElement> GetWorksheets(string documentName)
        {
           throw new NotImplementedException();
        }
        public override WorksheetElement GetWorksheet(string documentName, string worksheetName)
        {
            throw new NotImplementedException();
        }
        #endregion Worksheet

        #region Datasource

        public override IEnumerable<DatasourceElement> GetDatasources()
        {
            throw new NotImplementedException();
        }

        #endregion Datasource



        #region User
         
       
        
        public override  IEnumerable<UserElement> GetUsers()
        {
           throw new NotImplementedException();
        }

        #endregion User


        #region Server/OS
        public override ServerElement GetEntryServer()
        {
            throw new NotImplementedException();
        }
        #endregion Server/OS

        #region Monitoring
        #endregion Monitoring

        #region Connexion monitoring   
        public override RepositoryElement GetEntrySite()
        {
            throw new NotImplementedException();
        }  public override IConnectionResult TestConnection()
        {
            // IsConnectionOk is set only when the connection reports the Open state. Any
            // exception, including the TechnicalException from OpenConnection, is returned as a
            // message with key LoggingConnectivityError instead of being thrown.
            var result = new ConnectionResult(); 

            try
            {
                OpenConnection();
                if (this._dbConnection.State == ConnectionState.Open)
                {
                    result.IsConnectionOk = true;
                    // Reached only on success; on failure nothing is closed here.
                    CloseConnection();
                }

            }
            catch (Exception ex)
            {
                var key = "LoggingConnectivityError";
                result.ReturnMessages.Add(new GlobalConnectivityMessage() 
                { 
                    ComplementMessage = ex.Message , 
                    ScheduleMessageKey = key 
                });
            }

            return result;

        }
        #endregion Connexion monitoring

        #endregion Methods

    }
}
