/*
 * Maps a Genio ETL catalogue into a cartography result by driving an injected discovery service.
 * Both traversal methods first call CollectData once with seven element kinds, then build the
 * project graph in three passes. The first pass attaches connections to each project. The second
 * passes the connections pooled from all projects to the dataset, file and schema lookups. The
 * third passes the pooled target datasets and schemas to the transformation and parameter lookups.
 * Each pass needs the lists gathered across every project by the pass before it, so the passes
 * cannot be merged into one loop.
 */
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Connectivity.Genio
{
    public class GenioConnectivityConnector : EtlConnectivityConnectorBase
    {
        public GenioConnectivityConnector(IEtlDiscoveryService discoveryService, CalreVik.Connectivity.Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null) : base(discoveryService, parameters, logger)
        {
        }

        /// <summary>
        /// Builds the graph for every project, not only projectId, because later lookups take lists
        /// pooled from all projects. It then keeps only the project whose Uid matches. If none
        /// matches, FirstOrDefault yields null and that null is passed to AddElement.
        /// </summary>
        protected override ICartographyResult EtlTraverse(string projectId)
        {
            try
            {
                Logger.Info("Processing data from Genio");
                CartographyResult cartographyResult = new CartographyResult();
                // The flags are combined with bitwise OR, so one call requests all seven kinds
                // before any Get method runs.
                DiscoveryService.CollectData(EtlElementsEnum.Project | EtlElementsEnum.Parameter | EtlElementsEnum.Connection | EtlElementsEnum.Schema | EtlElementsEnum.File | EtlElementsEnum.Traitement | EtlElementsEnum.Dataset);
                List<ProjectElement> projects = DiscoveryService.GetProjects().ToList();
                List<ConnectionElement> connections = new List<ConnectionElement>();
                List<DatasetElement> targetDatasets = new List<DatasetElement>();
                List<Models.Cartography.Elements.Databases.SchemaElement> schemas = new List<Models.Cartography.Elements.Databases.SchemaElement>();
                Logger.Debug("Processing project " + projectId);
                foreach (var p in projects)
                {
                    p.AddElements(DiscoveryService.GetConnections(p));
                }
                // Read only after every project has its connections, so the next loop gives each
                // project's lookups the connections of all projects.
                connections = projects.SelectMany(p => p.Connections).ToList();
                foreach (var project in projects)
                {
                    project.AddTargetElements(DiscoveryService.GetTraitements(project));
                    project.AddTargetElements(DiscoveryService.GetDatasets(project, connections));
                    project.AddElements(DiscoveryService.GetFiles(project, connections));
                    schemas.AddRange(DiscoveryService.GetSchemas(project, connections));
                }

                // Collected after the second loop has added the processing steps and datasets as
                // target elements, so the list spans all projects.
                targetDatasets = projects.SelectMany(p => p.TargetDataset).ToList();
                foreach (var p in projects)
                {
                    // ToList enumerates the returned sequence, so a lazily produced result is
                    // iterated here.
                    var transformation = DiscoveryService.GetTransformations(p, targetDatasets).ToList();
                    p.AddSourceElements(DiscoveryService.GetParameters(p, schemas));
                }
                // Linking and analysis run over all projects and the pooled schemas, and only on
                // this path; Discover skips both.
                DiscoveryService.LinkBetweenEntity(projects, schemas);
                DiscoveryService.AnalyseEntity(projects);
                cartographyResult.AddElement(projects.Where(p => p.Uid == projectId).FirstOrDefault());
                Logger.Info("End of data processing from Genio.");
                return cartographyResult;
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then the bare throw rethrows the exception
                // with its original stack.
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Runs the same three passes as EtlTraverse, without linking or analysis. Each project is
        /// added to the result in the last pass, after its parameters are attached, so the result
        /// holds every project.
        /// </summary>
        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from Genio");
                CartographyResult cartographyResult = new CartographyResult();
                DiscoveryService.CollectData(EtlElementsEnum.Project | EtlElementsEnum.Parameter | EtlElementsEnum.Connection | EtlElementsEnum.Schema | EtlElementsEnum.File | EtlElementsEnum.Traitement | EtlElementsEnum.Dataset);
                List<ProjectElement> projects = DiscoveryService.GetProjects().ToList();
                List<ConnectionElement> connections = new List<ConnectionElement>();
                List<DatasetElement> targetDatasets = new List<DatasetElement>();
                List<Models.Cartography.Elements.Databases.SchemaElement> schemas = new List<Models.Cartography.Elements.Databases.SchemaElement>();
                Logger.Debug("Processing project and parameter");
                foreach (var p in projects)
                {
                    p.AddElements(DiscoveryService.GetConnections(p));
                }
                connections = projects.SelectMany(p => p.Connections).ToList();
                foreach (var project in projects)
                {
                    project.AddTargetElements(DiscoveryService.GetTraitements(project));
                    project.AddTargetElements(DiscoveryService.GetDatasets(project, connections));
                    project.AddElements(DiscoveryService.GetFiles(project, connections));
                    schemas.AddRange(DiscoveryService.GetSchemas(project, connections));
                }

                targetDatasets = projects.SelectMany(p => p.TargetDataset).ToList();
                foreach (var project in projects)
                {
                    var transformation = DiscoveryService.GetTransformations(project, targetDatasets).ToList();
                    project.AddSourceElements(DiscoveryService.GetParameters(project, schemas));
                    cartographyResult.AddElement(project);
                }
                Logger.Info("End of data processing from Genio.");
                return cartographyResult;
            }
            catch (Exception ex)
            {
                // Passes the whole exception to the logger; the bare throw below rethrows it
                // unchanged.
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns an empty result whatever identifiant is given.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant) => new CartographyResult();

        /// <summary>
        /// Delegates to the discovery service; any failure is logged and then rethrown.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from Genio");
                return DiscoveryService.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }
    }
}
