/*
 * Exposes the SAP BODS connector to the ETL framework by handing each request to the discovery
 * service and logging around it. Discover asks the service to collect projects only and returns
 * them as a flat result. EtlTraverse collects projects, job elements and datastores, fetches one
 * project by id, has the service analyse it and returns that single project. Each method logs its
 * failure and rethrows it with a bare throw, so callers get the original exception and stack
 * trace.
 */
#region

using System.Collections.Generic;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;

#endregion

namespace CalreVik.connectivity.SAPBODS;

public class SAPBODSConnectivityConnector : EtlConnectivityConnectorBase
{
    public SAPBODSConnectivityConnector(IEtlDiscoveryService discoveryService, CalreVik.Connectivity.Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null) : base(discoveryService, parameters, logger)
    {
    }

    /// <summary>
    ///     Test the connection
    /// </summary>
    /// <returns></returns>
    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from SAP BO DS");
            return DiscoveryService.TestConnection();
        }
        catch (Exception ex)
        {
            Logger.Error(ex.Message + " " + ex.StackTrace);
            throw;
        }
    }

    /// <summary>
    ///     Load and Analyze All projects from the connexion
    /// </summary>
    /// <returns></returns>
    public override ICartographyResult Discover()
    {
        try
        {
            Logger.Info("Processing data from SAP BODS");
            var cartographyResult = new CartographyResult();
            // Only the project flag is passed, so this result holds projects without their jobs or
            // transformations.
            DiscoveryService.CollectData(EtlElementsEnum.Project);

            // GetProjects is a lazy iterator whose loaded-data check runs on enumeration, and
            // ToList forces that check here, inside the try.
            var projects = DiscoveryService.GetProjects().ToList();

            Logger.Debug("Processing project");
            foreach (var project in projects)
            {
                cartographyResult.AddElement(project);
            }

            Logger.Info("End of data processing from SAP BODS.");
            return cartographyResult;
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            throw;
        }
    }

    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        throw new NotImplementedException();
    }

    protected override ICartographyResult EtlTraverse(string projectId)
    {
        try
        {
            Logger.Info("Processing data from SAP BODS");
            var cartographyResult = new CartographyResult();

            // The flags are combined bitwise so one call covers all three element kinds the
            // analysis below needs.
            DiscoveryService.CollectData(EtlElementsEnum.Project | EtlElementsEnum.JobElement | EtlElementsEnum.Datastore);

            // GetProject returns null when no row matches projectId.
            var project = DiscoveryService.GetProject(projectId);
            DiscoveryService.AnalyseEntity(new List<ProjectElement> { project });

            Logger.Debug("Processing project " + projectId);
            cartographyResult.AddElement(project);
            Logger.Info("End of data processing from SAP BODS");
            return cartographyResult;
        }
        catch (Exception ex)
        {
            Logger.Error(ex.Message + " " + ex.StackTrace);
            throw;
        }
    }
}
