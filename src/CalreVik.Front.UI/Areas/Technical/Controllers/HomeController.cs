/*
 * Renders the Technical area's pages for authenticated users: Index uses the view named Index, and
 * VueJS uses the view matching its action name.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers;

[Area("Technical")]
[RequireAuthentication()]
public class HomeController : CalreVikControllerBase
{
    public IActionResult Index()
    {
        return View("Index");
    }

    public IActionResult VueJS()
    {
        return View();
    }
}
