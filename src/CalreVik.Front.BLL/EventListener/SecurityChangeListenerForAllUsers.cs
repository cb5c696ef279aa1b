/*
 * Clears one given session's cached navigation rights and menu whenever any role changes. The
 * caller hands over a session accessor through SubscribeForUserSession. That call captures the
 * writable session in a field and attaches the handler to the shared events hub. The handler then
 * works on that stored session until Unsubscribe detaches it.
 */
using System;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Events;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.BLL.EventListener
{
    public class SecurityChangeListenerForAllUsers
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly EntityEventsHub _eventsHub;
        /// <summary>
        /// Set by SubscribeForUserSession and replaced on every call; the handler reads whatever
        /// value is stored when the event fires.
        /// </summary>
        private ISession _session;

        public SecurityChangeListenerForAllUsers(EntityEventsHub eventsHub)
        {
            _eventsHub = eventsHub;
        }

        public void SubscribeForUserSession(IUserSessionAccessProvider sessionAccessProvider)
        {
            try
            {
                // Taken before the handler is attached, so if GetSession throws, nothing is
                // subscribed and the warning below is the only trace.
                _session = sessionAccessProvider.GetSession(readOnly: false);
                _eventsHub.ParameterElementChanged += EventsHubOnParameterElementChanged;
                Logger.Info($"Subscribed to event _eventsHub.ParameterElementChanged " +
                                    $"for session {_session.Id} of user {_session.GetString("UserId")}");
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error while subscribing to ParameterElementChanged for specified session object.");
            }
        }

        private void EventsHubOnParameterElementChanged(object sender, EntityChangeEventArgs<IParameterElement> e)
        {
            if (e.Entity is Role role)
            {
                Logger.Info($"Role '{role.PrintableIdentifier}' have been updated by user '{e.ActingUserId}', " +
                            $"invalidate security rights and cached user menu for session {_session.Id} of user '{_session.GetString("UserId")}'");
                // Once these keys are removed, the next read misses the cache; changes to
                // parameter elements other than roles leave the session untouched.
                _session.Remove(SessionKeys.NavigationRightsCache);
                _session.Remove("NavigationMenu");
            }
        }

        public void Unsubscribe()
        {
            Logger.Info("Unsubscribe ParameterElementChanged");
            _eventsHub.ParameterElementChanged -= EventsHubOnParameterElementChanged;
        }
    }
}
