/*
 * Autofac module for this assembly's persistence services. The two processing services get one
 * instance per lifetime scope. LiteDbProvider is a single instance shared by all scopes; it holds
 * only the configuration provider and opens a fresh database on each call.
 */
using CalreVik.Connectivity.Core.Persistence.DbProvider;
using CalreVik.Connectivity.Core.Persistence.Services;
using NLog;
using Autofac;

namespace CalreVik.Connectivity.Core.DependencyInjection
{
    public class ConnectivityCoreModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ConnectivityCoreModule");
            base.Load(builder);

            //Services
            builder.RegisterType<ProcessingFollowupService>().As<IProcessingFollowupService>().InstancePerLifetimeScope();
            builder.RegisterType<ProcessingStepHistoryService>().As<IProcessingStepHistoryService>().InstancePerLifetimeScope();
            
            
            //SingleInstance
            builder.RegisterType<LiteDbProvider>().As<ILiteDbProvider>().SingleInstance();
        }
    }
}
