using Autofac;

using CalreVik.BLL.Services.DataQuality;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
/// Module de gestion de la qualité des données.
/// </summary>
public class DataQualityModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion de la qualité des données.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module DataQualityModule");

        base.Load(builder);

        // The readout, mappers, management and rights services are all resolvable only by their
        // interfaces. Each resolve creates a new instance.
        builder.RegisterType<DataQualityReadoutService>().As<IDataQualityReadoutService>();
        builder.RegisterType<DataQualityEntryMapper>().As<IDataQualityEntryMapper>();
        builder.RegisterType<DataQualityResultMapper>().As<IDataQualityResultMapper>();
        builder.RegisterType<DataQualityManagementService>().As<IDataQualityManagementService>();
        builder.RegisterType<DataQualityRightService>().As<IDataQualityRightService>();
    }
}
