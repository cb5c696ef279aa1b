/*
 * Autofac module that registers eleven service types in one place and logs a debug line when
 * loaded. Ten are exposed only through their interface and keep the default lifetime, so every
 * resolve creates a fresh instance. The theme manager is the exception: it is shared and reachable
 * only by its class.
 */
using Autofac;
using CalreVik.Front.BLL.ApplicationFeatures;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.MVC.ThemeManagement;
using CalreVik.Front.BLL.MVC.ThemeManagement.Services;
using CalreVik.Front.BLL.Pictures.HomePicture;
using CalreVik.Front.BLL.Pictures.LogoPicture;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Resource;
using CalreVik.Front.BLL.Welcome;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ControllerServicesModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ControllerServicesModule));
            base.Load(builder);
            // As<T> exposes only the interface, so resolving the concrete class of any of these
            // registrations would fail.
            builder.RegisterType<UserMenuService>().As<IUserMenuService>();
            builder.RegisterType<HomePictureService>().As<IHomePictureService>();
            builder.RegisterType<LogoPictureService>().As<ILogoPictureService>();
            builder.RegisterType<WelcomeService>().As<IWelcomeService>();
            builder.RegisterType<MetadataTypePictureService>().As<IMetadataTypePictureService>();
            builder.RegisterType<MetadataInstancePictureService>().As<IMetadataInstancePictureService>();
            builder.RegisterType<MetadataTypeColorService>().As<IMetadataTypeColorService>();
            builder.RegisterType<DataQualityPictureService>().As<IDataQualityPictureService>();
            builder.RegisterType<LessFileUpdateService>().As<ILessFileUpdateService>();
            builder.RegisterType<ResourceManagementService>().As<IResourceManagementService>();
            // One shared instance for the container's lifetime, registered only under its own
            // type, so consumers must ask for StartupThemeManager directly.
            builder.RegisterType<StartupThemeManager>().SingleInstance();
        }
    }
}
