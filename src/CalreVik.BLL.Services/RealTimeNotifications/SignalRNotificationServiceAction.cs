/*
 * Asks browsers to reload the portal after a user action. It looks up the acting user's stored
 * connection and sends "refreshPortal" to it with the caller's redirect flag. Unless told
 * otherwise, it then sends the same call with redirect false to every other connection. Failures
 * are logged and never reach the caller.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.RealTimeNotifications
{
	public class SignalRNotificationServiceAction : SignalRNotificationService, ISignalRNotificationServiceAction
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		public SignalRNotificationServiceAction(
			INavigationContextManager navigationContextManager, IUserConnectionManager userConnectionManager)
			: base(navigationContextManager, userConnectionManager)
		{
		}

		#region PORTAL

		/// <summary>
		/// Example: with redirect true and onlyActingUser false, the acting user's connection gets
		/// refreshPortal(true) and all other connections get refreshPortal(false).
		/// </summary>
		public async void RefreshPortal(bool redirect, bool onlyActingUser = false)
		{
			try
			{
				// Inside the try, so a missing user id is logged by the catch below.
				var userId = NavigationContextManager.UserId.GetValueOrThrow("Impossible to retrieve the id of the connected user");

				Logger.Info($@"Reloading the portal menu on a user action, userId {userId} (Redirection : {redirect})");
				var connectionId =
					UserConnectionManager.GetUserConnections(userId.ToString());

				// A null value means the user never registered or was cleared on disconnect, and
				// an empty value is skipped the same way; in both cases nothing is sent to anyone.
				if (string.IsNullOrEmpty(connectionId))
				{
					Logger.Warn($@"Impossible to retrieve the acting user connection ID (userId : {userId})");
					return;
				}

				await RefreshPortalForCaller(connectionId, redirect);

				if (!onlyActingUser)
				{
					await RefreshPortalForOthers(connectionId, false);
				}

			}
			catch (Exception e)
			{
				Logger.Error(e, "Error raised when refreshing the portal.");
			}
		}

		private async Task RefreshPortalForCaller(string connectionId, bool redirect)
		{
			await SendMessageToCaller("refreshPortal", connectionId, redirect);
		}

		private async Task RefreshPortalForOthers(string excludedConnectionId, bool redirect)
		{
			await SendMessageForOthers("refreshPortal", excludedConnectionId, redirect);
		}

		private async Task RefreshPortalForAll(bool redirect)
		{
			await SendMessageForAll("refreshPortal", redirect);
		}


		#endregion
	}
}
