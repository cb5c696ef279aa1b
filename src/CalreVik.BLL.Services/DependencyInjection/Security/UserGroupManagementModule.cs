/*
 * Binds IUserGroupManagementService to UserGroupManagementService with the default per-resolve
 * lifetime; the group association services are registered in separate modules and resolve
 * independently of this one.
 */
using Autofac;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserGroupManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserGroupManagementModule");
        base.Load(builder);
        builder.RegisterType<UserGroupManagementService>().As<IUserGroupManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
