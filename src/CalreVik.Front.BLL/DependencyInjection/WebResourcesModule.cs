/*
 * Autofac module that registers the web-facing helpers: session access, language cookie, hosting
 * and URL providers, the MVC link helper, user notifications, and the context, action-tracking and
 * session services. Every registration maps a class to its interface with the default lifetime, so
 * each resolve creates a new instance and none of these objects is shared between consumers by the
 * container.
 */
using Autofac;
using CalreVik.Front.BLL.Session;
using NLog;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.Notification;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.MVC;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Statistic;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class WebResourcesModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module WebResourcesModule");
            base.Load(builder);

            // This is the provider the security-change listeners call to reach the session whose
            // cached navigation entries they remove.
            builder.RegisterType<UserSessionAccessProvider>().As<IUserSessionAccessProvider>();
            builder.RegisterType<LanguageCookieHelper>().As<ILanguageCookieHelper>();
            builder.RegisterType<WebsiteHostingHelper>().As<IWebsiteHostingHelper>();
            builder.RegisterType<WebsiteUrlProvider>().As<IWebsiteUrlProvider>();
            builder.RegisterType<MetadataUrlProvider>().As<IMetadataUrlProvider>();
            builder.RegisterType<AssociationUrlProvider>().As<IAssociationUrlProvider>();
            builder.RegisterType<MVCLinkHelper>().As<IMVCLinkHelper>();
            builder.RegisterType<UserNotificationManager>().As<IUserNotificationManager>();
            builder.RegisterType<ContextManagementService>().As<IContextManagementService>();
            builder.RegisterType<ActionTrackingManagementService>().As<IActionTrackingManagementService>();
            builder.RegisterType<ContextService>().As<IContextService>();
            builder.RegisterType<SessionService>().As<ISessionService>();
        }
    }
}
