/*
 * Builds and runs the ASP.NET Core host with an Autofac container, the Startup class and NLog
 * logging. NLog is configured from app settings before the host exists, so startup failures are
 * still logged.
 */
using System;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Web;

namespace CalreVik.Front.UI
{
  /// <summary>
  /// Start of the web application: generic host, Autofac container (Startup.ConfigureContainer), NLog
  /// </summary>
  public static class Program
  {
    public static void Main(string[] args)
    {
      var logger = LogManager.Setup().LoadConfigurationFromAppSettings().GetCurrentClassLogger();
      try
      {
        logger.Debug("Entering Main");
        CreateHostBuilder(args).Build().Run();
      }
      catch (Exception ex)
      {
        logger.Error(ex, "Unable to start website");
        // Rethrowing after logging keeps the startup failure fatal for the process.
        throw;
      }
      finally
      {
        // Flushes buffered NLog output whether the host exits normally or fails.
        LogManager.Shutdown();
      }
    }

    public static IHostBuilder CreateHostBuilder(string[] args) =>
      Host.CreateDefaultBuilder(args)
        .UseServiceProviderFactory(new AutofacServiceProviderFactory())
        .ConfigureWebHostDefaults(webBuilder => webBuilder.UseStartup<Startup>())
        .ConfigureLogging(logging =>
        {
          // Removes the default providers so log output goes only through NLog.
          logging.ClearProviders();
          logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Information);
        })
        .UseNLog();
  }
}
