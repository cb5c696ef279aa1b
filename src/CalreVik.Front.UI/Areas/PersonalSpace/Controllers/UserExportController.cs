/*
 * Serves the personal export page and the JSON data behind its grid and state filter. Index
 * renders the page shell. GetAllUserExport takes the acting user's export files newest first and
 * reads the list of export log paths once. It then passes each file, the shared services and the
 * log paths to UserExportGridViewModel.Load, which builds the row. A row that fails to load is
 * logged and left out, so one bad record does not empty the grid. GetStateFilter turns every
 * ExportStateEnum value into a translated option for the grid's state filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Export;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Export;
using CalreVik.BLL.Services.Logs.Application;
using CalreVik.Front.BLL.Export;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Controllers
{
    [Area("PersonalSpace")]
    [RequireAuthentication]
    public class UserExportController : CalreVikControllerBase
    {
        /// <summary>
        /// One static logger shared by all requests; it records rows that fail to load and failures
        /// of the whole grid read.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IExportFileService _exportFileService;
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly ITagService _tagService;
        private readonly IDomainService _domainService;
        private readonly IApplicationLogsService _applicationLogsService;
        private readonly IExportFilePathService _exportFilePathService;
        private readonly IUrlHelper _urlHelper;

        /// <summary>
        /// Every dependency comes in through the constructor and is stored as given; apart from the
        /// translation provider used by GetStateFilter, they are only passed through to each grid
        /// row's Load.
        /// </summary>
        public UserExportController(IExportFileService exportFileService, IUITranslationProvider uITranslationProvider, IMetadataTypeService metadataTypeService,
            IMetadataInstanceService metadataInstanceService, ITagService tagService, IDomainService domainService,
            IApplicationLogsService applicationLogsService,
            IExportFilePathService exportFilePathService,
            IUrlHelper urlHelper)
        {
            _exportFileService = exportFileService;
            _uiTranslationProvider = uITranslationProvider;
            _metadataTypeService = metadataTypeService;
            _metadataInstanceService = metadataInstanceService;
            _tagService = tagService;
            _domainService = domainService;
            _applicationLogsService = applicationLogsService;
            _exportFilePathService = exportFilePathService;
            _urlHelper = urlHelper;
        }

        public IActionResult Index()
        {
            // The same MenuKey string is also set on each grid row in Load.
            UserExportViewModel model = new UserExportViewModel(ContextAccessor);
            model.MenuKey = "PersonalSpace_Export";

            return View(model);
        }

        /// <summary>
        /// Grid read endpoint: the DataSourceRequest carries the grid's paging, sorting and
        /// filtering, which ToDataSourceResult applies to the in-memory row list once every row is
        /// built.
        /// </summary>
        public IActionResult GetAllUserExport([DataSourceRequest] DataSourceRequest request)
        {
            try
            {
                // Throws when no acting user can be resolved; the outer catch then logs the
                // exception and the action returns null instead of JSON.
                var userId = this.NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
                var exportFiles = _exportFileService.GetByUserId(userId).OrderByDescending(e => e.CreationTime);
                // Log paths are read once for the whole list rather than once per row; Load pairs
                // each export with a log by file name without extension.
                var logFiles = _applicationLogsService.GetLogsList("Exports").Select(f => f.FullName).ToList();
                List<UserExportGridViewModel> modelData = new List<UserExportGridViewModel>();
                foreach (var exportFile in exportFiles)
                {
                    // Per-row guard: an unknown entity or context key, or a missing id, throws
                    // inside Load and only drops that row, with its id in the log message.
                    try
                    {
                        var viewModel = new UserExportGridViewModel();
                        viewModel.Load(exportFile, _uiTranslationProvider, _metadataTypeService, _metadataInstanceService, _tagService, _domainService, _exportFilePathService, _urlHelper, ExportServiceBase, logFiles);
                        modelData.Add(viewModel);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Error occurred while loading the export file - Id : {exportFile.Id} - Message : {e.Message}");
                    }
                }
                return Json(modelData.ToDataSourceResult(request));
            }
            catch (Exception e)
            {
                // Any other failure, such as the acting user lookup, ends up here.
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Each option's Value is the enum name, the same string each row stores in State, so the
        /// filter compares names; the label key is the name plus StateLabel, e.g. Exported gives
        /// ExportedStateLabel.
        /// </summary>
        public IActionResult GetStateFilter()
        {
            var list = new List<SelectListItem>();
            foreach (ExportStateEnum state in Enum.GetValues(typeof(ExportStateEnum)))
            {
                var item = new SelectListItem()
                {
                    Value = state.ToString(),
                    Text = _uiTranslationProvider.GetLabel("UIPersonalSpaceUserExport", state.ToString() + "StateLabel")
                };
                list.Add(item);
            }
            return Json(list);
        }
    }
}
