/*
 * Registers NLogConfigurationManager with Autofac as the one shared ILoggingConfigurationManager,
 * and writes a debug log line each time the module loads.
 */
using Autofac;
using NLog;

namespace CalreVik.Framework.Logging.DependencyInjection
{
    public class LoggingConfigurationModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module LoggingConfigurationModule");
            base.Load(builder);
            builder.RegisterType<NLogConfigurationManager>().As<ILoggingConfigurationManager>().SingleInstance();
        }
    }
}
