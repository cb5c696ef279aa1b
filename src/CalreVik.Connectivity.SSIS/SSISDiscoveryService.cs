/*
 * Reads SSIS package files and builds a cartography of treatments, data flow transformations and
 * the database tables those flows read and write. AnalyseEntity takes each project, whose Uid is a
 * package path, and loads the package with the SSIS runtime. It attaches a treatment for the
 * package, records the package's connection managers, then walks its executables recursively. Each
 * data flow task becomes a transformation held in _transformation, and each of its source or
 * destination components is classified; database components have their table names or SQL commands
 * turned into TableElements, added as sources or targets. Each step relies on fields set by the
 * step before it: the current package, current connection, base name and current transformation.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Cartography.Etl;
using System;
using System.Collections.Generic;
using System.IO;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Connection;
using NLog;
using DataTreatment = CalreVik.Connectivity.Models.Cartography.Elements.ETL.TreatmentElement;

namespace CalreVik.Connectivity.SSIS
{
    /// <summary>
    /// Service de découverte SSIS
    /// </summary>
    public class SSISDiscoveryService : EtlDiscoveryServiceBase
    {
        /// <summary>
        /// Reads the path given to the constructor and lists the projects; TestConnection and
        /// GetProjects both go through it.
        /// </summary>
        private readonly SSISPathProvider _provider;

        /// <summary>
        /// variables globales
        /// </summary>
        private List<DataTreatment> _treatementNodeLists;

        /// <summary>
        /// Path of the package being loaded, taken from the project's Uid and completed with
        /// ".dtsx" when it has no extension.
        /// </summary>
        private string _pkgPath;

        /// <summary>
        /// SSIS runtime application, created on the first package and reused; it loads the packages
        /// and supplies the installed pipeline component catalogue used to classify components.
        /// </summary>
        private Application _myApp;

        /// <summary>
        /// Package last loaded; its variables are searched to resolve variable-based table names
        /// and SQL commands.
        /// </summary>
        private Package _package;

        /// <summary>
        /// Connection managers of every package read so far, keyed by manager ID, each with its
        /// name, connection string and a type of "Oracle" or "Sql Server".
        /// </summary>
        private Dictionary<string, connexSSIS> _connectDico;

        /// <summary>
        /// Connection found for the last runtime connection of the last source or destination
        /// component read; ExtractTable takes the database technology from it.
        /// </summary>
        private connexSSIS currentconnexion;

        /// <summary>
        /// Kind of file written by CheckPipelineType when a component is a file adapter.
        /// </summary>
        private string _TypeOfFile;

        /// <summary>
        /// Name of the SQL Server connection used as database name for the tables found; null when
        /// the connection is not in the dictionary or is not SQL Server.
        /// </summary>
        private string _BaseName;

        private string _Str_Ide_Tbl;

        /// <summary>
        /// The data flow being read: the tables of its sources and destinations go to it.
        /// </summary>
        private TransformationElement _transformation;

        /// <summary>
        /// Builds the path provider over the given folder or package file, and loads the context
        /// variables from the properties file before any discovery runs.
        /// </summary>
        public SSISDiscoveryService(string path, string propertiesPath) : base(LogManager.GetCurrentClassLogger())
        {
            _provider = new SSISPathProvider(path, Logger);
            LoadContextVariable(propertiesPath);
        }

        /// <summary>
        /// The packages' folder (or package file) must be readable; a failure is returned in the
        /// result with its message.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            // Success is flagged only when listing the projects does not throw; an exception
            // leaves IsConnectionOk unset and adds its message under the key
            // LoggingConnectivityError.
            var result = new ConnectionResult();
            try
            {
                // Any forces the provider to actually read the path; the answer itself is
                // discarded.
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
        /// Opens the provider connection.
        /// </summary>
        protected override void OpenConnection()
        {
        }

        /// <summary>
        /// Closes the provider connection.
        /// </summary>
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

        protected override void ExtractLinkBetweenEntity()
        {
        }

        /// <summary>
        /// Gets the projects.
        /// </summary>
        /// <returns>
        /// un listing de projets.
        /// </returns>
        public override IEnumerable<ProjectElement> GetProjects()
        {
            // Projects come from the provider, and their Uid is what LoadPackage later reads as
            // the package file path.
            return _provider.GetProjects();
        }

        /// <summary>
        /// Gets the project.
        /// </summary>
        /// <param name="project">The project to search for.</param>
        /// <returns>
        /// Un projet.
        /// </returns>
        public override ProjectElement GetProject(string project)
        {
            return null;
        }

        /// <summary>
        /// Gets the treatments.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>
        /// <c>IEnumerable{TreatmentElement}</c>.
        /// </returns>
        public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
        {
            return null;
        }

        /// <summary>
        /// Gets the transformations.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="datasets">The datasets.</param>
        /// <returns>
        /// <c>IEnumerable{TransformationElement}</c>.
        /// </returns>
        public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project,
            IEnumerable<DatasetElement> datasets)
        {
            return null;
        }

        /// <summary>
        /// Gets the connections.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>
        /// <c>IEnumerable{ConnectionElement}</c>.
        /// </returns>
        public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
        {
            return null;
        }

        /// <summary>
        /// Gets the datasets.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="connections">The connections.</param>
        /// <returns>
        /// <c>IEnumerable{DatasetElement}</c>.
        /// </returns>
        public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project,
            IEnumerable<ConnectionElement> connections)
        {
            return null;
        }

        /// <summary>
        /// Gets the schemas for the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="connections">The connections.</param>
        /// <returns>
        /// <c>IEnumerable{SchemaElement}</c>.
        /// </returns>
        public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project,
            IEnumerable<ConnectionElement> connections)
        {
            return null;
        }

        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="connections">The connections.</param>
        /// <returns>
        /// <c>IEnumerable{FileElement}</c>.
        /// </returns>
        public override IEnumerable<FileElement> GetFiles(ProjectElement project,
            IEnumerable<ConnectionElement> connections)
        {
            return null;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="schemata">The schemas.</param>
        /// <returns>
        /// <c>IEnumerable{ParameterElement}</c>.
        /// </returns>
        public override IEnumerable<ParameterElement> GetParameters(ProjectElement project,
            IEnumerable<SchemaElement> schemata)
        {
            return null;
        }

        /// <summary>
        /// Links the connectivity between the specified objects.
        /// </summary>
        /// <param name="projects">The projects.</param>
        /// <param name="schema">The schema.</param>
        public override void LinkBetweenEntity(IEnumerable<ProjectElement> projects, IEnumerable<SchemaElement> schema)
        {
        }

        /// <summary>
        /// Analyses the conenctivity for the specified objects.
        /// </summary>
        /// <param name="projects">The projects.</param>
        public override void AnalyseEntity(IEnumerable<ProjectElement> projects)
        {
            // Projects are loaded one after another on the same instance, so the application, the
            // connection dictionary and the other fields carry over from one package to the next.
            foreach (var node in projects)
            {
                LoadPackage(node);
            }
        }

        /// <summary>
        /// Loads one package from its path, attaches a treatment for it to the project, registers
        /// its connections, then reads its control flow; any failure is logged as a warning, and
        /// the project keeps whatever was attached before it.
        /// </summary>
        private void LoadPackage(ProjectElement project)
        {
            try
            {
                // The SSIS Application and the connection dictionary are created once, on the
                // first package, and reused for all later ones.
                if (_myApp == null) _myApp = new Application();
                if (_connectDico == null) _connectDico = new Dictionary<string, connexSSIS>();

                _pkgPath = project.Uid;
                // A Uid without an extension gets ".dtsx" appended, so "C:\pkgs\Load" becomes
                // "C:\pkgs\Load.dtsx"; a Uid with another extension is kept as is and rejected
                // below.
                if (string.IsNullOrEmpty(Path.GetExtension(_pkgPath))) _pkgPath += @".dtsx";

                // Conditions de validation de l'existence du fichier
                string ext = _pkgPath.Substring(_pkgPath.Length - 5, 5);

                // The last five characters are compared to ".dtsx" ignoring case, so "Load.DTSX"
                // passes while "Load.xml" is logged as not a package and skipped.
                if (string.Equals(ext, @".dtsx", StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(_pkgPath))
                    {
                        // Chargement du package
                        Logger.Info(" chargement des packages ");
                        // No events listener is passed to the runtime loader.
                        Package spaPackage = _myApp.LoadPackage(_pkgPath, null);
                        _package = spaPackage;
                    }
                    else
                    {
                        // Affichage d'un message d'erreur si le fichier n'existe pas :
                        Logger.Warn(@"Le fichier '" + _pkgPath + @"' n'existe pas.");
                        return;
                    }
                }
                else
                {
                    Logger.Warn(@"Le fichier '" + _pkgPath + @"' n'est pas un package.");
                    return;
                }

                // chargement du package
                Logger.Info("Creation du traitement:" + _package.Name + " ");
                // The treatment is attached to the project before the connections and executables
                // are read, so it stays attached even if those later steps fail.
                var packageTree = InsertTraitementIntoMA(_package);
                project.AddTargetElement(packageTree);

                try
                {
                    // Connections must be registered before GetPackageMetadata runs, because
                    // AnalyseTask finds each component's connection by its manager ID in this
                    // dictionary.
                    foreach (ConnectionManager connectMan in _package.Connections)
                    {
                        connexSSIS conn = new connexSSIS();
                        conn._connexionString = connectMan.ConnectionString;
                        conn._ID = connectMan.ID;
                        conn._name = connectMan.Name;
                        // Uppercasing makes the test ignore case, so any connection string
                        // containing "oracle" gives "Oracle", and every other one is labelled "Sql
                        // Server".
                        if (conn._connexionString.ToUpper().Contains("ORACLE")) conn._type = "Oracle";
                        else conn._type = "Sql Server";
                        // Connections accumulate in one dictionary for the lifetime of the
                        // service, across every package analysed; a connection ID already seen
                        // takes this package's connection.
                        _connectDico[conn._ID] = conn;
                    }
                }
                catch (Exception e)
                {
                    // A failure while reading the connections is logged, and the package is still
                    // walked with whatever connections were registered.
                    Logger.Warn(e.Message + @" : " + e.StackTrace);
                }

                // The whole package is passed as the root sequence, so every data flow found at
                // any depth is attached to this one package treatment.
                GetPackageMetadata(_package, ref packageTree);
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message + @" : " + e.StackTrace);
            }
        }

        /// <summary>
        /// chargement d'un package dans un traitement parent
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        private TreatmentElement InsertTraitementIntoMA(Package package)
        {
            // Fields are copied one by one; if reading one throws, the error is logged and the
            // element is returned with the fields set so far.
            TreatmentElement traitement = new TreatmentElement();
            try
            {
                traitement.Uid = package.ID;
                traitement.Name = package.Name;
                traitement.ProviderComment = package.Description;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " : " + e.StackTrace);
            }

            return traitement;
        }

        /// <summary>
        /// chargement d'un package dans un traitement parent
        /// </summary>
        /// <param name="executable"></param>
        /// <param name="treatment"></param>
        /// <returns></returns>
        private TransformationElement InsertTransformationIntoMA(ref TaskHost executable, ref TreatmentElement treatment)
        {
            try
            {
                // The transformation is tagged "SSIS" and attached to the treatment before it is
                // returned; on an exception null is returned instead.
                TransformationElement transformation = new TransformationElement();
                transformation.Uid = executable.ID;
                transformation.Name = executable.Name;
                transformation.ProviderComment = executable.Description;
                transformation.TypeOfTreatment = "SSIS";
                var tf = transformation;
                treatment.AddTargetElement(tf);
                return tf;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " : " + e.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// lecture recursive d'une sequence
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="treatment"></param>
        private void GetPackageMetadata(IDTSSequence sequence, ref TreatmentElement treatment)
        {
            try
            {
                // For Each loops, For loops and Sequences are read recursively with the same
                // treatment. No element is made for the containers themselves, so their tasks
                // appear flat under the package; executables that are not EventsProvider are
                // skipped. An exception stops the walk of the rest of this sequence only: a nested
                // call catches its own exceptions, so its parent goes on.
                foreach (DtsContainer myExecutable in sequence.Executables)
                {
                    // CHECK if the executable object is a container
                    if (myExecutable is EventsProvider)
                    {
                        var spaForeachLoop = myExecutable as ForEachLoop;
                        if (spaForeachLoop != null)
                        {
                            Logger.Info(" chargement des sous-exécutables " + myExecutable.Description);
                            GetPackageMetadata(spaForeachLoop, ref treatment);
                        }
                        else
                        {
                            var spaForLoop = myExecutable as ForLoop;
                            if (spaForLoop != null)
                            {
                                Logger.Info(" chargement des sous-exécutables " + myExecutable.Description);
                                GetPackageMetadata(spaForLoop, ref treatment);
                            }
                            else
                            {
                                // else check if the Executable object is a sequence Container
                                var spaSequence = myExecutable as Sequence;
                                if (spaSequence != null)
                                {
                                    Logger.Info(" chargement des sous-exécutables " + myExecutable.Description);
                                    GetPackageMetadata(spaSequence, ref treatment);
                                }
                                else
                                {
                                    // A task host is analysed; any other executable kind falls
                                    // through without effect.
                                    var spaTaskHost = myExecutable as TaskHost;
                                    if (spaTaskHost != null) AnalyseTaskHost(spaTaskHost, ref treatment);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Debug(e.Message + " : " + e.StackTrace);
            }
        }

        /// <summary>
        /// analyse d'un taskHost
        /// </summary>
        /// <param name="taskHost"></param>
        /// <param name="treatment"></param>
        private void AnalyseTaskHost(TaskHost taskHost, ref TreatmentElement treatment)
        {
            try
            {
                // Only data flow tasks, whose inner object is a MainPipe, are analysed; other
                // tasks leave no element.
                if (taskHost.InnerObject is MainPipe)
                {
                    Logger.Info("Creation de la transformation :" + taskHost.Name);
                    // _transformation must be set before the components are read, because
                    // InsertTablesIntoMA adds every table it finds to this field; if it is null,
                    // those insertions throw and are logged there.
                    _transformation = InsertTransformationIntoMA(ref taskHost, ref treatment);
                    MainPipe spaMainPipe = (MainPipe) taskHost.InnerObject;
                    // Each component of the data flow goes through AnalyseTask; an exception from
                    // one component stops the remaining components of this data flow.
                    foreach (IDTSComponentMetaData130 myMetadata in spaMainPipe.ComponentMetaDataCollection)
                        // reprise de la méthode
                        AnalyseTask(myMetadata, taskHost);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " : " + e.StackTrace);
            }
        }

        /// <summary>
        /// analyse d'une tâche d'un taskhost
        /// </summary>
        /// <param name="_myMetadata"></param>
        /// <param name="_myTaskHost"></param>
        private void AnalyseTask(IDTSComponentMetaData130 _myMetadata, TaskHost _myTaskHost)
        {   
            bool _pipelineSOURCE = false;
            bool _pipelineCIBLE = false;
            string _pipelineName = "";
            string _typeComposant = "";


            // A component is identified through the installed component catalogue: its
            // ComponentClassID is matched against each entry's ID to learn whether it is a source
            // or a destination. With no catalogue, the component is skipped.
            PipelineComponentInfos mySSISPipelineComponentInfos = _myApp.PipelineComponentInfos;
            if (_myApp.PipelineComponentInfos == null) return;
            foreach (PipelineComponentInfo myPipelineComponentInfo in mySSISPipelineComponentInfos)
            {
                if (_myMetadata.ComponentClassID == myPipelineComponentInfo.ID)
                {
                    if (myPipelineComponentInfo.ComponentType == DTSPipelineComponentType.Source)
                    {
                        _pipelineSOURCE = true;
                        _typeComposant = CheckPipelineType(myPipelineComponentInfo.CreationName);
                        _pipelineName = myPipelineComponentInfo.Name;
                        // When a component uses several connections, the last one in the
                        // collection decides currentconnexion and _BaseName; a component with no
                        // runtime connection keeps the values left by the previous component.
                        foreach (IDTSRuntimeConnection100 PipelineConnect in _myMetadata
                            .RuntimeConnectionCollection)
                        {
                            // A connection manager ID that is not in the dictionary leaves no
                            // current connection, so no earlier component decides _BaseName.
                            currentconnexion = _connectDico.ContainsKey(PipelineConnect.ConnectionManagerID) ? _connectDico[PipelineConnect.ConnectionManagerID] : null;

                            // _BaseName holds the name of the component's SQL Server connection;
                            // other connections leave it empty.
                            _BaseName = currentconnexion != null && currentconnexion._type == "Sql Server" ? currentconnexion._name : null;
                        }
                    }

                    if (myPipelineComponentInfo.ComponentType == DTSPipelineComponentType.Destination)
                    {
                        _pipelineCIBLE = true;
                        _typeComposant = CheckPipelineType(myPipelineComponentInfo.CreationName);
                        _pipelineName = myPipelineComponentInfo.Name;
                        foreach (IDTSRuntimeConnection100 PipelineConnect in _myMetadata
                            .RuntimeConnectionCollection)
                        {
                            currentconnexion = _connectDico.ContainsKey(PipelineConnect.ConnectionManagerID) ? _connectDico[PipelineConnect.ConnectionManagerID] : null;

                            _BaseName = currentconnexion != null && currentconnexion._type == "Sql Server" ? currentconnexion._name : null;
                        }
                    }
                }
            }

            // Only a component that is exactly one of source or destination goes on; a transform
            // matches neither flag and clears _Str_Ide_Tbl. Database components are analysed,
            // while file components are only logged with their type.
            if ((_pipelineSOURCE && !_pipelineCIBLE) || (_pipelineCIBLE && !_pipelineSOURCE))
            {
                if (_typeComposant == "BDD")
                    AnalysePipeLineBdd(_myMetadata, _myTaskHost, _pipelineSOURCE, _pipelineCIBLE, _pipelineName);
                else Logger.Info("la cible ou la source ne sont pas determiné , voici le type " + _typeComposant);
            }
            else
            {
                _Str_Ide_Tbl = string.Empty;
            }
        }

        /// <summary>
        /// permet de récupérer le type de pipeline ( bdd ou fichier )
        /// </summary>
        /// <param name="ComponentCreationName"></param>
        /// <returns></returns>
        private string CheckPipelineType(string ComponentCreationName)
        {
            // Returns "BDD" for database adapters and "FICHIER" for file adapters, and for files
            // also sets _TypeOfFile; a creation name not listed falls to default and counts as a
            // database. If no installed component has this creation name, the empty string is
            // returned, which AnalyseTask treats as not a database.
            string _typePipeline = "";
            try
            {
                foreach (PipelineComponentInfo mycomponent in _myApp.PipelineComponentInfos)
                {
                    if (mycomponent.CreationName == ComponentCreationName)
                    {
                        // Only the creation name is switched on; the loop just requires it to
                        // belong to an installed component, and several matching entries repeat
                        // the same result.
                        switch (ComponentCreationName)
                        {
                            case "DTSAdapter.OLEDBSource.2":
                            case "DTSAdapter.OLEDBDestination.2":
                            case "DTSAdapter.SQLServerDestination.2":
                            case "DTSAdapter.OLEDBSource.3":
                            case "DTSAdapter.OLEDBDestination.3":
                            case "DTSAdapter.SQLServerDestination.3":
                            case "Microsoft.SqlServer.Dts.Pipeline.SqlCEDestinationAdapter, Microsoft.SqlServer.SqlCEDest, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91":
                                _typePipeline = "BDD";
                                break;
                            case "DTSAdapter.ExcelDestination.2":
                                _TypeOfFile = "fichier Excel";
                                _typePipeline = "FICHIER";
                                break;
                            case "DTSAdapter.FlatFileSource.2":
                                _TypeOfFile = "fichier Plat";
                                _typePipeline = "FICHIER";
                                break;
                            case "DTSAdapter.FlatFileDestination.2":
                                _TypeOfFile = "fichier Plat";
                                _typePipeline = "FICHIER";
                                break;
                            case "DTSAdapter.ExcelSource.2":
                                _TypeOfFile = "fichier Excel";
                                _typePipeline = "FICHIER";
                                break;
                            case "DTSAdapter.RawSource.2":
                                _TypeOfFile = "fichier Raw";
                                _typePipeline = "FICHIER";
                                break;
                            case "DTSAdapter.RawDestination.2":
                                _TypeOfFile = "fichier Raw";
                                _typePipeline = "FICHIER";
                                break;
                            case "Microsoft.SqlServer.Dts.Pipeline.XmlSourceAdapter, Microsoft.SqlServer.XmlSrc, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91":
                                _TypeOfFile = "fichier XML";
                                _typePipeline = "FICHIER";
                                break;
                            default:
                                _typePipeline = "BDD";
                                break;
                        }
                    }
                }

                return _typePipeline;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " : " + e.StackTrace);
            }

            return _typePipeline;
        }

        /// <summary>
        /// analyse d'un pipeline de base de donnée
        /// </summary>
        /// <param name="_myMetadata"></param>
        /// <param name="_myTaskHost"></param>
        private void AnalysePipeLineBdd(IDTSComponentMetaData100 _myMetadata, TaskHost _myTaskHost, bool _pipelineSOURCE,
            bool _pipelineCIBLE, string _pipelineName)
        {
            // Each custom property is tested by its name, in English or French, so one component
            // may add tables from more than one property.
            string localpropertyname = null;
            _Str_Ide_Tbl = string.Empty;
            string table = null;
            string sqlcommand = null;

            Logger.Info("analyse des tables");

            foreach (IDTSCustomProperty100 customproperty in _myMetadata.CustomPropertyCollection)
            {
                localpropertyname = customproperty.Name;
                Microsoft.SqlServer.Dts.Pipeline.Wrapper.DTSObjectType objecttype = customproperty.ObjectType;
                switch (localpropertyname)
                {
                    // Table-name properties hold a name such as "[dbo].[Orders]", which
                    // ExtractTable splits into schema and table.
                    case "OpenRowset":
                    case "OpenRowset à l'aide de FastLoad":
                    case "OpenRowset Using Fastload":
                        // Each branch skips empty values; a null Value reads as empty through
                        // Convert.ToString and is skipped as well.
                        if (Convert.ToString(customproperty.Value) != "")
                        {
                            InsertTablesIntoMA(customproperty.Value.ToString(), _pipelineSOURCE, _pipelineCIBLE,
                                _pipelineName, "IDE_TRA");
                        }

                        break;
                    
                    // Variable properties hold a variable name; its value, read from the package
                    // variables, is then treated like the direct property.
                    case "OpenRowset à partir de Variable":
                    case "OpenRowsetVariable":
                    case "OpenRowset à l'aide de FastLoad à partir de Variable":
                    case "OpenRowset Using Fastload from Variable":
                        if (Convert.ToString(customproperty.Value) != "")
                        {
                            InsertTablesIntoMA(GetTableFromVariable(customproperty.Value.ToString()), _pipelineSOURCE,
                                _pipelineCIBLE, _pipelineName, "IDE_TRA");
                        }

                        break;
                    
                    // SQL command properties set isSqlCommand, so the text is parsed for the
                    // tables it reads rather than split as a name.
                    case "Commande SQL":
                    case "SqlCommand":
                        if (Convert.ToString(customproperty.Value) != "")
                        {
                            InsertTablesIntoMA(customproperty.Value.ToString(), _pipelineSOURCE, _pipelineCIBLE,
                                _pipelineName, "IDE_TRA", true);
                        }

                        break;
                    
                    case "Commande SQL à partir d'une variable":
                    case "SqlCommandVariable":
                        if (Convert.ToString(customproperty.Value) != "")
                        {
                            InsertTablesIntoMA(GetTableFromVariable(customproperty.Value.ToString()), _pipelineSOURCE,
                                _pipelineCIBLE, _pipelineName, "IDE_TRA", true);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// insertion des elements spécifiques aux bases de données
        /// </summary>
        /// <param name="tableBrute"></param>
        /// <param name="TableSOURCE"></param>
        /// <param name="TableCIBLE"></param>
        private void InsertTablesIntoMA(string tableBrute, bool TableSOURCE, bool TableCIBLE, string PipelineName,
            string IdeTransformation, bool isSqlCommand = false, string typeBdd = "Sql Server")
        {
            try
            {
                // A null or empty name, such as an unresolved variable, adds nothing.
                if (string.IsNullOrEmpty(tableBrute))
                    return;
                // ToList runs the lookup once, so the loop and the emptiness check below see the
                // same tables.
                var tables = (isSqlCommand ? GetTableFromSQL(tableBrute, typeBdd, IdeTransformation) : ExtractTable(tableBrute)).ToList();
                foreach (var table in tables)
                {
                    // The source flag alone picks the side; AnalyseTask passes only one flag as
                    // true, so a component that is not a source is a destination and its tables
                    // become targets.
                    if (TableSOURCE) _transformation.AddSource(table);
                    else _transformation.AddTarget(table);
                }

                // A table name always gives one table, so the warning only concerns SQL commands
                // from which no table was found, including commands that failed to parse.
                if (!tables.Any() && isSqlCommand)
                {
                    _transformation.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("QueryAnalysisError", $"'{tableBrute}'"));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " : " + e.StackTrace);
            }
        }

        /// <summary>
        /// A table name as written ("[dbo].[Orders] o") gives the table of its schema, in the
        /// database of the component's SQL Server connection.
        /// </summary>
        private IEnumerable<TableElement> ExtractTable(string tableName)
        {
            // Trace: "  [Sales].[dbo].[Orders] o" trims to "[Sales].[dbo].[Orders] o" and keeps
            // "[Sales].[dbo].[Orders]" before the first space. Dropping the brackets gives
            // "Sales.dbo.Orders", which splits into three parts: the last is the table "Orders",
            // the one before it the schema "dbo", and earlier parts are ignored. A name with a
            // space inside brackets is cut at that space.
            var parts = tableName.Trim().Split(' ')[0].Replace("[", "").Replace("]", "").Split('.');
            var table = new TableElement { Name = parts[^1] };
            var schemaName = parts.Length > 1 ? parts[^2] : string.Empty;
            // The database comes from _BaseName, set by AnalyseTask from the component's
            // connection; without it, a schema is attached only when the name had one.
            if (!string.IsNullOrEmpty(_BaseName))
            {
                // Technology is read from currentconnexion, which here is "Sql Server", since
                // _BaseName is only set for such connections.
                table.Schema = new SchemaElement
                {
                    Name = schemaName,
                    Database = new DatabaseElement { Name = _BaseName, Technology = currentconnexion?._type }
                };
            }
            else if (!string.IsNullOrEmpty(schemaName))
            {
                table.Schema = new SchemaElement { Name = schemaName };
            }
            return new[] { table };
        }

        private string GetTableFromVariable(string VariableName)
        {
            try
            {
                // Variables are read from _package, the package last loaded by LoadPackage.
                Variables vars = _package.Variables;
                string tableName = null;
                // The comparison accepts the bare Name or a namespaced name such as "User::Table";
                // when several variables match, the last one wins.
                foreach (Variable myVar in vars)
                {
                    if (myVar.Name == VariableName || myVar.QualifiedName == VariableName) tableName = myVar.Value.ToString();
                }

                // No match returns null, and a null variable Value throws and makes the method
                // return the empty string; either way InsertTablesIntoMA adds nothing.
                return tableName;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " : " + e.StackTrace);
            }

            return string.Empty;
        }

        private IEnumerable<TableElement> GetTableFromSQL(string SQLCommand, string typeBDD, string IdeTransformation)
        {
            var tables = new List<TableElement>();
            try
            {
                // The SQL text is parsed for the given dialect, which is "Sql Server" from every
                // caller here, and each table name read is resolved through ExtractTable so it
                // gets the current connection's database.
                foreach (var name in GetTableNamesReadBy(new SqlParserService().Parsing(SQLCommand, typeBDD, null)))
                {
                    tables.AddRange(ExtractTable(name));
                }
            }
            catch (Exception e)
            {
                // Parser errors are logged at debug level, and the tables gathered so far, usually
                // none, are returned; an empty result makes InsertTablesIntoMA record the
                // QueryAnalysisError warning.
                Logger.Debug(e.ToString());
            }

            return tables;
        }

        /// <summary>
        /// The parsed query's result columns carry the columns they are read from, and those their
        /// tables: gives each table once, as "schema.table" when the query names its schema.
        /// </summary>
        internal static IEnumerable<string> GetTableNamesReadBy(IEnumerable<ICartographyElement> parsedQuery)
        {
            // Only top-level ColumnElements are followed, and only their direct source columns.
            // Distinct compares the strings exactly, so "dbo.Orders" and "DBO.Orders" both stay.
            // Example: SELECT o.Id, o.Total FROM dbo.Orders o gives two result columns both read
            // from dbo.Orders, hence the single name "dbo.Orders".
            return parsedQuery.OfType<ColumnElement>()
                .SelectMany(c => c.GetSourceElements().OfType<ColumnElement>())
                .Select(c => c.TableOrView).Where(t => !string.IsNullOrEmpty(t?.Name))
                .Select(t => string.IsNullOrEmpty(t.Schema?.Name) ? t.Name : t.Schema.Name + "." + t.Name)
                .Distinct();
        }

        /// <summary>
        /// Load the Context Variables needed by the command builder
        /// </summary>
        /// <param name="propertiesPath">Path of the properties file defining the variables</param>
        public override void LoadContextVariable(string propertiesPath)
        {
            // Called from the constructor, so the global context is loaded before any discovery
            // method runs.
            ContextManager.LoadGlobalContext(propertiesPath);
        }
    }
}
