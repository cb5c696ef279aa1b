/*
 * Registers the metadata CSV import service, the file tester and the file processing step, each
 * only under its interface and rebuilt per resolve; each maps a different interface, so their
 * order here does not matter.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.Import;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataImportModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataImportModule");
        base.Load(builder);
        builder.RegisterType<MetadataCsvImportService>().As<IMetadataCsvImportService>();
        builder.RegisterType<MetadataFileTester>().As<IMetadataFileTester>();
        builder.RegisterType<MetadataFileProcessing>().As<IMetadataFileProcessing>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
