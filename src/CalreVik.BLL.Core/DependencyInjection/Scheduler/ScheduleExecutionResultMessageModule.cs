/*
 * Autofac module for schedule execution result messages. Load logs at debug level, then registers
 * the messages record repository, the DAL-to-BLL and BLL-to-DTO mappers, and the message service.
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
    public class ScheduleExecutionResultMessageModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleExecutionResultMessageModule");
            base.Load(builder);
            builder.RegisterType<ScheduleExecutionResultMessagesRecordRepository>().As<IScheduleExecutionResultMessagesRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleExecutionResultMessagesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleExecutionResultMessageBLLToDTOMapper>().SingleInstance();

            // Everything here is SingleInstance. If the service depends on the repository or
            // mappers above, none of them has a shorter lifetime than the service that holds it.
            builder.RegisterType<ScheduleExecutionResultMessageService>().As<IScheduleExecutionResultMessageService>().SingleInstance();
        }
    }
}
