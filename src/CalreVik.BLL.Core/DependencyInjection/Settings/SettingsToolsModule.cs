/*
 * Autofac module that registers only SettingFactory, exposed as ISettingFactory and shared as one
 * instance. Unlike the neighbouring modules, it adds no repository, mapper or service and does not
 * call base.Load.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Factories.Settings;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Settings;
using CalreVik.BLL.Core.Services.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Settings
{
    public class SettingsToolsModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module SettingsToolsModule");

            builder.RegisterType<SettingFactory>().As<ISettingFactory>().SingleInstance();
        }
    }
}
