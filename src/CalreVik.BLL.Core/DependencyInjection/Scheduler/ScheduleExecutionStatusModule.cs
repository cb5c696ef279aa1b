/*
 * Autofac module for schedule execution statuses. It registers the statuses record repository, its
 * two mappers and the status service, each as a single instance shared across the whole container.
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
    public class ScheduleExecutionStatusModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleExecutionStatusModule");
            base.Load(builder);
            builder.RegisterType<ScheduleExecutionStatusesRecordRepository>().As<IScheduleExecutionStatusesRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleExecutionStatusesDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleExecutionStatusBLLToDTOMapper>().SingleInstance();

            // ScheduleExecutionStatusService resolves through IScheduleExecutionStatusService
            // only. The mapper registrations above need no interface because they are requested by
            // concrete type.
            builder.RegisterType<ScheduleExecutionStatusService>().As<IScheduleExecutionStatusService>().SingleInstance();
        }
    }
}
