/*
 * Autofac module for user settings. It registers the user-settings record repository, its two
 * mappers and UserSettingService, each as a single instance shared for the container's lifetime.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Settings;
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Users;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Settings
{
    public class UserSettingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module UserSettingModule");
            base.Load(builder);
            builder.RegisterType<UserSettingsRecordRepository>().As<IUserSettingsRecordRepository>().SingleInstance();

            builder.RegisterType<UserSettingsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<UserSettingBLLToDTOMapper>().SingleInstance();

            // UserSettingService is resolved through IUserSettingService only. Requesting the
            // concrete class fails because As<> replaces the default self-registration.
            builder.RegisterType<UserSettingService>().As<IUserSettingService>().SingleInstance();
        }
    }
}
