/*
 * Authorization filter that gates an action on licensing, first the base application licence
 * module and then every external authentication type it was given. Either failure replaces the
 * action result with a redirect to the Licence controller in the root area,
 * MissingApplicationLicence or MissingModuleLicence. The application check returns early, so at
 * most one redirect is set.
 */
using System.Linq;
using CalreVik.BLL.Services.Licence;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class AuthenticationRequirementFilter : IAuthorizationFilter
    {
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ExternalAuthenticationTypeEnum[] _authenticationKeys;


        public AuthenticationRequirementFilter(ExternalAuthenticationTypeEnum[] authenticationKeys, ILicenceManagementService licenceManagementService, IHttpContextAccessor httpContextAccessor)
        {
            _authenticationKeys = authenticationKeys;
            _licenceManagementService = licenceManagementService;
            _httpContextAccessor = httpContextAccessor;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.APPL))
            {
                context.Result = new RedirectToActionResult("MissingApplicationLicence", "Licence", new { area = "" });
                return;
            }

            // All returns true for an empty array, so with no authentication keys only the
            // application licence is checked.
            if (!_authenticationKeys.All(l => _licenceManagementService.IsAuthenticationAvailable(l)))
            {
                //Clear navigation menu
                _httpContextAccessor.RemoveFromSession("NavigationMenu");

                // The refused path is passed on as the requestPath route value, with an empty
                // returnUrl.
                var currentRequestPath = context.HttpContext.Request.Path;
                context.Result = new RedirectToActionResult("MissingModuleLicence", "Licence", new { area = "", returnUrl = "", requestPath = currentRequestPath });
            }
        }
    }
}
