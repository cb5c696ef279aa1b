using Autofac;

using CalreVik.BLL.Services.Associations.Export;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
/// Module Dependency Injection pour l'exportation des associations.
/// </summary>
public class AssociationExportModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de l'export des associations.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module AssociationExportModule");

        base.Load(builder);

        // Resolvable only through IAssociationCsvTemplateExportService, and each dependent gets
        // its own instance.
        builder.RegisterType<AssociationCsvTemplateExportService>().As<IAssociationCsvTemplateExportService>();
    }
}
