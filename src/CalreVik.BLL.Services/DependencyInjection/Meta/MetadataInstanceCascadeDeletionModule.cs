/*
 * Makes IMetadataInstanceCascadeDeletionService resolvable, backed by
 * MetadataInstanceCascadeDeletionService with a new instance per resolve; a later registration of
 * the same interface in another loaded module would replace it for single resolves.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataInstanceCascadeDeletionModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataInstanceCascadeDeletionModule");
        base.Load(builder);
        builder.RegisterType<MetadataInstanceCascadeDeletionService>().As<IMetadataInstanceCascadeDeletionService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
