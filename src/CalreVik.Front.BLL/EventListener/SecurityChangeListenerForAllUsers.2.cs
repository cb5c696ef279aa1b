/*
 * Removes the navigation-rights cache and the cached navigation menu from one captured session
 * whenever a Role changes. A caller passes a session access provider to SubscribeForUserSession,
 * which stores the session and attaches a handler to the events hub; Unsubscribe detaches it.
 * Unlike the current-user listener, the session is fixed at subscription time rather than looked
 * up on each event.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Events;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.BLL.EventListener
{
    public class SecurityChangeListenerForAllUsers
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly EntityEventsHub _eventsHub;
        /// <summary>
        /// Overwritten by each SubscribeForUserSession call, so one instance tracks only the last
        /// session; calling it twice also attaches the handler twice.
        /// </summary>
        private Microsoft.AspNetCore.Http.ISession _session;

        public SecurityChangeListenerForAllUsers(EntityEventsHub eventsHub)
        {
            _eventsHub = eventsHub;
        }

        public void SubscribeForUserSession(IUserSessionAccessProvider sessionAccessProvider)
        {
            try
            {
                _session = sessionAccessProvider.GetSession(false);
                // The handler is attached before the log line, so if that line throws, the catch
                // logs a warning but the subscription stays in place.
                _eventsHub.ParameterElementChanged += EventsHubOnParameterElementChanged;
                Logger.Info("Subscribed to event _eventsHub.ParameterElementChanged for session " + _session.Id + " of user " + _session.GetString("UserId"));
            }
            catch (System.Exception ex)
            {
                Logger.Warn(ex,
                    "Error while subscribing to ParameterElementChanged for specified session object.");
            }
        }

        private void EventsHubOnParameterElementChanged(object sender, EntityChangeEventArgs<CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes.IParameterElement> e)
        {
            if (e.Entity is Role)
            {
                Logger.Info(
                    $"Role '{(e.Entity as Role).PrintableIdentifier}' have been updated by user '{e.ActingUserId}', invalidate security rights and cached user menu for session {_session.Id} of user '{_session.GetString("UserId")}'");

                _session.Remove(SessionKeys.NavigationRightsCache);
                _session.Remove("NavigationMenu"); // clear the cached menu, since it might have changed eg if a new entity was created such as a user.
            }
        }

        public void Unsubscribe()
        {
            Logger.Info("Unsubscribe ParameterElementChanged");
            _eventsHub.ParameterElementChanged -= EventsHubOnParameterElementChanged;
        }
    }
}
