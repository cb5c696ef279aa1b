/*
 * Adapts the ETL discovery base to a Stambia workspace on disk. The Extract hooks are empty, and
 * most Get methods return null. Projects, packages, schema files and map files come from the
 * StambiaPathProvider. LoadContextVariable stores the configuration names in StambiaBase.CONFIG,
 * where StambiaXmlHelper.GetConfiguration later reads them. TestConnection only checks that the
 * workspace directory exists.
 */
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Stambia.Elements;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using Attribute = CalreVik.Connectivity.Stambia.Elements.SchemaSubElements.Attribute;

namespace CalreVik.Connectivity.Stambia
{
    public class StambiaDiscoveryService : EtlDiscoveryServiceBase
    {
        /// <summary>
        /// Points at the workspace root; every path-based method here relies on its PathDirectory.
        /// </summary>
        public readonly StambiaPathProvider Provider;

        public StambiaDiscoveryService(StambiaPathProvider provider, NLog.ILogger logger) : base(logger)
        {
            Provider = provider;
        }

        public override IConnectionResult TestConnection()
        {
            var cnxResult = new ConnectionResult();
            try
            {
                // A missing directory gives IsConnectionOk false with no message; only an
                // exception adds a message, under the key "LoggingConnectivityError".
                if (Directory.Exists(Provider.PathDirectory))
                {
                    cnxResult.IsConnectionOk = true;
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                cnxResult.ReturnMessages.Add(new GlobalConnectivityMessage()
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return cnxResult;
        }

        #region Extraction

        /// <summary>
        /// Nothing to open or close, because the data is read straight from files through Provider.
        /// </summary>
        protected override void OpenConnection()
        {
        }

        protected override void CloseConnection()
        {
        }

        /// <summary>
        /// The Extract hooks are empty; projects, schemas and maps are read on demand through the
        /// Provider-backed methods below.
        /// </summary>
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

        public void SaveMapFile()
        {
            Provider.SaveMapFile();
        }

        public void SaveSchemasFile()
        {
            Provider.SaveSchemaFile();
        }

        public override IEnumerable<ProjectElement> GetProjects()
        {
            return Provider.GetProject();
        }

        public override ProjectElement GetProject(string path)
        {
            return Provider.GetProject(path);
        }

        public PackageElement GetPackage(ProjectElement project)
        {
            // Replace strips every occurrence of the root from Folder. With root "D:\ws" and
            // Folder "D:\ws\p\a.proc", pathFile is "\p\a.proc", PhysicalName is "a.proc" and Name
            // is "a".
            var pathFile = project.Folder.Replace(Provider.PathDirectory, "");
            var name = Path.GetFileName(pathFile);
            var package = new PackageElement()
            {
                Name = name.Replace(".proc", ""),
                PhysicalName = name,
                Uid = project.Uid,
                PathFile = pathFile,
                Type = "Stambia",
                InternalIdentifiant = project.Uid ?? ""
            };
            return package;
        }

        public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
        {
            /* Nous n'avons pas de logique de traitement comme l'entend l'ETL puisque Stambia lie entre elles ses traitements */
            var pathFile = project.Folder.Replace(Provider.PathDirectory, "");

            // Each project yields exactly one treatment, named after the project without ".proc",
            // whose InternalIdentifiant is the project's identifier and Uid joined by a dot.
            return new TreatmentElement
            {
                Name = project.Name.Replace(".proc", ""),
                Uid = project.Uid,
                PathFile = pathFile,
                InternalIdentifiant = project.InternalIdentifiant + "." + project.Uid
            }.SingleItemAsList();
        }

        private void ExtractDataTreatment(string file, TreatmentElement treatment)
        {
        }

        private static TreatmentElement ExtractTreatmentInformation(ProjectElement project, string file)
        {
            return null;
        }

        /// <summary>
        /// Callers receive null, not an empty sequence, from this method and from GetConnections,
        /// GetDatasets, GetSchemas, GetFiles and GetParameters, so they must check for null before
        /// enumerating.
        /// </summary>
        public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
        {
            /* Nous n'avons pas de logique de Transformation comme l'entend l'ETL puisque Stambia lie entre elles ses Transformations */
            return null;
        }

        public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
        {
            /* Stambia ne dispose pas de connexions */
            return null;
        }

        public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            /* Stambia ne dispose pas de dataset */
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

        public override void LinkBetweenEntity(IEnumerable<ProjectElement> projects, IEnumerable<SchemaElement> schema)
        {
        }

        public override void AnalyseEntity(IEnumerable<ProjectElement> projects)
        {
        }

        public override void LoadContextVariable(string configurationsNoSplitter)
        {
            // A null or empty input leaves any earlier CONFIG list in place; otherwise CONFIG is
            // replaced with a fresh list.
            if(!string.IsNullOrEmpty(configurationsNoSplitter))
            {
                StambiaBase.CONFIG = new List<string>();
                // Split keeps empty entries, so "DEV;;PROD" gives "DEV", "" and "PROD". In
                // GetConfiguration an empty entry selects a node's first configuration.
                var configs = configurationsNoSplitter.Split(';');
                foreach (var config in configs)
                {
                    StambiaBase.CONFIG.Add(config);
                }
            }
        }

        #endregion Extraction
    }
}
