/*
 * Registers the menu feature with Autofac: the repository, two mappers and IMenuService as
 * singletons, a clone mapper created per resolve, and a hierarchy builder that Autofac also starts
 * automatically.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Features;
using CalreVik.BLL.Core.Mapping.Clone;
using CalreVik.BLL.Core.Mapping.DALToBLL.Features;
using CalreVik.BLL.Core.Services.Features;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class MenuModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MenuModule");

            base.Load(builder);

            builder.RegisterType<CalreVik.DAL.Repository.MenusRecordRepository>()
                .As<CalreVik.DAL.Repository.Abstractions.IMenusRecordRepository>()
                .SingleInstance();


            builder.RegisterType<MenusRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<MenuBLLToDTOMapper>()
                .SingleInstance();

            // No lifetime is given, so each consumer receives a fresh MenuCloneMapper.
            builder.RegisterType<MenuCloneMapper>();


            builder.RegisterType<CalreVik.BLL.Core.Services.Features.MenuService>()
                .As<CalreVik.BLL.Core.Services.Abstractions.IMenuService>()
                .SingleInstance();

            // One singleton serves both IMenuHierarchyBuilder and IStartable, so the instance
            // Autofac starts during container build is the same one later injected; whatever it
            // needs must already be registered at build time.
            builder.RegisterType<MenuHierarchyBuilder>()
                .As<IMenuHierarchyBuilder>()
                .SingleInstance()
                .As<Autofac.IStartable>();
        }
    }
}
