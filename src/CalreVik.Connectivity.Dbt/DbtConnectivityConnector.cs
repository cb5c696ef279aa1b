/*
 * Turns dbt project data into cartography results by delegating every read to the injected
 * IEtlDiscoveryService. Discover collects the projects the service lists and returns them on their
 * own. EtlTraverse loads one project by id, fetches that project's treatments and attaches them to
 * it before returning it. Each public entry point logs the failure message with its stack trace
 * and rethrows, so callers still see the original exception.
 */
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.Dbt
{
    public class DbtConnectivityConnector : EtlConnectivityConnectorBase
    {
        public DbtConnectivityConnector(IEtlDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null) : base(discoveryService, parameters, logger)
        {
        }

        #region Methods

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from dbt");
                var cartographyResult = new CartographyResult();
                // ToList enumerates the sequence here, inside the try, so errors raised while
                // listing projects are logged by the catch below.
                var projects = DiscoveryService.GetProjects().ToList();
                Logger.Debug("Processing project");
                foreach (var project in projects)
                {
                    cartographyResult.AddElement(project);
                }
                Logger.Info("End of data processing from dbt");
                Logger.Debug("Result found : " + cartographyResult.BuildTextSummary());
                return cartographyResult;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// The identifier is ignored and an empty result is returned.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            return new CartographyResult();
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from DBT");
                return DiscoveryService.TestConnection();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                throw;
            }
        }

        protected override ICartographyResult EtlTraverse(string projectId)
        {
            try
            {
                Logger.Info("Processing data from DBT");
                var cartographyResult = new CartographyResult();
                // This passes the value of the first parameter whose key is "Configuration", or
                // null if no such parameter exists, before the project is read.
                DiscoveryService.LoadContextVariable(Parameters.Parameters.FirstOrDefault(p => p.Key == "Configuration")?.Value);
                Logger.Debug("Processing project " + projectId);
                // The id is handed to the service unchanged.
                var project = DiscoveryService.GetProject(projectId);
                var traitements = DiscoveryService.GetTraitements(project).ToList();
                // The treatments are attached to the project, so the result holds a single project
                // element that carries them.
                project.AddTargetElements(traitements);
                cartographyResult.AddElement(project);
                Logger.Info("End of data processing from DBT");
                Logger.Debug("Result found : " + cartographyResult.BuildTextSummary());
                return cartographyResult;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                throw;
            }
        }

        #endregion Methods
    }
}
