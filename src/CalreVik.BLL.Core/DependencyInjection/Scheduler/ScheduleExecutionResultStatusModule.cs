/*
 * Autofac module for schedule execution result statuses. Load logs at debug level, then registers
 * the statuses record repository, the DAL-to-BLL and BLL-to-DTO mappers, and the status service as
 * one shared instance each.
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
    public class ScheduleExecutionResultStatusModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleExecutionResultStatusModule");
            base.Load(builder);
            // Only the interface is exposed. Code that needs the repository must depend on
            // IScheduleExecutionResultStatusesRecordRepository, not on the class.
            builder.RegisterType<ScheduleExecutionResultStatusesRecordRepository>().As<IScheduleExecutionResultStatusesRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleExecutionResultStatusesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleExecutionResultStatusBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ScheduleExecutionResultStatusService>().As<IScheduleExecutionResultStatusService>().SingleInstance();
        }
    }
}
