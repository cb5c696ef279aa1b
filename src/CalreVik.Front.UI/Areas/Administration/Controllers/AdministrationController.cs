/*
 * Serves the Administration area landing page: its one action renders the Index view without a
 * model.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using CalreVik.Front.UI.Controllers;
using Microsoft.AspNetCore.Authorization;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    public class AdministrationController : Controller
    {      

        public AdministrationController()
        {                    
        }

        public IActionResult Index()
        {
            // The view name is explicit, so renaming the action leaves it unchanged.
            return View("Index");
        }
    }
}
