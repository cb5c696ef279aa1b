/*
 * Builds the topbar model. It lists the domains reachable through the roles active in the current
 * domain, each with its label and id, and adds the navigation context's selected domain and those
 * active role ids.
 */
using System.Linq;

using Microsoft.AspNetCore.Mvc;

using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Components;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Models.Shared;
using CalreVik.Framework.UIComponentModel;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "Topbar")]
    public class TopbarComponent : CalreVikViewComponentBase
    {
        private readonly IUserSecurityService _securityService;

        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IDomainService _domainService;

        public TopbarComponent(IUserSecurityService securityService,IActiveUserRightsProvider activeUserRightsProvider,IDomainService domainService)
        {
            this._securityService = securityService;
            this._activeUserRightsProvider = activeUserRightsProvider;
            this._domainService = domainService;
        }

        public IViewComponentResult Invoke()
        {
            LoggedUserActionsViewModel model = new LoggedUserActionsViewModel();

            this.LoadLists(model);

            // SelectedDomainId is null when the navigation context has no active domain.
            model.SelectedDomainId = NavigationContextManager.ActiveDomain?.Id;

            return View(model);
        }
        
        private void LoadLists(LoggedUserActionsViewModel model)
        {
            // Despite its name, rolesId holds domain ids. No Distinct or ordering is applied, so
            // the order and any repeats come straight from GetAllDomainsAcrossRoles. A domain with
            // no Id throws at .Value.
            var rolesId = this._securityService.GetAllDomainsAcrossRoles(this.NavigationContextManager.User , this.NavigationContextManager.ActiveRoleIdsForCurrentDomain).Select(d => d.Id.Value);
            // The lookup is deferred, so each domain is reloaded by id whenever DomainsForUser is
            // enumerated.
            model.DomainsForUser = rolesId.Select(l =>
                                                  {
                                                      var domain = this._domainService.GetById(l,false);

                                                      return new DomainSelectListItem()
                                                             {
                                                                 DomainLabel = domain.GetLabel() ,
                                                                 DomainId    = domain.Id.GetValueOrThrow()
                                                             };
                                                  });

            model.SelectedRoles = this.NavigationContextManager.ActiveRoleIdsForCurrentDomain;
        }
    }
}
