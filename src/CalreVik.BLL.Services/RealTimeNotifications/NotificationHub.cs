using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Framework.DependencyInjection;
using Microsoft.AspNetCore.SignalR;
using System.Threading.Tasks;


namespace CalreVik.BLL.Services.RealTimeNotifications
{
    /// <summary>
    /// Hub class for real-time notifications.
    /// This is the entry point for sending messages based on hubs for notifications
    /// </summary>
    public class NotificationHub : Hub
    {
        private readonly IUserConnectionManager _userConnectionManager;
        private readonly INavigationContextManager _navigationContextManager;

        public NotificationHub(IUserConnectionManager userConnectionManager)
        {
            _userConnectionManager = userConnectionManager;
            // The navigation context is taken from the container instead of the constructor, so
            // only the connection manager comes through injection.
            _navigationContextManager = DependencyLocator.Container.Resolve<INavigationContextManager>();
        }

        /// <summary>
        /// Return the connection id of an user
        /// </summary>
        /// <returns>The connection id</returns>
        public string GetConnectionId()
        {
            string userId = _navigationContextManager.UserId.ToString();
            // Registering here as well as in OnConnectedAsync lets a client re-bind its current
            // connection to the user; a later call replaces any earlier connection for that user.
            _userConnectionManager.RegisterUserConnection(userId, Context.ConnectionId);

            return Context.ConnectionId;
        }

        /// <summary>
        /// Method that notifies when an user was connected
        /// </summary>
        public override async Task OnConnectedAsync()
        {
            string connectionId = Context.ConnectionId;
            string userId = _navigationContextManager.UserId.ToString();
            // Each user keeps one connection id, so a second tab or browser takes the place of the
            // first one for targeted messages.
            _userConnectionManager.RegisterUserConnection(userId, connectionId);

            await base.OnConnectedAsync();
        }

        /// <summary>
        /// This is called when an user is disconnected
        /// </summary>
        /// <param name="exception">The exception that caused the disconnection, if any</param>
        public override async Task OnDisconnectedAsync(System.Exception exception)
        {
            var connectionId = Context.ConnectionId;
            // Only the connection id is known at disconnect, so the lookup runs by value rather
            // than by user.
            _userConnectionManager.RemoveUserConnection(connectionId);

            await base.OnDisconnectedAsync(exception);
        }
    }
}
