using Autofac;

using CalreVik.BLL.Services.Associations.Import;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
///     Module Dependency Injection pour l'importation des associations.
/// </summary>
public class AssociationImportModule : Module
{
    /// <summary>
    ///     The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    ///     Charge les enregistrements dans le conteneur pour les classes de service de l'import des associations.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module AssociationImportModule");

        base.Load(builder);

        // The import service, file tester and file processing are separate interfaces. Each
        // resolve of each one creates a new instance.
        builder.RegisterType<AssociationCsvImportService>().As<IAssociationCsvImportService>();
        builder.RegisterType<AssociationFileTester>().As<IAssociationFileTester>();
        builder.RegisterType<AssociationFileProcessing>().As<IAssociationFileProcessing>();
    }
}
