/*
 * Autofac module for schedules themselves. Load registers the schedules record repository, the
 * DAL-to-BLL and BLL-to-DTO mappers, and ScheduleService, each SingleInstance for the lifetime of
 * the container.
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
    public class ScheduleModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleModule");
            base.Load(builder);
            builder.RegisterType<SchedulesRecordRepository>().As<ISchedulesRecordRepository>().SingleInstance();

            builder.RegisterType<SchedulesDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleBLLToDTOMapper>().SingleInstance();

            // Callers depend on IScheduleService. Asking the container for ScheduleService
            // directly would fail because As<> replaces self-registration.
            builder.RegisterType<ScheduleService>().As<IScheduleService>().SingleInstance();
        }
    }
}
