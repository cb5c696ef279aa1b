/*
 * Technical-area pages for signed-in users: Index renders the area's Index view, and VueJS renders
 * the view named after the action.
 */
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.BLL.MVC.Controllers;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    
    [Area("Technical")]
    [RequireAuthentication]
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
}
