using Autofac;

using CalreVik.BLL.Services.Scheduling.Execution.Jobs;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.AISearch;
/// <summary>
/// Module Dependency Injection pour l'indexation Azure AI Search.
/// </summary>
public class AiSearchModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour la tâche d'indexation AI Search.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // base.Load is not called here. Autofac's base Module.Load registers nothing, so nothing
        // is lost.
        Logger.Debug("Loading DI module AiSearchModule");
        // The indexer job is a single shared instance for the container's lifetime.
        builder.RegisterType<AiSearchIndexerJob>().SingleInstance();
    }
}
