/*
 * Registers two CSV template exporters under one interface, told apart only by a string key, each
 * rebuilt per resolve.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.Export;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataExportModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataExportModule");
        base.Load(builder);
        // This is a keyed registration only, so resolving the interface without a key fails;
        // consumers must ask by the exact key, for example through IIndex.
        builder.RegisterType<MetadataInstanceCsvTemplateExportService>()
            .Keyed<IMetadataCsvTemplateExportService>("Csv_Metadata");

        builder.RegisterType<MetadataTranslationsCsvTemplateExportService>()
            .Keyed<IMetadataCsvTemplateExportService>("Csv_MetadataTranslations");
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
