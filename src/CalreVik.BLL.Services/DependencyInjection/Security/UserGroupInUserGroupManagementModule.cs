/*
 * Registers UserGroupInUserGroupManagementService as IUserGroupInUserGroupManagementService, from
 * the associations namespace; each resolve gets a new instance, and the concrete class itself is
 * not resolvable.
 */
using Autofac;
using CalreVik.BLL.Services.Security.Associations.UserGroupInUserGroupManagement;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserGroupInUserGroupManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserGroupInUserGroupManagementModule");
        base.Load(builder);
        builder.RegisterType<UserGroupInUserGroupManagementService>().As<IUserGroupInUserGroupManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
