/*
 * Autofac module that maps the user authentication service to its interface; with no lifetime set,
 * every resolve gets a new instance.
 */
using Autofac;
using CalreVik.Front.BLL.Authentication;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class UserAuthenticationModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module UserAuthenticationModule");
            base.Load(builder);

            builder.RegisterType<UserAuthenticationService>()
                .As<IUserAuthenticationService>();
        }
    }
}
