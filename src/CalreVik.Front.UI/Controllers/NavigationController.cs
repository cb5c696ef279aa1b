/*
 * Keeps the user's navigation context for the front end: the interface language, back navigation,
 * the selected roles and active domain, and the domain filters for the portal and marketplace.
 * Each action reads or writes state on NavigationContextManager and the session. When roles or
 * domains change, the cached navigation rights and the "NavigationMenu" session entry are removed
 * so they are rebuilt for the new selection. Several actions receive the page URL the client is
 * on; regular expressions pull metadata, metadata type or schedule ids out of known paths, and
 * those ids are checked against domains, feature rights or read rights. Results are redirects, or
 * JSON telling the client script where to go and whether the current page is still allowed.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;
using System.Text.RegularExpressions;
using static CalreVik.BLL.Services.Security.UserSecurity.RoleAndDomainEnumerableExtensions;
using System.Text.Json;
using CalreVik.Front.BLL.Session;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.UIComponentModel;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Security;
using RouteValues = System.Collections.Generic.IReadOnlyDictionary<string, string>;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Controllers;

public class NavigationController : CalreVikControllerTracking
{
    /// <summary>
    /// Writes the chosen language to a cookie so the choice is kept beyond the session value.
    /// </summary>
    private readonly ILanguageCookieHelper _languageCookieHelper;
    /// <summary>
    /// Used only to read a schedule's internal name when the current URL is a schedule page.
    /// </summary>
    private readonly IScheduleTechnologyService _scheduleTechnologyService;
    /// <summary>
    /// Used only to find which roles hold the portal access feature.
    /// </summary>
    private readonly IRoleRightFeatureService _roleRightFeatureService;
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();


    public NavigationController(ILanguageCookieHelper languageCookieHelper, IScheduleTechnologyService scheduleTechnologyService, IRoleRightFeatureService roleRightFeatureService)
    {
        _languageCookieHelper = languageCookieHelper;
        _scheduleTechnologyService = scheduleTechnologyService;
        _roleRightFeatureService = roleRightFeatureService;
    }   

    [HttpPut]
    public void AddActionTracking(string contextName, string urlOriginAction, long? metadataId, string? searchContent = null)
    {
        // Nullable .Value throws InvalidOperationException when the session holds no user id, so
        // this action fails for requests without a session user.
        AddTrackingAction(NavigationContextManager.CurrentSessionUserId!.Value, contextName, urlOriginAction, metadataId, searchContent);
    }

    [HttpPut]
    public void SaveDurationSession(long duration)
    {
        SaveDurationActionUser(duration);
    }

    public IActionResult ChangeLanguage(string languageKey, string returnUrl)
    {
        if (string.IsNullOrEmpty(languageKey))
        {
            throw new InvalidOperationException("Empty language name");
        }
        // The ISO key must resolve to a language; an unknown key throws before the session, cookie
        // or menu are touched.
        Language language = (Language)(LanguageService.GetByISO(languageKey) ?? throw new InvalidOperationException("Unable to find language with key " + languageKey));
        //On met à jour la langue active
        NavigationContextManager.ActiveLanguage = language;
        //On enregistre le code de la langue dans un cookie
        _languageCookieHelper.SetLanguage(language);
        
        //On supprime le menu enregistré en session pour le regénérer avec la bonne langue
        ContextAccessor.RemoveFromSession("NavigationMenu");
       
        // Only local return URLs are followed, so an absolute URL to another site, or an empty
        // one, ends on the home page instead.
        if (!string.IsNullOrWhiteSpace(returnUrl) && Url.IsLocalUrl(returnUrl))
        {
            return LocalRedirect(returnUrl);
        }

        return LocalRedirect("/Home/Index");
    }

    public IActionResult GoBack(string tabId)
    {
        try
        {
            // The history is looked up per tabId; a null or empty result means there is no earlier
            // page to return to.
            string? previousUrl = NavigationContextManager.GoBackLastVisitedUrl(tabId);
            if(!string.IsNullOrEmpty(previousUrl))
            {
                return LocalRedirect(previousUrl);
            }
            else
            {
                Logger.Warn("Previous URL is null, redirecting to default startup page.");
                return LocalRedirect("/Home/Index");
            }
        }catch(Exception ex)
        {
            // Exceptions raised while reading the history are logged with their message only and
            // the user is sent to the home page.
            Logger.Error("Error occured while go back action - message : " + ex.Message);
            return LocalRedirect("/Home/Index");
        }
    }

    [HttpPost]
    public IActionResult ChangeRoleAndDomain(LoggedUserActionsViewModel model)
    {
        // Both a domain id and a non-empty role list are required before any session state
        // changes.
        if (!model.SelectedDomainId.HasValue || model.SelectedRoles == null || !model.SelectedRoles.Any())
        {
            throw new InvalidOperationException("Empty domain id or roles list.");
        }

        //on prend en compte le domaine du rattachement pour savoir si on peut naviguer dans le domaine
        //et les coupes éventuelles de ce domaine
        IEnumerable<RoleAndDomain> roleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(NavigationContextManager.User);
        // roleIds holds the user's roles attached to the selected domain; with none of them the
        // check fails at once, so a domain where the user owns no role is refused. The query is
        // lazy and runs again at each later use.
        IEnumerable<long> roleIds = roleAndDomains.Where(d => d.DomainId == model.SelectedDomainId).Select(rd => rd.RoleId!.Value);
        bool verifyRights = roleIds.Any() && UserSecurityService.VerifyIfUserCanBrowse(NavigationContextManager.User, roleIds, model.SelectedDomainId.Value);

        if (!verifyRights)
        {
            throw new RightsException("User does not have right for one or more of the requested objects.", NavigationContextManager.User.PrintableIdentifier);
        }

        IDomainService serv = GetService<IDomainService>();
        // The null-forgiving operator only silences the compiler; a missing domain is still caught
        // by the null check when ActiveDomain is assigned below.
        Domain? newDomain = serv.GetById(model.SelectedDomainId.Value)!;

        //On verifie si le changement de role est nécessaire

        var newRoles = model.SelectedRoles;//on recupere les nouveaux roles
        var currentRoles = NavigationContextManager.SelectedRoleIds;//on recupere les roles de la session

        var newRolesSort = newRoles.OrderBy(e => e);
        var currentRolesSort = currentRoles.OrderBy(e => e);

        // Both lists are sorted first so order does not count: posting roles [3,1] while the
        // session holds [1,3] counts as no change.
        var isNotModified = newRolesSort.SequenceEqual(currentRolesSort);//on verifie si la sequence est la meme

        // Example: roles owned in the selected domain {1,2} and selected roles {2,5} store {2,5}
        // as the selection and {2} as the active roles for the domain.
        NavigationContextManager.SelectedRoleIds = newRoles;
        //on calcule les rôles actifs pour ce domaine (l’intersection entre les rôles sélectionnés et ceux qui sont applicables)
        NavigationContextManager.ActiveRoleIdsForCurrentDomain = roleIds.Intersect(newRoles).ToList();
        NavigationContextManager.ActiveDomain = newDomain ?? throw new InvalidOperationException("Unable to find domain with id " + model.SelectedDomainId.Value);

        //on met à jour les domaines actifs du portail avec les domaines applicables à partir des rôles selectionnés
       List<long> portalDomains = roleAndDomains.Where(rd => model.SelectedRoles.Contains(rd.RoleId!.Value)).Select(rd => rd.DomainId!.Value).ToList();
       // Every domain reached by any selected role becomes active for the portal, replacing any
       // filter saved earlier by SaveDomainsFilterPortal.
       NavigationContextManager.ActiveDomainsForPortal = portalDomains;

        //on met à jour les domaines actifs du marketplace avec les domaines applicables à partir des rôles selectionnés
        var marketPalceDomains = UserSecurityService.GetDomainIdsWithMarketplaceAccess(model.SelectedRoles, roleAndDomains.ToList());
        // The marketplace filter is likewise reset to all domains that the selected roles open in
        // the marketplace.
        NavigationContextManager.ActiveDomainsForMarketplace = marketPalceDomains;

        //On vide la session pour forcer le recalcul des droits sur l'application
        ContextAccessor.RemoveFromSession(SessionKeys.NavigationRightsCache);

        //On supprime le menu en session pour forcer le recalcul des droits sur les actions de l'application
        ContextAccessor.RemoveFromSession("NavigationMenu");

        //On rafraichi les onglets pour les statistiques si la selection à changé
        if(!isNotModified)
        {
            // Statistics session data is reset only when the role set really changed; a domain
            // change alone leaves it as it is.
            NavigationContextManager.SetSessionForStatistics();
        }

        return RedirectToAction("Index", "Dashboard",new { area = "Dashboard" });
    }

    [HttpPost]
    public JsonResult LoadAccessibleDomains(List<long> rolesId)
    {
        // Role ids among the posted ones that hold the portal access feature; used below to flag
        // each domain item.
        List<long> rolesOnlyWithAccessToPortal = GetRolesOnlyWithAccessToPortal(rolesId);

        var domainsRole = UserSecurityService.GetAllRoleDomainsForRoles(NavigationContextManager.User, rolesId);

        // One list item is built per domain group, gathering all posted roles the user holds in
        // that domain.
        IEnumerable<IGrouping<Domain, RoleAndDomain>> domainsRoleGroups = domainsRole.GroupBy(rd => rd.Domain);

        List<DomainSelectListItem> viewData = new();
        DomainSelectListItem? activeElement = null;
        foreach (IGrouping<Domain, RoleAndDomain> domain in domainsRoleGroups)
        {
            DomainSelectListItem element = new DomainSelectListItem
            {
                DomainId = domain.Key.Id!.Value,
                DomainLabel = domain.Key.GetLabel(),
                HasPortalAccess = domain.Select(rd => rd.RoleId!.Value).Intersect(rolesOnlyWithAccessToPortal).Any(),
            };

            // Remembers the item of the current active domain so its position can be sent back
            // after sorting.
            if (domain.Key.Id == NavigationContextManager.ActiveDomain.Id)
            {
                activeElement = element;
            }

            viewData.Add(element);
        }

        viewData = viewData.OrderBy(d => d.DomainLabel).ToList();

        // IndexOf runs after sorting by label, so the index matches the order the client receives;
        // if the active domain is not in the list, index 0 is sent. Example: labels B (active) and
        // A sort to A, B and give index 1.
        int selectedIndex = (activeElement != null) ? viewData.IndexOf(activeElement) : 0;

        JsonResult json = new(new { domains = viewData, index = selectedIndex });
        return json;
    }

    public JsonResult GetRolesForUser()
    {
        // SortedSet gives quick lookups when each role item is marked as selected or not.
        SortedSet<long> activeRoleIds = new(NavigationContextManager.SelectedRoleIds);

        // Roles come from every role-domain pair in the user's rights, kept once per role id and
        // first ordered by display order.
        var roles = ActiveUserRightsProvider.GetNavigationRights().AllUserRoleAndDomains.Select(r => r.Role).DistinctBy(r => r.Id).OrderBy(DefaultOrderer.DisplayOrderOrderer<Role>());

        IEnumerable<SelectListItem> viewData = roles.Select(r => new SelectListItem(r.GetLabel(), r.Id!.ToString(), activeRoleIds.Contains(r.Id!.Value)));
        // The final order is by label; LINQ OrderBy is stable, so roles with the same label keep
        // their display order.
        viewData = viewData.OrderBy(r => r.Text);

        return Json(viewData.ToList());
    }
    [HttpPost]
    public JsonResult SaveDomainsFilterPortal(List<long> domainsId, string url)
    {
        var redirect = false;
        // Posted ids are kept only when a selected role reaches that domain, and a null list
        // becomes an empty filter. Example: selected roles reach domains {4,6} and the client
        // posts {4,9}: only {4} is saved.
        List<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
        IEnumerable<RoleAndDomain> roleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(NavigationContextManager.User);
        List<long> portalDomainIds = roleAndDomains.Where(rd => selectedRoleIds.Contains(rd.RoleId!.Value)).Select(rd => rd.DomainId!.Value).ToList();
        domainsId = (domainsId ?? new List<long>()).Where(id => portalDomainIds.Contains(id)).ToList();
        base.NavigationContextManager.ActiveDomainsForPortal = domainsId;

        string descriptionLogAction = UITranslationProvider.GetLabel("MenuPortalFilter", "notificationSaveFilter");
        var notification = new UserNotification("success", descriptionLogAction);
       // A dashboard URL is always reported as not allowed; other pages are judged by the metadata
       // ids found in the URL against the new filter.
       var dontAllowCurrentUrl = (url.Contains("Dashboard/Dashboard") || !UserCanAccessUrl(url, domainsId));

        if(!dontAllowCurrentUrl)
        {
            // When the page stays allowed, shouldRedirect is set only for these metadata and
            // statistics list pages.
            redirect = url.Contains("/Portal/PortalMetadata/RelatedMetadata") ||
                             url.Contains("/Portal/PortalMetadata/PortalMetadataInstanceAction") ||
                             url.Contains("/DashboardStatistics/MetadataList");
        }

        return new JsonResult(new
        {
            notifications = new List<UserNotification> { notification },
            currentPageNotAllowed = dontAllowCurrentUrl,
            shouldRedirect = redirect
        });

    }
    [HttpPost]
    public JsonResult SaveDomainsFilterMarketplace(List<long> domainsId, string url)
    {
        var redirect = false;
        List<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
        List<RoleAndDomain> roleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(NavigationContextManager.User).ToList();
        // Same filtering as the portal, but against the domains where the selected roles give
        // marketplace access.
        var marketplaceDomainIds = UserSecurityService.GetDomainIdsWithMarketplaceAccess(selectedRoleIds, roleAndDomains);
        domainsId = (domainsId ?? new List<long>()).Where(id => marketplaceDomainIds.Contains(id)).ToList();
        base.NavigationContextManager.ActiveDomainsForMarketplace = domainsId;
        // Marketplace rights are reloaded right after the filter is stored so they reflect the new
        // domain selection.
        ActiveUserRightsProvider.ReloadDataMarketplaceRights(NavigationContextManager.User, NavigationContextManager.SelectedRoleIds.ToList());
        string descriptionLogAction = UITranslationProvider.GetLabel("MenuMarketplaceFilter", "notificationSaveFilter");
        var notification = new UserNotification("success", descriptionLogAction);

        // The marketplace filter never marks the current page as not allowed; shouldRedirect is
        // set for the marketplace view and search pages.
        redirect = url.Contains("/DataMarketplace/DataMarketplace") || url.Contains("/DataMarketplaceSearch/MetadataSearchByContent") || url.Contains("/DataMarketplaceSearch/GetFilteredDataMarketplace");

        return new JsonResult(new
        {
            notifications = new List<UserNotification> { notification },
            currentPageNotAllowed = false,
            shouldRedirect = redirect
        });

    }

    /// <summary>
    /// Allows the URL when every metadata instance it references belongs to one of the selected
    /// domains. URLs of other pages yield no ids and are allowed; only instances found in the
    /// database are checked, and a found instance without a domain id throws.
    /// </summary>
    private bool UserCanAccessUrl(string url, List<long> selectedDomainIds)
    {
        List<long> metadataIdsInUrl = new List<long>();
        // The second argument names the optional group whose id is added: the last breadcrumb id
        // for related metadata, initialMetadataId for the instance action.
        if (url.Contains("/Portal/PortalMetadata/RelatedMetadata"))
        {
            metadataIdsInUrl = ExtractMetadataIdsFromMetadataUrl(url, "breadcrumb");
        }
        if (url.Contains("/Portal/PortalMetadata/PortalMetadataInstanceAction"))
        {
            metadataIdsInUrl = ExtractMetadataIdsFromMetadataUrl(url, "initialMetadataId");
        }
        List<MetadataInstance> metadataInstancesInUrl = MetadataInstanceService.GetByIdsFromDataBase(metadataIdsInUrl);

        return !metadataInstancesInUrl.Any() || metadataInstancesInUrl.All(m => selectedDomainIds.Contains(m.GetDomainId().GetValueOrThrow($"Impossible to retrieve the domain ID of the metadata with ID {m.Id}")));
    }

    /// <summary>
    /// Runs urlPattern once on url. The metadataId group must have matched, otherwise long.Parse on
    /// an empty string throws FormatException; the named optional group adds a second id when it
    /// matched.
    /// </summary>
    private static List<long> ExtractMetadataIdsFromUrl(string url, string urlPattern, string initialMetadataIdParameterName)
    {
        Regex regex = new Regex(urlPattern);
        Match regexMatch = regex.Match(url);
        var metadataId = regexMatch.Groups["metadataId"].Value;

        var metadataIds = new List<long> { (long.Parse(metadataId)) };
        Group initialMetadataGroup = regexMatch.Groups[initialMetadataIdParameterName];
        if (initialMetadataGroup.Success)
        {
            metadataIds.Add(long.Parse(initialMetadataGroup.Value));
        }

        return metadataIds;
    }

    private static List<long> ExtractMetadataIdsFromMetadataUrl(string url, string initialMetadataIdParameterName)
    {
        // Both alternatives name their id group metadataId, which .NET allows, so either path is
        // read the same way; for breadcrumb only the number after an optional "n-" prefix is
        // taken. Example: "/Portal/PortalMetadata/RelatedMetadata?metadataId=12&breadcrumb=5-7"
        // with "breadcrumb" gives [12, 7];
        // "/Portal/PortalMetadata/PortalMetadataInstanceAction/34?initialMetadataId=9" with
        // "initialMetadataId" gives [34, 9].
        string urlPattern = "(?:[/]Portal[/]PortalMetadata[/])" +
                    "(?:" + // Debut groupe 1
                        "RelatedMetadata[?]metadataId=(?<metadataId>[0-9]+)" +// Pas besoin de matcher de slash ici
                       "(?:[&]breadcrumb=(?:[0-9]+[-])?(?<breadcrumb>[0-9]+))?" +
                        "|" +
                        "PortalMetadataInstanceAction[/](?<metadataId>[0-9]+)" +
                       "(?:[?]initialMetadataId=(?<initialMetadataId>[0-9]+))?" +
                    ")"; // Fin groupe 1

        return ExtractMetadataIdsFromUrl(url, urlPattern, initialMetadataIdParameterName);
    }

    [HttpPost]
    public JsonResult ChangeDomainFromAdvancedModuleMenu(long selectedDomainId, string currentUrl)
    {
        // Both menus share the same domain change and return URL logic.
        return ChangeDomainAndCalculateReturnUrl(selectedDomainId, currentUrl);
    }

    [HttpPost]
    public JsonResult ChangeDomainFromImportMenu(long selectedDomainId, string currentUrl)
    {
        return ChangeDomainAndCalculateReturnUrl(selectedDomainId, currentUrl);
    }

    /// <summary>
    /// bool.ToString stores the value in the session as "True" or "False".
    /// </summary>
    [HttpPut]
    public void SaveMenuCollapseStateFromUserAction(bool isCollapsed)
    {
        //On sauvegarde l'état du menu dans la session
        ContextAccessor.SetElementInSession(SessionKeys.MenuCollapsedFromUser, isCollapsed.ToString());
    }

    private List<long> GetRolesOnlyWithAccessToPortal(List<long> roleIds)
    {
        // The portal feature is found by internal name; its role-feature rows give the roles
        // allowed into the portal.
        ApplicationFeature? applicationFeaturePortal = this.ApplicationFeatureService.GetByInternalName("FunctionalityAccess_Portal");

        List<long> allRoleIdsWithFeatureAccessPortal = this._roleRightFeatureService.
            GetForApplicationFeatureId(applicationFeaturePortal!.Id!.Value)
            .Select(rrf => rrf.RoleId)
            .Distinct()
            .ToList();

        // Keeps only the requested roles; for example portal roles {1,3} and requested {3,4} give
        // {3}.
        List<long> rolesIdAccessPortal = allRoleIdsWithFeatureAccessPortal.Intersect(roleIds).ToList();

        return rolesIdAccessPortal;
    }

    private JsonResult ChangeDomainAndCalculateReturnUrl(long selectedDomainId, string currentUrl)
    {
        // The user must own at least one role in the target domain; the selected role set itself
        // is not changed here.
        if (!UserSecurityService.GetOwnedRoleAndDomains(NavigationContextManager.User).Any(rd => rd.DomainId == selectedDomainId))
        {
            throw new RightsException("User does not have right for one or more of the requested objects.", NavigationContextManager.User.PrintableIdentifier);
        }

        IDomainService serv = GetService<IDomainService>();
        Domain? newDomain = serv.GetById(selectedDomainId)!;
        NavigationContextManager.ActiveDomain = newDomain ?? throw new InvalidOperationException("Unable to find domain with id " + selectedDomainId);

        List<RoleAndDomain> roleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(this.NavigationContextManager.User).ToList();
        // Active roles for the domain are the selected roles the user holds in it, read later by
        // UserCanAccessAdvancedModuleUrl.
        NavigationContextManager.ActiveRoleIdsForCurrentDomain = NavigationContextManager.SelectedRoleIds.Intersect(roleAndDomains.Where(rd => rd.DomainId == selectedDomainId).SelectRoleIds());

        // Cached rights and the menu are removed from the session so later reads rebuild them for
        // the new domain.
        ContextAccessor.RemoveFromSession(SessionKeys.NavigationRightsCache);
        ContextAccessor.RemoveFromSession("NavigationMenu");

        // A page not permitted in the new domain sends the client to the dashboard URL; otherwise
        // the current URL is kept, except upload pages, which are replaced by the matching import
        // entry action.
        if (!UserCanAccessAdvancedModuleUrl(currentUrl, selectedDomainId))
        {
            var urlHome = UrlHelper.Action("Index", "Dashboard", new { area = "Dashboard" });
            return new JsonResult(urlHome);
        }
        else
        {
            if(currentUrl.Contains("/Import/MetadataCsvImport/UploadFiles"))
            {
                var urlMetadataCsvImport = UrlHelper.Action("Import", "MetadataCsvImport", new { area = "Import" });
                return new JsonResult(urlMetadataCsvImport);
            }

            if (currentUrl.Contains("/Import/AssociationCsvImport/UploadFiles"))
            {
                var urlAssociationCsvImport = UrlHelper.Action("AssociationImport", "AssociationCsvImport", new { area = "Import" });
                return new JsonResult(urlAssociationCsvImport);
            }

            if (currentUrl.Contains("/Import/DataQualityCsvImport/UploadFiles"))
            {
                var urlDataQualityCsvImport = UrlHelper.Action("DataQualityImport", "DataQualityCsvImport", new { area = "Import" });
                return new JsonResult(urlDataQualityCsvImport);
            }

            if (currentUrl.Contains("/Import/MetadataTranslationsCsvImport/UploadFiles"))
            {
                var urlMetadataTranslationsCsvImport = UrlHelper.Action("Import", "MetadataTranslationsCsvImport", new { area = "Import" });
                return new JsonResult(urlMetadataTranslationsCsvImport);
            }

            return new JsonResult(currentUrl);
        }
    }

    /// <summary>
    /// Decides whether url may stay open after a domain change, using the rights for
    /// selectedDomainId and the active roles the caller just updated. Import pages need a rights
    /// row matching the domain, an active role and the page's feature; the connection list is
    /// always allowed; the metadata grid needs read right on the type in the URL; a metadata
    /// instance page needs the instance to sit in the domain. Any other URL, or an instance not
    /// found, returns false.
    /// </summary>
    private bool UserCanAccessAdvancedModuleUrl(string url,long selectedDomainId)
    {
        
        INavigationRightsCache rights = ActiveUserRightsProvider.GetNavigationRights();
        var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain;
        if(url.Contains("/Import/ScheduleByTechnology/Schedule") 
            || url.Contains("/Import/MetadataCsvImport/Import")
            || url.Contains("/Import/AssociationCsvImport/AssociationImport")
            || url.Contains("/Import/DataQualityCsvImport/DataQualityImport")
            || url.Contains("/Import/MetadataTranslationsCsvImport/Import")
            || url.Contains("/Import/ResultsCsvImport")
            || url.Contains("/Import/MetadataCsvImport/UploadFiles")
            || url.Contains("/Import/AssociationCsvImport/UploadFiles")
            || url.Contains("/Import/DataQualityCsvImport/UploadFiles")
            || url.Contains("/Import/MetadataTranslationsCsvImport/UploadFiles")) {
            var applicationFeature = GetApplicationFeatureForUrl(url);
            // The feature is fetched again by internal name so its database id can be compared
            // with the rights rows.
            var applicationFeatureInDataBase = this.ApplicationFeatureService.GetByInternalName(applicationFeature.InternalName);
            return rights.UserDomainRoleApplicationFeature.Any(draf => draf.DomainId == selectedDomainId && activeRoleIds.Contains(draf.RoleId!.Value) && draf.ApplicationFeatureId == applicationFeatureInDataBase.Id);
         } 
       
        if (url.Contains("/Import/ConnectivityConnection/GetListOfConnections"))
        {
            return true;
        }

        if (url.Contains("/AdvancedModule/MetadataGrid/ShowTypeServer"))
        {
            var metadataTypeId = ExtractMetadataTypeIdFromAdvancedModuleGridActionUrl(url);
            // Example: "/AdvancedModule/MetadataGrid/ShowTypeServer/15" is allowed only if some
            // active role has read right on metadata type 15 in the selected domain.
            return rights.AllUserDomainRoleMetadataRights.Any(drmr => drmr.AllowRead
            && drmr.MetadataTypeId == metadataTypeId 
            && drmr.DomainId == selectedDomainId 
            && activeRoleIds.Contains(drmr.RoleId!.Value));
        }

        if (url.Contains("/AdvancedModule/Metadata/MetadataInstanceAction"))
        {
            // A URL without an instance id gives 0, and the result then depends on what the lookup
            // returns for that id.
            var metadataId = ExtractMetadataIdFromAdvancedModuleMetadataActionUrl(url);
            var metadataInstance = MetadataInstanceService.GetByIdFromDataBase(metadataId);
            if(metadataInstance != null)
            {
               return metadataInstance.GetDomainId() == selectedDomainId;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps an import URL to its application feature by internal name; the checks run in order and
    /// the first path found wins, and any URL not listed returns null.
    /// </summary>
    private ApplicationFeature? GetApplicationFeatureForUrl(string url)
    {
        if(url.Contains("/Import/MetadataCsvImport/Import") || url.Contains("/Import/MetadataCsvImport/UploadFiles"))
        {
            return this.ApplicationFeatureService.GetByInternalName("Csv_Metadata");
        }

        if (url.Contains("/Import/AssociationCsvImport/AssociationImport") || url.Contains("/Import/AssociationCsvImport/UploadFiles"))
        {
            return this.ApplicationFeatureService.GetByInternalName("Csv_Association");
        }

        if (url.Contains("/Import/DataQualityCsvImport/DataQualityImport") || url.Contains("/Import/DataQualityCsvImport/UploadFiles"))
        {
            return this.ApplicationFeatureService.GetByInternalName("Csv_DataQuality");
        }

        if (url.Contains("/Import/MetadataTranslationsCsvImport/Import") || url.Contains("/Import/MetadataTranslationsCsvImport/UploadFiles"))
        {
            return this.ApplicationFeatureService.GetByInternalName("Csv_MetadataTranslations");
        }

        if (url.Contains("/Import/ResultsCsvImport"))
        {
            return this.ApplicationFeatureService.GetByInternalName("Import_CSVResults");
        }

        if (url.Contains("/Import/ScheduleByTechnology/Schedule")) {
          // A schedule page takes its feature from the schedule's own internal name; a URL without
          // an id gives schedule id 0.
          var  scheduleId = ExtractScheduleIdFromScheduleByTechnologyGridUrl(url);
            ScheduleTechnology scheduleTechnology = _scheduleTechnologyService.GetById(scheduleId, false, false);
            return this.ApplicationFeatureService.GetByInternalName(scheduleTechnology.InternalName);
        }
        return null;
    }

    private static long ExtractMetadataIdFromAdvancedModuleMetadataActionUrl(string url)
    {
        return ExtractSimpleIdFromUrl("/AdvancedModule/Metadata/MetadataInstanceAction", url);
    }

    private static long ExtractMetadataTypeIdFromAdvancedModuleGridActionUrl(string url)
    {
        return ExtractSimpleIdFromUrl("/AdvancedModule/MetadataGrid/ShowTypeServer", url);
    }

    private static long ExtractScheduleIdFromScheduleByTechnologyGridUrl(string url)
    {
       return ExtractSimpleIdFromUrl("/Import/ScheduleByTechnology/Schedule", url);
    }

    /// <summary>
    /// Builds the pattern from the escaped path followed by "/" and optional digits. Example:
    /// "/Import/ScheduleByTechnology/Schedule/42" gives 42. When no digits follow or the path is
    /// absent, the group is empty, TryParse fails and 0 is returned; a number too large for long
    /// also gives 0.
    /// </summary>
    private static long ExtractSimpleIdFromUrl(string urlPath, string url)
    {
        string pattern = Regex.Escape(urlPath) + "/" + "(?<id>[0-9]+)?";
        Regex regex = new Regex(pattern);
        var idScheduleString = regex.Match(url).Groups["id"].Value;
        long.TryParse(idScheduleString, out var id);
        return id;
    }
}
