/*
 * Backs the administration log viewer: LogsList renders the page, GetLogsList supplies grid rows,
 * and PreviewFile and GetLogContent show one file. The download, archive and delete actions act on
 * files chosen by path. Paths arrive URL-encoded and are decoded before being passed to
 * IApplicationLogsService, which performs all file access. Archiving a selection takes two
 * requests: BuildArchiveForSelection returns the archive name, and DownloadArchive takes that name
 * back. A FunctionalException with code 60 becomes a forbidden response or an error notification,
 * and any other code is rethrown.
 */
using System;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Services.Logs.Application;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Front.UI.Areas.Administration.Models.Logs;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.Framework.FileSystem.Types;
using System.Collections.Generic;
using System.Web;
using System.Net;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// Every action needs the Administration_Information_Logs feature, but only LogsList and
    /// PreviewFile also carry RequireAuthentication.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirementAttribute("Administration_Information_Logs")]
    public class LogViewerController : CalreVikControllerBase
    {
        private readonly IApplicationLogsService _logsService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public LogViewerController
        (
            IApplicationLogsService logsService
        ) : base()
        {
            _logsService = logsService;
        }

        /// <summary>
        /// Index never renders anything itself; it always sends the browser on to LogsList.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction("LogsList");
        }

        [RequireAuthentication]
        public IActionResult LogsList()
        {
            var model = new CalreVikViewModelBase
            {
                ControllerLabel = "LogViewer",
                ActionLabel = "LogsList",
                AreaLabel = "Administration",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            return View(model);
        }

        public IActionResult GetLogsList(
            [DataSourceRequest]DataSourceRequest request
        )
        {
            var logsGridVM = new List<LogFileGridViewModel>();
            
            // Rows are built with the translation provider and the active language's culture,
            // which is null when no language is active. They are then sorted newest first by
            // LastWriteTime before the Kendo request is applied.
            var availableLogs = _logsService.GetLogsList("Exports", true);
            foreach (var log in availableLogs)
            {
                var logGridVM = new LogFileGridViewModel(UITranslationProvider);
                logGridVM.Load(log, NavigationContextManager.ActiveLanguage?.GetAsCultureInfo());
                
                logsGridVM.Add(logGridVM);
            }

            return Json(logsGridVM.OrderByDescending(log => log.LastWriteTime).ToDataSourceResult(request));
        }

        [RequireAuthentication]
        public IActionResult PreviewFile(string filepath)
        {
            // A blank path, a null result from the service, or a code-60 failure all end in a
            // redirect to LogsList with an error notification carrying the path; only a found log
            // renders ViewLogContent.
            if (!string.IsNullOrWhiteSpace(filepath))
            {
                try
                {
                    var log = _logsService.GetLog(WebUtility.UrlDecode(filepath));
                    if (log != null)
                    {
                        // The preview model carries names and page labels only; reading the file
                        // content is left to GetLogContent.
                        var logViewModel = new LogDetailModel(ContextAccessor);
                        logViewModel.Filename = log.Name;
                        logViewModel.FullFilename = log.FullName;
                        logViewModel.ActiveActionTracking = true;
                        logViewModel.ActionTrackingContext = "Administration";
                        logViewModel.ActionLabel = "PreviewFile";
                        logViewModel.ControllerLabel = "LogViewer";
                        logViewModel.AreaLabel = "Administration";
                        logViewModel.DisplayingHelp = true;
                        logViewModel.DisplayingUserProfileButton = true;

                        return View("ViewLogContent", logViewModel);                        
                    }
                }
                catch(FunctionalException ex)
                {
                    Logger.Warn(ex, $"Exception while accessing log \"{filepath}\"");
                    // Code 60 is the only functional code turned into a user message. A bare throw
                    // rethrows every other code with its stack intact.
                    if(ex.Code == 60)
                    {
                        var message = UITranslationProvider.GetLabel("Generic.Notifications", "fileAccessForbidden");
                        return ReturnToLogsListWithError(message, filepath);
                    }
                    else 
                    {
                        throw;
                    }
                }
            }

            // This is reached when the path is blank or the service returned null for it.
            Logger.Info($"Log file \"{filepath}\" not found");
            var defaultError = UITranslationProvider.GetLabel("Generic.Notifications", "fileNotFound");
            return ReturnToLogsListWithError(defaultError, filepath);
        }

        /// <summary>
        /// Registers the message with the raw path as detail and redirects to LogsList, so preview
        /// failures never render an error page of their own.
        /// </summary>
        private IActionResult ReturnToLogsListWithError(string message, string filepath)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();
            var userNotification = new UserNotification("error", message, filepath);
            userNotificationManager.RegisterNotification(userNotification);
            return RedirectToAction("LogsList");
        }

        [HttpPost]
        public IActionResult GetLogContent(string filepath)
        {
            // Unlike PreviewFile, failures here are answered with status results: Forbid for code
            // 60, and NotFound carrying the path for a blank or unknown file.
            if (!string.IsNullOrWhiteSpace(filepath))
            {
                try
                {
                    var log = _logsService.GetLog(WebUtility.UrlDecode(filepath));
                    if (log != null)
                    {
                        var logViewModel = new LogContentModel(ContextAccessor);
                        logViewModel.Filename = log.Name;
                        logViewModel.FullFilename = log.FullName;
                        // ReadLog puts the file's content into the JSON result.
                        logViewModel.Content = _logsService.ReadLog(log);
                        return new JsonResult(logViewModel);                        
                    }
                }
                catch(FunctionalException ex)
                {
                    Logger.Warn(ex, $"Exception while accessing log \"{filepath}\"");
                    if(ex.Code == 60)
                    {
                        return Forbid();
                    }
                    else 
                    {
                        throw;
                    }
                }

                Logger.Info($"Log file \"{filepath}\" not found");
            }
            
            return NotFound(filepath);
        }

        public IActionResult DownloadFile(string filepath)
        {
            var log = _logsService.GetLog(HttpUtility.UrlDecode(filepath));
            // The memory stream is rewound to 0 before it is returned, because File sends the
            // stream from its current position.
            var logFile = log.GetAsMemoryFile("application/octet-stream", true);

            logFile.FileContent.Position = 0;
            return File(logFile.FileContent, logFile.FileMIMEType, logFile.Filename);
        }

        public IActionResult DownloadAll()
        {
            // The listing arguments (null, false) differ from the grid's call, and every path
            // returned is archived and sent as one download, rewound as in DownloadFile.
            var pathes = _logsService.GetLogsList(null, false).Select(l => l.FullName);
            var archive = _logsService.BuildArchive(pathes);
            
            var file = archive.GetAsMemoryFile("application/octet-stream", false);

            file.FileContent.Position = 0;
            return File(file.FileContent, file.FileMIMEType, file.Filename);
        }

        [HttpPost]
        public IActionResult BuildArchiveForSelection(List<string> selectedItems, [DataSourceRequest]DataSourceRequest request)
        {
            // Each selected key is decoded before archiving, and only the archive's Name is
            // returned, which DownloadArchive accepts.
            var archive = _logsService.BuildArchive(selectedItems.Select(key => WebUtility.UrlDecode(key)));
            return Json(new { archivePath = archive.Name });
        }

        public IActionResult DownloadArchive(string logArchive)
        {
            // The archive is looked up by the name that BuildArchiveForSelection returned.
            var file = _logsService.GetArchiveContent(logArchive);

            return File(file.FileContent, file.FileMIMEType, file.Filename);
        }
        
        public IActionResult DeleteSelection(List<string> selectedItems, [DataSourceRequest]DataSourceRequest request)
        {
            // Problems are recorded in ModelState rather than thrown, so ToDataSourceResult
            // carries them back to the grid as errors.
            if( selectedItems == null || !selectedItems.Any())
            {
                ModelState.AddModelError("selectedItems", "List of items is empty");
            }
            else 
            {
                try 
                {
                    _logsService.DeleteLogs(selectedItems.Select(key => WebUtility.UrlDecode(key)));
                }
                catch(Exception ex)
                {
                    Logger.Warn(ex, "Error during file deletion");
                    // Exception details go only to the log, and the client receives a generic
                    // message.
                    ModelState.AddModelError("Error", "An error occured during the deletion, please review logs for details");
                }
            }
        
            // The data is a one-element array holding the selected list itself, and ModelState
            // supplies any errors recorded above.
            return new JsonResult(new[] { selectedItems }.ToDataSourceResult(request, ModelState));
        }
    }
}
