/*
 * Drives Stambia discovery on top of the ETL connector base. Discover lists the workspace projects
 * and registers each one's process. EtlTraverse does the full run for one project: it resets the
 * static state on StambiaBase and StambiaXmlHelper, collects data, and loads the configuration
 * names. It then registers every project's process, parses schema and map files, builds the
 * package and loads the project's actions, and finally gathers StambiaBase's extra elements into
 * the result. The order matters because each step reads static data that an earlier step filled.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Stambia.Elements;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using System;
using System.Linq;

namespace CalreVik.Connectivity.Stambia
{
    /// <summary>
    ///     Point d'entré du connecteur Stambia
    /// </summary>
    public class StambiaConnectivityConnector : EtlConnectivityConnectorBase
    {
        public StambiaConnectivityConnector(IEtlDiscoveryService discoveryService, CalreVik.Connectivity.Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null) : base(discoveryService, parameters, logger)
        {
        }

        #region override

        /// <summary>
        /// traitement des traitements spécifiques ETL
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        protected override ICartographyResult EtlTraverse(string projectId)
        {
            try
            {
                // These fields are static and shared across runs, so the logger, the parser
                // service and the cleared data must be in place before any file is read.
                StambiaXmlHelper.Logger = Logger;
                StambiaBase.SqlParserService = new SqlParserService();
                StambiaBase.Logger = Logger;
                StambiaBase.ResetStaticsDataBeforeNewScheldule();
                Logger.Info("Processing data from Stambia");
                var cartographyResult = new CartographyResult();

                DiscoveryService.CollectData(EtlElementsEnum.All);

                // The "Configuration" parameter value is a ';'-separated list of configuration
                // names. When it is absent the value is null, and LoadContextVariable leaves
                // StambiaBase.CONFIG as it was.
                DiscoveryService.LoadContextVariable(Parameters.Parameters.FirstOrDefault(p => p.Key == "Configuration")?.Value);

                var projects = DiscoveryService.GetProjects().ToList();
                string folder = null;
                // Each listed project's process is registered and its Uid replaced by the process
                // Id. folder ends up holding the last project's folder, or null when there are
                // none, until the requested project's folder replaces it below.
                foreach (var p in projects)
                {
                    var process = Process.GetProcess(p.Uid);
                    p.Uid = process.Id;
                    StambiaBase.AddProcessInDictonnary(process);
                    folder = p.Folder;
                }

                StambiaBase.ProjectPath = folder;

                Logger.Debug("Processing project " + projectId);
                // GetProject combines projectId with the workspace root, so Uid and Folder both
                // hold the full path of the .proc file.
                var project = DiscoveryService.GetProject(projectId);

                // Just before the next call, SaveSchemasFile and SaveMapFile fill StambiaBase's
                // static server, schema and mapping data. Both casts throw InvalidCastException if
                // DiscoveryService is not a StambiaDiscoveryService.
                StambiaBase.ProjectElement = project;

                ((StambiaDiscoveryService)DiscoveryService).SaveSchemasFile();
                ((StambiaDiscoveryService)DiscoveryService).SaveMapFile();
                var process2 = Process.GetProcess(project.Uid);
                project.Uid = process2.Id;
                // GetPackage reads Uid after it has been replaced by the process Id, so the
                // package carries that Id as well.
                var package = ((StambiaDiscoveryService)DiscoveryService).GetPackage(project);
                StambiaBase.PackageElement = package;
                StambiaBase.ProjectPath = project.Folder;
                // Actions are loaded only after the schema and map data and the package are in
                // StambiaBase.
                process2.LoadAction(project.Folder);

                // Must run after LoadAction so that the columns which actions did not use can be
                // added before the extra elements are collected.
                StambiaBase.AddColumnsFileInfileIfNoUsed();

                foreach (var cartographyElementBase in StambiaBase.GetAdditionnalCartographyElement())
                {
                    cartographyResult.AddElement(cartographyElementBase);
                }

                // The package is attached to the project, so the result holds the project with its
                // package plus the additional elements added above.
                project.Package = new System.Collections.Generic.List<PackageElement>() { package };
                cartographyResult.AddElement(project);

                Logger.Info("End of data processing from Stambia");
                Logger.Debug("Result found : " + cartographyResult.BuildTextSummary());

                return cartographyResult;
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then rethrown unchanged to the
                // caller.
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from Stambia");
                var cartographyResult = new CartographyResult();

                // Only projects are collected here; no schema, map or action parsing takes place.
                DiscoveryService.CollectData(EtlElementsEnum.Projects);

                var projects = DiscoveryService.GetProjects().ToList();
                Logger.Debug("Processing project");

                foreach (var project in projects)
                {
                    // Same Uid-to-process-Id replacement as in EtlTraverse, so both paths expose
                    // the same identifiers.
                    var process = Process.GetProcess(project.Uid);
                    project.Uid = process.Id;
                    StambiaBase.AddProcessInDictonnary(process);
                    cartographyResult.AddElement(project);
                }

                Logger.Info("End of data processing from Stambia");
                Logger.Debug("Result found : " + cartographyResult.BuildTextSummary());

                return cartographyResult;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            // No extended discovery exists for Stambia; an empty result is returned whatever the
            // identifier.
            return new CartographyResult();
        }

        public override Models.Connection.IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from Stambia");
                return DiscoveryService.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        #endregion override
    }
}
