/*
 * Runs a CSV metadata import from the web UI in three steps. Import shows the form once the
 * connectivity licence check passes. ReadFiles saves the upload under a new subfolder of the temp
 * import folder and parses it, so the user can map the columns. UploadFiles then either checks the
 * saved path and the required mappings or, with auto-mapping, saves a new upload, and starts the
 * import on a background task. The steps pass state through the view model's PathFileTemp and
 * through properties that CopyToService sets on MetadataCsvImportService, which must be filled
 * before ReadFile or ImportFile runs. The background run records a schedule and an execution
 * history, imports the file, saves statistics and emails the result if there is one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Front.UI.Models.Shared.Messages;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Controller dedicated to CSV metadata files import
    /// </summary>
    [Area("Import")]
    [FeatureRequirement("Csv_Metadata")]
    [LicenceRequirement(LicenceModuleCode.MV007)]
    public class MetadataCsvImportController : MetadataImportController
    {
        /// <summary>
        /// One static logger shared by all instances, including the background import task.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public MetadataCsvImportController() : base() { }

        /// <summary>
        /// Default action for this controller is to display the import page
        /// </summary>
        public IActionResult Index()
        {
            // Sends every request to Import, so the licence check there cannot be skipped.
            return RedirectToAction("Import");
        }

        /// <summary>
        /// Shows the import screen
        /// </summary>
        /// <returns></returns>
        [RequireAuthentication]
        public IActionResult Import()
        {
            // Uses the same "Csv_Metadata" key as GetScheduleTechnologyKey. If it returns false,
            // the user goes to the missing-licence page with a link to create a scheduled CSV
            // import instead.
            var areMoreModulesAvailable = LicenceManagementService.IsConnectivityAvailable("Csv_Metadata");
            var shortUrlImport = "Import_CSV";
            if(!areMoreModulesAvailable)
            {
                var urlSchedule = Url.Action(nameof(ScheduleController.CreateScheduleImportByCategory), "Schedule",
                                    new { technologyName = "Csv", areaName = "Import" });
                return RedirectToAction("MissingModuleLicence", "Licence", new { urlKey = shortUrlImport, urlSchedule = urlSchedule});
            }
            // Navigation and tracking flags for the shared import layout. ReadFiles sets the same
            // labels again on every post.
            var viewModel = new ImportFileViewModel(ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "MetadataCsvImport",
                ActionLabel = "Import",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };

            // Fills the view model's mapping and language data. SetDefaultSettings runs
            // afterwards, on the loaded model.
            ImportCsvModelService.LoadModel(viewModel, CsvImportTypeEnum.Metadata, loadColumnMapping: true, loadLanguage: true);

            //set Default Settings in inputViewModel
            ImportCsvModelService.SetDefaultSettings(viewModel);

            return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", viewModel);
        }


        /// <summary>
        /// Upload the file with headers and the first row and display the columns and data
        /// </summary>
        /// <param name="inputModel"></param>
        /// <returns></returns>
        [HttpPost]
        public IActionResult ReadFiles(ImportFileViewModel inputModel)
        {
            // This result model is only rendered when an exception is caught or when the uploaded
            // file is empty. In the empty case it is rendered with no status or message.
            var importResult = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor);

            inputModel.AreaLabel = "Import";
            inputModel.ControllerLabel = "MetadataCsvImport";
            inputModel.ActionLabel = "Import";
            inputModel.DisplayingHelp = true;
            inputModel.DisplayingUserProfileButton = true;

            // Every path that re-renders Import.cshtml first calls LoadModel again so the view
            // gets its mapping and language data back.
            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, loadColumnMapping: true, loadLanguage: true);
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }

            // The file is mandatory
            if (inputModel.File == null)
            {
                ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, loadColumnMapping: true, loadLanguage: true);

                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }

            try
            {
                // Gives the import service the selected metadata type, language, domain and rights
                // before parsing. GetValueOrThrow throws when MetadataTypeId or LanguageId is
                // missing, which ends in the generic failure view below.
                CopyToService(inputModel);
                if (inputModel.File != null && inputModel.File.Length > 0)
                {
                    using (var stream = new MemoryStream())
                    {
                        inputModel.File.CopyTo(stream);
                        // FileInfo.Name keeps only the last path segment of the client file name,
                        // for example "reports/meta.csv" becomes "meta.csv".
                        var filename = new FileInfo(inputModel.File.FileName).Name;
                        // Builds web root + TempImport + a 32-hex-digit GUID folder + file name,
                        // so two uploads never share a folder. The plain string concatenation must
                        // match the one in IsInTempImportFolder.
                        var destinationPath = HostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, Guid.NewGuid().ToString("N"), filename);
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));

                        var fileUploaded = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), stream);
                        FileManager.SaveToDisk(fileUploaded, destinationPath);
                        // The saved path travels back through the form, and UploadFiles reads the
                        // file from it in the manual-mapping path.
                        inputModel.PathFileTemp = destinationPath;
                        var settings = GenerateFileParsing(inputModel);
                        var readResult = MetadataCsvImportService.ReadFile(fileUploaded, settings);

                        // if the read of the file is correct, we show infos, otherwise we stay on the same page
                        if (AnalyseReadFileResult(readResult, inputModel) == ImportStatusEnum.Incorrect)
                        {
                            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, loadColumnMapping: true, loadLanguage: true);
                            return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                        }

                        var statusLabel = UITranslationProvider.GetLabel("Generic.Status", readResult.Status.ToString());
                        // Each parsed column becomes a view column with its header, sample data
                        // and index. The index is what the user's mapping refers to.
                        readResult.Columns.ForEach(e => inputModel.Columns.Add(new ImportFilesColumnsViewModel { Header = e.Header, ColumnsData = e.Data, ColumnsIndex = e.ColumnIndex }));

                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, loadColumnMapping: true, loadLanguage: true);
                        // Resolves display labels for the choices that are now locked. LanguageId
                        // and MetadataTypeId were already checked by CopyToService, so these
                        // throws only repeat that check.
                        inputModel.LabelLanguageSelected = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow("Impossible to retrieve the languageId selected"))
                            .GetLabel();
                        inputModel.LabelMetadataTypeSelected = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow()).GetLabel();
                        inputModel.MetadataTypeAncestryLabelSelected = ImportCsvModelService.LoadingSelectedAncestryLabel(inputModel);
                        inputModel.FileName = inputModel.File?.FileName;
                        // Locks the form and sets ActionLabel to ReadFiles, so the same view
                        // renders as the read-only mapping step.
                        inputModel.DisableAllElements = true;
                        inputModel.ActionLabel = $"{nameof(ReadFiles)}";
                        return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exception details go only to the log. The user sees a Failure status and one
                // translated generic error.
                Logger.Warn(ex, "Error during metadata import");
                importResult.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                importResult.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            return View("~/Areas/Import/Views/MetadataCsvImport/ImportResult.cshtml", importResult);
        }


        /// <summary>
        /// Import the file with mapping defined by the user in the previous tab
        /// </summary>
        /// <param name="inputModel"></param>
        /// <returns></returns>
        [HttpPost]
        public IActionResult UploadFiles(ImportFileViewModel inputModel)
        {
            // Shown after the import has been launched, or after a launch failure.
            var importResult = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor)
            {
                DisplayingUserProfileButton = true
            };

            // Check fields
            if (!ModelState.IsValid)
            {
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }

            try
            {
                // Manual mapping reuses the file ReadFiles saved. Auto-mapping takes a fresh
                // upload directly, with no parsing step.
                if (!inputModel.AutoMapping)
                {
                    // PathFileTemp comes back from the form. It must resolve inside the temp
                    // import folder before it is used or deleted.
                    if (!IsInTempImportFolder(inputModel.PathFileTemp))
                    {
                        throw new InvalidOperationException("The file to import is not located in the temporary import folder");
                    }

                    // On vérifie que tous les champs obligatoires soient renseignés
                    var fieldsMissing = FieldMandatoryMissingMetadata(inputModel);
                    // When required fields are unmapped, the saved temp file is deleted, so the
                    // user has to upload again through ReadFiles.
                    if (fieldsMissing.Any())
                    {
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, loadColumnMapping: true, loadLanguage: true);
                        var fieldsMissingLabels = string.Join(";",fieldsMissing.Select(f => f.GetLabel()));
                        
                        if (System.IO.File.Exists(inputModel.PathFileTemp))
                        {
                            System.IO.File.Delete(inputModel.PathFileTemp);
                        }

                        // The missing field labels are joined with ';' and inserted into one
                        // translated message.
                        ModelState.AddModelError("field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", fieldsMissingLabels));
                        return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                    }
                }
                else //FileRead et Upload Automatique
                {
                    // The file is mandatory
                    if (inputModel.File == null)
                    {
                        ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, loadColumnMapping: true, loadLanguage: true);

                        return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                    }

                    // Saves the upload the same way ReadFiles does, but does not parse it. The
                    // background task reads it back from PathFileTemp.
                    using (var stream = new MemoryStream())
                    {
                        inputModel.File.CopyTo(stream);
                        var filename = new FileInfo(inputModel.File.FileName).Name;
                        var destinationPath = HostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, Guid.NewGuid().ToString("N"), filename);
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                        var fileUploaded = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), stream);
                        
                        FileManager.SaveToDisk(fileUploaded, destinationPath);
                        inputModel.PathFileTemp = destinationPath;
                    }
                }

                Logger.Info("Start of CSV import");

                // Returns as soon as the task has started, so the result view reports only whether
                // the launch succeeded. Errors inside the import are not caught here.
                MetadataCsvImportTask(inputModel);

                Logger.Info("End of CSV import launching");
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during metadata import");
                importResult.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                importResult.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            // Highlights the CSV metadata entry in the menu of the shared result view.
            ViewBag.ActiveMenuPath = "Import_CSV_CSVMetadata";
            return View("~/Areas/Import/Views/import/ResultImport.cshtml", importResult);
        }


        /// <summary>
        /// Asynchrone MetadataCsvImport
        /// </summary>
        /// <param name="inputModel"></param>
        /// <param name="user"></param>
        /// <param name="activeLanguage"></param>
        /// <param name="scheduleExecutionHistoriesManagementService"></param>
        private void MetadataCsvImport(ImportFileViewModel inputModel, IUserInfos user, ILanguage activeLanguage, IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService)
        {
            // Runs on a thread-pool thread. The user and services it needs come in as parameters
            // or from import service state set before the task started. The start time is taken in
            // UTC.
            var importStartDateTime = DateTime.UtcNow;
            // Start out null so the catch can still write a history entry when the failure happens
            // before the schedule or history exists. In that case scheduleId is null.
            long? scheduleExecutionHistoriesId = null;
            ImportFileResult result = null;
            long? scheduleIdImportCsvManual = null;
            try
            {
                using (var stream = new MemoryStream())
                {
                    // Checks the path again here because this method reads whatever path the model
                    // holds.
                    if (!IsInTempImportFolder(inputModel.PathFileTemp))
                    {
                        throw new InvalidOperationException("The file to import is not located in the temporary import folder");
                    }
                    string filename = Path.GetFileName(inputModel.PathFileTemp);
                    // Copies the whole file into memory and closes the file stream, leaving the
                    // import working on the in-memory copy.
                    FileStream file = System.IO.File.OpenRead(inputModel.PathFileTemp);
                    file.CopyTo(stream);
                    file.Close();

                    var fileUploaded = new MemoryFile(filename, MimeHelper.GuessMimeType(filename), stream);

                    #region Settings Parameters
                    Logger.Info("Retrieving the CSV import settings");

                    // The extra arguments change how settings are built for the real import
                    // compared with the preview in ReadFiles. The auto-mapping flag is passed
                    // through.
                    var settings = GenerateFileParsing(inputModel, true, inputModel.AutoMapping);

                    #region Creating ScheduleId
                    var technology = ScheduleTechnologyService.GetByInternalName("Csv_Metadata");
                    // Each manual run gets its own schedule record tied to the user and the active
                    // domain. The following call stores the parsing settings, target language and
                    // metadata type on it. Any .Value throws if that id is null.
                    scheduleIdImportCsvManual = GenerateScheduleForImportCsvManual(technology, filename, user.Id.Value, MetadataCsvImportService.Domain.Id.Value);
                    GenerateScheduleSettingsForImportCsvManual(settings, technology, scheduleIdImportCsvManual.Value, MetadataCsvImportService.TargetLanguage.Id.Value, MetadataCsvImportService.MetadataType.Id.Value);

                    // Records the run as BeingProcessed with no end date. The returned id is given
                    // to the import service and is later used to save statistics.
                    scheduleExecutionHistoriesId = scheduleExecutionHistoriesManagementService.Save(
                        scheduleId: scheduleIdImportCsvManual,
                        userId: user.Id,
                        status: "BeingProcessed",
                        uid: null,
                        beginDate: importStartDateTime,
                        endDate: null,
                        xmlResult: null);

                    MetadataCsvImportService.ScheduleExecutionId = scheduleExecutionHistoriesId;
                    #endregion
                    #endregion

                    Logger.Info("Start of CSV file processing");
                    // Both the begin and end dates of the statistics are set here in UTC before
                    // they are saved against the history id.
                    result = MetadataCsvImportService.ImportFile(fileUploaded, settings);
                    result.Statistical.BeginDate = importStartDateTime;
                    result.Statistical.EndDate = DateTime.Now.ToUniversalTime();
                    CsvMappingEngineService.SaveResult(result.Statistical, scheduleExecutionHistoriesId.Value);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error during CSV import");

                // On any failure, records an InError entry for the same schedule with start and
                // end times.
                ScheduleExecutionHistoriesManagementService.Save(
                        scheduleId: scheduleIdImportCsvManual,
                        userId: user.Id,
                        status: "InError",
                        uid: null,
                        beginDate: importStartDateTime,
                        endDate: DateTime.Now.ToUniversalTime(),
                        xmlResult: scheduleExecutionHistoriesId);
            }
            finally  // Send email after import
            {
                // An email is sent only when ImportFile returned a result. A failure before or
                // inside ImportFile sends none, but a failure while saving statistics still does.
                // The user is cast to User, which throws if it is another IUserInfos type.
                if (result != null)
                {
                    CsvMappingEngineService.SendEmailAfterImport(result.Statistical.BeginDate, result, (User)user, (User)user);
                }
            }

        }
        /// <summary>
        /// Create task
        /// </summary>
        /// <param name="inputModel"></param>
        private void MetadataCsvImportTask(ImportFileViewModel inputModel)
        {
            Logger.Info("Launching the CSV import job");

            // Captured on the request thread, because the background task runs after the request
            // has finished.
            var triggerUser = NavigationContextManager.User;
            var activeLanguage = NavigationContextManager.ActiveLanguage;

            // Fills the service again from the posted model, since UploadFiles is a separate
            // request from ReadFiles, then lets the base class prepare the service for the task.
            CopyToService(inputModel);
            InitializeImportServiceBeforeTask();

            // Starts the import without awaiting it. The task returns no value to this controller,
            // and any error is handled only inside MetadataCsvImport.
            Task.Run(() => MetadataCsvImport(inputModel, triggerUser, activeLanguage, ScheduleExecutionHistoriesManagementService));
        }

        /// <summary>
        /// Copy ViewModel to Service
        /// </summary>
        /// <param name="inputModel"></param>
        private void CopyToService(IParameterFileViewModel inputModel)
        {
            // Both ids are required. GetValueOrThrow throws when either one is null.
            MetadataCsvImportService.MetadataType = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow());
            MetadataCsvImportService.TargetLanguage = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow());
            MetadataCsvImportService.Domain = NavigationContextManager.ActiveDomain;
            MetadataCsvImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            MetadataCsvImportService.ActingUser = NavigationContextManager.User;

            var userRights = ActiveUserRightsProvider.GetNavigationRights();
            // Removes duplicate domain/role pairs. For example, rights on (D1,R1), (D1,R1) and
            // (D2,R1) give two RoleAndDomain entries.
            var rightsAcrossDomains = userRights.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                                                                                 .Select(drmr => new RoleAndDomain(RoleService, DomainService)
                                                                                 {
                                                                                     RoleId = drmr.RoleId,
                                                                                     DomainId = drmr.DomainId
                                                                                 })
                                                                                 .ToList();

            MetadataCsvImportService.RightsAcrossDomains = rightsAcrossDomains;
        }

        /// <summary>
        /// Html action => download Comma-Separated Values (Csv) sheet template to help user integrate metadata
        /// </summary>
        /// <param name="inputModel">ImportFileViewModel input model of action</param>
        /// <returns>Csv file</returns>
        [HttpPost]
        public IActionResult DownloadCsvTemplate(ImportFileViewModel inputModel)
        {
            // Only the MetadataTypeId field is checked, so errors in other fields do not block the
            // download. Unvalidated also counts as not Valid and returns the form.
            if (ModelState.GetFieldValidationState(nameof(ImportFileViewModel.MetadataTypeId)) != Microsoft.AspNetCore.Mvc.ModelBinding.ModelValidationState.Valid)
            {
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }
            try
            {
                var generateFileTemplateResult = GenerateTemplateFile(inputModel);
                // Only a Success status returns a file. Any other status returns the form with the
                // generator's messages.
                if (generateFileTemplateResult.Status == ExportStatusEnum.Success)
                {
                    var file = generateFileTemplateResult.File;
                    // Rewinds the stream so the response starts from the first byte.
                    file.FileContent.Position = 0;
                    return File(file.FileContent, file.FileMIMEType, file.Filename);
                }

                // Merges all messages from the template generator into one model error with no
                // field name.
                var messageAdapter =
                    new MessageListStringAdapter(generateFileTemplateResult.Messages);
                ModelState.AddModelError(string.Empty, messageAdapter.Adapt());
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during metadata export. Please contact administrator");
                // The error text is a fixed English string, not a translated label.
                ModelState.AddModelError(string.Empty, "Error while generating file. Please contact administrator");
                // Error while doing export => return csv sheet unfilled
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }
        }


        /// <summary>
        /// Same key used for the licence check and the schedule technology lookup in this
        /// controller.
        /// </summary>
        protected override string GetScheduleTechnologyKey()
        {
            return "Csv_Metadata";
        }

        /// <summary>
        /// Tells whether the given path points to a file inside the temporary import folder
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool IsInTempImportFolder(string path)
        {
            // Null or empty paths are rejected.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            // Normalizes the base folder and makes sure it ends with a separator. Without it, a
            // sibling such as ".../TempImportX/file.csv" would match the ".../TempImport" prefix.
            var baseFolder = Path.GetFullPath(HostingHelper.GetWebRootPath() + UIPathsConsts.TempImport);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            // GetFullPath resolves segments such as "..", so "TempImport/../other.csv" fails the
            // check. The comparison is ordinal and case-sensitive.
            return fullPath.StartsWith(baseFolder, StringComparison.Ordinal);
        }
    }
}
