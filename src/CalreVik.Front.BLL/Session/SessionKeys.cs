/*
 * Holds the string keys used to store values in the user session, plus a provider that returns the
 * session of the current HTTP request. Callers read and write session entries under these keys.
 * The keys ending in an underscore are prefixes that are combined with a search tab id.
 * UserSessionAccessProvider reaches the session through IHttpContextAccessor and, when it is
 * missing, either throws or hands back what it found, depending on faultTolerant.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.AspNetCore.Http;
using System;

namespace CalreVik.Front.BLL.Session
{
    /// <summary>
    /// Each key must stay distinct, because two fields with the same string would overwrite each
    /// other's session entry.
    /// </summary>
    public class SessionKeys
    {
        // Primary keys for session cache
        public static string ActiveLanguageId = "ActiveLanguageId";
        public static string ActiveDomainId = "ActiveDomainId";
        /// <summary>
        /// Const keys are copied into calling code at compile time. The static fields are read at
        /// run time and can be reassigned.
        /// </summary>
        public const string SessionId = "SessionId";
        public const string UserId = "UserId";
        public const string User = "User";
        public const string ActiveRoles = "ActiveRoles";
        public static string NavigationRightsCache = "NavigationRightsCache";
        /// <summary>
        /// The stored key is "NavigationMenu", not the field name, so entries written under that
        /// string are shared with this field.
        /// </summary>
        public const string MainNavigationMenu = "NavigationMenu";
        public static string AnalysisReport = "AnalysisReport";
        public static string AdvancedModuleBreadcrumb = "AdvancedModuleBreadcrumb";
    
        public static string PortalMenu = "PortalMenu";
        public static string TimeZone = "TimeZone";
        public static string StartPageId = "StartPageId";
        public static string StartPageParameter = "StartPageParameter";

        public static string SelectedRoles = "SelectedRoles";
        public static string ActiveFilterPortalByDomainsId = "ActiveFilterPortalByDomainsId";

        // search results keys
        public static string FullTextSearchKey = "FullTextSearchKey";
        public static string FullTextMetadataSearchResult = "FullTextMetadataSearchResult";
        /// <summary>
        /// The per-tab variant below appends a tab id to its prefix: tab id 3 gives
        /// "AiMetadataSearchResultForTab_3". The tabbed and untabbed results are therefore kept
        /// under separate entries.
        /// </summary>
        public static string AiMetadataSearchResult = "AiMetadataSearchResult";
        // to be suffixed by the concerned search tab id
        public static string AiMetadataSearchResultForTab = "AiMetadataSearchResultForTab_";
        public static string FullTextMetadataSearchSuggestionResult = "FullTextMetadataSearchSuggestionResult";
        // to be suffixed by the concerned search tab id
        public static string FullTextMetadataSearchResultForTab = "FullTextMetadataSearchResultForTab_";
        public static string AnalysisReportResult = "AnalysisReportResult";
        // to be suffixed by the concerned search tab id
        public static string AnalysisReportResultForTab = "AnalysisReportResultForTab_";
          
        // search redirection keys
        public static string UsageStatisticsSessions = "UsageStatisticsSessions";
        public static string RedirectGuidedSearchUrl = "RedirectGuidedSearchUrl";
        public static string RedirectAiSearchUrl = "RedirectAiSearchUrl";

        // scheduler keys
        public static string RedirectCreateScheduleImportByCategoryUrl = "RedirectCreateScheduleImportByCategoryUrl";

        // last consulted meta id
        public static string TagMetadata = "TagMetadata";

        public static string IsExternalAuthentication = "IsExternalAuthentication";
    }

    internal class UserSessionAccessProvider : IUserSessionAccessProvider
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public UserSessionAccessProvider(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// With faultTolerant set to true, a missing context yields null. A session that exists but
        /// is not available is returned unchanged, so a tolerant caller must check both null and
        /// IsAvailable.
        /// </summary>
        public ISession GetSession(bool faultTolerant = false)
        {
            // The null-conditional chain also covers calls made outside a request, where
            // HttpContext is null.
            ISession session = _httpContextAccessor?.HttpContext?.Session;
            if (session == null || !session.IsAvailable)
            {
                if (!faultTolerant)
                {
                    // With the default of false, every missing or unavailable session ends in this
                    // exception.
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SessionUnavailable, "Session unavailable in current context");
                }
            }

            return session;
        }
    }
}
