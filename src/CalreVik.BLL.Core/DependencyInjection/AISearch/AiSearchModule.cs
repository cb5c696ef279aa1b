/*
 * Autofac module that registers the vectorization, indexing and request services for AI search.
 * Each is a single shared instance per container and resolves only through its interface, because
 * As<> replaces the default registration by concrete type.
 */
using Autofac;
using NLog;
using NLog.Fluent;
using CalreVik.BLL.Core.Services.AISearch;

namespace CalreVik.BLL.Core.DependencyInjection.AISearch
{
    public class AiSearchModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AiSearchModule");
            base.Load(builder);

            builder.RegisterType<VectorizationService>().As<IVectorizationService>().SingleInstance();
            builder.RegisterType<AiSearchIndexerService>().As<IAiSearchIndexerService>().SingleInstance();
            builder.RegisterType<AiSearchRequestService>().As<IAiSearchRequestService>().SingleInstance();
        }
    }
}
