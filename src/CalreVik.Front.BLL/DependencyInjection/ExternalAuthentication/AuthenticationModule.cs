/*
 * Autofac module that maps ISsoAuthenticationManagementService to
 * SsoAuthenticationManagementService; with no lifetime given, Autofac creates a new instance for
 * each resolution.
 */
using Autofac;
using CalreVik.Front.BLL.Authentication.ExternalAuthentications;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection.ExternalAuthentication
{
    public class AuthenticationModule : Module
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AuthenticationModule");
            base.Load(builder);

            builder.RegisterType<SsoAuthenticationManagementService>().As<ISsoAuthenticationManagementService>();
        }
    }
}
