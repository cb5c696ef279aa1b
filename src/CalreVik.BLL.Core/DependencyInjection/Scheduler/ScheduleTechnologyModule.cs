/*
 * Autofac module for schedule technologies. Load logs at debug level, calls base.Load, and
 * registers the technologies record repository, its two mappers and the technology service as
 * single shared instances.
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
    public class ScheduleTechnologyModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleTechnologyModule");
            base.Load(builder);
            builder.RegisterType<ScheduleTechnologiesRecordRepository>().As<IScheduleTechnologiesRecordRepository>().SingleInstance();

            // The mappers are registered by concrete type with no As<>, so constructors must name
            // ScheduleTechnologiesDALToBLLMapper or ScheduleTechnologyBLLToDTOMapper directly.
            builder.RegisterType<ScheduleTechnologiesDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleTechnologyBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ScheduleTechnologyService>().As<IScheduleTechnologyService>().SingleInstance();
        }

    }
}
