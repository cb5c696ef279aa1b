/*
 * Registers the portal menu, page and menu calculation services, the last as a container-wide
 * singleton.
 */
using Autofac;
using CalreVik.BLL.Services.Portal;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Portal;

public class PortalModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module PortalModule");
        base.Load(builder);
        builder.RegisterType<PortalMenuService>().As<IPortalMenuService>();

        builder.RegisterType<PortalPageService>().As<IPortalPageService>();

        // One instance lasts for the container's life and is used by all callers at once; anything
        // it takes in its constructor stays captured.
        builder.RegisterType<PortalMenuCalculationService>().As<IPortalMenuCalculationService>().SingleInstance();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
