/*
 * Registers the user security service behind its interface and the RoleAndDomain type under its
 * own name.
 */
using Autofac;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserRightsModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserRightsModule");
        base.Load(builder);

        builder.RegisterType<UserSecurityService>().As<IUserSecurityService>();
        // There is no As call, so it is resolvable only as RoleAndDomain itself, with a new
        // instance on every resolve.
        builder.RegisterType<RoleAndDomain>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
