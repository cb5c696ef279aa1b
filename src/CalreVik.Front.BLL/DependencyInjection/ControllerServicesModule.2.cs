/*
 * Autofac module that maps the services used by the front end's controllers to their interfaces,
 * plus one theme-startup component. Each mapped service gets Autofac's default lifetime, so every
 * resolve of an interface builds a new instance.
 */
using Autofac;
using CalreVik.Front.BLL.ApplicationFeatures;
using CalreVik.Front.BLL.Welcome;
using CalreVik.Front.BLL.Pictures.HomePicture;
using CalreVik.Front.BLL.Pictures.LogoPicture;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.Resource;
using CalreVik.Front.BLL.MVC.ThemeManagement.Services;
using CalreVik.Front.BLL.MVC.ThemeManagement;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ControllerServicesModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            // Debug-level entry, so it appears only when NLog logs this class at Debug or lower.
            Logger.Debug("Loading DI module ControllerServicesModule");
            base.Load(builder);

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
            
            // Registered as its own class with no interface; SingleInstance makes the container
            // create it once and give that same object to every consumer, unlike the per-resolve
            // services above.
            builder.RegisterType<StartupThemeManager>().SingleInstance();
        }
    }
}
