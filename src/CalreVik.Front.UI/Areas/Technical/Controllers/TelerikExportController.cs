/*
 * Demonstrates Kendo grid export to Excel and PDF over a fixed two-row list. Index redirects to
 * the Excel page, GetAllTelerikExport feeds the grid, and Export_Save sends client-generated file
 * content back as a download.
 */
using System;
using System.Collections.Generic;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.UI.Areas.Technical.Models;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [Area("technical")]
    [RequireAuthentication]
    public class TelerikExportController : Controller
    {
        /// <summary>
        /// The list is an instance field, so it is rebuilt with each new controller instance.
        /// </summary>
        private readonly List<TelerikExportViewModel> _telerikExportList = new List<TelerikExportViewModel>
        {
            new TelerikExportViewModel(1, "test1", "test1"),
            new TelerikExportViewModel(2, "test2", "test2")
        };
        public IActionResult Index()
        {
            return RedirectToAction("ExportExcelList");
        }

        public IActionResult ExportExcelList()
        {
            return View();
        }

        public IActionResult ExportPdfList()
        {
            return View();
        }
        
        public IActionResult GetAllTelerikExport([DataSourceRequest] DataSourceRequest request)
        {
            return Json(_telerikExportList.ToDataSourceResult(request));
        }

        [HttpPost]
        public ActionResult Export_Save(string contentType, string base64, string fileName)
        {
            // The client posts the file as base64 text, and the decoded bytes are returned with
            // the posted content type and file name; Convert.FromBase64String throws on text that
            // is not valid base64.
            var fileContents = Convert.FromBase64String(base64);
            return File(fileContents, contentType, fileName);
        }

       
    }
}
