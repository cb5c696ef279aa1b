/*
 * Connects the shared ETL connector base to a Databricks discovery service. Testing a connection
 * delegates to the service. Full discovery collects everything, then returns the databases
 * followed by the elements from GetTraitements. Traversal looks up one storage or flow by id,
 * chosen by the "ElementType" parameter. Several calls cast the injected service to
 * DataBricksDiscoverService, so any other IEtlDiscoveryService fails there with an
 * InvalidCastException; errors are logged and rethrown.
 */
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.DataBricks;

public class DataBricksConnectivityConnector : EtlConnectivityConnectorBase
{
    public DataBricksConnectivityConnector(IEtlDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null) : base(discoveryService,
        parameters, logger)
    {
    }

    /// <summary>
    /// Ignores the identifier and always returns an empty result.
    /// </summary>
    public override ICartographyResult ExtendDiscover(string identifiant) => new CartographyResult();

    public override ICartographyResult Discover()
    {
        try
        {
            // Collection runs before any getter is called, and databases are added first, so they
            // lead the result list.
            DiscoveryService.CollectData(EtlElementsEnum.ALL);

            CartographyResult cartographyResult = new CartographyResult();

            foreach (var database in ((DataBricksDiscoverService)DiscoveryService).GetDatabases())
            {
                cartographyResult.CartographyElements.Add(database);
            }

            // Passes a new, empty ProjectElement rather than a specific project.
            foreach (var element in DiscoveryService.GetTraitements(new ProjectElement()))
            {
                cartographyResult.CartographyElements.Add(element);
            }

            ((DataBricksDiscoverService)DiscoveryService).Dispose();


            return cartographyResult;
        }
        catch (Exception e)
        {
            // Only the message is logged, at Trace level; the bare throw keeps the original stack
            // trace.
            Logger.Trace("Error while attempting to Discover elements :" + e.Message);
            throw;
        }
    }

    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from Databricks");
            return DiscoveryService.TestConnection();
        }
        catch (Exception e)
        {
            Logger.Error(e.Message + " " + e.StackTrace);
            throw;
        }
    }

    protected override ICartographyResult EtlTraverse(string id)
    {
        try
        {
            // Takes the first parameter keyed "ElementType"; if none exists, type is null.
            var type = Parameters.Parameters.FirstOrDefault(p => p.Key == "ElementType")?.Value;
            
            Logger.Info("Processing ETL Traverse from Databricks");
            
            CartographyResult cartographyResult = new CartographyResult();
          
            // Collects every element kind even though at most one element is returned.
            DiscoveryService.CollectData(EtlElementsEnum.ALL);

            

            // Matching is case-sensitive: "storage", a missing type or any other value such as
            // "Job" leaves the result empty.
            if (type == "Storage")
            {

                cartographyResult.AddElement(((DataBricksDiscoverService)DiscoveryService).GetStorage(id));

            }
            else if (type == "Flow")
            {
                cartographyResult.AddElement(((DataBricksDiscoverService)DiscoveryService).GetFlow(id));
            }


            return cartographyResult;
        }
        catch (Exception e)
        {
            Logger.Trace("Error while attempting to Discover elements :" + e.Message);
            throw;
        }
    }
}
