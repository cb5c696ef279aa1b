/*
 * Binds IMetadataTypeHierarchyService to MetadataTypeHierarchyService with a new instance per
 * resolve; the NLog logger, named after this class, records when the module loads.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataTypeHierarchyModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataImportModule");
        base.Load(builder);
        builder.RegisterType<MetadataTypeHierarchyService>().As<IMetadataTypeHierarchyService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
