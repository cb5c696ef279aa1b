/*
 * Binds IMenuManagementService to MenuManagementService, with a new instance per resolve; it is a
 * different type from the portal menu services registered by the portal module.
 */
using Autofac;
using CalreVik.BLL.Services.Menu;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class MenuModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MenuModule");
        base.Load(builder);
        builder.RegisterType<MenuManagementService>().As<IMenuManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
