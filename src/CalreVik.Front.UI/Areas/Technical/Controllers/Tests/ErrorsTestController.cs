/*
 * Development-only page whose actions fail on purpose so that error handling can be observed: one
 * throws at runtime, and two require a feature or a claim named as not existing.
 */
using System;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.Tests
{
    [Area("Technical")]
    [RequireAuthentication]
    [FeatureRequirement("Development")]
    public class ErrorsTestController: CalreVikControllerBase
    {
        public IActionResult Index()
        {
            return View();
        }

        public IActionResult RaiseTestError()
        {
            // Dividing by a local rather than a literal zero keeps the division from being
            // rejected at build time, so it throws DivideByZeroException on each request.
            var zero = 0;
            ViewData["Message"] = 1 / zero;
            return View("Index");
        }

        [FeatureRequirement("Non existing feature")]
        public IActionResult RaiseRightByFeatureError()
        {
            return View("Index");
        }
        [ClaimRequirement("Non existing claim", "Whatever")]
        public IActionResult RaiseRightByClaimError()
        {
            return View("Index");
        }
    }
}
