/*
 * Registers the full-text service with Autofac as one shared instance reachable through
 * IFullTextService, and logs at debug level when the module loads.
 */
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.FullText;
using CalreVik.BLL.Core.Services.FullText;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.FullText
{
    public class FullTextModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module FullTextModule");
            base.Load(builder);

            builder.RegisterType<FullTextService>().As<IFullTextService>().SingleInstance();
        }
    }
}
