/*
 * Registers UserGroupRoleManagementService as IUserGroupRoleManagementService, new per resolve; it
 * comes from the associations namespace, like the user-in-group and user-role registrations in
 * sibling modules.
 */
using Autofac;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserGroupRoleManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserGroupRoleManagementModule");
        base.Load(builder);
        builder.RegisterType<UserGroupRoleManagementService>().As<IUserGroupRoleManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
