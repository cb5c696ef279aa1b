/*
 * Binds IUserRoleManagementService to UserRoleManagementService, per resolve; if another loaded
 * module also registers this interface, the later registration wins for single resolves.
 */
using Autofac;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserRoleManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserRoleManagementModule");
        base.Load(builder);
        builder.RegisterType<UserRoleManagementService>().As<IUserRoleManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
