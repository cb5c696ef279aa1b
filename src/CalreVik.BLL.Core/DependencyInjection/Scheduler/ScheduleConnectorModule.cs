/*
 * Autofac module that registers the schedule-connector repository, its DAL-to-BLL and BLL-to-DTO
 * mappers, and the connector service, all as single shared instances. It has the same shape as the
 * other scheduler modules: log, call base.Load, then register.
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
    public class ScheduleConnectorModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleConnectorModule");
            base.Load(builder);
            // As<> replaces the default self-registration, so consumers must request
            // IScheduleConnectorRepository and cannot request the class itself.
            builder.RegisterType<ScheduleConnectorRepository>().As<IScheduleConnectorRepository>().SingleInstance();

            builder.RegisterType<ScheduleConnectorDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleConnectorBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ScheduleConnectorService>().As<IScheduleConnectorService>().SingleInstance();
        }
    }
}
