/*
 * Builds the user profile drop-down. It holds the language choices from the visible languages, the
 * browser-extension settings for the acting user, whether the API token menu is shown, and a
 * domain switcher with the roles in effect. CreateModel needs a user id and an active domain in
 * the navigation context. The id is resolved before any model is loaded, so a missing id fails
 * early.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Components;
using CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu;
using CalreVik.Front.UI.Models.Shared;
using CalreVik.Front.UI.Models.TopBar;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "ProfileUserContextualMenu")]
    public class ProfileUserContextualMenuComponent : CalreVikViewComponentBase
    {
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IApiTokenManagementService _apiTokenManagementService;
        private readonly ILanguageService _languageService;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IDomainService _domainService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;

        public ProfileUserContextualMenuComponent(
            IApplicationSettingService applicationSettingService,
            IApiTokenManagementService apiTokenManagementService,
            ILanguageService languageService,
            IUserSecurityService userSecurityService,
            IDomainService domainService,
            IActiveUserRightsProvider activeUserRightsProvider)
        {
            _applicationSettingService = applicationSettingService;
            _apiTokenManagementService = apiTokenManagementService;
            _languageService = languageService;
            _userSecurityService = userSecurityService;
            _domainService = domainService;
            _activeUserRightsProvider = activeUserRightsProvider;
        }

        public IViewComponentResult Invoke()
        {
            var model = CreateModel();

            return View(model);
        }

        private ProfileUserMenuViewModel CreateModel()
        {
            // Rights are fetched up front because the API token menu check needs them together
            // with the active domain id.
            var navigationRights = _activeUserRightsProvider.GetNavigationRights(false);
            // GetValueOrThrow stops rendering with the given message when the navigation context
            // has no user id.
            var actingId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user id");

            var model = new ProfileUserMenuViewModel();
            var availableLanguages = _languageService.GetAllVisible().ToList();
            model.Load(NavigationContextManager, ContextAccessor, availableLanguages);

            // Initialize browser extension model
            model.BrowserExtensionModel = InitializeBrowserExtensionModel(actingId);

            // Initialize API token management menu
            model.DisplayingUserApiTokenMenu = _userSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_Api", NavigationContextManager.ActiveDomain.Id, navigationRights);

            model.UserActionsModel = LoadLists();
            return model;
        }

        /// <summary>
        /// Loads the extension settings for the given user id through the settings service and the
        /// API token service.
        /// </summary>
        private BrowserExtensionViewModel InitializeBrowserExtensionModel(long userId)
        {
            var model = new BrowserExtensionViewModel();
            model.Load(_applicationSettingService, _apiTokenManagementService, userId);

            return model;
        }

        private LoggedUserActionsViewModel LoadLists()
        {
            var model = new LoggedUserActionsViewModel();


            // Selected roles take priority; when none are selected, the roles active for the
            // current domain are used. Whichever set is chosen is also what SelectedRoles passes
            // to the view.
            var userSelectedRoleIds = NavigationContextManager.SelectedRoleIds.Any() ? NavigationContextManager.SelectedRoleIds : NavigationContextManager.ActiveRoleIdsForCurrentDomain;

            var domainIdsForUser = _userSecurityService.GetAllDomainsAcrossRoles(NavigationContextManager.User, userSelectedRoleIds)
                .Select(d => d.Id.Value);
            // Each domain id is looked up again to get its label. The list is not materialized, so
            // the lookups happen when the view enumerates it, in the order returned by
            // GetAllDomainsAcrossRoles.
            model.DomainsForUser = domainIdsForUser.Select(l =>
            {
                var domain = _domainService.GetById(l);
                return new Framework.UIComponentModel.DomainSelectListItem() { DomainLabel = domain.GetLabel(), DomainId = domain.Id.GetValueOrThrow() };
            });

            model.SelectedRoles = userSelectedRoleIds;
            // An active domain is required here, because its Id is read directly.
            model.SelectedDomainId = NavigationContextManager.ActiveDomain.Id;

            return model;
        }
    }
}
