/*
 * Discovers ETL lineage from SSIS packages and turns it into cartography elements. AnalyseEntity
 * loads the global context, reads the *.conmgr files into a global connection map, then loads each
 * project's .dtsx and builds one treatment for it. It merges the package's own connections with
 * the global ones, loads the package context and walks the executables recursively. Data flow
 * tasks become a transformation with one child per pipeline component, and the children are linked
 * along pipeline paths; Execute SQL tasks become a transformation whose parameter-substituted
 * query is parsed for tables. Mutable fields carry the current package, treatment, connection and
 * database name between calls, so each table is built with whatever connection was selected just
 * before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.SSIS.Net48Application.xmlWrapper;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.SSIS.Net48Application
{
    /// <summary>
    /// SSIS implementation of the ETL discovery base. One Application instance loads every package,
    /// and the per-package state lives in the fields below and is overwritten as each package, task
    /// and component is analysed.
    /// </summary>
    public class SSISDiscoveryService : EtlDiscoveryServiceBase
    {
        /// <summary>
        /// Supplies the project list, the packages directory searched for .conmgr files and the
        /// context directory loaded in AnalyseEntity.
        /// </summary>
        private readonly SSISPathProvider _provider;

        private List<DataTreatment> _treatementNodeLists;
        /// <summary>
        /// Path of the package being loaded, derived from the project Uid in LoadPackage.
        /// </summary>
        private string _pkgPath;
        private Application _myApp;
        /// <summary>
        /// Package currently being analysed; GetConnections and GetTableFromVariable read it, so it
        /// must be set by LoadPackage before they run.
        /// </summary>
        private Package _package;
        /// <summary>
        /// Connections of the current package keyed by connection id, cleared and refilled by
        /// GetConnections for every package. Components' runtime connection ids and an Execute SQL
        /// task's Connection are resolved through it.
        /// </summary>
        private Dictionary<String, ConnectionParameterSSIS> _connectDico;
        /// <summary>
        /// Connections read once from the .conmgr files, keyed by DTSID; when two files share an
        /// id, the first file found is kept.
        /// </summary>
        private Dictionary<String, ConnectionParameterSSIS> _connectGlobalDico;
        /// <summary>
        /// Connection most recently selected for a component or task. ExtractTable and
        /// InsertTablesIntoMA read it, and it keeps its value across components until something
        /// reassigns it.
        /// </summary>
        private ConnectionParameterSSIS _currentconnexion;
        /// <summary>
        /// Label of the file adapter kind, set as a side effect of CheckPipelineType.
        /// </summary>
        private string _TypeOfFile;
        /// <summary>
        /// Database name put on table elements by ExtractTable. It comes from a "Sql Server"
        /// connection's Name, or from the qualifier of an Oracle table name, and persists until the
        /// next reset.
        /// </summary>
        private string _BaseName;
        /// <summary>
        /// Resolves context values inside strings; it is given each package's context in
        /// LoadPackage before that package's metadata is walked.
        /// </summary>
        private ContextManager _contextManager;
        private TreatmentElement _currentTreatment;
                                        
        /// <summary>
        /// Pipeline component descriptions from the Application, fetched at most once and then
        /// reused for every component of every package.
        /// </summary>
        private DTSReadOnlyCollectionBase _pipelineComponentInfos;

        /// <summary>
        /// Set before the first fetch attempt, so a fetch that throws is never retried and
        /// _pipelineComponentInfos stays null. The class-id fallback in AnalyseComponent is then
        /// used for all later components.
        /// </summary>
        private bool _getPipelineComponentInfos;

        /// <summary>
        /// Without a logger, the class logger is used. The Application and both connection maps are
        /// created once here and reused for every package of the run.
        /// </summary>
        public SSISDiscoveryService(SSISPathProvider provider, NLog.ILogger logger = null) : base(logger ?? NLog.LogManager.GetCurrentClassLogger())
        {
            _provider = provider;
            _myApp = new Application();
            _connectDico = new Dictionary<String, ConnectionParameterSSIS>();
            _connectGlobalDico = new Dictionary<String, ConnectionParameterSSIS>();
            _contextManager = new ContextManager(Logger);
        }

        /// <summary>
        /// The packages' folder (or package file) must be readable; a failure is returned in the
        /// result with its message.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            var result = new ConnectionResult();
            try
            {
                // Any() forces the provider to enumerate, so an unreadable path throws here and is
                // caught. On failure the OK flag is never set, and the exception message is
                // reported under the LoggingConnectivityError key.
                _provider.GetProjects().Any();
                result.IsConnectionOk = true;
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
        /// Category strings returned by CheckPipelineType; AnalyseComponent compares against them
        /// to choose between table analysis and file analysis.
        /// </summary>
        private const string BDD = "BDD";
        private const string Fichier = "Fichier";
        private const string Pipeline = "Pipeline";

        /// <summary>
        /// Component class ids used when component descriptions are unavailable. The source ids and
        /// destination ids set the source or target flag in AnalyseComponent, and some of them are
        /// also cases in CheckPipelineType.
        /// </summary>
        private const string Microsoft_OLEDBDestination = "{FF6D802E-67E2-439D-9CBC-695EB22CDA4A}";
        private const string Microsoft_OLEDBDestination2 = "{63F60893-F24D-421A-A481-86C53A0ADBA8}";      
        private const string Microsoft_DerivedColumn = "{692A88CF-7641-45B7-8E01-7BEE602D40EE}";
        private const string Microsoft_RowCount = "{F6EFD0CD-58AF-4FEA-A90E-79E409B06BE1}";
        private const string Microsoft_ManagedComponentHost = "{8DC69D45-2AD5-40C6-AAEC-25722F92D6FC}";
        private const string Microsoft_OLEDBSource = "{B1E5F848-DF04-4E9B-83EA-1D7D9FAFEF4C}";
        private const string Microsoft_OLEDBSource2 = "{D1AA3237-CE07-40F9-AA7D-DB75A2552BAC}";

        #region Extraction des entit√É¬©s

        protected override void OpenConnection()
        {
        }

        protected override void CloseConnection()
        {
        }


        protected override void ExtractProjects()
        {
        }

        protected override void ExtractTraitements()
        {
        }

        protected override void ExtractTransformations()
        {
        }

        protected override void ExtractConnections()
        {
        }

        protected override void ExtractDatasets()
        {

        }

        protected override void ExtractDatabases()
        {
        }

        protected override void ExtractFiles()
        {
        }

        protected override void ExtractParameters()
        {
        }
        #endregion

        #region Analyse des entit√É¬©s
        protected override void ExtractLinkBetweenEntity()
        {
        }
        #endregion

        #region APIs

        public override IEnumerable<ProjectElement> GetProjects()
        {
            // Projects come straight from the provider; each project's Uid is later used as a
            // package path by LoadPackage.
            return _provider.GetProjects();
        }
        public override ProjectElement GetProject(string project)
        {
            return null;
        }

        public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
        {
            return null;
        }

        public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
        {
            return null;
        }

        public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
        {
            return null;
        }

        public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            return null;
        }

        public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            return null;
        }

        public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            return null;
        }

        public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata)
        {
            return null;
        }

        #endregion

        public override void LinkBetweenEntity(IEnumerable<ProjectElement> projects, IEnumerable<SchemaElement> schema)
        {
        }


        public override void AnalyseEntity(IEnumerable<ProjectElement> projects)
        {
                // The global context is loaded first and the .conmgr connections next, so both are
                // ready before any package is opened. Each project is then one package, and
                // LoadPackage logs its own failures, so one bad package does not stop the loop.
                ContextManager.LoadGlobalContext(_provider.GetPathContextDirectory());
                LoadConnections();           
                foreach (ProjectElement project in projects)
                {
                    LoadPackage(project);
                }
        }

        private void LoadConnections()
        {
            // The search starts at the parent of the provider's directory and recurses. For
            // example, "C:\etl\Packages" searches "C:\etl" and everything below it, while a path
            // ending in a separator searches that folder itself.
            var fileEntries = Directory.GetFiles(Path.GetDirectoryName(_provider.GetPathDirectory()), "*.conmgr", SearchOption.AllDirectories);
            foreach (var fileName in fileEntries)
            {
                try
                {                
                    // A file that fails to deserialize or map is logged as a warning and skipped;
                    // the remaining files are still read.
                    var fileAnalyz = GetConnection(fileName);
                    if (!_connectGlobalDico.ContainsKey(fileAnalyz.Id))
                    {
                        _connectGlobalDico.Add(fileAnalyz.Id, fileAnalyz);
                    }

                }
                catch (Exception ex)
                {
                    Logger.Warn(ex.Message+" "+ex.StackTrace);
                    continue;
                }
            }            
            
        }

        private ConnectionParameterSSIS GetConnection(string pathFile)
        {
                              
                // The file is read with the system default encoding and deserialized into the
                // xmlWrapper model.
                var serializer = new XmlSerializer(typeof(xmlWrapper.ConnectionManager));
                xmlWrapper.ConnectionManager cm = null;
                using (var filereader = new StreamReader(pathFile, System.Text.Encoding.Default))
                {
                    cm = (xmlWrapper.ConnectionManager)serializer.Deserialize(filereader);
                }                

                string connectstring = string.Empty;
                // A property expression named exactly "ConnectionString" (case-sensitive) takes
                // precedence over the connection string stored in the object data.
                if (cm.PropertyExpression.FirstOrDefault(pe => pe.Name.Equals("ConnectionString")) != null)
                {
                    connectstring = cm.PropertyExpression.FirstOrDefault(pe => pe.Name.Equals("ConnectionString")).Text;
                }
                else
                {
                    connectstring = cm.ObjectData.ConnectionManager.ConnectionString;
                }
                // Context values are replaced in both the catalog and the connection string. Every
                // connection read from a .conmgr file gets the type "Sql Server" here, whatever
                // its provider.
                var curentConnection = new ConnectionParameterSSIS
                {
                    Id = cm.DTSID,
                    InitialCatalog = _contextManager.ReplaceContextValue(cm.PropertyExpression.FirstOrDefault(pe => pe.Name.Equals("InitialCatalog"))?.Text),
                    Name = cm?.ObjectName,
                    ConnectionString = _contextManager.ReplaceContextValue(connectstring),
                    Type = "Sql Server"
                };
                                 
                // An empty catalog, or one that is still an unresolved "@[$..." parameter
                // expression, is taken from the connection string instead. For example, "Data
                // Source=srv;Initial Catalog=Sales;Integrated Security=SSPI" yields "Sales"; the
                // match stops at the next semicolon or at the end of the string.
                if (String.IsNullOrEmpty(curentConnection.InitialCatalog) || curentConnection.InitialCatalog.StartsWith("@[$"))
                {
                    var regex = new Regex(@"Initial Catalog=(?<database>[^\;]*)");
                    var match = regex.Match(curentConnection.ConnectionString);
                    if (match.Success)
                    {
                        curentConnection.InitialCatalog = match.Groups["database"].Value;
                    }
                }
            return curentConnection;

        }


        private void LoadPackage(ProjectElement project)
        {
        
            try
                {
                _pkgPath = project.Uid;
                // A project Uid without an extension is taken as a package path; any other
                // extension than .dtsx, in any case, is not a package and is skipped.
                if (String.IsNullOrEmpty(Path.GetExtension(_pkgPath)))
                    _pkgPath = _pkgPath + ".dtsx";
                if (Path.GetExtension(_pkgPath).Equals(".dtsx", StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(_pkgPath))
                    {
                        Logger.Info(" chargement des packages ");                        
                        _package = _myApp.LoadPackage(_pkgPath, null);
                    }
                    else
                    {
                        Logger.Warn("Le fichier '" + _pkgPath + "' n'existe pas.");
                        return;
                    }
                }
                else
                {
                    Logger.Warn("Le fichier '" + _pkgPath + "' n'est pas un package.");
                    return;
                }

                // The treatment is attached to the project before connections and metadata are
                // read, so a later failure still leaves the treatment in place. Its identifier
                // extends the project's; project "Proj" and package "LoadSales" give
                // "Proj.LoadSales".
                Logger.Info("Creation du traitement:" + _package.Name + " ");
                TreatmentElement treatment = CreateTreatment(_package);
                treatment.InternalIdentifiant = project.InternalIdentifiant + "." + treatment.Name;
                project.AddTargetElement(treatment);
                // CreateTransformation attaches every task transformation to this treatment, so it
                // must be set before the executables are walked.
                _currentTreatment = treatment;
                                
                    // Connections, then package context, then the executable walk: the walk needs
                    // both the connection map and the context to resolve queries and table names.
                    GetConnections();
                    _contextManager.LoadContext(_package);                                       
                    GetPackageMetadata(_package);
                }
                catch (Exception ex)
                {
                    // Any failure while loading or analysing is logged as a warning, and the
                    // project is left with whatever was built before the failure.
                    Logger.Warn(ex.Message+" : "+ex.StackTrace);                    
                }            
        }


        private void GetConnections()
        {
            try
            {
                _connectDico.Clear();
                var enumerator = _package.Connections.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Microsoft.SqlServer.Dts.Runtime.ConnectionManager currentConnect = enumerator.Current;
                    var connParam = new ConnectionParameterSSIS {ConnectionString = currentConnect.ConnectionString, Id = currentConnect.ID, Name = currentConnect.Name};
                    // The check is case-insensitive through ToUpper. A string such as
                    // "Provider=OraOLEDB.Oracle.1;..." is typed "Oracle"; anything else is typed
                    // "Sql Server".
                    if (connParam.ConnectionString.ToUpper().Contains("ORACLE"))
                    {
                        connParam.Type = "Oracle";
                    }
                    else
                    {
                        connParam.Type = "Sql Server";
                    }
                    _connectDico.Add(connParam.Id, connParam);
                }

                foreach (KeyValuePair<string,ConnectionParameterSSIS>  pairValue in _connectGlobalDico)
                {
                    // Globally loaded connections are added after the package's own; a global id
                    // equal to one already in the package is skipped, so the package's own
                    // connection is kept.
                    if (!_connectDico.ContainsKey(pairValue.Key))
                        _connectDico.Add(pairValue.Key, pairValue.Value);
                }

            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message+" : "+ex.StackTrace);
            }
        }

        

        /// <summary>
        /// Copies the package id, name and description. If reading a property throws, the treatment
        /// keeps the fields already set.
        /// </summary>
        private TreatmentElement CreateTreatment(Package package)
        {
            var treatment = new TreatmentElement();

            try
            {
                treatment.Uid = package.ID;
                treatment.Name = package.Name;
                treatment.ProviderComment = package.Description;

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
            
            return treatment;
        }

        /// <summary>
        /// Builds the transformation for one task; its identifier extends the current treatment's
        /// with the task name, and it is attached to _currentTreatment. It returns null if building
        /// throws.
        /// </summary>
        private TransformationElement CreateTransformation(ref TaskHost executable)
        {                        
            try {
                var transformation = new TransformationElement
                {
                    Uid = executable.ID,
                    Name = executable.Name,
                    ProviderComment = executable.Description,
                    TypeOfTreatment = "SSIS",
                    InternalIdentifiant = _currentTreatment.InternalIdentifiant + "." + executable.Name
                };

                _currentTreatment.AddTargetElement(transformation);

                return transformation;
            }
            catch (Exception ex) {
                Logger.Error(ex.Message+" : "+ex.StackTrace);             
            }
            return null;
        }

        private TransformationElement CreateTransformation(IDTSComponentMetaData100 component, TransformationElement transformation)
        {
            try
            {
                var TransformationCom = new TransformationElement
                {
                    Uid = transformation.Uid + "@" + component.IdentificationString,
                    Name = component.Name,
                    ProviderComment = component.Description,
                    TypeOfTreatment = "SSIS",
                    InternalIdentifiant = transformation.InternalIdentifiant + "." + component.Name
                };
                transformation.AddElement(TransformationCom);

                return TransformationCom;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
            return null;
        }

        private FileElement CreateFile(IDTSComponentMetaData100 metadata)
        {
            string Location = "";
            // Every runtime connection with a known id becomes _currentconnexion in turn. The
            // location is the connection string of the last known one typed "Sql Server", and
            // otherwise stays empty, giving an identifier that starts with ".".
            foreach (IDTSRuntimeConnection100 rc in metadata.RuntimeConnectionCollection)
            {
                // A connection id that is not known gives no location; only "Sql Server"
                // connections set the location.
                if (!_connectDico.ContainsKey(rc.ConnectionManagerID))
                    continue;
                _currentconnexion = _connectDico[rc.ConnectionManagerID];
                if (_currentconnexion.Type == "Sql Server")
                    Location = _currentconnexion.ConnectionString;
            }
            var file = new FileElement {Name = metadata.Name, ProviderComment = metadata.Description, Path = Location, InternalIdentifiant = Location+"."+metadata.Name};

            return file;
        }

        /// <summary>
        /// The location is parsed as a URI and its host becomes the server name. The Uri
        /// constructor throws on a relative or malformed location.
        /// </summary>
        private DBServerElement CreateServerForFile(string location)
        {
            var server = new DBServerElement();
            var uri = new Uri(location);            
            var serverName = uri.Host;
            if (!string.IsNullOrEmpty(serverName))
                server.Name = serverName;

            return server;
        }

        /// <summary>
        /// Package, ForEachLoop, ForLoop and Sequence all expose Executables, so containers are
        /// walked recursively and each task host found at any depth is analysed. An exception ends
        /// the loop only at the level where it occurs, because each recursive call has its own
        /// catch.
        /// </summary>
        private void GetPackageMetadata(IDTSSequence sequence)
        {
            try {
                foreach (var executable in sequence.Executables)
                {
                    var container = (DtsContainer) executable;

                    if ((container as EventsProvider) is null)
                        continue;

                    var loop = container as ForEachLoop;
                    var forLoop = container as ForLoop;
                    var sequenceExe = container as Microsoft.SqlServer.Dts.Runtime.Sequence;
                    var taskhost = container as TaskHost;

                    if (loop != null)
                    {
                        Logger.Info(" chargement des sous-exécutables " + container.Description);
                        GetPackageMetadata(loop);
                    }
                    else if (forLoop != null)
                    {
                        Logger.Info(" chargement des sous-exécutables " + container.Description);
                        GetPackageMetadata(forLoop);
                    }
                    else if (sequenceExe != null)
                    {
                        Logger.Info(" chargement des sous-exécutables " + container.Description);                        
                        GetPackageMetadata(sequenceExe);
                    }
                    else if (taskhost != null)
                    {                        
                        AnalyseTaskHost(taskhost);                    
                    }
                }
            }catch(Exception ex) {
                Logger.Debug(ex.Message+" : "+ex.StackTrace);
           }
        }
        
        private void AnalyseTaskHost(TaskHost taskHost)
        {
            try {
                    // The runtime type name is used to recognise Execute SQL tasks; data flow
                    // tasks are recognised by their MainPipe inner object. Any other task produces
                    // no transformation.
                    string type = taskHost.InnerObject.GetType().Name;
                    if (taskHost.InnerObject is MainPipe)
                    {
                        Logger.Info("Creation de la transformation :" + taskHost.Name);
                        var parentTransformation = CreateTransformation(ref taskHost);
                        MainPipe thisPipe = (MainPipe) taskHost.InnerObject;
                        // All component children are created before any path is linked, because
                        // LinkComponent looks up existing children by Uid suffix.
                        foreach (IDTSComponentMetaData100 component in thisPipe.ComponentMetaDataCollection)
                        {
                            AnalyseComponent(component, taskHost, ref parentTransformation);
                        }

                        foreach (IDTSPath100 dTSPackagePath in thisPipe.PathCollection)
                        {
                            LinkComponent(dTSPackagePath, ref parentTransformation);
                        }
                    }
                    else if (type.Equals("ExecuteSQLTask"))
                    {
                        ExecuteSQLTask executeTaskSQL = (ExecuteSQLTask) taskHost.InnerObject;
                        AnalyseTaskSql(executeTaskSQL, taskHost);
                    }
                    else {
                        Type DynamicType = taskHost.InnerObject.GetType();
                    }
                }
                catch(Exception ex) {
                    Logger.Error(ex.Message+" : "+ex.StackTrace);
                }
        }

        /// <summary>
        /// Finds the children for a path's start and end components by Uid suffix and records the
        /// start child as a source of the end child, so lineage follows the data flow direction. If
        /// either child is missing, the path is ignored.
        /// </summary>
        private void LinkComponent(IDTSPath100 dTSPackagePath, ref TransformationElement transformation) {

            string stringIdentifiantStart = dTSPackagePath.StartPoint.Component.IdentificationString;
            string stringIdentifiantEnd = dTSPackagePath.EndPoint.Component.IdentificationString;

            TransformationElement TransformationStart = transformation.ChildTransformations.FirstOrDefault(t => t.Uid.ToString().EndsWith("@" + stringIdentifiantStart));
            TransformationElement TransformationEnd = transformation.ChildTransformations.FirstOrDefault(t => t.Uid.ToString().EndsWith("@" + stringIdentifiantEnd));
            if (TransformationEnd != null && TransformationStart != null)
            {
                TransformationEnd.AddSourceElement(TransformationStart);
            }
        }
        

        private void AnalyseTaskSql(ExecuteSQLTask executeTaskSQL, TaskHost taskHost) {            
            Logger.Info("Creation de la transformation :" + taskHost.Name);
            var parentTransformation = CreateTransformation(ref taskHost);                       
            // The substituted query is stored on the transformation even when it is empty; only a
            // non-empty query is parsed for tables.
            string query = ReplaceParameter(executeTaskSQL.SqlStatementSource, executeTaskSQL.ParameterBindings);
            parentTransformation.ExpressionColumn = query;
            if (!String.IsNullOrEmpty(query))
            {
                // The database type falls back in steps: "Sql Server", then the previously
                // selected connection's type, then the task's own connection if its id is known.
                // When the id is unknown, _currentconnexion and _BaseName keep the values left by
                // earlier components or tasks.
                string typeBdd = "Sql Server";
                if (_currentconnexion != null)
                {
                    typeBdd = _currentconnexion.Type;
                }
                if (_connectDico.ContainsKey(executeTaskSQL.Connection))
                {
                    _currentconnexion = _connectDico[executeTaskSQL.Connection];
                    typeBdd = _currentconnexion.Type;
                    _BaseName = typeBdd == "Sql Server" ? _currentconnexion.Name : null;
                }
                // The source flag is false and the target flag is true, so every stored procedure
                // and table parsed from the query is added as a target.
                InsertTablesIntoMA(query, false, true, "", ref parentTransformation, true, typeBdd);
            }
        }

        /// <summary>
        /// Replaces the "?" placeholders of a query with the names of their bound variables so the
        /// query can be parsed. Named parameters are handled first, positional ones second, and
        /// context values are replaced last.
        /// </summary>
        private string ReplaceParameter(string value, IDTSParameterBindings parameterBindings) {
            
            foreach (IDTSParameterBinding parameterBinding in parameterBindings)
            {
                if (parameterBinding.ParameterName.ToString().StartsWith("@"))
                {
                    // The parameter name is used as a regular-expression pattern, matched
                    // case-insensitively. For example, "@Id = ?" bound to User::Id becomes
                    // "@Id='User::Id'".
                    value = Regex.Replace(value, parameterBinding.ParameterName.ToString() + @"\s*=\s*\?", parameterBinding.ParameterName.ToString() + "='" + parameterBinding.DtsVariableName + "'", RegexOptions.IgnoreCase);
                }
            }

            var listvarialbes = new List<string>();
            foreach (IDTSParameterBinding parameterBinding in parameterBindings)
            {
                if (!parameterBinding.ParameterName.ToString().StartsWith("@"))
                {
                    listvarialbes.Add(parameterBinding.DtsVariableName);
                }
            }

            // The remaining "?" marks are replaced one at a time from the start of the string, in
            // the order of the positional bindings. For example, "WHERE a = ? AND b = ?" with
            // User::A and User::B becomes "WHERE a = 'User::A' AND b = 'User::B'".
            var regex = new Regex(@"\?", RegexOptions.IgnoreCase);
            var matches = regex.Matches(value);
            if (listvarialbes.Count > 0)
            {
                for (int i = 0; i < matches.Count; i++)
                {
                    value = regex.Replace(value, "'" + listvarialbes[i] + "'", 1,0);
                }
            }

            value = _contextManager.ReplaceContextValue(value);

            return value;
        }

        private void AnalyseComponent(IDTSComponentMetaData100 component, TaskHost taskHost, ref TransformationElement transformation)
        {
            bool isSource = false;
            bool isTarget = false;
            string _pipelineName= "";

            // The child transformation is created before classification, so every component
            // appears under the data flow even when no table is found for it.
            var parentTransformation = CreateTransformation(component, transformation);
            
            // The starting type comes from the data flow task's creation name; it is replaced
            // below when a component description or class id gives a better one.
            string type = CheckPipelineType(taskHost.CreationName);
                        
            if (!_getPipelineComponentInfos)
            {
                _getPipelineComponentInfos = true;
                try
                {
                    _pipelineComponentInfos = _myApp.PipelineComponentInfos;
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex.Message);
                }
            }
                        
            if (_pipelineComponentInfos != null)
            {
                // Only the description whose ID equals the component's class id is used. Its
                // component type sets the source or target flag, the type and the name, and the
                // component's runtime connections select _currentconnexion and _BaseName, with the
                // last runtime connection winning.
                foreach (PipelineComponentInfo info in _pipelineComponentInfos)
                {
                    if (component.ComponentClassID == info.ID)
                    {
                        if (info.ComponentType == Microsoft.SqlServer.Dts.Runtime.DTSPipelineComponentType.SourceAdapter)
                        {
                            isSource = true;
                            type = CheckPipelineType(info.CreationName);
                            _pipelineName = info.Name;
                            foreach (IDTSRuntimeConnection100 rc in component.RuntimeConnectionCollection)
                            {
                                // An unknown connection id leaves no current connection, and
                                // _BaseName follows the component's own connection.
                                _currentconnexion = _connectDico.ContainsKey(rc.ConnectionManagerID) ? _connectDico[rc.ConnectionManagerID] : null;
                                _BaseName = null;
                                if (_currentconnexion != null)
                                {
                                    if (_currentconnexion.Type == "Sql Server")
                                    {
                                        // _BaseName is set only for "Sql Server" connections, so
                                        // tables of any other type get no database name from it.
                                        _BaseName = _currentconnexion.Name;
                                    }
                                }
                            }
                        }

                        if (info.ComponentType == Microsoft.SqlServer.Dts.Runtime.DTSPipelineComponentType.DestinationAdapter)
                        {
                            isTarget = true;
                            type = CheckPipelineType(info.CreationName);
                            _pipelineName = info.Name;

                            foreach (IDTSRuntimeConnection100 rc in component.RuntimeConnectionCollection)
                            {
                                _currentconnexion = _connectDico.ContainsKey(rc.ConnectionManagerID) ? _connectDico[rc.ConnectionManagerID] : null;
                                _BaseName = null;
                                if (_currentconnexion != null)
                                {
                                    if (_currentconnexion.Type == "Sql Server")
                                    {
                                        _BaseName = _currentconnexion.Name;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // Without component descriptions, the class id itself decides the type. Ids
                // matching the listed constants map to BDD, and any id not listed falls to the
                // default, which is also BDD.
                type = CheckPipelineType(component.ComponentClassID);
                if (component.ComponentClassID == Microsoft_OLEDBSource
                    || component.ComponentClassID == Microsoft_OLEDBSource2
                    || component.ComponentClassID == Microsoft_RowCount
                    || component.ComponentClassID == Microsoft_ManagedComponentHost)
                {
                    isSource = true;
                }
                else if (component.ComponentClassID == Microsoft_DerivedColumn
                            || component.ComponentClassID == Microsoft_OLEDBDestination
                            || component.ComponentClassID == Microsoft_OLEDBDestination2)
                {
                    isTarget = true;
                }
                _pipelineName = component.Name;
                try
                {
                    if (component.RuntimeConnectionCollection != null && component.RuntimeConnectionCollection.Count != 0)
                    {
                        // Only the first runtime connection is used here; if its id is not known,
                        // there is no current connection and no database name.
                        _currentconnexion = _connectDico.ContainsKey( component.RuntimeConnectionCollection[0].ConnectionManagerID) ? _connectDico[component.RuntimeConnectionCollection[0].ConnectionManagerID] : null;
                        _BaseName = null;
                        if (_currentconnexion !=null)
                        {
                            if (_currentconnexion.Type == "Sql Server")
                            {
                                _BaseName =  _currentconnexion.Name;
                            }
                        }
                    }                    
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            // && binds tighter than ||, so this holds when exactly one flag is set. A component
            // that is both source and target, or neither (for example, one of the transformations
            // in the middle of a flow), goes to AnalysePipeLineOther instead.
            if (isSource && !isTarget || isTarget && !isSource)
            {
                if (type == BDD)
                {
                    AnalysePipeLineBdd(component, isSource, isTarget, _pipelineName, ref parentTransformation);
                }
                else if (type == Fichier)
                {
                    AnalysePipeLineFile(component, isSource, isTarget, ref parentTransformation);
                }
                else
                {
                    Logger.Info("la cible ou la source ne sont pas determiné , voici le type " +  type);
                }
            }
            else
            {
                AnalysePipeLineOther(component, isSource, isTarget, _pipelineName, ref parentTransformation);
            }
        }

        /// <summary>
        /// Maps a creation name or class id to BDD, Fichier or Pipeline, and sets _TypeOfFile for
        /// file adapters. Any value not listed is treated as BDD.
        /// </summary>
        private string CheckPipelineType(string ComponentCreationName) {

            string type = "";
                
            try
            {
                switch (ComponentCreationName)
                {
                    case "DTSAdapter.OLEDBSource.2"://Sql Server 2012
                    case "DTSAdapter.OLEDBDestination.2"://Sql Server 2012
                    case "DTSAdapter.SQLServerDestination.2"://Sql Server 2012
                    case "DTSAdapter.OLEDBSource.3"://Sql Server 2014
                    case "DTSAdapter.OLEDBDestination.3"://Sql Server 2014
                    case "DTSAdapter.SQLServerDestination.3"://Sql Server 2014
                    case "Microsoft.SqlServer.Dts.Pipeline.SqlCEDestinationAdapter, Microsoft.SqlServer.SqlCEDest, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91"://Sql Server 2008
                    case Microsoft_OLEDBDestination://Sql Server 2016
                    case Microsoft_DerivedColumn:
                    case Microsoft_RowCount:
                    case Microsoft_ManagedComponentHost:
                    case Microsoft_OLEDBSource:
                        type = BDD;
                        break;
                    case "DTSAdapter.ExcelDestination.2"://Sql Server 2012
                    case "DTSAdapter.ExcelSource.2"://Sql Server 2012
                        _TypeOfFile = "fichier Excel";
                        type = Fichier;
                        break;
                    case "DTSAdapter.FlatFileSource.2"://Sql Server 2012
                    case "DTSAdapter.FlatFileDestination.2"://Sql Server 2012
                        _TypeOfFile = "fichier Plat";
                        type = Fichier;
                        break;
                    case "DTSAdapter.RawSource.2"://Sql Server 2012
                    case "DTSAdapter.RawDestination.2"://Sql Server 2012
                        _TypeOfFile = "fichier Raw";
                        type = Fichier;
                        break;
                    case "Microsoft.SqlServer.Dts.Pipeline.XmlSourceAdapter, Microsoft.SqlServer.XmlSrc, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91"://Sql Server 2008
                        _TypeOfFile = "fichier XML";
                        type = Fichier;
                        break;
                    case "SSIS.Pipeline.6"://Sql Server 2014
                        type = Pipeline;
                        break;
                    default:
                        type = BDD;
                        break;
                }
                return type;
            }

            catch (Exception ex)
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
            return type;

        }

        private void AnalysePipeLineBdd(IDTSComponentMetaData100 component, bool isSource, bool isTarget, string name, ref TransformationElement transformation)
        {
            Logger.Info("analyse des tables");
            // Each property value is converted to a string, has its context values replaced, and
            // is then resolved as a package variable name when one matches. For example,
            // OpenRowsetVariable "User::Target" holding "[dbo].[Sales]" yields table Sales in
            // schema dbo.
            foreach (IDTSCustomProperty100 item in component.CustomPropertyCollection)
            {
                var table = GetTableFromVariable(_contextManager.ReplaceContextValue(Convert.ToString(item.Value)));
                if (!String.IsNullOrEmpty(table))
                {
                    // Properties named as a table or view (French and English names) are parsed as
                    // a single table name. Properties named as an SQL command are parsed as a
                    // query, and all other properties are ignored.
                    switch (item.Name)
                    { 
                        case "OpenRowset":
                        case "OpenRowset à l'aide de FastLoad":
                        case "OpenRowset Using Fastload":
                        case "OpenRowset à partir de Variable":
                        case "OpenRowsetVariable":
                        case "OpenRowset à l'aide de FastLoad à partir de Variable":
                        case "OpenRowset Using Fastload from Variable":
                            InsertTablesIntoMA(table,isSource,isTarget, name,  ref transformation);
                            break;
                        case "Commande SQL"://FR
                        case "SqlCommand":
                        case "Commande SQL à partir d'une variable"://FR
                        case "SqlCommandVariable":
                            InsertTablesIntoMA(table, isSource, isTarget, name, ref transformation, true);
                            break;
                    }
                }
            }
        }

        private void AnalysePipeLineFile(IDTSComponentMetaData100 _myMetadata, bool isSource, bool isTarget, ref TransformationElement transformation)
        {
            CreateFile(_myMetadata);
        }

        private void AnalysePipeLineOther(IDTSComponentMetaData100 _myMetadata, bool isSource, bool isTarget, string _pipelineName, ref TransformationElement transformation)
        {
            // Only the property named exactly "SqlCommand" is read, and its non-empty value is
            // parsed as a query.
            foreach (IDTSCustomProperty100 item in _myMetadata.CustomPropertyCollection)
            {
                if (item.Name == "SqlCommand")
                {
                    if (Convert.ToString(item.Value) != "")
                    {
                        InsertTablesIntoMA(item.Value.ToString(), isSource, isTarget, _pipelineName, ref transformation, true);
                    }

                }

            }
        }

        /// <summary>
        /// Turns a table name or an SQL command into stored procedure and table elements on the
        /// transformation. An element is added as a source when the source flag is set or the
        /// target flag is not, and as a target otherwise; elements of any other type are ignored.
        /// </summary>
        private void InsertTablesIntoMA(string tableBrute, bool TableSOURCE, bool TableCIBLE, string PipelineName, ref TransformationElement transformation, bool isSqlCommand = false, string typeBdd = "Sql Server")
        {
            try
            {
                if (string.IsNullOrEmpty(tableBrute))
                    return;
                IEnumerable<ICartographyElement> tables;
                if (isSqlCommand)
                {
                    tables = GetTableFromSQL(tableBrute, typeBdd, ref transformation);
                }else
                {
                    tables = ExtractTable(tableBrute);
                }                
                foreach (var element in tables.ToList())
                {
                    if (element is StoredProcedureElement storedProcedureElement)
                    {
                        if (_currentconnexion != null)
                        {
                            // A stored procedure takes its database name from the current
                            // connection's InitialCatalog, overwriting whatever the parser gave
                            // it.
                            storedProcedureElement.Schema.Database.Name = _currentconnexion.InitialCatalog;
                        }
                        // Only a target writes its elements; a component that is neither source
                        // nor target, such as a lookup, reads them.
                        if (TableSOURCE || !TableCIBLE)
                        {
                            transformation.AddSource(storedProcedureElement);
                        }
                        else
                        {
                            transformation.AddTarget(storedProcedureElement);
                        }
                    }
                    if (element is TableElement tableElement)
                    {

                        if (TableSOURCE || !TableCIBLE)
                        {
                            transformation.AddSource(tableElement);
                        }
                        else
                        {
                            transformation.AddTarget(tableElement);
                        }
                    }
                }
                // An SQL command that yields no element is recorded as a QueryAnalysisError
                // warning holding the raw text in quotes. A plain table name that yields nothing
                // adds no warning.
                if (!tables.Any() && isSqlCommand)
                {
                    transformation.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("QueryAnalysisError", $"'{tableBrute}'"));
                }
                
            }
            catch (Exception ex)  
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
        }

        /// <summary>
        /// Return the variable value for VariableName
        /// </summary> 
        /// <param name="VariableName">Variable Name</param>
        /// <returns>Value of the variable</returns>
        private string GetTableFromVariable(string VariableName)
        {
            try
            {
                var objVars = _package.Variables;
                // The input is returned unchanged when no variable's Name or QualifiedName (such
                // as "User::Target") matches. When several match, the last one enumerated wins; on
                // error the empty string is returned, which AnalysePipeLineBdd skips.
                string RetValue = VariableName;                
                var enumerator = objVars.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Variable var = enumerator.Current;
                    if (var.Name == VariableName || var.QualifiedName == VariableName)
                    {
                        RetValue = var.Value.ToString();
                    }
                }                
                return RetValue;
                
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
            return string.Empty;

        }

        /// <summary>
        /// Return the list of tables in a query.
        /// </summary>
        /// <param name="SQLCommand">String contains all the sql query</param>
        /// <returns>List of table names.</returns>
        private IEnumerable<ICartographyElement> GetTableFromSQL(string SQLCommand, string typeBDD, ref TransformationElement transformation)
        {
                                    
            var tables = new List<ICartographyElement>();
            try
            {
                // Elements found by the parser are kept as they are, and each name returned by
                // GetTableNamesReadBy is also built through ExtractTable, so those tables get the
                // current _BaseName and connection technology. A parser failure is logged at debug
                // level and gives an empty list.
                var tablesElementInQuery = new SqlParserService().Parsing(SQLCommand, "", null);
                if (tablesElementInQuery.Any())
                {
                    tables.AddRange(tablesElementInQuery.ToList());
                    foreach (var name in SSIS.SSISDiscoveryService.GetTableNamesReadBy(tablesElementInQuery))
                    {
                        tables.AddRange(ExtractTable(name));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.ToString());
            }

            return tables;
        }

        /// <summary>
        /// Returns a stack holding one table element, or an empty stack for an empty name. The
        /// alias is dropped, the name is split on dots, the last part becomes the table, and the
        /// part before it becomes the schema (or, for Oracle, the database).
        /// </summary>
        private Stack<TableElement> ExtractTable(string tableName)
        {
            try
            {
                var table = new Stack<TableElement>();
                string schemaName = string.Empty;
                if (tableName != "")
                {
                    TrimAlias(ref tableName);
                    tableName = tableName.Trim();
                    // For example, "[dbo].[Orders] o" becomes "[dbo].[Orders]", then schema "dbo"
                    // and table "Orders". With an Oracle connection, "\"HR\".EMP" sets _BaseName
                    // to "HR" and the table to "EMP". In a four-part name, only the last two parts
                    // are used.
                    var tableDivided = tableName.Split('.');
                    int LastField = tableDivided.Length - 1;
                    // For an Oracle connection the part before the table names the database; a
                    // single-part name has no such part and leaves _BaseName as it is.
                    if (_currentconnexion != null && _currentconnexion.Type == "Oracle" && LastField >= 1)
                    {
                        _BaseName = tableDivided[LastField - 1];
                        _BaseName = _BaseName.Replace("\"", "");
                    }
                    else if (LastField >= 1)
                    {
                        schemaName = tableDivided[LastField - 1];
                        DeleteCrochets(ref schemaName);
                    }
                    tableName = tableDivided[LastField];
                    DeleteCrochets(ref tableName);
                    var tableElmt = new TableElement();
                    // A database is attached only when _BaseName is set, which may be from an
                    // earlier component. Otherwise a schema without a database is attached when
                    // the name had one, and a bare name gets no schema.
                    if (!string.IsNullOrEmpty(_BaseName))
                    {
                        tableElmt.Schema = new SchemaElement()
                        {
                            Name = schemaName,
                            Database = new DatabaseElement
                            {
                                Name = _BaseName,
                                Technology = _currentconnexion.Type
                            }
                        };
                    }
                    else if (!string.IsNullOrEmpty(schemaName))
                    {
                        tableElmt.Schema = new SchemaElement()
                        {
                            Name = schemaName
                        };
                    }
                    if (tableName != null)
                    {
                        tableElmt.Name = tableName;
                    }
                                       
                    table.Push(tableElmt);
                }
                return table;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Keeps the first non-empty space-separated word. For example, "  dbo.Orders AS o" becomes
        /// "dbo.Orders"; an input with no words is left unchanged.
        /// </summary>
        private void TrimAlias(ref string table)
        {
            //If the table has an alias
            //Extract only the name of the table
            try
            {
                var result = new Queue<string>();
                var values = table.Split(' ');
                foreach (string value in values)
                {
                    var element = value.Replace(" ", "");
                    if (element != "")
                    {
                        result.Enqueue(element);
                    }
                }
                if (result.Count != 0)
                {
                    table = result.Dequeue();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes every square bracket anywhere in the string. For example, "[dbo]" becomes "dbo"
        /// and "[a].[b]" becomes "a.b".
        /// </summary>
        private void DeleteCrochets(ref string Table)
        {
            try
            {
                Table = Table.Replace("[", "");
                Table = Table.Replace("]", "");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message+" : "+ex.StackTrace);
            }
        }
        /// <summary>
        /// Loads the global context from the given path through the static ContextManager, the same
        /// call AnalyseEntity makes with the provider's context directory.
        /// </summary>
        public override void LoadContextVariable(string propertiesPath)
        {
            ContextManager.LoadGlobalContext(propertiesPath);
        }
    }

}
