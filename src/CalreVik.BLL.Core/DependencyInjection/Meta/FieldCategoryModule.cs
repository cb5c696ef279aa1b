/*
 * Registers the field category repository, its two mappers and its service as Autofac singletons.
 * The repository and service are visible only through their interfaces, and the mappers only as
 * their own types.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Meta
{
    public class FieldCategoryModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module FieldCategoryModule");
            base.Load(builder);

            // One shared instance means concurrent callers use the same object at the same time.
            builder.RegisterType<FieldCategoriesRecordRepository>().As<IFieldCategoriesRecordRepository>().SingleInstance();

            builder.RegisterType<FieldCategoriesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<FieldCategoryBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<FieldCategoryService>().As<IFieldCategoryService>().SingleInstance();
        }
    }
}
