/*
 * Serves the translation pages of the technical area and JSON rows for two translation views, one
 * for UI labels and one for entity translations, each read in full from its service. Demo shows
 * one label fetched through the base class's UITranslationProvider.
 */
using System;
using System.Linq;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [RequireAuthentication]
    [Area("Technical")]
    public class TranslationController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IViewTranslationUIService _viewTranslationUIService;
        private readonly IViewTranslationEntitiesService _viewTranslationEntitiesService;

        public TranslationController(IViewTranslationUIService viewTranslationUIService, IViewTranslationEntitiesService viewTranslationEntitiesService)
        {
            _viewTranslationUIService = viewTranslationUIService;
            _viewTranslationEntitiesService = viewTranslationEntitiesService;
        }

        public IActionResult Index()
        {
            return View();
        }

        public IActionResult Demo()
        {
            // The label reaches the view through ViewData under TestTranslation.
            ViewData["TestTranslation"] = UITranslationProvider.GetLabel("UI.LoginPage",
                "MessageWelcomeLogin");

            return View();
        }

        #region UI_Translation
        public IActionResult ViewTranslationsUI()
        {
            // The view is named because its file name differs from the action name.
            return View("TranslationListUI");
        }

        public IActionResult GetRowsTranslationViewUI()
        {
            // Reads the whole view into a list, so Total is exactly the number of rows returned;
            // no paging or filtering is applied.
            var listTranslationsUI = _viewTranslationUIService.GetAll().ToList();

            return new JsonResult(new
            {
                Total = listTranslationsUI.Count,
                Rows = listTranslationsUI
            });
        }
        #endregion

        #region Entities_Translation
        public IActionResult ViewTranslationsEntities()
        {
            return View("TranslationListEntities");
        }

        public IActionResult GetRowsTranslationViewEntities()
        {
            // Same shape as the UI rows: Total equals the length of Rows.
            var listTranslationsEntities = _viewTranslationEntitiesService.GetAll().ToList();

            return new JsonResult(new
            {
                Total = listTranslationsEntities.Count,
                Rows = listTranslationsEntities
            });
        }
        #endregion
    }
}
