/*
 * Handles changes to the user's navigation context (language, selected roles, active domain,
 * portal domain filter) and checks whether the page the user is on can still be shown afterwards.
 * Most actions follow the same order: validate the request against the user's owned role-domain
 * pairs, write the new values into NavigationContextManager, then remove cached entries from the
 * session so they are rebuilt from the new context. The URL checks rely on plain substring tests
 * on the page path and on regular expressions that pull numeric ids out of the URL; the ids are
 * then compared with the user's rights or with the domain of the stored metadata. The
 * domain-change endpoints must store the new active roles before the URL check runs, because that
 * check reads them back from the context.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Extensions;

using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Statistic;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Models.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.Framework.UIComponentModel;
using CalreVik.BLL.Core.Entities.Domains;
using System.Text.RegularExpressions;
using CalreVik.Front.BLL.Notification;

using NLog;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Comparers;

namespace CalreVik.Front.UI.Controllers
{
    public class NavigationController : CalreVikControllerTracking
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ILanguageService _languageService;
        private readonly IUserSecurityService _securityService;
        private readonly ILanguageCookieHelper _languageCookieHelper;
        private readonly IMetadataInstanceService _metadataInstanceService;

        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IUrlHelper _urlHelper;
        private readonly IRoleRightFeatureService _roleRightFeatureService;

        /// <summary>
        /// Several of these services are used only by the base class and are passed straight to its
        /// constructor.
        /// </summary>
        public NavigationController(ILanguageService languageService,
                                    IUserSecurityService securityService,
                                    ILanguageCookieHelper languageCookieHelper,
                                    IMetadataInstanceService metadataInstanceService,
                                    IContextManagementService contextManagementService, IActionTrackingManagementService actionTrackingManagementService,
                                    IContextService contextService, ISessionService sessionService, ISessionManagementService sessionManagementService, IApplicationFeatureService applicationFeatureService, IScheduleTechnologyService scheduleTechnologyService, IUrlHelper urlHelper, IRoleRightFeatureService roleRightFeatureService) : base(sessionManagementService, contextManagementService, actionTrackingManagementService, metadataInstanceService, contextService, sessionService)
        {
            _languageService = languageService;
            _securityService = securityService;
            _languageCookieHelper = languageCookieHelper;
            _metadataInstanceService = metadataInstanceService;
            _applicationFeatureService = applicationFeatureService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _urlHelper = urlHelper;
            _roleRightFeatureService = roleRightFeatureService;
        }

        /// <summary>
        /// Records user actions on the front-end and store them in the databse for statistial purposes.
        /// </summary>
        /// <param name="contextName">Name of the affected context.</param>
        /// <param name="urlOriginAction">URL of the origin action.</param>
        /// <param name="metadataId">Identifier of the related metadata.</param>
        /// <param name="searchContent">Search content.</param>
        [HttpPut]
        public void AddActionTracking(string contextName, string urlOriginAction, long? metadataId, string searchContent = null)
        {
            AddTrackingAction(NavigationContextManager.CurrentSessionUserId.Value, contextName, urlOriginAction, metadataId, searchContent);
        }

        /// <summary>
        /// Saves the duration session.
        /// </summary>
        /// <param name="duration">The duration.</param>
        [HttpPut]
        public void SaveDurationSession(long duration)
        {
            SaveDurationActionUser(duration);
        }

        /// <summary>
        /// Changes the language.
        /// </summary>
        /// <param name="languageKey">The language key.</param>
        /// <param name="returnUrl">The return URL.</param>
        public IActionResult ChangeLanguage(string languageKey, string returnUrl)
        {
            // An empty key is rejected before any lookup, so the active language stays as it was.
            if (string.IsNullOrEmpty(languageKey))
            {
                throw new InvalidOperationException("Empty language name");
            }

            var language = _languageService.GetByISO(languageKey);
            // The null check runs before the assignment, so an unknown ISO key throws and leaves
            // the active language unchanged.
            NavigationContextManager.ActiveLanguage = language ?? throw new InvalidOperationException("Unable to find language with key " + languageKey);
            _languageCookieHelper.SetLanguage(language);
            // Both cached menus are removed from the session so the stale copies are not reused
            // after the language switch.
            ContextAccessor.RemoveFromSession("NavigationMenu");
            ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            // IsLocalUrl is checked first because LocalRedirect accepts only local URLs; any other
            // return URL, including an empty one, falls back to the home page.
            if (!string.IsNullOrWhiteSpace(returnUrl) && Url.IsLocalUrl(returnUrl))
            {
                return LocalRedirect(returnUrl);
            }
            return LocalRedirect("/Home/Index");

        }

        [HttpPost]
        public IActionResult ChangeRoleAndDomain(LoggedUserActionsViewModel model)
        {
            // A domain and at least one role are required; a null role list and an empty one are
            // both rejected.
            if (!model.SelectedDomainId.HasValue || model.SelectedRoles == null || !model.SelectedRoles.Any()) {
                throw new InvalidOperationException("Empty domain id or roles list.");
            }

            var userRoleDomains = _securityService.GetOwnedRoleAndDomains(NavigationContextManager.User);

            // These are the roles the user owns in the chosen domain. The query is lazy and is
            // evaluated again each time it is enumerated below.
            var activeRolesIdsForCurrentDomain = userRoleDomains.Where(d => d.DomainId == model.SelectedDomainId)
                                                                .Select(rd => rd.RoleId!.Value);

            // If the user owns no role in the domain, Any() is false and the browse check is
            // skipped; either case ends in a RightsException.
            var allUserCanBrowse = activeRolesIdsForCurrentDomain.Any() && _securityService.VerifyIfUserCanBrowse(NavigationContextManager.User, activeRolesIdsForCurrentDomain, model.SelectedDomainId.Value);
            if (!allUserCanBrowse) {
                throw new RightsException("User does not have right for one or more of the requested objects.", NavigationContextManager.User.PrintableIdentifier);
            }

            IDomainService domainService = GetService<IDomainService>();
            var selectedDomain = domainService.GetById(model.SelectedDomainId.Value, true, false);

            var selectedRoles = model.SelectedRoles;
            // The comparison ignores order: selected {3, 1} against stored {1, 3} gives false, so
            // the statistics session is not reset. Duplicates still count, so {1, 1, 3} differs
            // from {1, 3}.
            bool needToCheckSelectedMetadataValues = !selectedRoles.OrderBy(e => e).SequenceEqual(NavigationContextManager.SelectedRoleIds.OrderBy(e => e));
            NavigationContextManager.SelectedRoleIds = selectedRoles;
            // Only selected roles the user owns in this domain stay active there. For example,
            // owned {1, 2} intersected with selected {2, 5} gives {2}.
            NavigationContextManager.ActiveRoleIdsForCurrentDomain = activeRolesIdsForCurrentDomain.Intersect(selectedRoles).ToList();
            NavigationContextManager.ActiveDomain = selectedDomain ?? throw new InvalidOperationException("Unable to find domain with id " + model.SelectedDomainId);
            // The portal filter is reset to every domain where the user owns at least one of the
            // selected roles, not only the chosen domain.
            var selectedDomainsForGlobalQuery = userRoleDomains.Where(rd => model.SelectedRoles.Contains(rd.RoleId!.Value))
                                                         .Select(rd => rd.DomainId!.Value)
                                                         .ToList();
            NavigationContextManager.ActiveDomainsForPortal = selectedDomainsForGlobalQuery;

            // The rights cache is removed together with both menus because the role selection it
            // was built from has changed.
            ContextAccessor.RemoveFromSession(SessionKeys.NavigationRightsCache);
            ContextAccessor.RemoveFromSession("NavigationMenu");
            ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);

            // The statistics session is refreshed only when the set of selected roles actually
            // changed.
            if (needToCheckSelectedMetadataValues)
            {
                NavigationContextManager.SetSessionForStatistics();
            }

            return RedirectToAction("Index", "Dashboard", new { area = "Dashboard" });
        }

        [HttpPost]
        public JsonResult LoadAccessibleDomains(List<long> rolesId)
        {
            // Only requested roles that also carry the portal feature grant portal access; the
            // domain list itself is built from all requested roles.
            List<long> authorizedRoles = GetRolesOnlyWithAccessToPortal(rolesId);
            var userRoleDomains = _securityService.GetAllRoleDomainsForRoles(NavigationContextManager.User, rolesId);

            // Grouping by domain lists each domain once, whichever roles lead to it. A domain
            // reached through roles {1, 2} with authorized {2} gets HasPortalAccess true; with
            // authorized {} it gets false.
            var domainsWithAccesToPortal = userRoleDomains
                .GroupBy(rd => rd.Domain);
            List<DomainSelectListItem> domains = new List<DomainSelectListItem>();
            foreach (var domain in domainsWithAccesToPortal)
            {
                var domainToCheck = new DomainSelectListItem
                {
                    DomainId = domain.Key.Id.Value,
                    DomainLabel = domain.Key.GetLabel(),
                    HasPortalAccess = domain.Select(rd => rd.RoleId.Value)
                        .Intersect(authorizedRoles)
                        .Any()
                };
                domains.Add(domainToCheck);
            }

            // Sorting by label gives the client a stable, alphabetical order.
            domains = domains.OrderBy(d => d.DomainLabel).ToList();
            return new JsonResult(new { Domains = domains });
        }

        public JsonResult GetRolesForUser()
        {
            // A SortedSet gives quick membership tests when each role is marked as selected below.
            var activeRoleIds = new SortedSet<long>(NavigationContextManager.SelectedRoleIds);
            // Roles are made distinct by id because a role owned in several domains shows up once
            // per domain.
            var roles = ActiveUserRightsProvider
                .GetNavigationRights(false)
                .AllUserRoleAndDomains
                .Select(r => r.Role)
                .DistinctBy(r => r.Id)
                .OrderBy(DefaultOrderer.DisplayOrderOrderer<Role>());

            IEnumerable<SelectListItem> availableRoles = roles.Select(
                r => new SelectListItem(r.GetLabel(), r.Id.ToString(),
                    activeRoleIds.Contains(r.Id!.Value)));
            // This sort by label replaces the display-order sort above. OrderBy is stable, so
            // roles with equal labels keep their display order.
            availableRoles = availableRoles.OrderBy(r => r.Text).ToList();

            return Json(availableRoles.ToList());
        }

        /// <summary>
        /// Saves the domains selected for portal filter and verifies if they have access to the url
        /// </summary>
        /// <param name="domainsId">The domain ids.</param>
        /// <param name="url">The url of the page</param>
        [HttpPost]
        public JsonResult SaveDomainsFilterPortal(List<long> domainsId, string url)
        {
            bool needToSetQuickAccessMetadataToAllDomains = false;
            // Only domains reached through the currently selected roles may be kept in the filter.
            var accessibleDomainIds = _securityService.GetAllRoleDomainsForRoles(NavigationContextManager.User, NavigationContextManager.SelectedRoleIds.ToList())
                                                      .Select(rd => rd.Domain.Id.Value)
                                                      .ToHashSet();
            // Requested ids outside the accessible set are dropped silently, and a null list stays
            // null.
            domainsId = domainsId?.Where(accessibleDomainIds.Contains).ToList();
            NavigationContextManager.ActiveDomainsForPortal = domainsId;
            var notificationMessage = UITranslationProvider.GetLabel("MenuPortalFilter", "notificationSaveFilter");
            var confirmationMessage = new UserNotification("success", notificationMessage);
            //Verify if user can access the page
            bool needMessageOfNotCanAccessPage = url.Contains("Dashboard/Dashboard") || !UserCanAccessUrl(url, domainsId);
            if (!needMessageOfNotCanAccessPage)
            {
                // This flag is only computed when the page is still accessible; it is set for
                // related-metadata and statistics-list pages.
                needToSetQuickAccessMetadataToAllDomains = url.Contains("/Portal/PortalMetadata/RelatedMetadata") || url.Contains("/Portal/PortalMetadata/RelatedMetadata") || url.Contains("/DashboardStatistics/MetadataList");
            }

            // Only the portal menu is removed, so it is rebuilt with the new filter; the rights
            // cache is kept.
            ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            // The notification list and the boolean flag are sent under names that differ only in
            // letter case.
            return new JsonResult(new
            {
                Message = new List<UserNotification>() { confirmationMessage },
                message = needMessageOfNotCanAccessPage,
                needToSetQuickAccessMetadataToAllDomains = needToSetQuickAccessMetadataToAllDomains
            });
        }

        /// <summary>
        /// When the URL matches neither metadata page, no ids are collected and access depends on
        /// the lookup returning nothing.
        /// </summary>
        private bool UserCanAccessUrl(string url, List<long> selectedDomainIds)
        {
            var metadataIdsToVerify = new List<long>();
            //Verify if url is on related metadata page
            if (url.Contains("/Portal/PortalMetadata/RelatedMetadata"))
            {
                // If a URL held both paths, the ids taken from the instance-action page below
                // would replace these.
                metadataIdsToVerify = ExtractMetadataIdsFromRelatedMetadataUrl(url);
            }
            //Verify if url is on metadata information / edit page
            if (url.Contains("/Portal/PortalMetadata/PortalMetadataInstanceAction"))
            {
                metadataIdsToVerify = ExtractMetadataIdsFromPortalMetadataUrl(url);
            }

            // Access is granted when no metadata is found or when every found item lies in a
            // selected domain. For example, selected {4, 7} and metadata in domains 4 and 9 gives
            // false. An item without a domain id throws.
            List<MetadataInstance> metadataInDatabase = _metadataInstanceService.GetByIdsFromDataBase(metadataIdsToVerify, true);
            //Verify if metadata is in user selected domains
            return !metadataInDatabase.Any() || metadataInDatabase.All(m => selectedDomainIds.Contains(m.GetDomainId().GetValueOrThrow($"Impossible to retrieve the domain ID of the metadata with ID {m.Id}")));
        }

        /// <summary>
        /// For example,
        /// "/Portal/PortalMetadata/PortalMetadataInstanceAction/42?initialMetadataId=17" yields
        /// [42, 17].
        /// </summary>
        private static List<long> ExtractMetadataIdsFromPortalMetadataUrl(string url)
        {
            const string pathElement = @"/Portal/PortalMetadata/PortalMetadataInstanceAction";
            var procedureRegex =
                new Regex(Regex.Escape(pathElement) + @"/(?<metadataId>[0-9]+)?");

            // Match the regex to the url
            string metadataId = procedureRegex.Match(url).Groups["metadataId"].Value;

            // When no digits follow the path, the group is empty and long.Parse throws a
            // FormatException.
            var metadataIdsToVerify = new List<long> { long.Parse(metadataId) };
            // This captures the run of digits right after "initialMetadataId=".
            const string patternForService = @"initialMetadataId[=](?<metadataId>[0-9]+)(^[0-9])?";
            procedureRegex = new Regex(patternForService);

            // Match the regex to the url
            metadataId = procedureRegex.Match(url).Groups["metadataId"].Value;
            //Verify if breadcrumb is not empty
            if (!String.IsNullOrEmpty(metadataId))
            {
                // The initial metadata id is optional, so it is added only when the URL carries
                // it.
                metadataIdsToVerify.Add(long.Parse(metadataId));              
            }
            return metadataIdsToVerify;
        }

        private static List<long> ExtractMetadataIdsFromRelatedMetadataUrl(string url)
        {
            // The greedy group backtracks to leave room for the final "-digits", so the last id is
            // left out: "breadcrumb=12-34-56" captures "12-34" and yields [12, 34]. With no match,
            // the empty string fails in long.Parse.
            const string patternForService = @"breadcrumb[=](?<metadataIds>[0-9-]+)[-]\d+";
            var procedureRegex = new Regex(patternForService);

            // Match the regex to the url
            string metadataIds = procedureRegex.Match(url).Groups["metadataIds"].Value;
            var metadataIdsToVerify = metadataIds.Split('-').Select(long.Parse).ToList();
            return metadataIdsToVerify;
        }

        /// <summary>
        /// Tries to change loaded domain for URL loaded on advanced modules
        /// </summary>
        /// <param name="selectedDomainId">Selected domain identifier</param>
        /// <param name="currentUrl">Current URL</param>
        [HttpPost]
        public JsonResult ChangeDomainFromAdvancedModuleMenu(long selectedDomainId, string currentUrl)
        {
            // Both domain-change endpoints share the same logic and differ only in their route.
            return ChangeDomainAndCalculateReturnUrl(selectedDomainId, currentUrl);
        }

        /// <summary>
        /// Tries to change loaded domain for URL loaded on Dashboard, metadata and scheduler import menu
        /// </summary>
        /// <param name="selectedDomainId">Selected domain identifier</param>
        /// <param name="currentUrl">Current URL</param>
        [HttpPost]
        public JsonResult ChangeDomainFromImportMenu(long selectedDomainId, string currentUrl)
        {
            return ChangeDomainAndCalculateReturnUrl(selectedDomainId, currentUrl);
        }

        /// <summary>
        /// For example, requested roles {1, 2, 3} and portal roles {2, 3, 4} give {2, 3}.
        /// </summary>
        private List<long> GetRolesOnlyWithAccessToPortal(List<long> roleIds)
        {
            ApplicationFeature portalApplicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_Portal");

            List<long> rolesForPortalApplicationFeature = _roleRightFeatureService.GetForApplicationFeatureId(portalApplicationFeature.Id!.Value)
                                                                                  .Select(rrf => rrf.RoleId)
                                                                                  .Distinct()
                                                                                  .ToList();
            List<long> rolesOnlyWithAccessToPortal = rolesForPortalApplicationFeature.Intersect(roleIds).ToList();
            return rolesOnlyWithAccessToPortal;
        }

        private JsonResult ChangeDomainAndCalculateReturnUrl(long selectedDomainId, string currentUrl)
        {
            IDomainService domainService = GetService<IDomainService>();
            // The domain is loaded before the rights check, but a null result only throws after
            // that check has passed.
            var selectedDomain = domainService.GetById(selectedDomainId, true, false);

            var userRoleDomains = _securityService.GetOwnedRoleAndDomains(NavigationContextManager.User).ToList();
            // The selected domain must be one where the user owns at least one role; otherwise a
            // RightsException is thrown.
            if (!userRoleDomains.Any(rd => rd.DomainId == selectedDomainId))
            {
                throw new RightsException("User does not have right for one or more of the requested objects.", NavigationContextManager.User.PrintableIdentifier);
            }
            NavigationContextManager.ActiveDomain = selectedDomain ?? throw new InvalidOperationException("Unable to find domain with id " + selectedDomainId); ;
            // This must be stored before the URL check below, which reads the active roles back
            // from the context to judge access in the new domain.
            NavigationContextManager.ActiveRoleIdsForCurrentDomain = NavigationContextManager.SelectedRoleIds.Intersect(userRoleDomains.Where(rd => rd.DomainId == selectedDomainId)
                                                                                     .SelectRoleIds());
            //When user change manually the domain we need to refresh the cache
            ContextAccessor.RemoveFromSession(SessionKeys.NavigationRightsCache);
            // Both menus are removed together with the rights cache so they are rebuilt for the
            // new domain.
            ContextAccessor.RemoveFromSession("NavigationMenu");
            ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);

            //Verify the access to the URL
            if (!UserCanAccessAdvancedModuleUrl(currentUrl, selectedDomainId))
            {
                // If the current page cannot be shown in the new domain, the client gets the
                // dashboard URL instead.
                string controllerTarget = _urlHelper.Action("Index", "Dashboard", new { area = "Dashboard" });
                return new JsonResult(controllerTarget);
            }
            /* Import */
            if (currentUrl.Contains(@"/Import/MetadataCsvImport/UploadFiles"))
            {
                // An accessible upload page is replaced by the start page of the same import
                // module.
                string controllerTarget = _urlHelper.Action("Import", "MetadataCsvImport", new { area = "Import" });
                return new JsonResult(controllerTarget);
            }
            if (currentUrl.Contains(@"/Import/AssociationCsvImport/UploadFiles"))
            {
                string controllerTarget = _urlHelper.Action("AssociationImport", "AssociationCsvImport", new { area = "Import" });
                return new JsonResult(controllerTarget);
            }
            if (currentUrl.Contains(@"/Import/DataQualityCsvImport/UploadFiles"))
            {
                string controllerTarget = _urlHelper.Action("DataQualityImport", "DataQualityCsvImport", new { area = "Import" });
                return new JsonResult(controllerTarget);
            }
            if (currentUrl.Contains(@"/Import/MetadataTranslationsCsvImport/UploadFiles"))
            {
                string controllerTarget = _urlHelper.Action("Import", "MetadataTranslationsCsvImport", new { area = "Import" });
                return new JsonResult(controllerTarget);
            }

            // Any other accessible page keeps its current URL.
            return new JsonResult(currentUrl);
        }

        /// <summary>
        /// Verifies if user can acces to advanced module url. The metadata can be access only for Server database.
        /// </summary>
        /// <param name="url">URL path</param>
        /// <returns><c>TRUE</c> if user can access to url; otherwise <c>FALSE</c>.</returns>
        private bool UserCanAccessAdvancedModuleUrl(string url, long selectedDomainId)
        {
            // activeRoleIds already holds the roles for the new domain, since the caller stores
            // them before calling this method.
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain;
            //Verify if URL for import is for plugins
            if (url.Contains(@"/Import/ScheduleByTechnology/Schedule") || url.Contains(@"/Import/MetadataCsvImport/Import") || url.Contains(@"/Import/AssociationCsvImport/AssociationImport")  ||
                url.Contains(@"/Import/DataQualityCsvImport/DataQualityImport") || url.Contains(@"/Import/MetadataTranslationsCsvImport/Import") || url.Contains(@"/Import/ResultsCsvImport") ||
                url.Contains(@"/Import/MetadataCsvImport/UploadFiles") || url.Contains(@"/Import/AssociationCsvImport/UploadFiles") || url.Contains(@"/Import/DataQualityCsvImport/UploadFiles") ||
                url.Contains(@"/Import/MetadataTranslationsCsvImport/UploadFiles"))
            {
                // Every import path tested above has a matching branch in
                // GetApplicationFeatureForUrl.
                var applicationFeature = GetApplicationFeatureForUrl(url);
                // The feature is looked up again by its internal name, and its id is what gets
                // compared below.
                var applicationFeatureToValidate = _applicationFeatureService.GetByInternalName(applicationFeature.InternalName);
                // Access needs one rights entry that matches the selected domain, one of the
                // active roles and this feature.
                return rights.UserDomainRoleApplicationFeature.Any(draf => draf.DomainId == selectedDomainId &&
                                                    activeRoleIds.Contains(draf.RoleId!.Value) &&
                                                    draf.ApplicationFeatureId == applicationFeatureToValidate.Id);
            }

            //Verify if URL is grid server url for advanced module when trying to edit an existing metadata
            if (url.Contains(@"/AdvancedModule/MetadataGrid/ShowTypeServer"))
            {
                // For the server grid, the user needs read rights on the metadata type in the
                // selected domain through an active role.
                var metadataTypeId = ExtractMetadataTypeIdFromAdvancedModuleGridActionUrl(url);
                return rights.AllUserDomainRoleMetadataRights.Any(drmr => drmr.AllowRead &&
                                                    metadataTypeId == drmr.MetadataTypeId &&
                                                    drmr.DomainId == selectedDomainId && 
                                                    activeRoleIds.Contains(drmr.RoleId!.Value));
            }
            //Verify if URL is metadata editing on advanced module
            if (url.Contains(@"/AdvancedModule/Metadata/MetadataInstanceAction"))
            {
                // For an instance page, access depends only on whether the stored instance belongs
                // to the selected domain.
                var metadataId = ExtractMetadataIdFromAdvancedModuleMetadataActionUrl(url);
                MetadataInstance metadata = _metadataInstanceService.GetByIdFromDataBase(metadataId);
                if (metadata != null)
                {
                    return metadata.GetDomainId() == selectedDomainId;
                }
            }
            // Unrecognised URLs are denied, and so are instance pages whose metadata is not found.
            return false;
        }

        /// <summary>
        /// The checks run in order and the first matching path decides the feature; null is
        /// returned when none matches.
        /// </summary>
        private ApplicationFeature GetApplicationFeatureForUrl(string url)
        {
            if (url.Contains(@"/Import/MetadataCsvImport/Import") || url.Contains(@"/Import/MetadataCsvImport/UploadFiles"))
            {
                return  _applicationFeatureService.GetByInternalName("Csv_Metadata"); ;
            }
            else if (url.Contains(@"/Import/AssociationCsvImport/AssociationImport") || url.Contains(@"/Import/AssociationCsvImport/UploadFiles"))
            {
                return _applicationFeatureService.GetByInternalName("Csv_Association");
            }
            else if (url.Contains(@"/Import/DataQualityCsvImport/DataQualityImport") || url.Contains(@"/Import/DataQualityCsvImport/UploadFiles"))
            {
                return _applicationFeatureService.GetByInternalName("Csv_DataQuality");
            }
            else if (url.Contains(@"/Import/MetadataTranslationsCsvImport/Import") || url.Contains(@"/Import/MetadataTranslationsCsvImport/UploadFiles"))
            {
                return _applicationFeatureService.GetByInternalName("Csv_MetadataTranslations");
            }
            else if (url.Contains(@"/Import/ResultsCsvImport"))
            {
                return _applicationFeatureService.GetByInternalName("Import_CSVResults");
            }
            else if(url.Contains(@"/Import/ScheduleByTechnology/Schedule"))
            {
                // For scheduler pages, the feature name is taken from the schedule technology's
                // own internal name, found by the id in the URL.
                var scheduleId = ExtractScheduleIdFromScheduleByTechnologyGridUrl(url);
                var scheduleTechnology = _scheduleTechnologyService.GetById(scheduleId, false, false);
                return _applicationFeatureService.GetByInternalName(scheduleTechnology.InternalName);
            }

            return null;
        }

        private static long ExtractMetadataIdFromAdvancedModuleMetadataActionUrl(string url)
        {
            return ExtractSimpleIdFromUrl(@"/AdvancedModule/Metadata/MetadataInstanceAction", url);
        }

        private static long ExtractMetadataTypeIdFromAdvancedModuleGridActionUrl(string url)
        {
            return ExtractSimpleIdFromUrl(@"/AdvancedModule/MetadataGrid/ShowTypeServer", url);
        }

        private static long ExtractScheduleIdFromScheduleByTechnologyGridUrl(string url)
        {
            return ExtractSimpleIdFromUrl(@"/Import/ScheduleByTechnology/Schedule", url);
        }

        /// <summary>
        /// For example, "/AdvancedModule/MetadataGrid/ShowTypeServer/15" yields 15. Missing digits,
        /// or a value too large for a long, yield 0.
        /// </summary>
        private static long ExtractSimpleIdFromUrl(string urlPath, string url)
        {
            var procedureRegex =
                new Regex(Regex.Escape(urlPath) + @"/(?<id>[0-9]+)?");

            // Match the regex to the url
            string id = procedureRegex.Match(url).Groups["id"].Value;
            // TryParse sets the value to 0 whenever parsing fails, and its result flag is not
            // checked.
            long.TryParse(id, out var returnedId);
            return returnedId;
        }
    }
}
