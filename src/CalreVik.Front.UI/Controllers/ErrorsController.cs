/*
 * Renders the two error pages: one for unhandled exceptions and one for missing rights. Error
 * builds its view only when the current domain has at least one active role and otherwise
 * redirects to the login action. It reads the caught exception from the exception-handler feature,
 * logs it, and searches the inner-exception chain for a database error to show. Both actions build
 * a request id and pick the menu to highlight from returnUrl through GetErrorActiveMenu.
 * RightError also tries to describe the user, domain and roles, and logs a warning without failing
 * if that lookup throws.
 */
using System;
using System.Linq;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Models.Shared.Errors;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using NLog;

namespace CalreVik.Front.UI.Controllers
{
    public class ErrorsController : CalreVikControllerBase
    {
        #region Static members

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Fields

        private readonly IRoleService _roleService;
        private readonly UriGenerator _uriGenerator;

        #endregion

        #region Constructor

        public ErrorsController(IRoleService roleService, UriGenerator uriGenerator)
        {
            _roleService = roleService;
            _uriGenerator = uriGenerator;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Picks the menu to highlight from the return URL's second slash-separated segment. For
        /// example, "/Portal/Home" splits into "", "Portal", "Home", so "Portal" is chosen. A URL
        /// with no slash is used whole. A null URL, or an empty segment as with "/", gives
        /// PersonalSpace.
        /// </summary>
        private string GetErrorActiveMenu(string url)
        {
            if (url == null)
            {
                return "PersonalSpace";
            }
            var category = url.Contains('/') ? url.Split('/').GetValue(1).ToString() : url;
            switch (category)
            {
                case "Portal":
                    // Without the feature right, the page falls back to PersonalSpace rather than
                    // highlighting a menu the user cannot open.
                    if (!UserHasAccessToApplicationFeature("FunctionalityAccess_Portal"))
                    {
                        return "PersonalSpace";
                    }
                    return "Portal";
                case "AdvancedModule":
                    if (!UserHasAccessToApplicationFeature("FunctionalityAccess_AdvancedModule"))
                    {
                        return "PersonalSpace";
                    }
                    return "Advanced module";
                case "Administration_Custom_Association":
                    return "Administration";
                default:
                    // Any other non-empty segment is used unchanged as the menu name.
                    return !string.IsNullOrEmpty(category) ? category : "PersonalSpace";
            }
        }

        /// <summary>
        /// Route management of the the others pages
        /// </summary>
        [AllowAnonymous]
        [Route("/Errors/Error")]
        public IActionResult Error(string returnUrl, bool fromImpactAnalysis = false)
        {
            // The action allows anonymous access, so users with no active role in the current
            // domain, including anonymous callers, are sent to login instead of the error view.
            if (NavigationContextManager.ActiveRoleIdsForCurrentDomain != null && NavigationContextManager.ActiveRoleIdsForCurrentDomain.Any())
            {
                var nowUtc = DateTime.UtcNow;
                var nowUser = DataTypeConversionManager.ConvertToTimeZoneUser(nowUtc);
                // RequestId prefers the ambient Activity id and otherwise combines the trace
                // identifier with the current time in the user's time zone.
                var errorModel = new ErrorViewModel()
                {
                    RequestId = System.Diagnostics.Activity.Current?.Id ?? $"{HttpContext.TraceIdentifier} at {nowUser:G}",
                    Authentication = HttpContext.User?.Identity.Name,
                    ActiveMenuPath = GetErrorActiveMenu(returnUrl)
                };
                // This feature is present only when the exception-handler middleware re-executed
                // the request here. On direct navigation it is null, and Details stays null.
                var exceptionHandlerPathFeature = HttpContext.Features.Get<IExceptionHandlerPathFeature>();
                if (exceptionHandlerPathFeature != null)
                {
                    Logger.Error(exceptionHandlerPathFeature.Error, $"Unhandled global error caught in ErrorsController/Error for path {exceptionHandlerPathFeature.Path}");
                    errorModel.Details = GetSpecificMessage(exceptionHandlerPathFeature.Error);
                }
                errorModel.FromImpactAnalysis = fromImpactAnalysis;
                return View(errorModel);
            }
            return RedirectToAction("Login", "Account");
        }

        /// <summary>
        /// Walks the InnerException chain and returns a database message at the first SqlException
        /// found, with its error number. If none is found it returns null, so other exceptions show
        /// no specific details.
        /// </summary>
        private string GetSpecificMessage(Exception exception)
        {
            while (exception != null)
            {
                switch (exception)
                {
                    case SqlException sqlException:
                        return $"An error occured while accessing the database. Please verify if it's properly configured and available. Exact error number : {sqlException.Number}. See logs for more details.";
                    default:
                        exception = exception.InnerException;
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Route management of the right missing
        /// </summary>
        public IActionResult RightError(string returnUrl)
        {
            string navigationContext = null;
            try
            {
                // Select is deferred, so each role label is looked up only when string.Join
                // enumerates it inside the try, and a failing lookup is caught below.
                var rolesLabels = NavigationContextManager.ActiveRoleIdsForCurrentDomain?.Select(r => _roleService.GetById(r).GetLabel());
                if (NavigationContextManager.User != null && NavigationContextManager.ActiveDomain != null)
                {
                    navigationContext =  $"User {NavigationContextManager.User?.FirstName} {NavigationContextManager.User?.LastName} browsing domain {NavigationContextManager.ActiveDomain?.GetLabel(null)} with roles {string.Join(", ", rolesLabels)}";
                }
            }
            catch (Exception e)
            {
                // The context text is optional: on failure navigationContext stays null and the
                // page still renders.
                Logger.Warn(e, "Unable to extract current authentication context infos.");
            }
            var nowUtc = DateTime.UtcNow;
            var nowUser = DataTypeConversionManager.ConvertToTimeZoneUser(nowUtc);
            // HomePageUrl targets Home/Index with an empty area, so the link resolves outside any
            // area.
            var errorModel = new RightErrorViewModel()
            {
                ReturnUrl = returnUrl,
                RequestId = System.Diagnostics.Activity.Current?.Id ?? $"{HttpContext.TraceIdentifier} at {nowUser:G}",
                Authentication = HttpContext.User?.Identity.Name,
                NavigationContext = navigationContext,
                ActiveMenuPath = GetErrorActiveMenu(returnUrl),
                HomePageUrl = _uriGenerator.GetUriByAction(nameof(HomeController.Index), "Home", new { area = "" })
            };
            
            return View(errorModel);
        }

        #endregion
    }
}
