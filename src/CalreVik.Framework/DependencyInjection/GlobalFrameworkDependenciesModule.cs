using Autofac;
using CalreVik.Framework.Cache;

namespace CalreVik.Framework.DependencyInjection
{
    /// <summary>
    /// The framework's services: cache, cryptography and command execution
    /// </summary>
    public class GlobalFrameworkDependenciesModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(GlobalFrameworkDependenciesModule));
            base.Load(builder);
            builder.RegisterType<CacheUtils>().As<ICacheUtils>().SingleInstance();
            builder.RegisterType<CacheServiceIndexedList>().SingleInstance();
            builder.RegisterType<CacheServiceList>().SingleInstance();
            builder.RegisterModule<CryptographyModule>();
            builder.RegisterModule<CommandExecutionModule>();
            // Handed over as soon as it is built: the host creates its hosted services before Startup.Configure runs.
            builder.RegisterBuildCallback(DependencyLocator.SetContainer);
        }
    }
}
