/*
 * Registers the schedule execution pipeline: cron conversion, the executor, connectivity parameter
 * mapping, schedule settings, scheduling startup, the Quartz job and scheduler factories, and a
 * hosted service. The first three are per-resolve. Settings, startup and both factories are
 * singletons shared for the container's life.
 */
using Autofac;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Scheduling.Execution.HostedService;
using CalreVik.BLL.Services.Scheduling.Execution.Startup;
using CalreVik.BLL.Services.Scheduling.Execution.Utils;
using Microsoft.Extensions.Hosting;
using NLog;
using Quartz;
using Quartz.Impl;
using Quartz.Spi;

namespace CalreVik.BLL.Services.DependencyInjection.Scheduler;

public class SchedulesExecutionModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module SchedulesExecutionModule");
        base.Load(builder);
        builder.RegisterType<CronExpressionConverter>().As<ICronExpressionConverter>();
        builder.RegisterType<SchedulingExecutorService>().As<ISchedulingExecutorService>();
        builder.RegisterType<ConnectivityParametersMapper>().As<IConnectivityParametersMapper>();
        builder.RegisterType<ScheduleSettings>().As<IScheduleSettings>().SingleInstance();
        // There is no As call, so it is injected by its own class name; one instance is shared.
        builder.RegisterType<SchedulingStartup>().SingleInstance();
        builder.RegisterType<SingletonJobFactory>().As<IJobFactory>().SingleInstance();
        builder.RegisterType<StdSchedulerFactory>().As<ISchedulerFactory>().SingleInstance();
        // InstancePerDependency states the default explicitly, so every resolve of IHostedService
        // builds a new SchedulingHostedService.
        builder.RegisterType<SchedulingHostedService>().As<IHostedService>().InstancePerDependency();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
