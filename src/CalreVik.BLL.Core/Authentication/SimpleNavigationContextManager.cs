/*
 * Holds one user's navigation state in plain properties, together with a per-tab url history kept
 * in a dictionary. Set fills the state and marks it available, ClearAll empties part of it, and
 * IsInitialized checks the parts that must be present. SetSessionForStatistics reads User and
 * SelectedRoleIds, so Set has to run first.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Entities.Users;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Authentication
{
    public partial class SimpleNavigationContextManager : INavigationContextManager
    {
        public bool IsAvailable { get; set; }

        public ILanguage ActiveLanguage { get; set; }
        /// <summary>
        /// Derived from ActiveLanguage, so it is null whenever no language is set.
        /// </summary>
        public long? ActiveLanguageId => ActiveLanguage?.Id;
        public IEnumerable<long> SelectedRoleIds { get; set; }
        public IDomain ActiveDomain { get; set; }
        public IEnumerable<long> ActiveRoleIdsForCurrentDomain { get; set; }
        public IUserExtendedInfos User { get; set; }
        public string UserTimeZone { get; set; }
        public long? StartPageId { get; set; }
        public string StartPageParameter { get; set; }

        /// <summary>
        /// Follows User, so it turns null as soon as ClearAll or Set clears the user.
        /// </summary>
        public long? UserId => User?.Id;

        public IEnumerable<long> ActiveDomainsForPortal { get; set; }

        public IEnumerable<long> ActiveDomainsForMarketplace { get; set; }

        public long? CurrentSessionUserId { get; set; }

        public Session CurrentSessionUser { get; set; }

        /// <summary>
        /// Resets language, roles, user, domain and availability. UserTimeZone, the start page
        /// values, the portal and marketplace domain lists, the statistics session and the
        /// navigation history are left as they were.
        /// </summary>
        public void ClearAll()
        {
            ActiveLanguage = null;
            ActiveRoleIdsForCurrentDomain = null;
            User = null;
            SelectedRoleIds = null;
            ActiveDomain = null;
            IsAvailable = false;
        }

        /// <summary>
        /// An empty role list counts the same as null. For example, Set with an empty
        /// selectedRoleIds still makes IsAvailable true, but this returns false. Time zone, start
        /// page and the domain lists are not checked.
        /// </summary>
        public bool IsInitialized()
        {
            return
                User != null &&
                ActiveDomain != null &&
                ActiveLanguage != null &&
                SelectedRoleIds != null && SelectedRoleIds.Any() &&
                ActiveRoleIdsForCurrentDomain != null && ActiveRoleIdsForCurrentDomain.Any()
                ;
        }

        public void Set(IUserExtendedInfos user, ILanguage language, IDomain domain, IEnumerable<long> selectedRoleIds, IEnumerable<long> activeRoleIdsForCurrentDomain,
            IEnumerable<long> activeDomainsForPortal,
            IEnumerable<long> activeDomainsForMarketplace, string userTimeZone, long? startPageId, string startPageParameter)
        {
            // Stores the argument references as given, without null checks. A list passed in and
            // changed later by the caller shows that change here.
            ActiveLanguage = language;
            ActiveDomain = domain;
            ActiveRoleIdsForCurrentDomain = activeRoleIdsForCurrentDomain;
            User = user;
            SelectedRoleIds = selectedRoleIds;
            UserTimeZone = userTimeZone;
            ActiveDomainsForPortal = activeDomainsForPortal;
            ActiveDomainsForMarketplace = activeDomainsForMarketplace;
            // Set marks the context available even when some arguments are null, so IsAvailable
            // does not imply IsInitialized.
            IsAvailable = true;
            StartPageId = startPageId;
            StartPageParameter = startPageParameter;
        }

        /// <summary>
        /// Outside the web there is no session store: the statistics session is kept in memory
        /// only and gets no id.
        /// </summary>
        public void SetSessionForStatistics()
        {
            // The ! operator only quiets the compiler, so a null User still throws here, and a
            // null SelectedRoleIds makes ToList throw. ToList copies the role ids, so later
            // changes to SelectedRoleIds don't reach the session.
            CurrentSessionUser = new Session
            {
                UserId = User!.Id,
                RoleIds = SelectedRoleIds.ToList(),
                Duration = System.TimeSpan.Zero
            };
        }

        /// <summary>
        /// Holds one list per tab id, created on first use. ClearAll leaves it untouched, and only
        /// GoBackLastVisitedUrl shortens a list.
        /// </summary>
        private readonly Dictionary<string, List<string>> _navigationHistory = new();

        /// <summary>
        /// Keeps the visited urls per tab in memory; the same url twice in a row is kept once.
        /// </summary>
        public void AddNavigationToHistory(string tabId, string url)
        {
            // A null tabId makes the dictionary throw ArgumentNullException.
            if (!_navigationHistory.TryGetValue(tabId, out var history))
            {
                history = new List<string>();
                _navigationHistory[tabId] = history;
            }

            // Strings are compared by value and case. For example, adding "/a", "/a", "/b" stores
            // ["/a", "/b"]. On an empty list LastOrDefault gives null, so a null url is never
            // stored as the first entry.
            if (history.LastOrDefault() == url) return;
            history.Add(url);
        }

        /// <summary>
        /// Drops the current url of the tab and returns the one before it, or an empty string when
        /// there is none.
        /// </summary>
        public string GoBackLastVisitedUrl(string tabId)
        {
            // A single entry is the current page with nothing before it, so it is kept and the
            // caller gets the empty string.
            if (!_navigationHistory.TryGetValue(tabId, out var history) || history.Count <= 1)
            {
                return string.Empty;
            }

            // Example: from ["/a", "/b", "/c"] this removes "/c" and returns "/b", leaving "/b" as
            // the current url. A second call returns "/a".
            history.RemoveAt(history.Count - 1);
            return history.Last();
        }
    }
}
