/*
 * Maps IUserInUserGroupManagementService to UserInUserGroupManagementService with a new instance
 * per resolve; only the interface is registered, so constructors must ask for the interface rather
 * than the class.
 */
using Autofac;
using CalreVik.BLL.Services.Security.Associations.UserInUserGroupManagement;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserInUserGroupManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserInUserGroupManagementModule");
        base.Load(builder);
        builder.RegisterType<UserInUserGroupManagementService>().As<IUserInUserGroupManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
