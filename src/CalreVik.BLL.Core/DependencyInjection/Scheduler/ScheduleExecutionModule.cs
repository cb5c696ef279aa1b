/*
 * Autofac module for schedule executions. When Load runs, it registers the execution-histories
 * record repository, its two mappers and the execution service as single shared instances.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler;
using CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Scheduler
{
    public class ScheduleExecutionModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleExecutionModule");
            base.Load(builder);
            builder.RegisterType<ScheduleExecutionHistoriesRecordRepository>().As<IScheduleExecutionHistoriesRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleExecutionsDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleExecutionBLLToDTOMapper>().SingleInstance();

            // ScheduleExecutionHistoryService is handed out only under IScheduleExecutionService.
            // Requesting the concrete type from the container would fail.
            builder.RegisterType<ScheduleExecutionHistoryService>().As<IScheduleExecutionService>().SingleInstance();
        }
    }
}
