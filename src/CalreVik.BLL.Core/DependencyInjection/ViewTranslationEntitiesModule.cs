/*
 * Registers the view translation entities repository, its one DAL-to-BLL mapper and its service
 * with Autofac as container-wide singletons; no DTO mapper is registered here.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Services.Globalization;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class ViewTranslationEntitiesModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ViewTranslationEntitiesModule));
            base.Load(builder);

            // Repository and service are exposed only through their interfaces, while the mapper
            // is resolved by its own class type.
            builder.RegisterType<ViewTranslationsEntitiesRepository>().As<IViewTranslationsEntitiesRepository>().SingleInstance();

            builder.RegisterType<ViewTranslationsEntitiesDALToBLLMapper>().SingleInstance(); 

            builder.RegisterType<ViewTranslationEntitiesService>().As<IViewTranslationEntitiesService>().SingleInstance();
        }
    }
}
