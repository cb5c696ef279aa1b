/*
 * Lets a user enter a licence key, without being signed in, when the application or a module lacks
 * a licence. Both POST actions pass the key to the licence service's upsert and branch on the
 * result enum. On success the enum's description becomes a success notification; on failure it
 * goes into TempData as an error and the form is shown again. The module flow also takes a return
 * URL and an active menu path from TempData, and redirects back only to a local URL.
 */
using CalreVik.BLL.Services.Licence;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Models.Licence;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Controllers;
public class LicenceController : CalreVikControllerBase
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly ILicenceManagementService _licenceManagementService;

    public LicenceController(ILicenceManagementService licenceManagementService)
    {
        _licenceManagementService = licenceManagementService;
    }

    [HttpGet]
    [AllowAnonymous]
    public IActionResult MissingApplicationLicence()
    {
        return View();
    }

    [HttpPost]
    [AllowAnonymous]
    public IActionResult AddApplicationLicence(MissingApplicationLicenceModel applicationLicenceModel)
    {
        var licenceManagementResult = _licenceManagementService.UpsertLicenceKey(applicationLicenceModel.LicenceKey);
        // The description is computed before branching because both the success notification and
        // the error message use it.
        var resultDescription = licenceManagementResult.ResultEnum.GetDescription();

        if (licenceManagementResult.ResultEnum == LicenceManagementServiceResultEnum.Success)
        {
            //Adding notification
            var userNotification = new UserNotification("success", resultDescription);
            // If no IUserNotificationManager is resolved, the notification is skipped and the
            // redirect still happens.
            GetService<IUserNotificationManager>()?.RegisterNotification(userNotification);

            // Home Index redirects again, to Account LogIn.
            return RedirectToAction("Index", "Home");
        }

        TempData["LicenceKeyError"] = resultDescription;

        return View("MissingApplicationLicence");
    }

    [HttpPost]
    [AllowAnonymous]
    public IActionResult AddModuleLicence(MissingApplicationLicenceModel applicationLicenceModel)
    {
        var licenceManagementResult = _licenceManagementService.UpsertLicenceKey(applicationLicenceModel.LicenceKey);
        var resultDescription = licenceManagementResult.ResultEnum.GetDescription();

        if (licenceManagementResult.ResultEnum == LicenceManagementServiceResultEnum.Success)
        {
            //Adding notification
            var userNotification = new UserNotification("success", resultDescription);
            // Clearing the NavigationMenu session entry keeps the next page from reusing a menu
            // stored before this key was accepted.
            ContextAccessor.RemoveFromSession("NavigationMenu");
            GetService<IUserNotificationManager>()?.RegisterNotification(userNotification);

            var returnUrl = TempData["ReturnUrl"]?.ToString();

            // An absolute URL to another host, or a missing value, falls back to Home Index, while
            // a path such as /Settings/Licence is followed.
            if (string.IsNullOrEmpty(returnUrl) || !Url.IsLocalUrl(returnUrl))
                return RedirectToAction("Index", "Home");

            return Redirect(returnUrl);
        }

        // Copied into ViewBag as the GET action does, so the re-rendered view gets the same menu
        // path and return URL it had before.
        ViewBag.ActiveMenuPath = TempData["ActiveMenuPath"];
        ViewBag.ReturnUrl = TempData["ReturnUrl"];
        TempData["LicenceKeyError"] = resultDescription;

        return View("MissingModuleLicence");
    }
    
    [HttpGet]
    [AllowAnonymous]
    public IActionResult MissingModuleLicence(string activeMenu, string returnUrl)
    {
        // An empty or missing activeMenu falls back to the licence settings menu path.
        ViewBag.ActiveMenuPath = !string.IsNullOrEmpty(activeMenu)? activeMenu: "Administration_Settings_Licence";
        ViewBag.ReturnUrl = returnUrl;

        return View();
    }
}
