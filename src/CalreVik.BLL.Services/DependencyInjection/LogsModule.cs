/*
 * Registers two log services, one for connectivity logs and one for application logs, each as a
 * separate per-dependency registration behind its own interface, so the container never shares an
 * instance between consumers.
 */
using Autofac;
using CalreVik.BLL.Services.Logs.Application;
using CalreVik.BLL.Services.Logs.Connectivity;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
	public class LogsModule : Module
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		protected override void Load(ContainerBuilder builder)
		{
			Logger.Debug($"Loading DI module {nameof(LogsModule)}");

			base.Load(builder);

			builder.RegisterType<ConnectivityLogsService>()
				.As<IConnectivityLogsService>();

            builder.RegisterType<ApplicationLogsService>()
                .As<IApplicationLogsService>();
        }
    }
}
