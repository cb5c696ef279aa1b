/*
 * Autofac module for the persistence services. The followup and step history services get one
 * instance per lifetime scope, while the LiteDB provider is a single shared instance. The provider
 * opens a new database per call, so sharing it shares only its configuration provider.
 */
using Autofac;
using CalreVik.Connectivity.Core.Persistence.DbProvider;
using NLog;
using CalreVik.Connectivity.Core.Persistence.Services;

namespace CalreVik.Connectivity.Core.DependencyInjection
{
    public class ConnectivityCoreModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(ConnectivityCoreModule)}");
            base.Load(builder);

            builder.RegisterType<ProcessingFollowupService>().As<IProcessingFollowupService>().InstancePerLifetimeScope();
            builder.RegisterType<ProcessingStepHistoryService>().As<IProcessingStepHistoryService>().InstancePerLifetimeScope();

            builder.RegisterType<LiteDbProvider>().As<ILiteDbProvider>().SingleInstance();
        }
    }
}
