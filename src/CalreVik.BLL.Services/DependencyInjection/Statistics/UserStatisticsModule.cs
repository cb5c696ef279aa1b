/*
 * Registers the session, context and action tracking management services, each under its own
 * interface with a new instance per resolve. Each maps a different interface, so the order of the
 * three lines does not matter.
 */
using Autofac;
using CalreVik.BLL.Services.Statistic;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Statistics;

public class UserStatisticsModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserStatisticsModule");
        base.Load(builder);

        builder.RegisterType<SessionManagementService>().As<ISessionManagementService>();
        builder.RegisterType<ContextManagementService>().As<IContextManagementService>();
        builder.RegisterType<ActionTrackingManagementService>().As<IActionTrackingManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
