/*
 * Builds the Autofac registrations for the UI. It pulls in the business-layer, front,
 * authentication and resource modules, then binds the JSON configuration provider and the message
 * model factory. Startup.ConfigureContainer registers this module into the application container.
 */
using Autofac;
using CalreVik.BLL.Core.DependencyInjection;
using CalreVik.BLL.Services.DependencyInjection;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Framework.SettingsFile;

namespace CalreVik.Front.UI.DependencyInjection
{
  /// <summary>
  /// Autofac container registration
  /// </summary>
  class UIRegistrationsModule : Autofac.Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      base.Load(builder);
      builder.RegisterModule<GlobalBLLCoreModule>();
      builder.RegisterModule<GlobalBLLServicesModule>();
      builder.RegisterModule<GlobalBLLFrontModule>();
      builder.RegisterModule<WebAuthenticationModule>();
      builder.RegisterModule<WebResourcesModule>();

      // No lifetime is given, so Autofac's default of one new instance per dependency applies to
      // every IAppConfigurationProvider resolve.
      builder.RegisterType<JsonConfigurationProvider>().As<IAppConfigurationProvider>();
      builder.RegisterType<MessageModelFactory>();
    }
  }
}
