/*
 * Answers discovery, connection tests and per-project traversal for Talend by delegating to the
 * discovery service given to the base class. Discover lists projects only. EtlTraverse first loads
 * a configuration, if one is given, and then attaches the jobs that GetTraitements returns to each
 * matching project as its target elements.
 */
using System;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.Talend
{
    /// <summary>
    /// Connector for Talend workspaces; every public entry logs failures before rethrowing them.
    /// </summary>
    public class TalendConnectivityConnector : EtlConnectivityConnectorBase
    {
        public TalendConnectivityConnector(IEtlDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null) : base(discoveryService, parameters, logger)
        {
        }

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from Talend");
                var cartographyResult = new CartographyResult();
                // ToList takes the whole project list before any element is added; an empty list
                // yields an empty result.
                foreach (var project in DiscoveryService.GetProjects().ToList())
                {
                    cartographyResult.AddElement(project);
                }
                Logger.Info("End of data processing from Talend");
                return cartographyResult;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                // A bare throw rethrows the same exception with its original stack trace, after
                // its message and trace have been logged as one line.
                throw;
            }
        }

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            // Ignores identifiant and always returns an empty result; no service call is made.
            return new CartographyResult();
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from Talend");
                return DiscoveryService.TestConnection();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// projectId is the Uid of a project found by Discover; its jobs become its treatments.
        /// </summary>
        protected override ICartographyResult EtlTraverse(string projectId)
        {
            try
            {
                Logger.Info("Processing data from Talend");
                var cartographyResult = new CartographyResult();
                // The null-conditional chain gives null when the parameters, their list or a
                // Configuration entry is missing; in that case, as with an empty value, nothing is
                // loaded.
                var configuration = Parameters?.Parameters?.FirstOrDefault(p => p.Key == "Configuration")?.Value;
                if (!string.IsNullOrEmpty(configuration))
                {
                    DiscoveryService.LoadContextVariable(configuration);
                }
                Logger.Debug("Processing project " + projectId);
                // Only projects whose Uid equals projectId are kept. An unknown id returns an
                // empty result without an error, and all projects sharing the id are included.
                foreach (var project in DiscoveryService.GetProjects().Where(p => p.Uid == projectId).ToList())
                {
                    project.AddTargetElements(DiscoveryService.GetTraitements(project));
                    cartographyResult.AddElement(project);
                }
                Logger.Info("End of data processing from Talend");
                return cartographyResult;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
                throw;
            }
        }
    }
}
