/*
 * Renders the top bar's domain switcher. It lists every domain reachable through the roles active
 * for the current domain, marks the active domain as selected and passes those roles to the view.
 * The domain list is a deferred query, so each domain label is fetched when the view enumerates
 * it.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Components;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "Topbar")]
    public class TopbarComponent : CalreVikViewComponentBase
    {
        private readonly IUserSecurityService _securityService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IDomainService _domainService;

        public TopbarComponent(IUserSecurityService securityService,
            IActiveUserRightsProvider activeUserRightsProvider,
            IDomainService domainService)
        {
            _securityService = securityService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _domainService = domainService;
        }

        public IViewComponentResult Invoke()
        {
            var model = new LoggedUserActionsViewModel();
            LoadLists(model);

            // The null-conditional leaves SelectedDomainId null when no domain is active, instead
            // of throwing.
            model.SelectedDomainId = NavigationContextManager.ActiveDomain?.Id;
            
            return View(model);
        }


        private void LoadLists(LoggedUserActionsViewModel model)
        {
            // User-selected roles are not consulted here; only the roles active for the current
            // domain decide which domains appear.
            var domainIdsForUser = _securityService.GetAllDomainsAcrossRoles(NavigationContextManager.User, NavigationContextManager.ActiveRoleIdsForCurrentDomain)
                .Select(d => d.Id.Value);
            model.DomainsForUser = domainIdsForUser.Select(l =>
            {
                var domain = _domainService.GetById(l);
                return new Framework.UIComponentModel.DomainSelectListItem() { DomainLabel = domain.GetLabel(), DomainId = domain.Id.GetValueOrThrow() };
            });

            model.SelectedRoles = NavigationContextManager.ActiveRoleIdsForCurrentDomain;
        }
    }
}
