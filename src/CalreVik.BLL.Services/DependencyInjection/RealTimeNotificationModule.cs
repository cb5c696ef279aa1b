/*
 * Registers the real-time notification services with Autofac, binding the connection registry and
 * the portal refresh sender to their interfaces.
 */
using Autofac;
using CalreVik.BLL.Services.RealTimeNotifications;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
    public class RealTimeNotificationModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module RealTimeNotificationModule");

            base.Load(builder);

            // With no lifetime set, each resolve builds a new instance; the registry still shares
            // state through its static map.
            builder.RegisterType<UserConnectionManager>().As<IUserConnectionManager>();
            builder.RegisterType<SignalRNotificationServiceAction>().As<ISignalRNotificationServiceAction>();
        }
    }
}
