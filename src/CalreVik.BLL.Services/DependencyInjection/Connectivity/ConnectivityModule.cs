using Autofac;

using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.BackgroundProcessing;
using CalreVik.BLL.Services.Scheduling.Execution.Jobs;

using Microsoft.Extensions.Hosting;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Connectivity;

/// <summary>
/// Module Dependency Injection pour la gestion de la communication et des échanges entre les Applications.
/// </summary>
public class ConnectivityModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion des communications et échanges entre les applications.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module ConnectivityModule");

        base.Load(builder);

        builder.RegisterType<ConnectivityApiClient>().As<IConnectivityApiClient>();
        builder.RegisterType<ApiClientFactory>().As<IApiClientFactory>();
        // ConnectivityTasks below is registered under its concrete type, and consumers resolve it
        // directly.
        builder.RegisterType<ConnectivityTaskQueueManager>().As<IConnectivityTaskQueueManager>();
        builder.RegisterType<ConnectivityTasks>();
        // These jobs are singletons, so one instance is shared for the container's lifetime.
        builder.RegisterType<ConnectivityJob>().SingleInstance();
        builder.RegisterType<ScheduleCleanupJob>().SingleInstance();
        // Both hosted services are registered as IHostedService, and the host starts every such
        // registration. Removing one of these lines stops that background loop.
        builder.RegisterType<ConnectivityInProgressQueuedHostedService>().As<IHostedService>().InstancePerDependency();
        // The queue is a singleton so that producers and the hosted service reading it share the
        // same queue object. A per-dependency queue would split them apart.
        builder.RegisterType<ConnectivityInProgressBackgroundTaskQueue>().SingleInstance();
        builder.RegisterType<ConnectivityProcessingQueuedHostedService>().As<IHostedService>().InstancePerDependency();
        builder.RegisterType<ConnectivityProcessingBackgroundTaskQueue>().SingleInstance();
    }
}
