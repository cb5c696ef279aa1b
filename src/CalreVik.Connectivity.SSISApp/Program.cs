using Autofac;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Models;
using CalreVik.Connectivity.SSIS;
using Microsoft.Extensions.Configuration;
using NLog;

namespace CalreVik.Connectivity.SSISApp
{
    /// <summary>
    /// Runs the SSIS connector out of process: arguments are the packages' path (folder or .dtsx),
    /// the parameters folder (may be empty), the result file, and the project to traverse (none:
    /// discover). The cartography result is written as JSON to the result file.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            var logger = LogManager.GetCurrentClassLogger();
            // The connectivity services read their settings (appsettings.json beside the program)
            // through the container, as in the connectivity API.
            var builder = new ContainerBuilder();
            builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json", optional: true).Build());
            CalreVik.Framework.DependencyInjection.DependencyLocator.SetContainer(builder.Build());
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: CalreVik.Connectivity.SSISApp <path> <propertiesPath> <resultFile> [projectId]");
                return 1;
            }

            var provider = new SSIS.Net48Application.SSISPathProvider(args[0], args[1], logger);
            var connector = new SSIS.Net48Application.SSISConnectivityConnector(new SSIS.Net48Application.SSISDiscoveryService(provider, logger), logger);
            var result = args.Length > 3 ? connector.EtlTraverse(args[3]) : connector.Discover();

            File.WriteAllText(args[2], Newtonsoft.Json.JsonConvert.SerializeObject(result, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto,
                PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.Objects
            }));
            return 0;
        }
    }
}
