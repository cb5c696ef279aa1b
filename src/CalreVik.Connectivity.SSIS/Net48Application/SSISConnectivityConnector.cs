/*
 * Runs ETL discovery through an IEtlDiscoveryService and wraps the projects it returns in a
 * CartographyResult. Discover collects with TypeProject and adds the projects as they are.
 * EtlTraverse collects with WithoutProperty and then passes the projects to AnalyseEntity before
 * adding them. Both methods log any exception and return an empty result instead of throwing.
 */
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using NLog;
using System;
using System.Linq;

namespace CalreVik.Connectivity.SSIS.Net48Application
{
    public class SSISConnectivityConnector
    {
        private readonly ILogger _logger;
        private readonly IEtlDiscoveryService _discoveryService;

        public SSISConnectivityConnector(IEtlDiscoveryService discoveryService, ILogger logger = null)
        {
            _logger = logger ?? LogManager.GetCurrentClassLogger();
            _discoveryService = discoveryService;
        }

        public ICartographyResult Discover()
        {
            try
            {
                _logger.Info("Processing data from SSIS");
                var result = new CartographyResult();
                _discoveryService.CollectData(EtlElementsEnum.TypeProject);
                // ToList takes the projects once, so the loop adds a fixed set.
                var projects = _discoveryService.GetProjects().ToList();

                _logger.Debug("Processing project");
                foreach (var project in projects)
                {
                    result.AddElement(project);
                }

                _logger.Info("End of data processing from SSIS.");
                return result;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so callers cannot tell a failure from a source
                // with no projects.
                _logger.Error(ex.Message + " " + ex.StackTrace);
            }
            return new CartographyResult();
        }

        public ICartographyResult EtlTraverse(string projectId)
        {
            try
            {
                _logger.Info("Processing data from SSIS");

                var result = new CartographyResult();

                _discoveryService.CollectData(EtlElementsEnum.WithoutProperty);
                var projects = _discoveryService.GetProjects().ToList();

                // projectId is only logged, and the analysis and the result cover every project
                // returned, not just the one named.
                _logger.Debug("Processing project " + projectId);
                // The same project objects are added to the result afterwards, so any changes the
                // analysis makes to them appear in it.
                _discoveryService.AnalyseEntity(projects);

                foreach (var project in projects)
                {
                    result.AddElement(project);
                }

                _logger.Info("End of data processing from SSIS");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message + " " + ex.StackTrace);
            }
            return new CartographyResult();
        }
    }
}
