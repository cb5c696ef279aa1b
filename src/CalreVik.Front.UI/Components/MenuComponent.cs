/*
 * Builds the left navigation menu for the signed-in user and renders it. Invoke calls CreateModel,
 * which first gets the user's menu from InitializeUserMenuInSession. There the menu hierarchy is
 * built once and cached in the session under "NavigationMenu", while the collapse state and the
 * domain lists are recomputed on every request. CreateModel then adds the portal menu, the logo,
 * the environment-label settings and a version read from version.txt. A user id must be present in
 * the navigation context, or an exception is thrown before anything is loaded.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.ApplicationFeatures;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.PortalMenu;
using CalreVik.Front.BLL.Pictures.LogoPicture;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Models.Menu;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "Menu")]
    public class MenuComponent : CalreVik.Front.BLL.MVC.Components.CalreVikViewComponentBase
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IMenuTypeService _menuTypeService;

        private readonly IUserMenuService _userMenuService;

        private readonly ILogoPictureService _logoPictureService;

        private readonly IApplicationSettingService _applicationSettingService;

        private readonly IMetadataTypePictureService _metadataTypePictureService;

        private readonly ILicenceManagementService _licenceManagementService;

        private readonly IMetadataTypeService _metadataTypeService;

        private readonly ILanguageService _languageService;

        private readonly IUserSecurityService _userSecurityService;

        private readonly IDomainService _domainService;

        private readonly IHttpContextAccessor _httpContextAccessor;

        private readonly IApplicationFeatureService _applicationFeatureService;

        private readonly PortalMenuLoadingService _portalMenuLoadingService;

        public MenuComponent(IMenuTypeService menuTypeService,
            IUserMenuService userMenuService,
            ILogoPictureService logoPictureService,
            IApplicationSettingService applicationSettingService,
            IMetadataTypePictureService metadataTypePictureService,
            ILicenceManagementService licenceManagementService,
            IMetadataTypeService metadataTypeService,
            ILanguageService languageService,
            IUserSecurityService userSecurityService,
            IDomainService domainService,
            IHttpContextAccessor httpContextAccessor,
            IApplicationFeatureService applicationFeatureService,
            PortalMenuLoadingService portalMenuLoadingService)
        {
            _menuTypeService = menuTypeService;
            _userMenuService = userMenuService;
            _logoPictureService = logoPictureService ?? throw new ArgumentNullException(nameof(logoPictureService));
            _applicationSettingService = applicationSettingService ?? throw new ArgumentNullException(nameof(applicationSettingService));
            _metadataTypePictureService = metadataTypePictureService;
            _licenceManagementService = licenceManagementService;
            _metadataTypeService = metadataTypeService;
            _languageService = languageService;
            _userSecurityService = userSecurityService;
            _domainService = domainService;
            _httpContextAccessor = httpContextAccessor;
            _applicationFeatureService = applicationFeatureService;
            _portalMenuLoadingService = portalMenuLoadingService;
        }

        public IViewComponentResult Invoke(bool hideCollapseMenu)
        {
            var model = CreateModel();
            model.HideCollapseButton = hideCollapseMenu;

            return View(model);
        }

        private MenuViewModel CreateModel()
        {
            var menu = InitializeUserMenuInSession();
            menu.PortalMenuViewModel = _portalMenuLoadingService.InitializeUserPortalMenuInSession();
            menu.LogoPath = _logoPictureService.GetActualLogo();

            menu.EnvironmentLabel = _applicationSettingService.GetSettingValue("UICustomization_ApplicationEnvironmentLabel", false);

            var displayEnvironmentLabelSetting = _applicationSettingService.GetByKey("UICustomization_DisplayApplicationEnvironmentLabel", false);
            menu.DisplayEnvironmentLabel = displayEnvironmentLabelSetting.GetValueAs<bool>().Value;

            var displayCurrentEnvironmentVersionNumberSetting = _applicationSettingService.GetByKey("UICustomization_DisplayApplicationEnvironmentVersionNumber", false);
            menu.DisplayEnvironmentVersionNumber = displayCurrentEnvironmentVersionNumberSetting.GetValueAs<bool>().Value;

            menu.CurrentDomain = NavigationContextManager.ActiveDomain.GetLabel(null);

            var languageCount = _languageService.GetAll().Where(l => l.IsVisible).Count();
            var currentLanguage = _languageService.GetById(NavigationContextManager.ActiveLanguageId.Value, true);

            // version.txt is resolved against the process working directory; when the file is
            // missing, Version is left as loaded.
            string path = Path.Combine(Directory.GetCurrentDirectory(), "version.txt");
            if (File.Exists(path))
            {
                var lines = File.ReadLines(path);
                foreach (var line in lines)
                {
                    // Every line starting with "Version=" overwrites the value, so the last such
                    // line wins. For "Version=4.2.1" the menu shows "V4.2.1", and only the text
                    // between the first and second '=' is kept.
                    if (line.StartsWith("Version="))
                    {
                        menu.Version = "V"+line.Split('=')[1];
                    }
                }
            }

            return menu;
        }

        /// <summary>
        /// Returns the cached menu when the session already holds "NavigationMenu". Otherwise it
        /// loads the "MainNavigation" hierarchy visible to the user, converts it into links, sets
        /// dashboard quick access from the selected roles, records the selected domain and stores
        /// the result. Both paths reapply the collapse state and the domain lists, so these reflect
        /// the current request and rights even when the hierarchy comes from the session.
        /// </summary>
        public MenuViewModel InitializeUserMenuInSession()
        {

            // Resolving the user first means a missing user id fails with UserNotFoundInSession
            // before any session or menu lookup.
            var currentUserId = NavigationContextManager.UserId
                ?? throw new FunctionalException(FunctionalExceptionCodesEnum.UserNotFoundInSession,
                    "Unable to resolve authenticated user");

            if(!ContextAccessor.KeyExistsInSession("NavigationMenu"))
            {
                var menuType = _menuTypeService.GetByName("MainNavigation");
                var userMenuHierarchy = _userMenuService.GetMenuHierarchyForUser(menuType).ToList();
                var model = new MenuViewModel();
                model.Load(userMenuHierarchy, GetService<IMVCLinkHelper>(), _metadataTypePictureService, _licenceManagementService, _metadataTypeService);

                model.HaveDashboardQuickAccess = _userSecurityService.RolesHaveApplicationFeature(NavigationContextManager.SelectedRoleIds, "FunctionalityAccess_DashboardAccess");
                GetDomainsForUser(model);
                model.SelectedDomainId = NavigationContextManager.ActiveDomain?.Id;
                // Store model in session
                ContextAccessor.SetElementInSession("NavigationMenu", model);

                // The collapse state is applied after the model is stored, because it depends on
                // the current request rather than on the cached menu.
                DefineCollapseState(ref model);

                return model;
            }

            // The cached model keeps the hierarchy, dashboard flag and SelectedDomainId from the
            // request that first built it; only the collapse state and domain lists are refreshed.
            var modelInCache = ContextAccessor.GetElementInSession<MenuViewModel>("NavigationMenu");
            DefineCollapseState(ref modelInCache);
            GetDomainsForUser(modelInCache);
            return modelInCache;

        }

        /// <summary>
        /// Forces the left menu collapsed when a listed URL contains the request path, ignoring
        /// case; otherwise the model loads its collapse state through the HTTP context accessor.
        /// For example, "/simplesearch" matches "/SimpleSearch", and "/ImpactAnalysis" also matches
        /// the longer impact-analysis URL.
        /// </summary>
        private void DefineCollapseState(ref MenuViewModel model)
        {
            var urlsForceCollapse = GetUrlsForForceCollapseState();

            if (urlsForceCollapse.Any(url => url != null && url.Contains(HttpContext.Request.Path, StringComparison.OrdinalIgnoreCase)))
            {
                model.LeftMenuIsCollapsed = true;
                return;
            }

            model.LoadMenuCollapseState(_httpContextAccessor);
        }

        private List<string> GetUrlsForForceCollapseState()
        {
            return new List<string> { "/SimpleSearch", "/ImpactAnalysis/ImpactAnalysis/ImpactAnalysis" };
        }

        /// <summary>
        /// Fills two domain dropdowns from the same domain-role-feature rows. One lists the domains
        /// where the selected roles grant the advanced-module feature, the other the domains where
        /// they grant any import-related feature. Each list is deduplicated by domain id, turned
        /// into label/id items through a domain lookup and sorted by label.
        /// </summary>
        private void GetDomainsForUser(MenuViewModel model)
        {
            var userDraf = _userSecurityService.GetAllDomainRoleApplicationFeatures(NavigationContextManager.SelectedRoleIds, NavigationContextManager.User);

            var advancedModuleApplicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_AdvancedModule");
            // Distinct runs before the lookups, so a domain granted through several roles appears
            // once.
            var advancedModuleDomainsForUser = userDraf.Where(draf => draf.ApplicationFeatureId == advancedModuleApplicationFeature.Id).Select(draf => draf.DomainId.Value).Distinct();
            // The query is not materialized here, so the GetById calls run each time the view
            // enumerates the list.
            model.AdvancedModuleDomainsForUser = advancedModuleDomainsForUser.Select(l =>
            {
                var domain = _domainService.GetById(l);
                return new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem(domain.GetLabel(), domain.Id.GetValueOrThrow().ToString());
            }).OrderBy(d => d.Text);

            var applicationFeaturesRelatedToImport = _applicationFeatureService.GetAllFeaturesRelatedToImport();

            var importApplicationFeatureIds = applicationFeaturesRelatedToImport.Select(af => af.Id);
            
            // A domain qualifies if any of its rows carries any import feature id. For example,
            // rows (domain 3, import feature) and (domain 3, other feature) yield domain 3 once.
            var domainsAllowedForImport = userDraf.Where(draf => importApplicationFeatureIds.Contains(draf.ApplicationFeatureId)).Select(draf => draf.DomainId.Value).Distinct();

            model.ImportDomainsForUser = domainsAllowedForImport.Select(l =>
            {
                var domain = _domainService.GetById(l);
                return new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem(domain.GetLabel(), domain.Id.GetValueOrThrow().ToString());
            }).OrderBy(d => d.Text);
        }
    }
}
