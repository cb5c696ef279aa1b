/*
 * Keeps the signed-in user's navigation context in the ASP.NET Core session of the current
 * request: user, language, domain, role ids, domain filters, time zone, start page and per-tab
 * navigation history. Most values are stored as ids or serialized collections and turned back into
 * entities on each read through the language, domain, session and user services, so every such get
 * calls those services. Setters write only when the session is available and otherwise do nothing.
 * Set fills every value in one call and then records a statistics session whose id is kept
 * alongside; IsInitialized reports whether the minimum context is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Statistic;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.BLL.Authentication.NavigationContext;

public class WebNavigationContextManager(
    ILanguageService languageService,
    IDomainService domainService,
    IHttpContextAccessor httpContextAccessor,
    ISessionManagementService sessionManagementService,
    ISessionService sessionService)
    : INavigationContextManager
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IDomainService _domainService = domainService;
    private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;
    private readonly ILanguageService _languageService = languageService;
    private readonly ISessionManagementService _sessionManagementService = sessionManagementService;
    private readonly ISessionService _sessionService = sessionService;

    #region Properties

    /// <summary>
    /// Only the language id is stored; the getter reloads the language from ILanguageService on
    /// every read, and setting null passes a null id to the session.
    /// </summary>
    public ILanguage? ActiveLanguage
    {
        get
        {
            var activeLanguageId = _httpContextAccessor.GetLongInSession(SessionKeys.ActiveLanguageId);
            return activeLanguageId != null ? _languageService.GetById(activeLanguageId.Value, false) : null;
        }
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetLongInSession(SessionKeys.ActiveLanguageId, value?.Id);
        }
    }

    public bool IsAvailable => _httpContextAccessor.SessionIsAvailable();

    /// <summary>
    /// Null and empty are both stored as an empty string, so after clearing, the getter returns an
    /// empty string rather than null.
    /// </summary>
    public string UserTimeZone
    {
        get => _httpContextAccessor.HttpContext.Session.GetString(SessionKeys.TimeZone);
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
            {
                if (string.IsNullOrEmpty(value))
                {
                    _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.TimeZone, string.Empty);
                    return;
                }
                _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.TimeZone, value);
            }
        }
    }

    public long? StartPageId
    {
        get => _httpContextAccessor.GetLongInSession(SessionKeys.StartPageId);
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
            {
                _httpContextAccessor.SetElementInSession(SessionKeys.StartPageId, value);
            }
        }
    }

    /// <summary>
    /// Stored like UserTimeZone: null or empty becomes an empty string in session.
    /// </summary>
    public string? StartPageParameter
    {
        get => _httpContextAccessor.HttpContext.Session.GetString(SessionKeys.StartPageParameter);
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
            {
                if (string.IsNullOrEmpty(value))
                {
                    _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.StartPageParameter, string.Empty);
                    return;
                }
                _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.StartPageParameter, value);
            }
        }
    }

    public long? ActiveLanguageId => _httpContextAccessor.GetLongInSession(SessionKeys.ActiveLanguageId);

    /// <summary>
    /// Only the domain id is stored; every read loads the domain again through IDomainService.
    /// </summary>
    public IDomain? ActiveDomain
    {
        get
        {
            var activeDomainId = _httpContextAccessor.GetLongInSession(SessionKeys.ActiveDomainId);
            return activeDomainId != null ? _domainService.GetById(activeDomainId.Value, true, false) : null;
        }
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetLongInSession(SessionKeys.ActiveDomainId, value?.Id);
        }
    }

    /// <summary>
    /// Uses the literal key "ActiveRoles" rather than a SessionKeys constant; the getter copies the
    /// stored sequence into a list, or returns null when nothing is stored.
    /// </summary>
    public IEnumerable<long> ActiveRoleIdsForCurrentDomain
    {
        get => _httpContextAccessor.GetElementInSession<IEnumerable<long>>("ActiveRoles")?.ToList();
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetElementInSession("ActiveRoles", value);
        }
    }

    /// <summary>
    /// Only the user id is kept in session. Each read resolves IUserService from a new Autofac
    /// lifetime scope on DependencyLocator.Container and disposes that scope once GetById returns;
    /// setting null passes a null id to UserId.
    /// </summary>
    public IUserExtendedInfos? User
    {
        get
        {
            var userId = UserId;
            if (userId != null)
            {
                using var scope = DependencyLocator.Container.BeginLifetimeScope();
                var userManagementServiceScope = scope.Resolve<IUserService>();
                return userManagementServiceScope.GetById(userId.Value, false, false);
            }
            return null;
        }
        set => UserId = value?.Id;
    }

    /// <summary>
    /// The setter is private, so the stored user id changes only through the User setter.
    /// </summary>
    public long? UserId
    {
        get => _httpContextAccessor.GetLongInSession("UserId");
        private set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetLongInSession("UserId", value);
        }
    }

    /// <summary>
    /// Written only by SetSessionForStatistics, which stores the id of the statistics session it
    /// just saved.
    /// </summary>
    public long? CurrentSessionUserId
    {
        get => _httpContextAccessor.GetLongInSession("SessionId");
        private set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetLongInSession("SessionId", value);
        }
    }

    public CalreVik.BLL.Core.Entities.Statistic.Session? CurrentSessionUser
    {
        get
        {
            var sessionId = CurrentSessionUserId;
            return sessionId != null ? _sessionService.GetById(sessionId.Value, false, false) : null;
        }
    }

    public IEnumerable<long>? SelectedRoleIds
    {
        get => _httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys.SelectedRoles)?.ToList();
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetElementInSession(SessionKeys.SelectedRoles, value);
        }
    }

    /// <summary>
    /// Returns an empty list instead of null when nothing is stored; the session entry is read
    /// twice, once for the check and once for the result.
    /// </summary>
    public IEnumerable<long> ActiveDomainsForPortal
    {
        get =>
            _httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys.ActiveFilterPortalByDomainsId) !=
            null
                ? _httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys.ActiveFilterPortalByDomainsId)
                : new List<long>();
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetElementInSession(SessionKeys.ActiveFilterPortalByDomainsId, value);
        }
    }

    public IEnumerable<long> ActiveDomainsForMarketplace
    {
        get => _httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys
            .ActiveFilterDataMarketplaceByDomainIds) != null
            ? _httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys
                .ActiveFilterDataMarketplaceByDomainIds)
            : new List<long>();
        set
        {
            if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                _httpContextAccessor.SetElementInSession(SessionKeys.ActiveFilterDataMarketplaceByDomainIds, value);
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clears the whole session, including every tab's navigation history, not only the values this
    /// class names.
    /// </summary>
    public void ClearAll()
    {
        _httpContextAccessor.ClearSession();
    }

    /// <summary>
    /// All four must hold: a user id, a domain that still loads through IDomainService, a language
    /// id, and at least one active role id; an empty role list counts as not initialized.
    /// </summary>
    public bool IsInitialized()
    {
        var activeRolesForTheDomain = ActiveRoleIdsForCurrentDomain;

        return UserId.HasValue &&
               ActiveDomain != null &&
               ActiveLanguageId.HasValue &&
               activeRolesForTheDomain != null && activeRolesForTheDomain.Any();
    }

    /// <summary>
    /// Order matters: User and SelectedRoleIds are set before SetSessionForStatistics runs last,
    /// because that step reads both back from session. If the session is unavailable the setters
    /// write nothing and User reads back null, so this call relies on an available session.
    /// </summary>
    public void Set(IUserExtendedInfos user,
        ILanguage language,
        IDomain domain,
        IEnumerable<long> selectedRoleIds,
        IEnumerable<long> activeRoleIdsForCurrentDomain,
        IEnumerable<long> activeDomainForPortal,
        IEnumerable<long> activeDomainsForMarketplace,
        string userTimeZone,
        long? startPageId,
        string? startPageParameter)
    {
        ActiveLanguage = language;
        ActiveDomain = domain;
        ActiveRoleIdsForCurrentDomain = activeRoleIdsForCurrentDomain;
        User = user;
        SelectedRoleIds = selectedRoleIds;
        UserTimeZone = userTimeZone;
        ActiveDomainsForPortal = activeDomainForPortal;
        ActiveDomainsForMarketplace = activeDomainsForMarketplace;
        StartPageId = startPageId;
        StartPageParameter = startPageParameter;
        SetSessionForStatistics();
    }

    public void SetSessionForStatistics()
    {
        // A new statistics session with zero duration; SelectedRoleIds is read back from session
        // and must be non-null because ToList is called on it.
        var currentSessionUser = new CalreVik.BLL.Core.Entities.Statistic.Session
        {
            UserId = User!.Id,
            RoleIds = SelectedRoleIds.ToList(),
            Duration = TimeSpan.Zero
        };
        _sessionManagementService.SaveOrUpdate(currentSessionUser);
        // The id read from the entity after SaveOrUpdate is the one CurrentSessionUser later loads
        // through ISessionService.
        CurrentSessionUserId = currentSessionUser.Id;
    }

    /// <summary>
    /// Only consecutive repeats are skipped: visiting A, A, B, A stores A, B, A. Each call reads
    /// and rewrites the whole JSON list for that tab.
    /// </summary>
    public void AddNavigationToHistory(string tabId, string url)
    {
        var history = GetHistory(tabId);

        // if last url is same as actual -> return
        if (history.LastOrDefault()?.Url == url) return;
            
        history.Add(new NavigationHistoryEntry { Url = url });
        SaveHistory(tabId, history);
    }

    /// <summary>
    /// The last entry is treated as the current page: it is removed and the new last entry is
    /// returned while staying in history. With [A, B, C] the call saves [A, B] and returns B; with
    /// one or no entry it returns an empty string and saves nothing.
    /// </summary>
    public string GoBackLastVisitedUrl(string tabId)
    {
        var history = GetHistory(tabId);
        if (history.Count <= 1)
        {
            return string.Empty;
        }

        history.RemoveAt(history.Count - 1);
        SaveHistory(tabId, history);
        return history.Last().Url;
    }

    // Session Storage Helper
    private string GetNavSessionKey(string tabId) => "NAV_HISTORY_" + tabId;

    /// <summary>
    /// Each tab id gets its own session key, so tabs keep separate histories; a missing or empty
    /// entry yields a new empty list.
    /// </summary>
    private List<NavigationHistoryEntry> GetHistory(string tabId)
    {
        var key = GetNavSessionKey(tabId);
        var json = _httpContextAccessor.HttpContext.Session.GetString(key);
        return string.IsNullOrEmpty(json)
            ? new List<NavigationHistoryEntry>()
            : JsonSerializer.Deserialize<List<NavigationHistoryEntry>>(json);
    }

    /// <summary>
    /// Writes straight to the session without the availability check the property setters make.
    /// </summary>
    private void SaveHistory(string tabId, List<NavigationHistoryEntry> history)
    {
        var key = GetNavSessionKey(tabId);
        _httpContextAccessor.HttpContext.Session.SetString(key, JsonSerializer.Serialize(history));
    }
    #endregion
}
