/*
 * Autofac module for setting definitions. It registers the definitions record repository, its two
 * mappers and the definition service, each created once and shared across the container.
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
    public class SettingDefinitionModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module SettingDefinitionModule");
            base.Load(builder);

            builder.RegisterType<SettingDefinitionsRecordRepository>().As<ISettingDefinitionsRecordRepository>().SingleInstance();
            builder.RegisterType<SettingDefinitionsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<SettingDefinitionBLLToDTOMapper>().SingleInstance();

            // SettingDefinitionService is available only as ISettingDefinitionService. Its
            // repository and mappers share the same singleton lifetime.
            builder.RegisterType<SettingDefinitionService>().As<ISettingDefinitionService>().SingleInstance();
        }
    }
}
