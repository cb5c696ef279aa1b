/*
 * Connects SSIS analysis to the ETL connector base by delegating to the discovery service.
 * TestConnection passes straight through to the service. EtlTraverse collects six element kinds,
 * analyses the returned projects and adds each to a result, while Discover collects only jobs and
 * adds projects without analysis. ExtendDiscover returns an empty result, and each method that
 * catches an exception logs it and rethrows.
 */
using System;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using NLog;

namespace CalreVik.Connectivity.SSIS
{
    /// <summary>
    /// This class permit to analyse SSIS object and provide a cartography result.
    /// </summary>
    public class SSISConnectivityConnector : EtlConnectivityConnectorBase
    {
        /// <summary>
        /// The logger is optional and is passed to the base unchanged, together with the discovery
        /// service and parameters.
        /// </summary>
        public SSISConnectivityConnector(IEtlDiscoveryService discoveryService, CalreVik.Connectivity.Models.Parameter.ConnectivityParameters parameters, ILogger logger = null) : base(discoveryService, parameters, logger)
        {
        }

        public override CalreVik.Connectivity.Models.Connection.IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from SSIS");
                return DiscoveryService.TestConnection();
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message + " " + exception.StackTrace);
                // A bare throw rethrows with the original stack trace, so callers still see the
                // failure after it is logged.
                throw;
            }
        }

        protected override ICartographyResult EtlTraverse(string projectId)
        {
            try
            {
                Logger.Info("Processing data from SSIS");
                var result = new CartographyResult();

                // The flags are combined with bitwise OR, so one call requests connections,
                // actions, datastores, jobs, parameters and transformations together.
                DiscoveryService.CollectData(EtlElementsEnum.Connection |
                                             EtlElementsEnum.Action |
                                             EtlElementsEnum.Datastore |
                                             EtlElementsEnum.Job |
                                             EtlElementsEnum.Parameter |
                                             EtlElementsEnum.Transformation);
                var projects = DiscoveryService.GetProjects().ToList();

                // projectId is only logged; every project returned by the service is analysed and
                // added, not just the one named.
                Logger.Debug("Processing project " + projectId);
                DiscoveryService.AnalyseEntity(projects);
                foreach (var project in projects)
                {
                    result.AddElement(project);
                }

                Logger.Info("End of data processing from SSIS");

                return result;
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message + " " + exception.StackTrace);
                throw;
            }
        }

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from SSIS");
                var result = new CartographyResult();

                // Only jobs are collected and AnalyseEntity is not called, so this is a lighter
                // listing than EtlTraverse.
                DiscoveryService.CollectData(EtlElementsEnum.Job);
                var projects = DiscoveryService.GetProjects().ToList();

                Logger.Debug("Processing project");

                foreach (var project in projects)
                {
                    result.AddElement(project);
                }

                Logger.Info("End of data processing from SSIS.");

                return result;
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message + " " + exception.StackTrace);
                throw;
            }
        }


        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            // The identifier is ignored; callers always receive a result with no elements added.
            return new CartographyResult();
        }
    }
}
