/*
 * Sends SignalR messages to clients of the notification hub for derived services. A message can go
 * to one connection, to everyone except one connection, or to everyone. Each send carries a client
 * method name and one boolean argument. Derived classes get the navigation context and the
 * connection registry through the constructor so they can work out which connection to address.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Framework.DependencyInjection;
using Microsoft.AspNetCore.SignalR;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.RealTimeNotifications
{
    public abstract class SignalRNotificationService
    {

        protected readonly INavigationContextManager NavigationContextManager;
        protected readonly IUserConnectionManager UserConnectionManager;

        protected SignalRNotificationService(
            INavigationContextManager navigationContextManager, IUserConnectionManager userConnectionManager)
        {
            NavigationContextManager = navigationContextManager;
            UserConnectionManager = userConnectionManager;
        }

        /// <summary>
        /// Notify message to a caller based on the connection Id
        /// </summary>
        protected async Task SendMessageToCaller(string methodName, string connectionId, bool arg)
        {
            // The hub context is looked up from the static container on every call, so the
            // container must be built before any message is sent.
            await DependencyLocator.Container.Resolve<IHubContext<NotificationHub>>()
                .Clients.Client(connectionId).SendAsync(methodName, arg);
        }

        /// <summary>
        /// Notify message for all users except the given connection
        /// </summary>
        protected async Task SendMessageForOthers(string methodName, string excludedConnectionId, bool arg)
        {
            // Only the single given connection is left out; any other connection still receives
            // the message.
            await DependencyLocator.Container.Resolve<IHubContext<NotificationHub>>()
                .Clients.AllExcept(excludedConnectionId).SendAsync(methodName, arg);
        }

        /// <summary>
        /// Notify message for all users
        /// </summary>
        protected async Task SendMessageForAll(string methodName, bool arg)
        {
            await DependencyLocator.Container.Resolve<IHubContext<NotificationHub>>()
                .Clients.All.SendAsync(methodName, arg);
        }

    }
}
