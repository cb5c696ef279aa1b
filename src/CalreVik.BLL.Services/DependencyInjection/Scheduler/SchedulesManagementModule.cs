/*
 * Registers the schedule management services for schedules, connectors, settings, execution
 * histories, execution results and execution detail histories. Each sits under its own interface
 * with a new instance per resolve. Unlike the execution module, nothing here is a singleton, so
 * these services carry no state across resolves through the container.
 */
using Autofac;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleConnector;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionDetailHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Scheduler;

public class SchedulesManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module SchedulesManagementModule");
        base.Load(builder);
        builder.RegisterType<SchedulesManagementService>().As<ISchedulesManagementService>();
        builder.RegisterType<ScheduleConnectorsManagementService>().As<IScheduleConnectorsManagementService>();
        // This is a different class and interface from the singleton IScheduleSettings registered
        // in the execution module, so neither registration replaces the other.
        builder.RegisterType<ScheduleSettingsManagementService>().As<IScheduleSettingsManagementService>();
        builder.RegisterType<ScheduleExecutionHistoriesManagementService>()
            .As<IScheduleExecutionHistoriesManagementService>();
        builder.RegisterType<ScheduleExecutionResultsManagementService>()
            .As<IScheduleExecutionResultsManagementService>();
        builder.RegisterType<ScheduleExecutionDetailHistoriesManagementService>()
            .As<IScheduleExecutionDetailHistoriesManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
