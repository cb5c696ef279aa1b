/*
 * Registers the user grid option management service behind its interface; since no lifetime is
 * set, Autofac creates a new instance whenever a consumer needs one instead of sharing one.
 */
using Autofac;
using CalreVik.BLL.Services.UserGridOptions;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.UserGridOptions
{
    public class UserGridOptionsModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(UserGridOptionsModule)}");

            base.Load(builder);

            builder.RegisterType<UserGridOptionManagementService>()
                .As<IUserGridOptionManagementService>();
        }
    }
}
