/*
 * Registers the user comments management service and the user comments right service, each behind
 * its own interface with Autofac's default lifetime, so each injecting consumer gets a fresh
 * instance.
 */
using Autofac;
using CalreVik.BLL.Services.UserComments;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.UserComments
{
    public class UserCommentsManagementModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(UserCommentsManagementModule)}");

            base.Load(builder);

            builder.RegisterType<UserCommentsManagementService>()
                .As<IUserCommentsManagementService>();

            builder.RegisterType<UserCommentsRightService>()
                .As<IUserCommentsRightService>();
        }
    }
}
