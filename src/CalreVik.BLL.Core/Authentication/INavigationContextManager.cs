/*
 * Contract for per-user navigation state. It covers the active language, domain, role ids, user,
 * time zone and start page, along with per-tab url history and a statistics session.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Entities.Users;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Authentication
{
    public interface INavigationContextManager
    {
        /// <summary>
        /// In SimpleNavigationContextManager, Set makes this true and ClearAll makes it false.
        /// TranslationContext checks it before reading ActiveLanguage.
        /// </summary>
        bool IsAvailable { get; }
        ILanguage ActiveLanguage { get; set; }
        long? ActiveLanguageId { get; }

        long? CurrentSessionUserId { get; }

        Session CurrentSessionUser { get; }
        IEnumerable<long> SelectedRoleIds { get; set; }
        IDomain ActiveDomain { get; set; }
        IEnumerable<long> ActiveRoleIdsForCurrentDomain { get; set; }
        IUserExtendedInfos User { get; set; }
        string UserTimeZone { get; set; }
        long? UserId { get; }
        long? StartPageId { get; set; }
        string StartPageParameter { get; set; }

        IEnumerable<long> ActiveDomainsForPortal { get; set; }
        IEnumerable<long> ActiveDomainsForMarketplace { get; set; }

        void ClearAll();

        bool IsInitialized();

        /// <summary>
        /// Fills the whole context in one call. In SimpleNavigationContextManager it also marks the
        /// context available.
        /// </summary>
        void Set(IUserExtendedInfos user, ILanguage language, IDomain domain, IEnumerable<long> selectedRoleIds,
            IEnumerable<long> activeRoleIdsForCurrentDomain, IEnumerable<long> activeDomainsForPortal,
            IEnumerable<long> activeDomainsForMarketplace, string userTimeZone, long? startPageId, string startPageParameter);
        /// <summary>
        /// SimpleNavigationContextManager builds the session from User and SelectedRoleIds, so Set
        /// must run before this.
        /// </summary>
        void SetSessionForStatistics();

        void AddNavigationToHistory(string tabId, string url);

        string GoBackLastVisitedUrl(string tabId);
    }
}
