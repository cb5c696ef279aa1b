/*
 * Autofac module for action tracking. It registers the tracking record repository, a DAL-to-BLL
 * mapper, a BLL-to-DTO mapper and the tracking service, each created once and shared by every
 * resolution in the container.
 */
using Autofac;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Statistic;
using CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;
using CalreVik.BLL.Core.Services.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Settings;

namespace CalreVik.BLL.Core.DependencyInjection.Statistic
{
    public class ActionTrackingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ActionTrackingModule");
            base.Load(builder);

            builder.RegisterType<ActionTrackingRecordRepository>().As<IActionTrackingRecordRepository>().SingleInstance();
            builder.RegisterType<ActionTrackingRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ActionTrackingBLLToDTOMapper>().SingleInstance();
            // Because the service is a singleton, every component that tracks actions through
            // IActionTrackingService receives the same object, so any state it keeps is shared
            // across callers.
            builder.RegisterType<ActionTrackingService>().As<IActionTrackingService>().SingleInstance();
        }
    }
}
