/*
 * Internal Autofac module registering PortalMenuLoadingService only as its own concrete type, so
 * consumers depend on the class itself; each resolve yields a new instance.
 */
using Autofac;
using CalreVik.Front.BLL.PortalMenu;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection;

internal class MenuModule : Autofac.Module
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module " + nameof(MenuModule));
        base.Load(builder);
        builder.RegisterType<PortalMenuLoadingService>();
    }
}
