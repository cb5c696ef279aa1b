using Autofac;

using CalreVik.BLL.Services.Connectivity.EngineMapping.Bdd;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Etl;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Restitution;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Connectivity;

/// <summary>
/// Module Dependency Injection pour la gestion des mappings d'une applications vers une autre.
/// </summary>
public class MappingEngineModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestions du mapping d'une application vers une autre.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MappingEngineModule");

        base.Load(builder);

        // Each mapping engine is keyed, so it can be resolved only by key. A plain
        // IMappingEngineService resolve finds none of them.
        builder.RegisterType<BddMappingEngineService>().Keyed<IMappingEngineService>("Bdd");
        builder.RegisterType<CartographyElementBddMapper>().As<ICartographyElementBddMapper>();
        builder.RegisterType<CartographyElementEtlMapper>().As<ICartographyElementEtlMapper>();
        builder.RegisterType<CartographyElementRestitutionMapper>().As<ICartographyElementRestitutionMapper>();
        builder.RegisterType<EtlMappingEngineService>().Keyed<IMappingEngineService>("Etl");
        // The key "DataVisualization" differs from the class name. Callers must use this exact
        // string.
        builder.RegisterType<RestitutionMappingEngineService>().Keyed<IMappingEngineService>("DataVisualization");
        // Keys are case-sensitive strings, and reusing a key makes the last registration win.
        builder.RegisterType<CsvMappingEngineService>().Keyed<IMappingEngineService>("Csv");
    }
}
