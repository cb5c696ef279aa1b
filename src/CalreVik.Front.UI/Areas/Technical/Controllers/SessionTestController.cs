/*
 * Tests a session round trip for signed-in users. SetSession stores the posted
 * SessionTestViewModel under one fixed key and redirects, and DisplaySession reads it back from
 * that same key and shows it.
 */
using Microsoft.AspNetCore.Http;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Technical.Models.Sessions;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [Area("Technical")]
    [RequireAuthentication]
    public class SessionTestController : CalreVikControllerBase
    {
        private const string SessionKey = "SessionTest";

        public IActionResult Index()
        {
            return View("SetSession");
        }

        public IActionResult SetSession(SessionTestViewModel model)
        {
            if (model == null)
            {
                throw new Exception("null model received");
            }

            ContextAccessor.SetElementInSession(SessionKey, model);
            return RedirectToAction("DisplaySession");
        }

        public IActionResult DisplaySession()
        {
            // If nothing is stored under the key, this throws instead of showing an empty page,
            // for example when SetSession was never called in this session.
            SessionTestViewModel model = ContextAccessor.GetElementInSession<SessionTestViewModel>(SessionKey);
            if (model == null)
            {
                throw new Exception("Unable to retrieve model from session");
            }
            return View(model);
        }
    }
}
