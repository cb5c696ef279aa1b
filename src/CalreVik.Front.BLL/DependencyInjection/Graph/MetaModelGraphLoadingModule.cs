/*
 * Autofac module that registers the meta-model graph loading service, its legend, node and link
 * mappings, and the shared links customiser, each created anew per resolution.
 */
using Autofac;
using CalreVik.Front.BLL.Graph.Mapping.Common;
using CalreVik.Front.BLL.Graph.Mapping.MetaModel;
using CalreVik.Front.BLL.Graph.Services;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection.Graph
{
    public class MetaModelGraphLoadingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MetaModelGraphLoadingModule");
            base.Load(builder);

            // BLL : mapping service
            builder.RegisterType<MetaModelLegendMapping>().As<IMetaModelLegendMapping>();
            builder.RegisterType<MetaModelNodesMapping>().As<IMetaModelNodesMapping>();

            // Same registration as in the impact analysis module; a second registration of the
            // same type does not change what gets resolved.
            builder.RegisterType<GraphLinksCustomiserMapping>().As<IGraphLinksCustomiserMapping>();
            builder.RegisterType<MetaModelLinksMapping>().As<IMetaModelLinksMapping>();

            // BLL : Graph
            builder.RegisterType<MetaModelGraphLoadingService>().As<IMetaModelGraphLoadingService>();
        }

    }
}
