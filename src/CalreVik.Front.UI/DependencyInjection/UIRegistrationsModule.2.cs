/*
 * Autofac module that wires the front end by pulling in the business-layer, authentication and
 * resource modules and then registering the UI's own services.
 */
using Autofac;
using CalreVik.BLL.Core.DependencyInjection;
using CalreVik.BLL.Services.DependencyInjection;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Framework.SettingsFile;
using CalreVik.Front.UI.Models.Shared.Messages;

namespace CalreVik.Front.UI.DependencyInjection
{
    class UIRegistrationsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterModule<GlobalBLLCoreModule>(); //Framework and Settings
            builder.RegisterModule<GlobalBLLServicesModule>();
            builder.RegisterModule<GlobalBLLFrontModule>();
            builder.RegisterModule<WebAuthenticationModule>();
            builder.RegisterModule<WebResourcesModule>();

            // Asking the container for IAppConfigurationProvider yields a
            // JsonConfigurationProvider, while MessageModelFactory is only resolvable as itself.
            builder.RegisterType<JsonConfigurationProvider>().As<IAppConfigurationProvider>();
            builder.RegisterType<MessageModelFactory>();
            
        }
    }
}
