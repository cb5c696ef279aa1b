/*
 * Binds IStatisticsService to StatisticsService, with a new instance per resolve; the session,
 * context and action tracking services are registered separately in UserStatisticsModule.
 */
using Autofac;
using CalreVik.BLL.Services.Statistics;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Statistics;

public class StatisticsModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module StatisticsModule");
        base.Load(builder);
        builder.RegisterType<StatisticsService>().As<IStatisticsService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
