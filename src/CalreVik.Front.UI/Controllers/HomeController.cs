/*
 * Sends any request for the site root straight to the Account LogIn action, so the home page
 * itself shows nothing.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Controllers
{
    public class HomeController : CalreVikControllerBase
    {
 
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        [AllowAnonymous]
        public IActionResult Index()
        {
            return RedirectToAction("LogIn", "Account");
        }

    }

}
