/*
 * Reads dbt manifest JSON files under the directory held by a DbtProvider and exposes them as
 * cartography projects and treatments. GetProjects scans every .json file below that directory and
 * yields a project for each one whose metadata has a project name. Each project uses the
 * manifest's full path as its Uid and internal identifier. GetProject rebuilds the same element
 * from one path, and GetTraitements rereads the manifest named by a project's Uid. It feeds that
 * manifest to a DbtAnalyzer and returns the treatments the analyzer reports.
 */
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Connection;
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Dbt
{
    public class DbtDiscoveryService : EtlDiscoveryServiceBase
    {
        #region Fields

        private readonly DbtProvider _provider;
        /// <summary>
        /// Created once in the constructor and reused by every GetTraitements call on this service.
        /// </summary>
        private DbtAnalyzer _dbtAnalyzer;

        #endregion Fields

        public DbtDiscoveryService(DbtProvider provider, NLog.ILogger logger) : base(logger)
        {
            _provider = provider;
            _dbtAnalyzer = new DbtAnalyzer();
        }

        #region Methods

        /// <summary>
        /// project.Uid must be a manifest file path, as GetProjects and GetProject set it. A
        /// missing file returns null. Unlike GetProjects, a JSON error here is not caught.
        /// </summary>
        public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
        {
            Logger.Debug("Get Project form Path : " + project.Uid);
            var file = new FileInfo(project.Uid);
            if (file.Exists)
            {
                var rootObject = JsonConvert.DeserializeObject<RootObject>(File.ReadAllText(file.FullName));
                // A manifest that deserializes to null skips every analyzer call, yet the method
                // still returns whatever the analyzer reports.
                if (rootObject != null)
                {
                    // The analyzer receives the technology, the project's name and folder, the
                    // macros, the sources and then the nodes. LinkTreatment runs last and gets the
                    // whole manifest after all of these.
                    _dbtAnalyzer.SetTechnology(rootObject.Metadata);
                    _dbtAnalyzer.SetProjectParameter(project.Name, project.Folder);
                    _dbtAnalyzer.SetMacros(rootObject.Macros);
                    _dbtAnalyzer.AnalyseSources(rootObject.Sources);
                    _dbtAnalyzer.AnalyseNodes(rootObject.Nodes);
                    _dbtAnalyzer.LinkTreatment(rootObject);
                }
                return _dbtAnalyzer.GetAllTreatment();
            }

            return null;
        }

        /// <summary>
        /// This is an iterator, so the directory is not read until the caller enumerates the
        /// result. A missing directory yields an empty sequence.
        /// </summary>
        public override IEnumerable<ProjectElement> GetProjects()
        {
            Logger.Debug("Get Project form Path : " + _provider.PathDirectory);
            var file = new DirectoryInfo(_provider.PathDirectory);
            if (file.Exists)
            {
                // SearchOption.AllDirectories makes the search recursive, so manifests in nested
                // folders such as target subdirectories are found too.
                foreach (var manifestFile in file.GetFiles("*.json", SearchOption.AllDirectories))
                {
                    if (manifestFile.Exists)
                    {
                        // A JSON file that cannot be read as a manifest is skipped.
                        RootObject rootObject = null;
                        try
                        {
                            // Only JsonException is caught. An I/O error reading a file propagates
                            // and ends the enumeration.
                            rootObject = JsonConvert.DeserializeObject<RootObject>(File.ReadAllText(manifestFile.FullName));
                        }
                        catch (JsonException e)
                        {
                            Logger.Debug("Skip non manifest file : " + manifestFile.FullName + " : " + e.Message);
                        }
                        // JSON that parses but has no Metadata.ProjectName is skipped without a
                        // log entry.
                        if (rootObject != null && rootObject.Metadata != null && rootObject.Metadata.ProjectName != null)
                        {
                            // DirectoryName is an absolute path, so Path.Combine returns it
                            // unchanged. For example, /data/dbt combined with
                            // /data/dbt/proj/target gives /data/dbt/proj/target, which matches the
                            // Folder that GetProject sets.
                            yield return new ProjectElement()
                            {
                                Uid = manifestFile.FullName,
                                Name = rootObject.Metadata.ProjectName,
                                Folder = Path.Combine(_provider.PathDirectory, manifestFile.DirectoryName),
                                InternalIdentifiant = manifestFile.FullName
                            };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// projectId is a file path. A relative path resolves against the process's current
        /// directory, not PathDirectory. Null is returned when the file is missing or has no
        /// project name, and JSON errors propagate.
        /// </summary>
        public override ProjectElement GetProject(string projectId)
        {
            var file = new FileInfo(projectId);
            if (file.Exists)
            {
                var rootObject = JsonConvert.DeserializeObject<RootObject>(File.ReadAllText(file.FullName));
                if (rootObject != null && rootObject.Metadata != null && rootObject.Metadata.ProjectName != null)
                {
                    return new ProjectElement()
                    {
                        Uid = file.FullName,
                        Name = rootObject.Metadata.ProjectName,
                        Folder = file.DirectoryName,
                        InternalIdentifiant = file.FullName
                    };
                }
            }
            return null;
        }

        public override void LoadContextVariable(string configurationsNoSplitter)
        {
            // Unsued, no need of context variable
        }

        /// <summary>
        /// IsConnectionOk is set only when PathDirectory exists. A missing directory leaves the
        /// flag at its default and adds no message. An exception adds one message under the key
        /// "LoggingConnectivityError".
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            var connectivityResult = new ConnectionResult();
            try
            {
                if (Directory.Exists(_provider.PathDirectory))
                {
                    connectivityResult.IsConnectionOk = true;
                }
            }
            catch (Exception e)
            {
                connectivityResult.ReturnMessages.Add(new GlobalConnectivityMessage()
                {
                    ComplementMessage = e.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return connectivityResult;
        }

        /// <summary>
        /// Manifests are read from disk on each call, so there is no connection to close here or to
        /// open below.
        /// </summary>
        protected override void CloseConnection()
        {
        }

        protected override void ExtractConnections()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractDatabases()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractDatasets()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractFiles()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractLinkBetweenEntity()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractParameters()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractProjects()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractTraitements()
        {
            throw new NotImplementedException();
        }

        protected override void ExtractTransformations()
        {
            throw new NotImplementedException();
        }

        protected override void OpenConnection()
        {
        }

        #endregion Methods

        #region Interface Implementation

        public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
        {
            throw new NotImplementedException();
        }

        public override void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema)
        {
            throw new NotImplementedException();
        }
        public override void AnalyseEntity(IEnumerable<ProjectElement> project)
        {
            throw new NotImplementedException();
        }
        public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata)
        {
            throw new NotImplementedException();
        }

        #endregion Interface Implementation
    }
}
