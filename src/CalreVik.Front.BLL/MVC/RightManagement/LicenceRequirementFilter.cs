/*
 * Authorization filter that requires the base application licence and then every listed licence
 * module. A missing application licence redirects to Licence/MissingApplicationLicence and stops
 * there. A missing listed module clears the cached navigation menu from session and redirects to
 * Licence/MissingModuleLicence with the current path. It works like
 * AuthenticationRequirementFilter but checks modules through IsModuleAvailable rather than
 * authentication types.
 */
using CalreVik.BLL.Services.Licence;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using CalreVik.Contracts.Constants.Licences;
using System.Linq;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class LicenceRequirementFilter : IAuthorizationFilter
    {
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly LicenceModuleCode[] _licenceModules;

        public LicenceRequirementFilter(LicenceModuleCode[] licenceModules, ILicenceManagementService licenceManagementService, IHttpContextAccessor httpContextAccessor)
        {
            _licenceModules = licenceModules;
            _licenceManagementService = licenceManagementService;
            _httpContextAccessor = httpContextAccessor;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.APPL))
            {
                context.Result = new RedirectToActionResult("MissingApplicationLicence", "Licence", new { area = "", returnUrl = string.Empty });
                return;
            }

            // With no modules listed, All is true and only the application licence matters;
            // listing APPL again just repeats that check.
            if (!_licenceModules.All(l => _licenceManagementService.IsModuleAvailable(l)))
            {
                //Clear navigation menu
                _httpContextAccessor.RemoveFromSession("NavigationMenu");

                var currentRequestPath = context.HttpContext.Request.Path;
                context.Result = new RedirectToActionResult("MissingModuleLicence", "Licence", new { area = "", returnUrl = "", requestPath = currentRequestPath, confirmModus = string.Empty });
            }
        }
    }
}
