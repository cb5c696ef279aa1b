/*
 * Starts the web host either as a console process or, with the --service argument, as a Windows
 * service. In service mode the working directory is first moved to the executable's folder,
 * because BuildWebHost loads the NLog file and the JSON settings by relative name. BuildWebHost
 * picks the NLog file from the environment name, adds the optional settings file, hands logging to
 * NLog and leaves services and pipeline to Startup. NLog is shut down when Main leaves, whether
 * normally or by exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime;

using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.WindowsServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

using NLog;
using NLog.Web;

namespace CalreVik.Connectivity.Api
{
    public static class Program
    {
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        public static void Main(string[] args)
        {
            try
            {
                Logger.Debug("Entering Main");
                // The flag is also stripped before building, so the host's command-line
                // configuration never receives it.
                var runAsService = args.Contains("--service");
                if (runAsService)
                {
                    var pathToExe = Process.GetCurrentProcess().MainModule?.FileName;
                    var pathToContentRoot = Path.GetDirectoryName(pathToExe);

                    // Throws when the process path yields no directory, rather than starting with
                    // an unchanged working directory.
                    Directory.SetCurrentDirectory(pathToContentRoot ?? throw new InvalidOperationException());
                }

                var host = BuildWebHost(args.Where(arg => arg != "--service").ToArray());
                if (runAsService)
                {
                    host.RunAsService();
                }
                else
                {
                    host.Run();
                }

            }
            catch (Exception ex)
            {
                //NLog: catch any exception and log it.
                Logger.Error(ex, "Unable to start website");
                // Rethrows after logging so the process still ends with the failure.
                throw;
            }
            finally
            {
                // Ensure to flush and stop internal timers/threads before application-exit (Avoid segmentation fault on Linux)
                LogManager.Shutdown();
            }
        }

        public static IWebHost BuildWebHost(string[] args)
        {

            IWebHostEnvironment environment = null!;

            var host = WebHost.CreateDefaultBuilder(args)
                .ConfigureAppConfiguration((hostingContext, config) => {

                    environment = hostingContext.HostingEnvironment;

                    // For example, environment Development gives NLog.Development.config, read
                    // relative to the current directory.
                    var nlogConfigFile = "NLog." + environment.EnvironmentName + ".config";
                    NLog.LogManager.Setup()
                                    .SetupExtensions(e => e.RegisterNLogWeb())
                                    .LoadConfigurationFromFile(nlogConfigFile);
                    Logger.Debug("Using log configuration from " + nlogConfigFile);

                    // A missing file is skipped, and edits to an existing one are picked up while
                    // running.
                    config.AddJsonFile("connectivitySettingsConfig.json", optional: true, reloadOnChange: true);
                })
                .ConfigureLogging(logging =>
                {
                    // Default providers are removed, so only the event log on Windows and NLog,
                    // added by UseNLog, receive entries at Information or above.
                    logging.ClearProviders();
                    logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Information);
                    // The Windows event log exists on Windows only; elsewhere NLog alone receives it.
                    if (OperatingSystem.IsWindows())
                    {
                        logging.AddEventLog();
                    }
                })
                .UseNLog()
                .UseStartup<Startup>()
                .Build();

            return host;
        }
    }
}
