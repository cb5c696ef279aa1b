/*
 * Autofac module that wires the schedule-agent pieces: a record repository, a DAL-to-BLL mapper, a
 * BLL-to-DTO mapper and a service. Each is registered SingleInstance, so one object is shared for
 * the container's lifetime. Load logs at debug level and then registers.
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
    public class ScheduleAgentModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleAgentModule");
            base.Load(builder);
            builder.RegisterType<ScheduleAgentsRecordRepository>().As<IScheduleAgentsRecordRepository>().SingleInstance();

            // There is no As<> call here, so each mapper is resolved by its concrete class and
            // exposes no interface.
            builder.RegisterType<ScheduleAgentsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleAgentBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ScheduleAgentService>().As<IScheduleAgentService>().SingleInstance();
        }
    }
}
