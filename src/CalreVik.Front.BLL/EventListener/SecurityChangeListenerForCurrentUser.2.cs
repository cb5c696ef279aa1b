/*
 * Keeps session navigation caches in step with security and menu changes: when a Role, a
 * MetadataTypeMenu or a label in the "Entities.MetadataTypes" translation group changes, it
 * removes the navigation-rights cache and the cached menu from the session.
 * WebAuthenticationModule registers it as a single IStartable, so Autofac calls Start once and
 * both handlers stay attached to the events hub. Each handler fetches the session from the access
 * provider when the event fires rather than keeping one.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Events;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.BLL.EventListener
{
    public class SecurityChangeListenerForCurrentUser : IStartable
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly EntityEventsHub _eventsHub;
        private readonly IUserSessionAccessProvider _userSessionAccessProvider;

        public SecurityChangeListenerForCurrentUser(EntityEventsHub eventsHub, IUserSessionAccessProvider userSessionAccessProvider)
        {
            _eventsHub = eventsHub;
            _userSessionAccessProvider = userSessionAccessProvider;
        }

        public void Start()
        {
            Logger.Debug("Subscribing to event ParameterElementChanged to handle security elements changes.");
            _eventsHub.ParameterElementChanged += EventsHubOnParameterElementChanged;

            _eventsHub.GenericEntityElementChanged += EventsHub_GenericEntityElementChanged;
        }

        private void EventsHub_GenericEntityElementChanged(object sender, EntityChangeEventArgs<CalreVik.BLL.Core.Entities.Abstractions.IIdentifiable> e)
        {
            // StateColor is the matched MetadataTypeMenu; the session is fetched only after the
            // type test passes.
            if (e.Entity is MetadataTypeMenu StateColor)
            {
                var session = _userSessionAccessProvider.GetSession(false);

                Logger.Info(
                    $"Metadata Type Menu '{StateColor.PrintableIdentifier}' have been updated by user '{e.ActingUserId}', invalidate security rights and cached user menu for session {session.Id} of user '{session.GetString("UserId")}'");

                ClearNavigationDetails(session);
            }

            // A separate if, not else-if: a translation label counts only when its group key is
            // exactly "Entities.MetadataTypes", and labels in any other group are ignored.
            if (e.Entity is TranslationLabel label && label.TranslationGroup.TranslationGroupKey == "Entities.MetadataTypes")
            {
                var session = _userSessionAccessProvider.GetSession(false);

                Logger.Info(
                    $"Label of menu '{label.PrintableIdentifier}' have been updated by user '{e.ActingUserId}', invalidate security rights and cached user menu for session {session.Id} of user '{session.GetString("UserId")}'");

                ClearNavigationDetails(session);
            }
        }

        private void EventsHubOnParameterElementChanged(object sender, EntityChangeEventArgs<CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes.IParameterElement> e)
        {
            if (e.Entity is Role)
            {
                var session = _userSessionAccessProvider.GetSession(false);

                Logger.Info(
                    $"Role '{(e.Entity as Role).PrintableIdentifier}' have been updated by user '{e.ActingUserId}', invalidate security rights and cached user menu for session {session.Id} of user '{session.GetString("UserId")}'");

                ClearNavigationDetails(session);
            }
        }

        /// <summary>
        /// Shared by all three cases; removing a key the session does not hold does nothing.
        /// </summary>
        private void ClearNavigationDetails(Microsoft.AspNetCore.Http.ISession session)
        {
            session.Remove(SessionKeys.NavigationRightsCache);
            session.Remove("NavigationMenu"); // clear the cached menu, since it might have changed eg if a new entity was created such as a user.
        }
    }
}
