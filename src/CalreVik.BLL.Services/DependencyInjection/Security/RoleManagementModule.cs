/*
 * Maps IRoleManagementService to RoleManagementService; with no lifetime given, Autofac creates a
 * separate instance for every resolve and every injection point.
 */
using Autofac;
using CalreVik.BLL.Services.Security.RoleManagement;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class RoleManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module RoleManagementModule");
        base.Load(builder);
        builder.RegisterType<RoleManagementService>().As<IRoleManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
