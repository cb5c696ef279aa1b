/*
 * Sends anonymous and signed-in requests for the home page straight to the Account controller's
 * LogIn action, so no home view is rendered.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Controllers;

public class HomeController : CalreVikControllerBase
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    [AllowAnonymous]
    public IActionResult Index()
    {
        return RedirectToAction("LogIn", "Account");
    }
}
