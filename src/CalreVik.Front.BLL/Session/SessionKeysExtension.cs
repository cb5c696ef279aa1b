/*
 * Gathers the string names used as session keys and the service that hands out the current HTTP
 * session. SessionKeys holds only names; values are read and written under them through the
 * ISession that UserSessionAccessProvider.GetSession returns. The session is looked up from the
 * current HttpContext on each call. Outside a usable session, callers get a TechnicalException,
 * or, when fault tolerant, a session that may be null or unavailable.
 */
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.Session
{
    public class SessionKeys
    {
        /// <summary>
        /// The members up to MainNavigationMenu are constants, and the rest are static fields, so
        /// their values are read at run time rather than compiled into callers.
        /// </summary>
        public const string SessionId = "SessionId";
        public const string UserId = "UserId";
        public const string User = "User";
        public const string ActiveRoles = "ActiveRoles";
        /// <summary>
        /// The stored key is NavigationMenu, not the member name, which matters when matching keys
        /// by their string value.
        /// </summary>
        public const string MainNavigationMenu = "NavigationMenu";

        public static string ActiveLanguageId = "ActiveLanguageId";

        public static string ActiveDomainId = "ActiveDomainId";

        public static string NavigationRightsCache = "NavigationRightsCache";

        public static string AnalysisReport = "AnalysisReport";

        public static string AdvancedModuleBreadcrumb = "AdvancedModuleBreadcrumb";

        public static string PortalMenu = "PortalMenu";

        public static string TimeZone = "TimeZone";

        public static string StartPageId = "StartPageId";
        public static string StartPageParameter = "StartPageParameter";

        public static string SelectedRoles = "SelectedRoles";

        public static string ActiveFilterPortalByDomainsId = "ActiveFilterPortalByDomainsId";

        public static string ActiveFilterDataMarketplaceByDomainIds = "ActiveFilterDataMarketplaceByDomainIds";

        public static string FullTextSearchKey = "FullTextSearchKey";

        /// <summary>
        /// FullTextMetadataSearchResult
        /// </summary>
        public static string FullTextMetadataSearchResult = "FullTextMetadataSearchResult";

        public static string DataMarketplaceMetadataSearchResult = "DataMarketplaceMetadataSearchResult";
        public static string AiMetadataSearchResult = "AiMetadataSearchResult";
        // to be suffixed by the concerned search tab id
        public static string AiMetadataSearchResultForTab = "AiMetadataSearchResultForTab_";
        /// <summary>
        /// Ends with an underscore like AiMetadataSearchResultForTab, so it is a prefix rather than
        /// a complete key.
        /// </summary>
        public static string DataMarketplaceMetadataSearchResultForTab = "DataMarketplaceMetadataSearchResultForTab_";
    
        public static string FullTextMetadataSearchSuggestionResult = "FullTextMetadataSearchSuggestionResult";

        public static string DataMarketplaceMetadataSearchSuggestionResult = "DataMarketplaceMetadataSearchSuggestionResult";

        /// <summary>
        /// FullTextMetadataSearchResultForTab_{NameDynamicPart}
        /// </summary>
        public static string FullTextMetadataSearchResultForTab = "FullTextMetadataSearchResultForTab_";

        /// <summary>
        /// AnalysisReport
        /// </summary>
        public static string AnalysisReportResult = "AnalysisReportResult";

        /// <summary>
        /// Same prefix form as the other keys ending in an underscore; a complete key only exists
        /// once a suffix is appended.
        /// </summary>
        public static string AnalysisReportResultForTab = "AnalysisReportResultForTab_";

        public static string UsageStatisticsSessions = "UsageStatisticsSessions";

        public static string RedirectGuidedSearchUrl = "RedirectGuidedSearchUrl";
        public static string RedirectAiSearchUrl = "RedirectAiSearchUrl";
        public static string RedirectDataMarketplaceSearchUrl = "RedirectDataMarketplaceSearchUrl";
        public static string RedirectCreateScheduleImportByCategoryUrl = "RedirectCreateScheduleImportByCategoryUrl";
        public static string TagMetadata = "TagMetadata";
        
        public static string IsExternalAuthentication = "IsExternalAuthentication";
        public static string RecycleBinMetadataCategoryLabel = "RecycleBinMetadataCategoryLabel";
        public static string RecycleBinMetadataTypeLabel = "RecycleBinMetadataTypeLabel";
        public static string RecycleBinDomainLabel = "RecycleBinDomainLabel";
        public static string RecycleBinDeleteTypeLabel = "RecycleBinDeleteTypeLabel";
        public static string RecycleBinDeleteUserFullName = "RecycleBinDeleteUserFullName";
        public static string MenuCollapsedFromUser = "MenuCollapsedFromUser";
        public static string RedirectAfterErrorRight = "RedirectAfterErrorRight";
    }

    /// <summary>
    /// Keeps only the accessor and resolves the session on each call instead of holding one.
    /// </summary>
    internal class UserSessionAccessProvider : IUserSessionAccessProvider
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public UserSessionAccessProvider(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }
        public ISession GetSession(bool faultTolerant = false)
        {
            // The null-conditional chain yields null instead of throwing when the accessor or the
            // HttpContext is missing.
            var session = _httpContextAccessor?.HttpContext?.Session;

            // A session that exists but reports IsAvailable as false is handled exactly like a
            // missing one.
            if (session == null || !session.IsAvailable)
            {
                if (!faultTolerant)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SessionError,
                        $"Session unavailable in current context");
                }
            }

            // With faultTolerant set, this returns whatever was found, including null or an
            // unavailable session, so callers must check it themselves.
            return session;
        }
    }
}
