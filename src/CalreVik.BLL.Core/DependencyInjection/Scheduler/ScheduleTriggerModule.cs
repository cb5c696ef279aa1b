/*
 * Registers the schedule trigger repository, its two mappers and its service with Autofac, all
 * single-instance. The repository and service are exposed through their interfaces and the mappers
 * by type.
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
    public class ScheduleTriggerModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ScheduleTriggerModule");
            base.Load(builder);

            builder.RegisterType<ScheduleTriggersRecordRepository>().As<IScheduleTriggersRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleTriggersRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleTriggerBLLToDTOMapper>().SingleInstance();

            // Resolving IScheduleTriggerService builds the service once and returns that same
            // object on every later request, from any lifetime scope.
            builder.RegisterType<ScheduleTriggerService>().As<IScheduleTriggerService>().SingleInstance();
        }
    }
}
