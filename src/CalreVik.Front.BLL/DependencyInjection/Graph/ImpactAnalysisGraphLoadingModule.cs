/*
 * Autofac module that registers the impact analysis graph loading service and its legend, node and
 * link mappings against their interfaces, each with Autofac's default of a new instance per
 * resolution.
 */
using Autofac;
using CalreVik.Front.BLL.Graph.Mapping.Common;
using CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;
using CalreVik.Front.BLL.Graph.Services;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection.Graph
{
    public class ImpactAnalysisGraphLoadingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ImpactAnalysisGraphLoadingModule");
            base.Load(builder);

            // BLL : mapping service
            builder.RegisterType<ImpactAnalysisLegendMapping>().As<IImpactAnalysisLegendMapping>();
            builder.RegisterType<ImpactAnalysisNodesMapping>().As<IImpactAnalysisNodesMapping>();

            // The links customiser mapping is registered here and in the meta-model module as
            // well. If both modules load, Autofac resolves the last registration, which is the
            // same type either way.
            builder.RegisterType<GraphLinksCustomiserMapping>().As<IGraphLinksCustomiserMapping>();
            builder.RegisterType<ImpactAnalysisLinksMapping>().As<IImpactAnalysisLinksMapping>();

            // BLL : Graph
            builder.RegisterType<ImpactAnalysisGraphLoadingService>().As<IImpactAnalysisGraphLoadingService>();
        }

    }
}
