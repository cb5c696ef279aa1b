/*
 * Wires four metadata instance search services into the container: general, hierarchy, full-text
 * and Ai search. Each one is resolvable only by its interface, with a new instance per resolve.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.AISearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.FullText;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataSearchModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataSearchModule");
        base.Load(builder);
        builder.RegisterType<MetadataInstanceSearchService>().As<IMetadataInstanceSearchService>();
        builder.RegisterType<MetadataInstanceHierarchyService>().As<IMetadataInstanceHierarchyService>();
        builder.RegisterType<MetadataInstanceFullTextSearchService>().As<IMetadataInstanceFullTextSearchService>();

        // This one is registered the same way as the other three; each interface maps to a
        // separate class, so no state is shared between them through the container.
        builder.RegisterType<MetadataInstanceAiSearchService>().As<IMetadataInstanceAiSearchService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
