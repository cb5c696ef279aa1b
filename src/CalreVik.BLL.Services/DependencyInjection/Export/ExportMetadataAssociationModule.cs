using Autofac;

using CalreVik.BLL.Services.Export;
using CalreVik.BLL.Services.Export.Builder;
using CalreVik.BLL.Services.Export.Mappers;
using CalreVik.BLL.Services.Export.Mappers.Yaml;
using CalreVik.BLL.Services.Scheduling.Execution.Jobs;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Export;

/// <summary>
/// Module Dependency Injection pour la gestion des exports des métadonnées et des associations.
/// </summary>
public class ExportMetadataAssociationModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion des exports des donnés et associations.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module ExportMetadataAssociationModule");

        base.Load(builder);

        // Each export service is resolved by its interface only, and each resolve creates a new
        // instance.
        builder.RegisterType<ExportMetadataService>().As<IExportMetadataService>();
        builder.RegisterType<ExportAssociationService>().As<IExportAssociationService>();
        // Registered as itself, so ExportServiceBase can be resolved as a concrete type and must
        // be instantiable.
        builder.RegisterType<ExportServiceBase>();

        // The builders are kept separate from the format mappers, so each output format only needs
        // its own mapper.
        builder.RegisterType<MetadataListExportModelBuilder>().As<IMetadataListExportModelBuilder>();
        builder.RegisterType<AssociationListExportModelBuilder>().As<IAssociationListExportModelBuilder>();
        builder.RegisterType<OssieExportModelBuilder>().As<IOssieExportModelBuilder>();

        builder.RegisterType<ExportMetadataExcelMapperService>().As<IExportMetadataExcelMapperService>();
        builder.RegisterType<ExportMetadataCsvMapperService>().As<IExportMetadataCsvMapperService>();
        builder.RegisterType<ExportAssociationExcelMapperService>().As<IExportAssociationExcelMapperService>();
        builder.RegisterType<ExportMetadataYamlMapperService>().As<IExportMetadataYamlMapperService>();

        // SingleInstance makes the cleanup job one object for the whole container lifetime. Any
        // state it holds is shared by every caller.
        builder.RegisterType<ExportCleanupJob>().SingleInstance();
    }
}
