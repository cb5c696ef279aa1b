/*
 * Registers two metadata structure classes, a plain one and a with-rights one, under separate
 * interfaces, so a consumer picks one by the interface it injects; both are rebuilt per resolve.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.Structure;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataStructureModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataStructureModule");
        base.Load(builder);
        builder.RegisterType<MetadataStructureService>().As<IMetadataStructureService>();
        builder.RegisterType<MetadataStructureWithRightsService>().As<IMetadataStructureWithRightsService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
