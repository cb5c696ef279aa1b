/*
 * Autofac module for schedule execution details. Load registers the detail-histories record
 * repository, the two mappers and a service, each as one instance shared for the container's
 * lifetime.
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
    public class ScheduleExecutionDetailModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleExecutionDetailModule");
            base.Load(builder);
            builder.RegisterType<ScheduleExecutionDetailHistoriesRecordRepository>().As<IScheduleExecutionDetailHistoriesRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleExecutionDetailsDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleExecutionDetailBLLToDTOMapper>().SingleInstance();

            // Consumers get ScheduleExecutionDetailHistoryService by requesting
            // IScheduleExecutionDetailService. The concrete class is not resolvable through this
            // registration.
            builder.RegisterType<ScheduleExecutionDetailHistoryService>().As<IScheduleExecutionDetailService>().SingleInstance();
        }
    }
}
