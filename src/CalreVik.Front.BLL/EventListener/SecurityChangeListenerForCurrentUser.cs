/*
 * Drops the cached navigation rights and menu from the current session whenever a role, a metadata
 * type menu or a metadata type label changes. Start attaches two handlers to the shared events
 * hub. Neither handler stores a session: each one asks the accessor for the writable session at
 * the moment the event fires. So the session cleared is whichever one the accessor returns for the
 * context raising the event. Both paths end in ClearNavigationDetails.
 */
using System;
using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Events;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.BLL.EventListener
{
    /// <summary>
    /// Implements Autofac's IStartable: when the type is registered as IStartable, the container
    /// calls Start once after it is built, which attaches the handlers.
    /// </summary>
    public class SecurityChangeListenerForCurrentUser : IStartable
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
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
        
        private void EventsHub_GenericEntityElementChanged(object sender, EntityChangeEventArgs<IIdentifiable> e)
        {
            if (e.Entity is MetadataTypeMenu metadataMenu)
            {
                ISession session = _userSessionAccessProvider.GetSession(readOnly: false);
                Logger.Info($"Metadata Type Menu '{metadataMenu.PrintableIdentifier}' have been updated by " +
                                    $"user '{e.ActingUserId}', invalidate security rights and cached user menu for" +
                                    $" session {session.Id} of user '{session.GetString("UserId")}'");
                ClearNavigationDetails(session);
            }
            // Checked independently of the menu case. Only labels whose group key equals
            // "Entities.MetadataTypes" exactly (ordinal, case-sensitive) count; all other
            // translation changes are ignored.
            if (e.Entity is TranslationLabel translationLabel
                     && translationLabel.TranslationGroup.TranslationGroupKey == "Entities.MetadataTypes")
            {
                ISession session = _userSessionAccessProvider.GetSession(readOnly: false);
                Logger.Info($"Label of menu '{translationLabel.PrintableIdentifier}' have been updated by " +
                                    $"user '{e.ActingUserId}', invalidate security rights and cached user menu for" +
                                    $" session {session.Id} of user '{session.GetString("UserId")}'");
                ClearNavigationDetails(session);
            }
        }

        private void EventsHubOnParameterElementChanged(object sender, EntityChangeEventArgs<IParameterElement> e)
        {
            if (e.Entity is Role role)
            {
                ISession session = _userSessionAccessProvider.GetSession(readOnly: false);
                Logger.Info($"Role '{role.PrintableIdentifier}' have been updated by user '{e.ActingUserId}', " +
                            $"invalidate security rights and cached user menu for session {session.Id} of user '{session.GetString("UserId")}'");
                ClearNavigationDetails(session);
            }
        }

        /// <summary>
        /// SecurityChangeListenerForAllUsers clears the same two keys, so renaming either key means
        /// changing it in both places.
        /// </summary>
        private void ClearNavigationDetails(ISession session)
        {
            session.Remove(SessionKeys.NavigationRightsCache);
            session.Remove("NavigationMenu");
        }
    }
}
