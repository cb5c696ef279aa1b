/*
 * Autofac module for application settings. It registers the settings record repository, the two
 * mappers and two services, ApplicationSettingService and ApplicationSettingHelperService, each as
 * a single instance shared for the container's lifetime.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Settings;
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.BLL.Core.Services.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Settings
{
    public class ApplicationSettingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ApplicationSettingModule");
            base.Load(builder);
            builder.RegisterType<ApplicationSettingsRecordRepository>().As<IApplicationSettingsRecordRepository>().SingleInstance();

            builder.RegisterType<ApplicationSettingsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ApplicationSettingBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ApplicationSettingService>().As<IApplicationSettingService>().SingleInstance();
            // The helper service is a separate singleton with its own interface. Consumers choose
            // between IApplicationSettingService and IApplicationSettingHelperService, and each
            // interface maps to exactly one class here.
            builder.RegisterType<ApplicationSettingHelperService>().As<IApplicationSettingHelperService>().SingleInstance();
        }
    }
}
