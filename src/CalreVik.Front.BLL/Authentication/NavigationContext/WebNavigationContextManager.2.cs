/*
 * Stores the user's navigation context in the ASP.NET Core session: language, domain, roles, user,
 * time zone, start page, portal domain filter and statistics session id. Most values are kept as
 * ids or lists and turned back into entities on every read through the language, domain, user and
 * session services. Setters write only when the session is available and otherwise drop the value
 * without error. Set writes the whole context and then records a statistics session. IsInitialized
 * tells the rights providers whether enough of the context is present to build rights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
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
using Microsoft.AspNetCore.Http;
using NLog;
using CalreVik.Front.BLL.Session;

namespace CalreVik.Front.BLL.Authentication.NavigationContext
{
    public class WebNavigationContextManager : INavigationContextManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly ILanguageService _languageService;
        private readonly IDomainService _domainService;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ISessionManagementService _sessionManagementService;
        private readonly ISessionService _sessionService;

        public WebNavigationContextManager(ILanguageService languageService, IDomainService domainService,
            IHttpContextAccessor httpContextAccessor, ISessionManagementService sessionManagementService, ISessionService sessionService)
        {
            _languageService = languageService;
            _domainService = domainService;
            _httpContextAccessor = httpContextAccessor;
            _sessionManagementService = sessionManagementService;
            _sessionService = sessionService;
        }

        public ILanguage ActiveLanguage
        {
            get
            {
                var id = _httpContextAccessor.GetLongInSession(SessionKeys.ActiveLanguageId);
                // Only the id is kept in the session, so each read loads the language again
                // through the service.
                return id != null ? _languageService.GetById(id.Value) : null;
            }
            set
            {
                // When the session is unavailable the assignment is ignored rather than raising an
                // error; the other setters follow the same rule.
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    _httpContextAccessor.SetLongInSession(SessionKeys.ActiveLanguageId, value?.Id);
                }
            }
        }

        public bool IsAvailable => _httpContextAccessor.SessionIsAvailable();

        public string UserTimeZone
        {
            get => _httpContextAccessor.HttpContext.Session.GetString(SessionKeys.TimeZone);
            set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    // A null or empty time zone is stored as an empty string instead of passing
                    // null to SetString.
                    if (string.IsNullOrEmpty(value))
                    {
                        _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.TimeZone, string.Empty);
                    }
                    else
                    {
                        _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.TimeZone, value);
                    }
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

        public string StartPageParameter
        {
            get => _httpContextAccessor.HttpContext.Session.GetString(SessionKeys.StartPageParameter);
            set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.StartPageParameter, string.Empty);
                    }
                    else
                    {
                        _httpContextAccessor.HttpContext.Session.SetString(SessionKeys.StartPageParameter, value);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the raw stored id without loading the language; IsInitialized relies on this.
        /// </summary>
        public long? ActiveLanguageId => _httpContextAccessor.GetLongInSession(SessionKeys.ActiveLanguageId);

        public IDomain ActiveDomain
        {
            get
            {
                var id = _httpContextAccessor.GetLongInSession(SessionKeys.ActiveDomainId);
                // Loads the domain by its stored id on every read, passing true as the service's
                // second argument.
                return id != null ? _domainService.GetById(id.Value, true) : null;
            }
            set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    _httpContextAccessor.SetLongInSession(SessionKeys.ActiveDomainId, value?.Id);
                }
            }
        }

        public IEnumerable<long> ActiveRoleIdsForCurrentDomain
        {
            get
            {
                // The roles are stored under the literal key "ActiveRoles" rather than a
                // SessionKeys constant, and ToList returns a fresh list on each read.
                var ids = _httpContextAccessor.GetElementInSession<IEnumerable<long>>("ActiveRoles");
                return ids?.ToList();
            }
            set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    _httpContextAccessor.SetElementInSession("ActiveRoles", value);
                }
            }
        }

        public IUserExtendedInfos User
        {
            get
            {
                long? id = UserId;
                if (id != null)
                {
                    // Each read opens a new Autofac lifetime scope, resolves IUserService in it
                    // and reloads the user from the stored id; the scope is disposed on return.
                    using (var scope = DependencyLocator.Container.BeginLifetimeScope())
                    {
                        var userService = scope.Resolve<IUserService>();
                        return userService.GetById(id.Value);
                    }
                }
                return null;
            }
            // Only the id is stored, so assigning User is the way UserId gets set from outside.
            set => UserId = value?.Id;
        }

        public long? UserId
        {
            get
            {
                return _httpContextAccessor.GetLongInSession("UserId");
            }
            private set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    _httpContextAccessor.SetLongInSession("UserId", value);
                }
            }
        }

        public long? CurrentSessionUserId
        {
            get
            {
                return _httpContextAccessor.GetLongInSession("SessionId");
            }
            private set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    _httpContextAccessor.SetLongInSession("SessionId", value);
                }
            }
        }

        public CalreVik.BLL.Core.Entities.Statistic.Session CurrentSessionUser
        {
            get
            {
                long? id = CurrentSessionUserId;
                // Returns the statistics session entity for the id saved by
                // SetSessionForStatistics, or null before it has run.
                return id != null ? _sessionService.GetById(id.Value) : null;
            }
        }

        public IEnumerable<long> SelectedRoleIds
        {
            get
            {
                var roles = _httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys.SelectedRoles);
                return roles?.ToList();
            }
            set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    _httpContextAccessor.SetElementInSession(SessionKeys.SelectedRoles, value);
                }
            }
        }

        public IEnumerable<long> ActiveDomainsForPortal
        {
            get
            {
                // When nothing is stored the getter returns an empty list rather than null, so
                // callers can enumerate it directly.
                if (_httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys
                    .ActiveFilterPortalByDomainsId) != null)
                {
                    return _httpContextAccessor.GetElementInSession<IEnumerable<long>>(SessionKeys
                        .ActiveFilterPortalByDomainsId);
                }
                return new List<long>();
            }
            set
            {
                if (_httpContextAccessor.HttpContext.Session.IsAvailable)
                {
                    _httpContextAccessor.SetElementInSession(SessionKeys.ActiveFilterPortalByDomainsId, value);
                }
            }
        }

        public void ClearAll()
        {
            _httpContextAccessor.ClearSession();
        }

        public bool IsInitialized()
        {
            // Reading the roles once into a local avoids a second session read. Each check below
            // also loads values, and ActiveDomain goes through the domain service.
            var activeRoles = ActiveRoleIdsForCurrentDomain;
            // All four parts must be present and the active role list must be non-empty; an empty
            // list counts as not initialized.
            return UserId != null &&
                    ActiveDomain != null &&
                    ActiveLanguageId != null &&
                    activeRoles != null && activeRoles.Any();
        }

        public void Set(IUserExtendedInfos user, ILanguage language,
            IDomain domain, IEnumerable<long> selectedRoleIds, IEnumerable<long> activeRoleIdsForCurrentDomain, IEnumerable<long> activeDomainForPortal,
            string userTimeZone, long? startPageId, string startPageParameter)
        {
            // The order matters only at the end: SetSessionForStatistics reads User and
            // SelectedRoleIds back from the session, so both must be stored first.
            ActiveLanguage = language;
            ActiveDomain = domain;
            ActiveRoleIdsForCurrentDomain = activeRoleIdsForCurrentDomain;
            User = user;
            SelectedRoleIds = selectedRoleIds;
            UserTimeZone = userTimeZone;
            ActiveDomainsForPortal = activeDomainForPortal;
            StartPageId = startPageId;
            StartPageParameter = startPageParameter;

            SetSessionForStatistics();
        }

        public void SetSessionForStatistics()
        {
            // Builds a new statistics session for the current user and selected roles with zero
            // duration.
            var session = new CalreVik.BLL.Core.Entities.Statistic.Session()
            {
                UserId = User.Id,  RoleIds = SelectedRoleIds.ToList(),
                Duration = TimeSpan.Zero
            };
            _sessionManagementService.SaveOrUpdate(session);
            // Stores the entity's Id as it stands after SaveOrUpdate, so CurrentSessionUser can
            // load this statistics session later.
            CurrentSessionUserId = session.Id;
        }
    }
}
