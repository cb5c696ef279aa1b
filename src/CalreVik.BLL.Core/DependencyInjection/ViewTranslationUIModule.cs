/*
 * Adds the UI view translation repository, its DAL-to-BLL mapper and its service to Autofac, each
 * built once and shared; no BLL-to-DTO mapper is among them.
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
    public class ViewTranslationUIModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ViewTranslationUIModule));
            base.Load(builder);

            builder.RegisterType<ViewTranslationsUIRepository>().As<IViewTranslationsUIRepository>().SingleInstance();

            builder.RegisterType<ViewTranslationsUIDALToBLLMapper>().SingleInstance(); 

            // Consumers get this service via IViewTranslationUIService and always receive the same
            // instance within one container.
            builder.RegisterType<ViewTranslationUIService>().As<IViewTranslationUIService>().SingleInstance();
        }
    }
}
