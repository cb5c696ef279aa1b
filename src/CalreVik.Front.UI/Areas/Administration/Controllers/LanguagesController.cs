/*
 * Runs the language administration page: it lists visible languages, activates a language or makes
 * it the default, disables languages, and imports or exports translation files. Import and export
 * pick their service at run time from the Autofac container, keyed by the translation type chosen
 * in the form. After a language is activated, disabled or made the default, the controller drops
 * the cached "NavigationMenu" session entry. It also starts a background task that rebuilds the
 * uncrossed temporary tables for every metadata type. Form actions report through
 * IUserNotificationManager and redirect to Index, while the grid and bulk-delete endpoints return
 * JSON.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Export;
using CalreVik.BLL.Services.Globalization.Import;
using CalreVik.BLL.Services.Languages;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.Languages;
using CalreVik.Front.UI.Areas.Administration.Models.Translations;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.Front.UI.Models.Shared.Messages;
using Autofac;
using CalreVik.Framework.DependencyInjection;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// No feature requirement is set on this class. RequireAuthentication appears per action and is
    /// absent from the grid, dropdown and export endpoints.
    /// </summary>
    [Area("Administration")]
    public class LanguagesController : CalreVikControllerBase
    {
        // --------------------------------------------------------------------------
        // --                                PRIVATE                               --
        // --------------------------------------------------------------------------
        #region Private Attributes

        private readonly ILanguageService _languageService;
        private readonly IUITranslationProvider _translationContext;
        private readonly ILanguageManagementService _languageManagementService;
        /// <summary>
        /// Performs the temporary-table rebuilds, always from a background task started by this
        /// controller.
        /// </summary>
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        private readonly IMetadataTypeService _metadataTypeService;

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the page model, with both the import and export forms filled with the visible
        /// languages and their defaults. Every error path that redisplays the page rebuilds the
        /// model from scratch, so posted input is not kept.
        /// </summary>
        private LanguageManagementViewModel LoadDefaultModel()
        {
            LanguageManagementViewModel viewModel = new LanguageManagementViewModel();
            LoadLists(viewModel.ImportModel);
            SetDefaultSettings(viewModel.ImportModel);
            LoadLists(viewModel.ExportModel);
            SetDefaultSettings(viewModel.ExportModel);
            return viewModel;
        }

        /// <summary>
        /// Used after a default-language change. Metadata type ids are collected on the request
        /// thread; the task then rebuilds tables with one metadata type per call.
        /// </summary>
        private void RefreshTemporaryTableAfterUpdateIsTranslatedForFields()
        {
            var metadataTypes = _metadataTypeService.GetAll()
                .Select(mt => mt.Id.GetValueOrThrow())
                .ToList();

            // The task is started and not awaited, so the request returns right away. Nothing in
            // this controller waits for the task or looks at its outcome.
            Task task = new Task(() =>
            {
                foreach (var metadataTypeId in metadataTypes)
                {
                    _uncrossedTableUpdateService.CreateTemporaryTablesAfterMetadataTypeCreation(new MetadataTypesParameters()
                    {
                        MetadataTypeIds = new List<long>() { metadataTypeId }
                    });
                }
            });
            task.Start();
        }

        /// <summary>
        /// Used after languages are activated (true) or disabled (false). One background call
        /// covers all metadata types and all the given language ids.
        /// </summary>
        private void RefreshTemporaryTableAfterUpdateLanguage(bool activateLanguage, List<long> languageIds)
        {
            var metadataTypeIds = _metadataTypeService.GetAll()
                .Select(mt => mt.Id.GetValueOrThrow())
                .ToList();

            var parameters = new LanguageChangesParameters()
            {
                MetadataTypeIds = metadataTypeIds,
                LanguageIds = languageIds
            };
            Task task = new Task(() =>
            {
                _uncrossedTableUpdateService.RefreshTemporaryTableAfterLanguageChanges(parameters, activateLanguage);
            });
            task.Start();
        }

        #endregion


        // --------------------------------------------------------------------------
        // --                                 PUBLIC                               --
        // --------------------------------------------------------------------------
        #region Constructor

        public LanguagesController(ILanguageService languageService,
            IUITranslationProvider translationContext,
            ILanguageManagementService languageManagementService,
            IUncrossedTableUpdateService uncrossedTableUpdateService,
            IMetadataTypeService metadataTypeService)
        {
            _languageService = languageService;
            _translationContext = translationContext;
            _languageManagementService = languageManagementService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _metadataTypeService = metadataTypeService;
        }

        #endregion

        #region Public Methods

        [RequireAuthentication]
        public IActionResult Index()
        {
            // Labels are set here because LoadDefaultModel returns a model without them. The view
            // path is given in full because the view folder is Language, not Languages.
            var viewModel = LoadDefaultModel();
            viewModel.AreaLabel = "Administration";
            viewModel.ControllerLabel = "Languages";
            viewModel.ActionLabel = "Index";
            viewModel.DisplayingHelp = true;
            viewModel.DisplayingUserProfileButton = true;
            viewModel.ActiveActionTracking = true;
            viewModel.ActionTrackingContext = "Administration";

            return View("~/Areas/Administration/Views/Language/LanguageManagement.cshtml", viewModel);
        }

        [HttpGet]
        [RequireAuthentication]
        public IActionResult LanguageAction(long id)
        {
            var viewModel = new LanguageActionViewModel();
            var languageEntity = _languageService.GetById(id, true);
            // An unknown id sends the user back to Index instead of showing an empty form.
            if (languageEntity == null)
            {
                return RedirectToAction("Index");
            }
            viewModel.Load(languageEntity);

            return View("~/Areas/Administration/Views/Language/LanguageAction.cshtml", viewModel);
        }

        /// <summary>
        /// Passes Id and the DefaultLanguage flag to ActivateLanguage. The result decides the
        /// notification and which background refresh runs, then the user is redirected to Index.
        /// </summary>
        [HttpPost]
        [RequireAuthentication]
        public IActionResult LanguageAction(LanguageActionViewModel languageActionViewModel)
        {
            UserNotification userNotification = null;
            var userNotificationManager = GetService<IUserNotificationManager>();
            // A null Id cannot be activated, so invalid input stops here with a fixed English
            // error message.
            if (!ModelState.IsValid || (languageActionViewModel.Id is null))
            {
                userNotification = new UserNotification("error", "Not possible activate language", string.Empty);
                userNotificationManager.RegisterNotification(userNotification);
                return RedirectToAction("Index");
            }

            var result = _languageManagementService.ActivateLanguage(languageActionViewModel.Id, languageActionViewModel.DefaultLanguage);

            if (result.ResultEnum == LanguageManagementServiceResultEnum.ActivateSuccess || result.ResultEnum == LanguageManagementServiceResultEnum.ChangeDefaultLanguageSuccess)
            {
                var languageEntity = _languageService.GetById(result.LanguageId.Value, false);
                var notificationText = EnumTools.GetDescription(result.ResultEnum);
                userNotification = new UserNotification("success", notificationText, languageEntity.GetLabel());
                // The cached navigation menu is removed from the session whenever activation or a
                // default change succeeds.
                ContextAccessor.RemoveFromSession("NavigationMenu");
                if (result.ResultEnum == LanguageManagementServiceResultEnum.ActivateSuccess)
                {
                    // Activation refreshes tables for this one language. A default-language change
                    // refreshes them for the fields' translated state instead. These are separate
                    // result values, so only one refresh runs per call.
                    RefreshTemporaryTableAfterUpdateLanguage(true, new List<long>() { languageActionViewModel.Id.GetValueOrThrow("Impossible to retrieve the added language ID") });
                }

                if (result.ResultEnum == LanguageManagementServiceResultEnum.ChangeDefaultLanguageSuccess)
                {
                    RefreshTemporaryTableAfterUpdateIsTranslatedForFields();
                }
            }
            else
            {
                string notificationLevel = "error";
                // A refused default change on a language that has content is reported as a
                // warning; every other failure is an error.
                if (result.ResultEnum == LanguageManagementServiceResultEnum.NotPossibleChangeDefaultLanguageWithContent)
                {
                    notificationLevel = "warn";
                }
                var notificationText = EnumTools.GetDescription(result.ResultEnum);
                userNotification = new UserNotification(notificationLevel, notificationText, string.Empty);
            }
            userNotificationManager.RegisterNotification(userNotification);

            return RedirectToAction("Index");
        }

        /// <summary>
        /// Grid data covers visible languages only, sorted by label before Kendo applies the
        /// request's paging, sorting and filtering.
        /// </summary>
        public IActionResult GetAllLanguagesForGrid([DataSourceRequest]DataSourceRequest request)
        {
            var languages = _languageService.GetAllVisible();
            var viewModelList = new List<LanguageGridViewModel>();
            foreach (var language in languages)
            {
                var viewModel = new LanguageGridViewModel();
                viewModel.Load(language);
                viewModelList.Add(viewModel);
            }

            return Json(viewModelList.OrderBy(lang => lang.Label).ToDataSourceResult(request));
        }

        /// <summary>
        /// Returns only languages whose IsVisible is false, unsorted and without Kendo processing.
        /// </summary>
        public IActionResult GetAllLanguagesForDropdown()
        {
            var languages = _languageService.GetAll().Where(l => !l.IsVisible);
            var viewModelList = new List<LanguageGridViewModel>();
            foreach (var language in languages)
            {
                var viewModel = new LanguageGridViewModel();
                viewModel.Load(language);
                viewModelList.Add(viewModel);
            }

            return Json(viewModelList);
        }

        /// <summary>
        /// Renders the same LanguageAction view used for editing, with an empty model.
        /// </summary>
        [RequireAuthentication]
        public IActionResult LanguageCreate()
        {
            var viewModel = new LanguageActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "Languages",
                ActionLabel = "LanguageCreate",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            return View("~/Areas/Administration/Views/Language/LanguageAction.cshtml", viewModel);
        }

        /// <summary>
        /// Disables each id on its own. Successes are collected into one notification, and each
        /// failure gets its own. An empty list returns an empty JSON array and starts no refresh.
        /// </summary>
        [HttpPost]
        [RequireAuthentication]
        public IActionResult LanguagesDelete(List<long> languagesId)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            string languagesDisabled = string.Empty;
            List<long> disabledLanguageIds = new List<long>();
            foreach (var languageId in languagesId)
            {
                var result = _languageManagementService.DisableLanguage(languageId);

                if (result.ResultEnum == LanguageManagementServiceResultEnum.DisableSuccess)
                {
                    var languageEntity = _languageService.GetById(result.LanguageId.Value, false);
                    // Each label is followed by "; ", so two successes labelled A and B give "A;
                    // B; ".
                    languagesDisabled += languageEntity.GetLabel() + "; ";
                    disabledLanguageIds.Add(languageId);
                    ContextAccessor.RemoveFromSession("NavigationMenu");
                }
                else if (result.ResultEnum == LanguageManagementServiceResultEnum.NotPossibleDisableDefaultLanguage)
                {
                    var languageEntity = _languageService.GetById(result.LanguageId.Value, false);
                    var notificationText = EnumTools.GetDescription(LanguageManagementServiceResultEnum.NotPossibleDisableDefaultLanguage);
                    UserNotification notification = new UserNotification("error", notificationText, languageEntity.GetLabel());
                    notifications.Add(notification);
                }
                else
                {
                    var notificationText = EnumTools.GetDescription(LanguageManagementServiceResultEnum.DisableError);
                    UserNotification notification = new UserNotification("error", notificationText, string.Empty);
                    notifications.Add(notification);
                }
            }

            if (!string.IsNullOrEmpty(languagesDisabled))
            {
                var notificationText = EnumTools.GetDescription(LanguageManagementServiceResultEnum.DisableSuccess);
                UserNotification notification = new UserNotification("success", notificationText, languagesDisabled);
                notifications.Add(notification);
                // One background refresh covers all disabled languages, and it runs only if at
                // least one was disabled.
                RefreshTemporaryTableAfterUpdateLanguage(false, disabledLanguageIds);
            }

            return Json(notifications);
        }

        /// <summary>
        /// Single-language form of LanguagesDelete. It reports through the notification manager and
        /// redirects to Index instead of returning JSON.
        /// </summary>
        [HttpPost]
        [RequireAuthentication]
        public IActionResult LanguageDelete(long id)
        {
            UserNotification notification;
            IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();

            var result = _languageManagementService.DisableLanguage(id);

            if (result.ResultEnum == LanguageManagementServiceResultEnum.DisableSuccess)
            {
                string languageLabel = string.Empty;
                var languageEntity = _languageService.GetById(result.LanguageId.Value, false);
                languageLabel = languageLabel + languageEntity.GetLabel() + "; ";
                var notificationText = EnumTools.GetDescription(LanguageManagementServiceResultEnum.DisableSuccess);
                notification = new UserNotification("success", notificationText, languageLabel);
                ContextAccessor.RemoveFromSession("NavigationMenu");
                RefreshTemporaryTableAfterUpdateLanguage(false, new List<long>() { id });
            }
            else if (result.ResultEnum == LanguageManagementServiceResultEnum.NotPossibleDisableDefaultLanguage)
            {
                var languageEntity = _languageService.GetById(result.LanguageId.Value, false);
                var notificationText = EnumTools.GetDescription(LanguageManagementServiceResultEnum.NotPossibleDisableDefaultLanguage);
                notification = new UserNotification("error", notificationText, languageEntity.GetLabel());
            }
            else
            {
                var notificationText = EnumTools.GetDescription(LanguageManagementServiceResultEnum.DisableError);
                notification = new UserNotification("error", notificationText, string.Empty);
            }

            userNotificationManager.RegisterNotification(notification);

            return RedirectToAction("Index");
        }

        /// <summary>
        /// Imports a translation file into one target language, optionally as a simulation, and
        /// shows the outcome on the ImportResult view. A validation failure or an empty file
        /// redisplays the management page with an error under "Import".
        /// </summary>
        [HttpPost]
        [RequireAuthentication]
        public IActionResult UploadFiles(TranslationImportModel inputModel)
        {
            TranslationImportResultModel displayingModel = new TranslationImportResultModel(GetService<MessageModelFactory>(), ContextAccessor);

            if (!ModelState.IsValid)
            {
                string importContent = GetTranslation("internalErrorInPost");
                ModelState.AddModelError("Import", importContent);
                var viewModel = LoadDefaultModel();
                return View("~/Areas/Administration/Views/Language/LanguageManagement.cshtml", viewModel);
            }

            try
            {
                // Retrieving the translation service corresponding on the one which had been selected
                var translationImportService = DependencyLocator.Container.ResolveKeyed<ITranslationImportService>(inputModel.TranslationTypeModel.TranslationType);

                // Apply import settings
                translationImportService.Simulate = inputModel.SimulationMode;
                // The target language comes from the posted LanguageId. GetValueOrThrow throws
                // when it is missing, and the catch below turns that into a failure result.
                translationImportService.TargetLanguage = _languageService.GetById(inputModel.LanguageId.GetValueOrThrow(), false);

                if (inputModel.File.Length > 0)
                {
                    using (var ms = new MemoryStream())
                    {
                        // The upload is copied into memory so the import service reads a
                        // MemoryFile whose MIME type is guessed from the file name.
                        inputModel.File.CopyTo(ms);
                        MemoryFile sourceFile = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileParsingSettings parsingSettings = new FileParsingSettings(true, '"', ';', true, true, false, null);

                        ImportFileResult result = translationImportService.ImportFile(sourceFile, parsingSettings);
                        // Messages are both written to the log and passed to the result view.
                        result.WriteMessagesToLog();
                        displayingModel.ImportedFile = inputModel.File.FileName;
                        displayingModel.Simulation = translationImportService.Simulate;
                        displayingModel.TargetLanguage = translationImportService.TargetLanguage.GetLabel();
                        // The displayed status is the translation of the result status name under
                        // "Generic.Status".
                        string importStatus = _translationContext.GetLabel("Generic.Status", result.Status.ToString());
                        displayingModel.SetImportResult(importStatus, result.Messages);
                    }
                }
                else
                {
                    string importContent = GetTranslation("fileIsEmpty");
                    ModelState.AddModelError("Import", importContent);
                    var viewModel = LoadDefaultModel();
                    return View("~/Areas/Administration/Views/Language/LanguageManagement.cshtml", viewModel);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a translation type with no keyed service, is logged as
                // a warning. It is then shown as a Failure status with a generic critical message,
                // still on the ImportResult view.
                Logger.Warn(ex, "Error during translation import");
                displayingModel.Status = _translationContext.GetLabel("Generic.Status", "Failure");
                displayingModel.AddMessage(Framework.ExecutionMessages.MessageLevelEnum.Error, _translationContext.GetLabel("Translations.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            return View("~/Areas/Administration/Views/Language/ImportResult.cshtml", displayingModel);
        }

        /// <summary>
        /// Builds a translation file from a reference language and a target language across all
        /// domains, and returns it as a download. On failure the management page is redisplayed
        /// with an error under "Export".
        /// </summary>
        [HttpPost]
        public IActionResult ExportFile(TranslationExportModel inputModel)
        {
            if (!ModelState.IsValid)
            {
                return RedirectToAction("Index");
            }

            // BLL service
            try
            {
                // The export service is resolved from the container by the chosen translation
                // type, the same way the import service is.
                ITranslationExportService translationExportService = DependencyLocator.Container.ResolveKeyed<ITranslationExportService>(inputModel.TranslationTypeModel.TranslationType);

                // Apply export settings
                translationExportService.ReferenceLanguage = _languageService.GetById(inputModel.ReferenceLanguageId.GetValueOrThrow(), false);
                translationExportService.TargetLanguage = _languageService.GetById(inputModel.TargetLanguageId.GetValueOrThrow(), false);
                translationExportService.ExportExistingValue = inputModel.ExportAlreadyDefinedValues;
                var domainService = GetService<IDomainService>();
                // Every domain from the domain service is exported; there is no per-domain
                // selection.
                translationExportService.DomainsToExport = domainService.GetAll().ToList();

                // Export
                var result = translationExportService.GenerateFile();
                result.WriteMessagesToLog();
                if (result.Status == ExportStatusEnum.Success)
                {
                    IMemoryFile file = result.File;
                    // The stream is rewound first; File sends from the current position, so an
                    // unrewound stream could produce an empty download.
                    file.FileContent.Position = 0;
                    return File(file.FileContent, file.FileMIMEType, file.Filename);
                }
                else
                {
                    // Service messages are joined into one string and shown as the export error.
                    var messageAdapter = new Framework.ExecutionMessages.MessageListStringAdapter(result.Messages);
                    ModelState.AddModelError("Export", messageAdapter.Adapt());
                    var viewModel = LoadDefaultModel();
                    return View("~/Areas/Administration/Views/Language/LanguageManagement.cshtml", viewModel);
                }
            }
            catch (Exception ex)
            {
                // Unexpected errors are logged, and the user sees a generic translated message
                // instead.
                Logger.Warn(ex, "Error during translation export. Please contact administrator");
                string exportContent = GetTranslation("internalErrorInExport");
                ModelState.AddModelError("Export", exportContent);
                var viewModel = LoadDefaultModel();
                return View("~/Areas/Administration/Views/Language/LanguageManagement.cshtml", viewModel);
            }
        }

        private void LoadLists(TranslationImportModel translationUploadModel)
        {
            var languages = _languageService.GetAllVisible();
            // The Select is lazy, so labels and ids are read when the view enumerates the list.
            // Option values are language ids as strings.
            translationUploadModel.Languages = languages.Select(l => new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString()));
        }

        private void SetDefaultSettings(TranslationImportModel translationImportModel)
        {
            // Import defaults are the default language as target, the "KeyedElements" type, and
            // simulation switched on.
            translationImportModel.LanguageId = _languageService.GetDefaultLanguage().Id;
            translationImportModel.TranslationTypeModel = new TranslationTypeSelectModel("KeyedElements");
            translationImportModel.SimulationMode = true;
        }

        private void LoadLists(TranslationExportModel translationExportModel)
        {
            var languages = _languageService.GetAllVisible();
            translationExportModel.Languages = languages.Select(l => new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString()));
        }

        private void SetDefaultSettings(TranslationExportModel translationExportModel)
        {
            // Export defaults set only the reference language; the target language has no default.
            translationExportModel.ReferenceLanguageId = _languageService.GetDefaultLanguage().Id;
            translationExportModel.TranslationTypeModel = new TranslationTypeSelectModel("KeyedElements");
            translationExportModel.ExportAlreadyDefinedValues = true;
        }

        private string GetTranslation(string item)
        {
            // Every label fetched here comes from the "Translations.Import" group, including the
            // export error message.
            return UITranslationProvider.GetLabel("Translations.Import", item);
        }
        #endregion


        #region Private Static Attributes

        /// <summary>
        /// Shared NLog logger for the class, used by the import and export catch blocks.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
