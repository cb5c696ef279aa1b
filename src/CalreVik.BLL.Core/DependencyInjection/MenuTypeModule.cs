/*
 * Registers the menu-type repository, its DAL-to-BLL and BLL-to-DTO mappers and the menu-type
 * service as Autofac singletons, so one instance of each is shared for the container's lifetime.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Features;
using CalreVik.BLL.Core.Mapping.DALToBLL.Features;
using CalreVik.BLL.Core.Services.Features;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class MenuTypeModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MenuTypeModule");

            base.Load(builder);

            builder.RegisterType<DAL.Repository.MenuTypesRecordRepository>()
                .As<DAL.Repository.Abstractions.IMenuTypesRecordRepository>()
                .SingleInstance();


            // The mappers come from the Features mapping namespaces imported above and are
            // registered as their own classes with no interface, so consumers request them by
            // class.
            builder.RegisterType<MenuTypesRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<MenuTypeBLLToDTOMapper>()
                .SingleInstance();
            

            builder.RegisterType<MenuTypeService>()
                .As<Services.Abstractions.IMenuTypeService>()
                .SingleInstance();
        }
    }
}
