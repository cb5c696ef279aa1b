/*
 * Backs a Kendo grid selection demo over a fixed in-memory list and sends exports from the client
 * back as file downloads.
 */
using System;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Technical.Models;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.UI.Controllers;
using System.Collections.Generic;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.Net.Http.Headers;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [RequireAuthentication]
    [Area("Technical")]
    public class TelerikSelectionController : Controller
    {
        /// <summary>
        /// Two fixed rows, built again with each controller instance; nothing writes to them.
        /// </summary>
        private readonly List<TelerikExportViewModel> _telerikExportList = new List<TelerikExportViewModel>
        {
            new TelerikExportViewModel(1, "test1", "test1"), new TelerikExportViewModel(2, "test2", "test2")
        };

        public TelerikSelectionController()
        {
        }

        public IActionResult Index()
        {
            return RedirectToAction("SelectionInList");
        }

        public IActionResult SelectionInList() => View();

        public IActionResult GetAllTelerikExport([DataSourceRequest] DataSourceRequest request)
        {
            // ToDataSourceResult applies the paging, sorting, filtering and grouping in the grid's
            // request to the list before it is serialised.
            return Json(_telerikExportList.ToDataSourceResult(request));
        }

        [HttpPost]
        public ActionResult Export_Save(string contentType, string base64, string fileName)
        {
            // Convert.FromBase64String throws FormatException when base64 is not valid Base64,
            // before any header is set.
            var fileContents = Convert.FromBase64String(base64);

            Response.Headers[HeaderNames.XContentTypeOptions] = "nosniff";
            if (string.IsNullOrEmpty(fileName))
            {
                // Without a name the response is still marked as a download; with a name, File
                // sets Content-Disposition with that file name.
                Response.Headers[HeaderNames.ContentDisposition] = "attachment";
                return File(fileContents, contentType);
            }

            return File(fileContents, contentType, fileName);
        }
    }
}
