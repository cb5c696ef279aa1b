/*
 * Authorization filter that checks licences before an action runs. It first requires the
 * application-wide LicenceModuleCode.APPPRD00 module, then every authentication type passed
 * through AuthenticationRequirementAttribute. A failure in either check sets context.Result to a
 * redirect on the Licence controller, which stops the action from running. When both checks pass,
 * the result is left unset.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using CalreVik.BLL.Services.Licence;
using CalreVik.Framework.Extensions;
using System.Linq;
using CalreVik.Contracts.Constants.Licences;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    /// <summary>
    /// Identifies if user has licence access for authentication AND/OR specific modules
    /// </summary>
    public class AuthenticationRequirementFilter : IAuthorizationFilter
    {
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly Microsoft.AspNetCore.Http.IHttpContextAccessor _httpContextAccessor;
        private readonly Connectivity.Common.Enums.ExternalAuthenticationTypeEnum[] _authenticationKeys;

        /// <summary>
        /// TypeFilterAttribute supplies the key array from the attribute's Arguments and resolves
        /// the two services from dependency injection.
        /// </summary>
        public AuthenticationRequirementFilter(Connectivity.Common.Enums.ExternalAuthenticationTypeEnum[] authenticationKeys, ILicenceManagementService licenceManagementService, Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor)
        {
            _authenticationKeys = authenticationKeys;
            _licenceManagementService = licenceManagementService;
            _httpContextAccessor = httpContextAccessor;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.APPPRD00))
            {
                context.Result = new RedirectToActionResult("MissingApplicationLicence", "Licence", null);
                return;
            }
                                
            // All returns true for an empty array, so an attribute with no keys only enforces the
            // application licence check.
            if (!_authenticationKeys.All(l => _licenceManagementService.IsAuthenticationAvailable(l)))
            {
                // Only this branch clears the NavigationMenu session entry; the request path is
                // passed as origin to MissingModuleLicence.
                _httpContextAccessor.RemoveFromSession("NavigationMenu");

                var origin = context.HttpContext.Request.Path;
                context.Result = new RedirectToActionResult("MissingModuleLicence", "Licence", new { origin });
            }
        }
    }

}
