/*
 * Drives Data Lake Gen2 discovery through the injected discovery service, which must be a
 * DataLakeGen2DiscoveryService because Discover and DatabaseTraverse cast to it. Discover returns
 * one element per file system in the account. DatabaseTraverse treats its argument as a file
 * system name and returns the account's server element with that file system's files attached.
 * Both call CollectData first, because it opens the connection the listing calls read.
 * TestConnection and Discover log failures with their stack trace and rethrow them.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.DataLakeGen2
{
    public class DataLakeGen2ConnectivityConnector : DatabaseConnectivityConnectorBase
    {
        public DataLakeGen2ConnectivityConnector(IDatabaseDiscoveryService discoveryService, Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null)
            : base(discoveryService, parameters, logger)
        {
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from data lake gen2");
                return DiscoveryService.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // A bare throw rethrows the same exception with its original stack trace after
                // logging.
                throw;
            }
        }


        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from data lake gen2 ");
                CartographyResult result = new CartographyResult();
                // DataLakeGen2DiscoveryService.CollectData ignores the elements argument and only
                // opens the connection; it must run before GetContainers, which reads the client
                // it builds.
                DiscoveryService.CollectData(DatabaseElementsEnum.Containers);

                // The cast throws InvalidCastException if any other discovery service was
                // injected.
                var containers = ((DataLakeGen2DiscoveryService)DiscoveryService).GetContainers();

                Logger.Debug("Processing project and parameter");

                foreach (var container in containers)
                {
                    // Each container becomes a top-level element of the result, with no server
                    // element above it.
                    result.AddElement(container);
                }

                Logger.Info("End of data processing from data lake gen2.");

                return result;

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            throw new NotImplementedException();
        }

        protected override ICartographyResult DatabaseTraverse(string databaseName)
        {
            Logger.Info("Processing data from DataLake gen2");
            CartographyResult result = new CartographyResult();

            // Built from the account name alone, so it needs no open connection; it throws
            // InvalidOperationException when no account is set.
            var serverElement = DiscoveryService.GetEntryServer();

            //Processing container
            Logger.Debug("Processing container " + databaseName);
            // Opens the connection so that Getfiles has a client to list with.
            DiscoveryService.CollectData(
                                                                         DatabaseElementsEnum.Tables);


            // databaseName is used as the file system name. Getfiles logs its own errors and
            // returns an empty or partial list instead of throwing.
            var files = ((DataLakeGen2DiscoveryService)DiscoveryService).Getfiles(databaseName);


            foreach (var file in files)
            {
                // Files sit directly under the server element, with no database or schema level
                // between them.
                serverElement.AddElement(file);
            }

            result.AddElement(serverElement);

            Logger.Info("End of data processing from Sql Server");

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Result found : " + result.BuildTextSummary());
            }

            return result;
        }



    }
}
