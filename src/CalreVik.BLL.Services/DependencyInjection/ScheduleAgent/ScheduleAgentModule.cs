/*
 * Binds IScheduleAgentManagementService to ScheduleAgentManagementService, with a new instance per
 * resolve; Load logs a debug line through the NLog logger named after this class before
 * registering.
 */
using Autofac;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.ScheduleAgent;

public class ScheduleAgentModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module ScheduleAgentModule");
        base.Load(builder);
        builder.RegisterType<ScheduleAgentManagementService>().As<IScheduleAgentManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
