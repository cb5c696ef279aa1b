/*
 * Autofac module that registers the security overview graph loading service and its legend, node
 * and link mappings against their interfaces, using Autofac's default of a new instance per
 * resolution.
 */
using Autofac;
using CalreVik.Front.BLL.Graph.Mapping.Security;
using CalreVik.Front.BLL.Graph.Services;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection.Graph
{
    public class SecurityOverviewGraphLoadingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module SecurityOverviewGraphLoadingModule");
            base.Load(builder);

            // BLL : mapping service
            builder.RegisterType<SecurityLegendMapping>().As<ISecurityLegendMapping>();
            // Unlike the impact analysis and meta-model modules, this one does not register
            // GraphLinksCustomiserMapping.
            builder.RegisterType<SecurityNodesMapping>().As<ISecurityNodesMapping>();
            builder.RegisterType<SecurityLinksMapping>().As<ISecurityLinksMapping>();

            // BLL : Graph
            builder.RegisterType<SecurityOverviewGraphLoadingService>().As<ISecurityOverviewGraphLoadingService>();
        }

    }
}
