/*
 * Lets an anonymous user submit an application or module licence key when one is missing. Both
 * post actions store the key through the same licence management service and use the description
 * of the result enum as the user message. Application licences go to Home on success. Module
 * licences also clear the session's navigation menu and return to the URL that TempData carries.
 * Any other result shows the matching "missing" view again, with the error placed in TempData.
 */
using CalreVik.BLL.Services.Licence;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Models.Licence;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Controllers
{
    public class LicenceController : CalreVikControllerBase
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly ILicenceManagementService _licenceManagementService;
        public LicenceController(ILicenceManagementService licenceManagementService) : base()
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

            // The same upsert call serves both application and module keys; only the handling
            // after it differs.
            LicenceManagementServiceResult res =
                 _licenceManagementService.UpsertLicenceKey(applicationLicenceModel.LicenceKey);

            // The message comes from the result enum's description, so success and error texts are
            // whatever each enum member describes.
            string Message = res.ResultEnum.GetDescription();

            // Only AddSuccess counts as success; every other result value falls into the error
            // branch.
            if (res.ResultEnum == LicenceManagementServiceResultEnum.AddSuccess)
            {
                UserNotification notification = new UserNotification("success", Message);
                GetService<IUserNotificationManager>()?.RegisterNotification(notification);
                return RedirectToAction("Index", "Home");
            }
            else
            {
                TempData["LicenceKeyError"] = Message;

                return View("MissingApplicationLicence");
            }
        }

        [HttpPost]
        [AllowAnonymous]
        public IActionResult AddModuleLicence(MissingApplicationLicenceModel applicationLicenceModel)
        {

            LicenceManagementServiceResult res =
                 _licenceManagementService.UpsertLicenceKey(applicationLicenceModel.LicenceKey);

            string Message = res.ResultEnum.GetDescription();

            if (res.ResultEnum == LicenceManagementServiceResultEnum.AddSuccess)
            {
                UserNotification notification = new UserNotification("success", Message);
                // The session's NavigationMenu entry is removed after a module licence is added,
                // so a menu stored before the licence is not reused.
                ContextAccessor.RemoveFromSession("NavigationMenu");
                GetService<IUserNotificationManager>()?.RegisterNotification(notification);
                // ReturnUrl is expected in TempData from an earlier request. An empty or missing
                // value falls back to Home.
                string returnUrl = TempData["ReturnUrl"]?.ToString();

                if (string.IsNullOrEmpty(returnUrl))
                {
                    return RedirectToAction("Index", "Home");

                }
                else
                {
                    return Redirect(TempData["ReturnUrl"]?.ToString());
                }
            }
            else
            {
                // The active menu path and return URL are copied from TempData into ViewBag, so
                // the redisplayed form keeps the same navigation context after a failed key.
                ViewBag.ActiveMenuPath = TempData["ActiveMenuPath"];
                ViewBag.ReturnUrl = TempData["ReturnUrl"];
                TempData["LicenceKeyError"] = Message;

                return View("MissingModuleLicence");
            }
        }

        [HttpGet]
        [AllowAnonymous]
        public IActionResult MissingModuleLicence(string activeMenu,string returnUrl)
        {
            // With no activeMenu supplied, the licence administration settings menu path is used
            // as the default.
            ViewBag.ActiveMenuPath = !string.IsNullOrEmpty(activeMenu) ? activeMenu : "Administration_Settings_Licence";
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }


    }
}
