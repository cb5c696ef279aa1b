/*
 * Registers the metadata-instance services with Autofac when a container builder loads this
 * module, binding each concrete class to its interface so consumers resolve them through the
 * interface; a debug message is logged before any registration.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Meta.UncrossedTable;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataInstanceManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataInstanceManagementModule");
        // Autofac's base Module.Load is empty, so this call adds no registrations of its own.
        base.Load(builder);
        // Instance management together with favorites, composite keys, domain transfer, uncrossed
        // tables and right-access checks.
        builder.RegisterType<MetadataInstanceManagementService>().As<IMetadataInstanceManagementService>();
        builder.RegisterType<FavoriteManager>().As<IFavoriteManager>();
        builder.RegisterType<SubscriptionManager>().As<ISubscriptionManager>();
        builder.RegisterType<CompositeKeyComputationService>().As<ICompositeKeyComputationService>();
        builder.RegisterType<CompositeKeyMassUpdateService>().As<ICompositeKeyMassUpdateService>();
        builder.RegisterType<CompositeKeyCheckService>().As<ICompositeKeyCheckService>();
        // Domain transfer is registered here alongside the instance services it works with.
        builder.RegisterType<MetadataDomainTransferManagementService>()
            .As<IMetadataDomainTransferManagementService>();
        builder.RegisterType<UncrossedTableManagementService>().As<IUncrossedTableManagementService>();
        builder.RegisterType<MetadataInstanceRightAccessService>().As<IMetadataInstanceRightAccessService>();
    }

    /// <summary>
    /// Static, so it is initialized before Load runs; GetCurrentClassLogger names the logger after
    /// this class.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
