/*
 * Binds IMetadataTranslationCsvImportService to MetadataTranslationCsvImportService; as in the
 * other modules here, Load logs a debug message, calls the base Load, then adds one per-resolve
 * registration.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.GlobalizationImport;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataTranslationCsvImportModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataTranslationCsvImportModule");
        base.Load(builder);
        builder.RegisterType<MetadataTranslationCsvImportService>().As<IMetadataTranslationCsvImportService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
