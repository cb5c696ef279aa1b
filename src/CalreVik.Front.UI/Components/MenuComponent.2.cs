/*
 * Builds the main menu model for the signed-in user. The navigation tree from the "MainNavigation"
 * menu type is built once per session and cached under the "NavigationMenu" session key. On every
 * render, the domain lists for the advanced module and import features are recomputed from the
 * user's role features. The logo, environment label flags, current domain, user actions and the
 * version string read from version.txt are then set on the model. A user id must be present in the
 * navigation context, or loading fails.
 */
using System;
using System.IO;
using System.Linq;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;

using NLog;

using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Features;

using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Models.Menu;

using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.ApplicationFeatures;

using CalreVik.Front.BLL.Pictures.LogoPicture;

using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.Components;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Models.Shared.Components.Menu;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "Menu")]
    public class MenuComponent : CalreVikViewComponentBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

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

        public MenuComponent(IMenuTypeService menuTypeService, IUserMenuService userMenuService,
                ILogoPictureService logoPictureService,
                IApplicationSettingService applicationSettingService,
                IMetadataTypePictureService metadataTypePictureService,
                ILicenceManagementService licenceManagementService,
                IMetadataTypeService metadataTypeService,
                ILanguageService languageService,
                IUserSecurityService userSecurityService,
                IDomainService domainService,
                IHttpContextAccessor httpContextAccessor,
                IApplicationFeatureService applicationFeatureService)
        {
            _menuTypeService = menuTypeService;
            _userMenuService = userMenuService;
            // Only these two dependencies are null-checked; the other services are stored as
            // given.
            _logoPictureService = logoPictureService
                                  ?? throw new ArgumentNullException(nameof(logoPictureService));
            _applicationSettingService = applicationSettingService
                                         ?? throw new ArgumentNullException(
                                             nameof(applicationSettingService));
            _metadataTypePictureService = metadataTypePictureService;
            _licenceManagementService = licenceManagementService;
            _metadataTypeService = metadataTypeService;
            _languageService = languageService;
            _userSecurityService = userSecurityService;
            _domainService = domainService;
            this._httpContextAccessor = httpContextAccessor;
            this._applicationFeatureService = applicationFeatureService;
        }

        public IViewComponentResult Invoke()
        {
            MenuViewModel menuViewModel = this.CreateModel();

            return View(menuViewModel);
        }

        private MenuViewModel CreateModel()
        {
            #region Get Navigation Menu in Session

            // The session model is fetched first because every customization below is written onto
            // that same instance.
            MenuViewModel menuViewModel = InitializeUserMenuInSession();

            #endregion

            #region User Menu UI Customization

            menuViewModel.LogoPath = this._logoPictureService.GetActualLogo();
            menuViewModel.EnvironmentLabel =
                this._applicationSettingService.GetSettingValue(
                    "UICustomization_ApplicationEnvironmentLabel", true);
            // Both display flags are read as booleans from their settings keys.
            menuViewModel.DisplayEnvironmentLabel =
                this._applicationSettingService
                    .GetByKey("UICustomization_DisplayApplicationEnvironmentLabel"
                              , false).GetValueAs<bool>().Value;

            menuViewModel.DisplayEnvironmentVersionNumber =
                this._applicationSettingService
                    .GetByKey("UICustomization_DisplayApplicationEnvironmentVersionNumber"
                              , false).GetValueAs<bool>().Value;


            #endregion

            menuViewModel.CurrentDomain = base.NavigationContextManager.ActiveDomain.GetLabel();
            // ActiveLanguageId is taken as present; when it has no value, .Value throws before the
            // user actions are loaded.
            var activeLanguage = this._languageService.GetById(
                base.NavigationContextManager.ActiveLanguageId!.Value);

            menuViewModel.UserActionsViewModel = new UserActionsViewModel();
            menuViewModel.UserActionsViewModel.Load(this._httpContextAccessor, activeLanguage);

            #region Set version menu

            // version.txt is looked up in the process's current directory. Every line starting
            // with "Version=" overwrites Version, so the last such line wins. Only the text
            // between the first and second '=' is kept. For example, "Version=2.4.1" gives
            // "V2.4.1", and "Version=2.4=x" gives "V2.4". If the file is missing, Version stays
            // unset.
            var fileVersion = Path.Combine(Directory.GetCurrentDirectory(), "version.txt");

            if (File.Exists(fileVersion))
            {
                var lines = System.IO.File.ReadLines(fileVersion);

                foreach (var line in lines)
                {
                    if (line.StartsWith("Version="))
                    {
                        menuViewModel.Version = $"V{line.Split('=')[1]}";
                    }
                }
            }

            #endregion

            return menuViewModel;
        }


        /// <summary>
        /// Get the user menu in session
        /// </summary>
        /// <returns></returns>
        public MenuViewModel InitializeUserMenuInSession()
        {
            // The menu hierarchy is per user, so a missing user id stops loading with a functional
            // error.
            if (this.NavigationContextManager.UserId == null)
            {
                throw new FunctionalException(FunctionalExceptionCodesEnum.MenuLoadingException
                                            , "Unable to resolve authenticated user");
            }

            #region Load the navigation menu

            // The hierarchy is built only on the first call in a session. Later calls reuse the
            // cached model, so menu entries do not reflect permission changes until the session
            // ends.
            if (!this.ContextAccessor.KeyExistsInSession("NavigationMenu"))
            {
                var navigation =
                    _menuTypeService.GetByName("MainNavigation");
                var menuHierarchyForUser =
                    _userMenuService.GetMenuHierarchyForUser(navigation).ToList();
                MenuViewModel navigationMenuModel = new MenuViewModel();
                navigationMenuModel.Load(menuHierarchyForUser, GetService<IMVCLinkHelper>()
                                       , _metadataTypePictureService
                                       , this._licenceManagementService
                                       , this._metadataTypeService);

                GetDomainsForUser(navigationMenuModel);
                // The selected domain is captured only when the menu is first built; the cached
                // model keeps that value on later renders.
                navigationMenuModel.SelectedDomainId =
                    this.NavigationContextManager.ActiveDomain?.Id;

                // The model is stored after its domain lists have been filled.
                this.ContextAccessor.SetElementInSession("NavigationMenu", navigationMenuModel);
                return navigationMenuModel;
            }

            var model = this.ContextAccessor.GetElementInSession<MenuViewModel>("NavigationMenu");

            // The domain lists are recomputed even on cached models, so they follow the roles
            // currently selected in the navigation context.
            GetDomainsForUser(model);

            return model;
            #endregion
        }

        /// <summary>
        /// Fetches every domain/role/feature row for the selected roles. It keeps the distinct
        /// domain ids that grant the advanced module feature, and separately those that grant any
        /// import-related feature. Each id becomes a SelectListItem with the domain label as text
        /// and the id as value, ordered by label. For example, rows (D1, advanced), (D1, advanced)
        /// and (D2, import) give [D1] for advanced and [D2] for import.
        /// </summary>
        private void GetDomainsForUser(MenuViewModel model)
        {
            var domainRoleApplicationFeatures = this._userSecurityService.GetAllDomainRoleApplicationFeatures(this.NavigationContextManager.SelectedRoleIds,this.NavigationContextManager.User);
            var advancedModuleApplicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_AdvancedModule");

            // Distinct collapses repeats that arise when several roles grant the same feature in
            // one domain. A matching row with no DomainId throws at .Value.
            var domainsForAdvancedModule = domainRoleApplicationFeatures.Where(draf => draf.ApplicationFeatureId == advancedModuleApplicationFeature.Id).Select(draf => draf.DomainId!.Value).Distinct();
            
            // Select and OrderBy are deferred. The domain lookups happen when the sequence is
            // enumerated, such as by the view or when the model is stored, and they happen again
            // on each enumeration.
            model.AdvancedModuleDomainsForUser = domainsForAdvancedModule.Select(l =>
                                                                   {
                                                                       var domain =
                                                                           this._domainService.GetById(
                                                                               l, false);

                                                                       return new SelectListItem(
                                                                           domain.GetLabel(),
                                                                           domain.Id
                                                                                 .GetValueOrThrow()
                                                                                 .ToString());
                                                                   }).OrderBy(d => d.Text);

            var importApplicationFeatures = this._applicationFeatureService.GetAllFeaturesRelatedToImport();
            var importApplicationFeatureIds = importApplicationFeatures.Select(af => af.Id);
            
            // Contains enumerates the import feature ids once for each row tested, because
            // importApplicationFeatureIds is itself a deferred sequence.
            var domainsForImport = domainRoleApplicationFeatures.Where(draf => importApplicationFeatureIds.Contains(draf.ApplicationFeatureId))
                                                                .Select(draf => draf.DomainId!
                                                                              .Value)
                                                                .Distinct();
            
            
            model.ImportDomainsForUser = domainsForImport.Select(l =>
                                                                   {
                                                                       var domain =
                                                                           this._domainService.GetById(
                                                                               l, false);

                                                                       return new SelectListItem(
                                                                           domain.GetLabel(),
                                                                           domain.Id
                                                                                 .GetValueOrThrow()
                                                                                 .ToString());
                                                                   }).OrderBy(d => d.Text);
        }
    }
}
