/*
 * Registers ConnectivityStatisticsService, from the connectivity statistics namespace, as
 * IConnectivityStatisticsService with a new instance per resolve, alongside the scheduler modules.
 */
using Autofac;
using CalreVik.BLL.Services.Connectivity.Statistics;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Scheduler;

public class SchedulesStatisticsModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module SchedulesStatisticsModule");
        base.Load(builder);
        builder.RegisterType<ConnectivityStatisticsService>().As<IConnectivityStatisticsService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
