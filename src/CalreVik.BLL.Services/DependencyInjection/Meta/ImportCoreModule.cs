/*
 * Registers the three shared import helpers, for mapping, domain selection and file processing,
 * each behind its own interface with the default per-resolve lifetime, so a consumer that takes
 * them in its constructor gets separate fresh instances.
 */
using Autofac;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.ImportExportCommon.DomainSelection;
using CalreVik.BLL.Services.ImportExportCommon.Mapping;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class ImportCoreModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module ImportCoreModule");
        base.Load(builder);

        builder.RegisterType<ImportMappingHelper>().As<IImportMappingHelper>();
        builder.RegisterType<ImportDomainSelector>().As<IImportDomainSelector>();
        builder.RegisterType<ImportFileProcessing>().As<IImportFileProcessing>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
