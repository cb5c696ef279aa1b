using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.Front.BLL.Export;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Controllers
{
    using CalreVik.BLL.Core.Services.Abstractions.Export;
    using CalreVik.BLL.Services.Logs.Application;
    using CalreVik.BLL.Services.Logs.Common;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.Framework.Extensions;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.Framework.Export;

    /// <summary>
    /// Controller responsible for handling user export actions in the personal space.
    /// </summary>
    [Area("PersonalSpace")]
    [RequireAuthentication]
    public class UserExportController : CalreVikControllerBase
    {
        /// <summary>
        /// The logger for this class.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The service for managing export files.
        /// </summary>
        private readonly IExportFileService _exportFileService;

        /// <summary>
        /// The service for translating UI elements.
        /// </summary>
        private readonly IUITranslationProvider _uiTranslationProvider;

        /// <summary>
        /// The service for managing metadata types.
        /// </summary>
        private readonly IMetadataTypeService _metadataTypeService;

        /// <summary>
        /// The service for managing metadata instances.
        /// </summary>
        private readonly IMetadataInstanceService _metadataInstanceService;
      
        /// <summary>
        /// The service for managing tags.
        /// </summary>
        private readonly ITagService _tagService;

        /// <summary>
        /// The service for managing domains.
        /// </summary>
        private readonly IDomainService _domainService;

        /// <summary>
        /// The service for managing application logs.
        /// </summary>
        private readonly IApplicationLogsService _applicationLogsService;

        /// <summary>
        /// The service for managing export file paths.
        /// </summary>
        private readonly IExportFilePathService _exportFilePathService;

        /// <summary>
        /// The URL helper for generating URLs.
        /// </summary>
        private readonly IUrlHelper _urlHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserExportController"/> class.
        /// </summary>
        /// <param name="exportFileService">The service for managing export files.</param>
        /// <param name="uITranslationProvider">The service for translating UI elements.</param>
        /// <param name="metadataTypeService">The service for managing metadata types.</param>
        /// <param name="metadataInstanceService">The service for managing metadata instances.</param>
        /// <param name="tagService">The service for managing tags.</param>
        /// <param name="domainService">The service for managing domains.</param>
        /// <param name="applicationLogsService">The service for managing application logs.</param>
        /// <param name="exportFilePathService">The service for managing export file paths.</param>
        /// <param name="urlHelper">The URL helper for generating URLs.</param>
        public UserExportController(
            IExportFileService exportFileService, 
            IUITranslationProvider uITranslationProvider,
            IMetadataTypeService metadataTypeService,
            IMetadataInstanceService metadataInstanceService,
            ITagService tagService,
            IDomainService domainService,
            IApplicationLogsService applicationLogsService,
            IExportFilePathService exportFilePathService,
            IUrlHelper urlHelper)
        {
            this._exportFileService = exportFileService;
            this._uiTranslationProvider = uITranslationProvider;
            this._metadataTypeService = metadataTypeService;
            this._metadataInstanceService = metadataInstanceService;
            this._tagService = tagService;
            this._domainService = domainService;
            this._applicationLogsService = applicationLogsService;
            this._exportFilePathService = exportFilePathService;
            this._urlHelper = urlHelper;
        }

        /// <summary>
        /// View for user export view.
        /// </summary>
        public IActionResult Index()
        {
            // Menu key must match the one set on each grid row.
            var vm = new UserExportViewModel();
            vm.MenuKey = "PersonalSpace_Export";
            return View(vm);
        }

        /// <summary>
        /// Retrieves all export files for the current user.
        /// </summary>
        /// <param name="request">The data source request.</param>
        public IActionResult GetAllUserExport([DataSourceRequest] DataSourceRequest request)
        {
            try
            {
                var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
                // Newest exports first; the Kendo request may still re-sort.
                var exports = _exportFileService.GetByUserId(userId).OrderByDescending(e => e.CreationTime);
                // The log list is read once and shared by all rows instead of per export.
                var logs = this._applicationLogsService.GetLogsList("Exports").Select(f => f.FullName).ToList();
                var userExportGridViewModels = new List<UserExportGridViewModel>();

                foreach (var ep in exports)
                {
                    try
                    {
                        var userExportGridViewModel = new UserExportGridViewModel();
                        userExportGridViewModel.Load(ep, _uiTranslationProvider, _metadataTypeService, _metadataInstanceService, _tagService, _domainService, this._exportFilePathService , this._urlHelper, logs);

                        userExportGridViewModels.Add(userExportGridViewModel);
                    }
                    catch (Exception ex)
                    {
                        // A row that fails to load, e.g. an unknown context key, is logged and
                        // left out.
                        Logger.Error($"Error occurred while loading the export file - Id : {ep.Id} - Message : {ex.Message}");
                    }
                }

                return Json(userExportGridViewModels.ToDataSourceResult(request));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any other failure yields a null result instead of a grid response.
                return null;
            }
        }

        public IActionResult GetStateFilter()
        {
            var taggedLabels = new List<SelectListItem>();
            // Offers every ExportStateEnum value; the value is the enum name, matching the State
            // string on grid rows.
            var exportStates = Enum.GetValues(typeof(ExportStateEnum));

            foreach (var exportState in exportStates)
            {
                SelectListItem item = new SelectListItem()
                {
                    Value = exportState.ToString(),
                    Text = _uiTranslationProvider.GetLabel("UIPersonalSpaceUserExport", exportState.ToString() + "StateLabel"),
                };

                taggedLabels.Add(item);
            }

            return Json(taggedLabels);
        }
    }
}
