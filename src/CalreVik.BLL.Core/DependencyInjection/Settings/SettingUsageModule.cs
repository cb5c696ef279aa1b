/*
 * Autofac module for setting usages. Load logs its start, calls base.Load, and registers the
 * usages record repository, the DAL-to-BLL and BLL-to-DTO mappers, and the usage service as single
 * shared instances.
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
    public class SettingUsageModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module SettingUsageModule");
            base.Load(builder);
            builder.RegisterType<SettingUsagesRecordRepository>().As<ISettingUsagesRecordRepository>().SingleInstance();
            builder.RegisterType<SettingUsagesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<SettingUsageBLLToDTOMapper>().SingleInstance();

            // Consumers request ISettingUsageService. The mappers above are requested by concrete
            // class because they have no As<>.
            builder.RegisterType<SettingUsageService>().As<ISettingUsageService>().SingleInstance();
        }
    }
}
