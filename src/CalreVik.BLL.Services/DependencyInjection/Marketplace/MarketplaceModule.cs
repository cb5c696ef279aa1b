/*
 * Exposes MarketplaceSearchManagementService to the container only through
 * IMarketplaceSearchManagementService, with a new instance per resolve; Load writes a debug log
 * line first, then adds the registration.
 */
using Autofac;
using CalreVik.BLL.Services.Marketplace;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Marketplace;

public class MarketplaceModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module ConnectivityModule");
        base.Load(builder);


        // management
        builder.RegisterType<MarketplaceSearchManagementService>().As<IMarketplaceSearchManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
