/*
 * Autofac module for setting categories. Load logs at debug level, then registers the categories
 * record repository, the DAL-to-BLL and BLL-to-DTO mappers, and the category service, all
 * SingleInstance.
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
    public class SettingCategoryModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module SettingCategoryModule");
            base.Load(builder);
            builder.RegisterType<SettingCategoriesRecordRepository>().As<ISettingCategoriesRecordRepository>().SingleInstance();

            // The concrete name is SettingCategoriesRecordDALtoBLLMapper, with a lowercase "to". A
            // constructor parameter must use that exact type to be resolved.
            builder.RegisterType<SettingCategoriesRecordDALtoBLLMapper>().SingleInstance();
            builder.RegisterType<SettingCategoryBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<SettingCategoryService>().As<ISettingCategoryService>().SingleInstance();
        }
    }
}
