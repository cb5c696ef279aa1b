/*
 * Registers the user settings management service behind its interface with Autofac's default
 * lifetime, so the container creates a separate instance for each component that depends on it.
 */
using Autofac;
using CalreVik.BLL.Services.UserSettings;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.UserSettings
{
    public class UserSettingsModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(UserSettingsModule)}");

            base.Load(builder);

            builder.RegisterType<UserSettingsServiceManagement>()
                .As<IUserSettingsServiceManagement>();
        }
    }
}
