/*
 * Runs the CSV metadata import pages. A user picks a metadata type, a language and a file, can
 * preview the file's columns to map them by hand, and then starts the import. The import runs on a
 * background task and reports its outcome through the schedule execution history and a feedback
 * email. Control goes from Import (the form) to ReadFiles (saves the upload to a unique temp
 * folder and reads its headers and samples) to UploadFiles (checks the mapping, or saves the file
 * for auto mapping, then starts MetadataCsvImportTask). CopyToService configures the import
 * service through its properties, so the service carries state from the request into the
 * background run, and DownloadCsvTemplate serves a template outside this flow.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Front.UI.Models.Shared.Messages;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using NLog;
using static CalreVik.Contracts.Constants.Licences.LicenceModuleCode;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Import controller for CSV metadata. Form building, parsing settings, schedule creation and
    /// template generation come from MetadataImportController, and this class completes it by
    /// supplying its schedule technology key.
    /// </summary>
    [Area("Import")]
    [FeatureRequirement("Csv_Metadata")]
    [LicenceRequirement(CONN)]
    public class MetadataCsvImportController : MetadataImportController
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The service holds state. CopyToService sets its metadata type, language, domain, user
        /// and rights, and MetadataCsvImport sets its execution id, so these must be in place
        /// before ReadFile or ImportFile is called on it.
        /// </summary>
        private readonly IMetadataCsvImportService _metadataImportService;
        private readonly ILicenceManagementService _licenceManagementService;
        /// <summary>
        /// Writes the BeingProcessed and InError history entries that track a manual import run.
        /// </summary>
        private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
        private readonly CsvMappingEngineService _csvMappingEngineService;
        private readonly IRoleService _roleService;
        private readonly IDomainService _domainService;

        #region Constructor
        public MetadataCsvImportController(ILanguageService languageService,
                                           IMetadataTypeService metadataTypeService,
                                           IWebsiteHostingHelper websiteHostingHelper,
                                           IFileManager fileManager,
                                           IMetadataCsvImportService metadataImportService,
                                           IMetadataStructureWithRightsService metadataStructureWithRightsService,
                                           IAssociationDefinitionService associationDefinitionService,
                                           IAssociationDefinitionStructureService associationDefinitionStructureService,
                                           IAssociationDefinitionSearchService associationDefinitionSearchService,
                                           IImportCsvModelService importCsvModelService,
                                           ILicenceManagementService licenceManagementService,
                                           ISchedulesManagementService schedulesManagementService,
                                           IScheduleTechnologyService scheduleTechnologyService,
                                           IScheduleFrequencyService scheduleFrequencyService,
                                           ISettingDefinitionService settingDefinitionService,
                                           ISettingCategoryService settingCategoryService,
                                           IScheduleSettingsManagementService scheduleSettingsManagementService,
                                           IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
                                           IRoleService roleService,
                                           IDomainService domainService,
                                           IAssociationLinkTypeService associationLinkTypeService,
                                           IMetadataTypePictureService metadataTypePictureService,
                                           IApplicationSettingService applicationSettingService) : base(languageService,
                                                                                                        metadataTypeService,
                                                                                                        websiteHostingHelper,
                                                                                                        fileManager,
                                                                                                        metadataStructureWithRightsService,
                                                                                                        associationDefinitionService,
                                                                                                        associationDefinitionStructureService,
                                                                                                        associationDefinitionSearchService,
                                                                                                        importCsvModelService,
                                                                                                        schedulesManagementService,
                                                                                                        scheduleTechnologyService,
                                                                                                        scheduleFrequencyService,
                                                                                                        settingDefinitionService,
                                                                                                        settingCategoryService,
                                                                                                        scheduleSettingsManagementService,
                                                                                                        associationLinkTypeService,
                                                                                                        metadataTypePictureService,
                                                                                                        applicationSettingService)
        {
            _metadataImportService = metadataImportService;
            _licenceManagementService = licenceManagementService;
            _scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
            // The CSV mapping engine comes from the container under the "Csv" key rather than from
            // the constructor. It is cast to the concrete type because SaveResult and
            // SendEmailAfterImport are called on it, so a different registration under that key
            // throws InvalidCastException when the controller is built.
            _csvMappingEngineService = (CsvMappingEngineService)DependencyLocator.Container.ResolveKeyed<IMappingEngineService>("Csv");
            _roleService = roleService;
            _domainService = domainService;
        }

        #endregion Constructor

        /// <summary>
        /// Entry point that always sends the browser on to the Import form.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction(nameof(Import));
        }

        /// <summary>
        /// Shows the empty import form. When the connectivity check for "Csv_Metadata" returns
        /// false, it instead redirects to the missing-licence page, with a return URL pointing to
        /// the schedule import page for the Csv category.
        /// </summary>
        [RequireAuthentication]
        public IActionResult Import()
        {
            var missingLicenceModules = _licenceManagementService.IsConnectivityAvailable("Csv_Metadata");
            string importcsvMetadataKey = "Import_CSV";
            if (!missingLicenceModules)
            {
                // Built as a URL rather than a redirect so the licence page can offer it as its
                // way back.
                var missingLicenceUrlRedirect = Url.Action(nameof(ScheduleController.CreateScheduleImportByCategory),
                                                           "Schedule",
                                                           new { category = "Csv", area = "Import" });

                return RedirectToAction(nameof(CalreVik.Front.UI.Controllers.LicenceController.MissingModuleLicence),
                                        "Licence",
                                        new { area = "", activeMenu = importcsvMetadataKey, returnUrl = missingLicenceUrlRedirect });
            }

            // Labels and flags that the shared layout reads to build navigation, help and action
            // tracking for this page.
            var model = new ImportFileViewModel
            {
                AreaLabel = "Import",
                ControllerLabel = "MetadataCsvImport",
                ActionLabel = "Import",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };

            ImportCsvModelService.LoadModel(model, CsvImportTypeEnum.Metadata, true, true);
            // Default settings are applied only on this first display; later round trips keep the
            // values the user posted.
            ImportCsvModelService.SetDefaultSettings(model);            

            return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", model);
        }

        /// <summary>
        /// First post of the manual mapping flow. It saves the upload, reads it without importing,
        /// and shows the form again, locked, with the file's columns so the user can map them.
        /// Validation problems return the Import view; only an exception leads to the ImportResult
        /// view.
        /// </summary>
        [HttpPost]
        public IActionResult ReadFiles(ImportFileViewModel inputModel)
        {
            var resultModel = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor);

            // Invalid input redisplays the same view, and LoadModel runs again to refill the model
            // before it is shown.
            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, true, true);
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }

            // The file-mandatory check is done by hand and reported under its own error key.
            if (inputModel.File == null)
            {
                ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, true, true);
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }

            try
            {
                // The service needs the metadata type, language, domain and rights before ReadFile
                // uses it.
                CopyToService(inputModel);

                if (inputModel.File != null && inputModel.File.Length > 0)
                {
                    using (var ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);
                        // FileInfo.Name keeps only the last segment of the client-supplied name,
                        // so directory parts in that name do not reach the saved path.
                        string fileName = new FileInfo(inputModel.File.FileName).Name;
                        // A fresh Guid in "N" format (32 hex digits, no hyphens) gives every
                        // upload its own subfolder. Two uploads both named "data.csv" therefore
                        // land in different folders and never overwrite each other.
                        string fullPath = WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, Guid.NewGuid().ToString("N"), fileName);
                        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));

                        IMemoryFile file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(file, fullPath);
                        // The saved path is stored on the model the view renders, and it comes
                        // back with the UploadFiles post. There IsInTempImportFolder checks it
                        // before use.
                        inputModel.PathFileTemp = fullPath;

                        // With importFile and autoMapping both false, the settings ask only for
                        // headers and sample data, not an import.
                        var parsingSettings = GenerateFileParsing(inputModel, importFile: false, autoMapping: false);

                        var fileReadReel = _metadataImportService.ReadFile(file, parsingSettings);

                        // On failure the form is shown again with the model as
                        // AnalyseReadFileResult left it.
                        if (AnalyseReadFileResult(fileReadReel, inputModel) == CalreVik.Framework.FileSystem.FileImport.Result.ImportStatusEnum.Failure)
                        {
                            return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                        }

                        string statusImportFileRead = UITranslationProvider.GetLabel("Generic.Status", fileReadReel.Status.ToString());

                        // Each column read from the file becomes a mapping row holding its header,
                        // sample data and column index.
                        fileReadReel.Columns.ForEach(c => inputModel.Columns.Add(new ImportFilesColumnsViewModel
                        {
                            Header = c.Header,
                            ColumnsData = c.Data,
                            ColumnsIndex = c.ColumnIndex
                        }));

                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, true, true);

                        // GetValueOrThrow throws with this message when no language id was posted,
                        // and the catch below turns that into the failure result view.
                        inputModel.LabelLanguageSelected = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow("Impossible to retrieve the languageId selected"), false).GetLabel();
                        inputModel.LabelMetadataTypeSelected = ((ParameterElementBase)MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow(), false)).GetLabel();
                        inputModel.MetadataTypeAncestryLabelSelected = ImportCsvModelService.LoadingSelectedAncestryLabel(inputModel);


                        inputModel.FileName = inputModel.File?.FileName;
                        // DisableAllElements makes the view render the inputs locked, and
                        // ActionLabel is switched to ReadFiles for the mapping step.
                        inputModel.DisableAllElements = true;
                        inputModel.AreaLabel = "Import";
                        inputModel.ControllerLabel = "MetadataCsvImport";
                        inputModel.ActionLabel = "ReadFiles";
                        inputModel.DisplayingHelp = true;
                        inputModel.DisplayingUserProfileButton = true;

                        return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in reading or saving ends here. The error is logged as a warning,
                // and the user sees a generic translated failure message rather than the exception
                // text.
                Logger.Warn(ex, "Error during metadata import");

                resultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                resultModel.AddMessage(CalreVik.Framework.ExecutionMessages.MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors","CriticalGeneralError"), DateTime.Now);
            }

            return View("~/Areas/Import/Views/MetadataCsvImport/ImportResult.cshtml", resultModel);
        }

        /// <summary>
        /// Second post. It checks the manual mapping or, with auto mapping, saves the newly
        /// uploaded file. It then starts the import in the background and returns the result page
        /// at once, before the import has finished.
        /// </summary>
        [HttpPost]
        public IActionResult UploadFiles(ImportFileViewModel inputModel)
        {
            var resultModel = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor) { DisplayingUserProfileButton = true };

            if (!ModelState.IsValid)
            {
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }

            try
            {
                //Check if in manual mapping model then the field mandatory is being set
                if (!inputModel.AutoMapping)
                {
                    // In manual mapping the file was saved by ReadFiles, and only its path returns
                    // in this post. The path must therefore resolve inside the temp import folder
                    // before it is opened or deleted.
                    if (!IsInTempImportFolder(inputModel.PathFileTemp))
                    {
                        throw new InvalidOperationException("The temporary import file is not located in the import folder");
                    }

                    // Lists the mandatory fields the mapping leaves unset; any entry stops the
                    // import.
                    var missingFields = FieldMandatoryMissingMetadata(inputModel);

                    if (missingFields.Any())
                    {
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, true, true);

                        // The labels are joined with ";" for the message, so missing fields "Name"
                        // and "Code" give "Name;Code".
                        var fieldmissingToString = string.Join(";", missingFields.Select(f => f.GetLabel()));

                        // The temp file is removed on this path, so the user has to read the file
                        // again before retrying.
                        if (System.IO.File.Exists(inputModel.PathFileTemp))
                        {
                            System.IO.File.Delete(inputModel.PathFileTemp);
                        }

                        ModelState.AddModelError("field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", fieldmissingToString));

                        return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                    }
                }
                else
                {
                    // Auto mapping skips ReadFiles, so the file arrives with this post and is
                    // saved here the same way ReadFiles saves it.
                    if (inputModel.File == null)
                    {
                        ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Metadata, true, true);
                        return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                    }

                    using (var ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);

                        string fileName = new FileInfo(inputModel.File.FileName).Name;
                        string fullPath = WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, Guid.NewGuid().ToString("N"), fileName);
                        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));

                        IMemoryFile file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(file, fullPath);
                        inputModel.PathFileTemp = fullPath; 
                    }
                }

                Logger.Info("Start of CSV import");
                // Returns once the task is started. Failures inside the task are caught there and
                // recorded in the schedule history, not on resultModel.
                MetadataCsvImportTask(inputModel);
                Logger.Info("End of CSV import launching");
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during metadata import");

                resultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                resultModel.AddMessage(CalreVik.Framework.ExecutionMessages.MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            // Marks the CSV metadata menu entry. The page shown is the shared import result view,
            // not this controller's ImportResult view.
            ViewBag.ActiveMenuPath = "Import_CSV_CSVMetadata";
            return View("~/Areas/Import/Views/import/ResultImport.cshtml", resultModel);
        }

        /// <summary>
        /// True only when the path, after full resolution, lies below the temp import folder; null
        /// or empty gives false. GetFullPath collapses "." and ".." segments, so a path that climbs
        /// out with ".." resolves outside the folder and fails. The separator appended to the base
        /// stops a sibling folder whose name merely starts with the same text from matching, and
        /// the comparison ignores case.
        /// </summary>
        private bool IsInTempImportFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            string baseFolder = Path.GetFullPath(WebsiteHostingHelper.GetWebRootPath() + UIPathsConsts.TempImport)
                                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Body of the background import started by MetadataCsvImportTask. It loads the saved temp
        /// file, builds parsing settings for a real import, and creates a manual schedule with its
        /// settings. It then opens a BeingProcessed history entry, imports, stores the statistics,
        /// and emails the user the outcome.
        /// </summary>
        private void MetadataCsvImport(ImportFileViewModel inputModel, IUserInfos user, ILanguage activeLanguage)
        {
            // The UTC start time is used both for the history entry and as the statistics begin
            // date, so both report the same start.
            var started = DateTime.UtcNow;
            long? csvImportScheduleExecHistoryId = null;
            ImportFileResult fileImportReel = null;
            long? scheduleExecutionId = null;

            try
            {
                using (var ms = new MemoryStream())
                {
                    // The whole temp file is copied into memory and wrapped as a MemoryFile, the
                    // same shape ReadFiles passes to the service.
                    string fileName = Path.GetFileName(inputModel.PathFileTemp);
                    var fileStream = System.IO.File.OpenRead(inputModel.PathFileTemp);
                    fileStream.CopyTo(ms);
                    fileStream.Close();

                    var file = new MemoryFile(fileName, MimeHelper.GuessMimeType(fileName), ms);
                    Logger.Info("Retrieving the CSV import settings");
                    var parsingSettings = GenerateFileParsing(inputModel, importFile: true, inputModel.AutoMapping);

                    var scheduleTechnology = _scheduleTechnologyService.GetByInternalName("Csv_Metadata");
                    // Creates the schedule for this manual run from the domain, language and
                    // metadata type that CopyToService stored on the service. CopyToService must
                    // therefore have run on the request before this task started. The .Value calls
                    // throw when any of these ids is null, and the catch below handles that.
                    scheduleExecutionId = GenerateScheduleForImportCsvManual(scheduleTechnology, fileName, user.Id.Value, _metadataImportService.Domain.Id.Value);
                    GenerateScheduleSettingsForImportCsvManual(parsingSettings, scheduleTechnology, scheduleExecutionId.Value, _metadataImportService.TargetLanguage.Id.Value, _metadataImportService.MetadataType.Id.Value, null);

                    // The new history id becomes the service's ScheduleExecutionId and is also the
                    // id SaveResult writes the statistics against.
                    csvImportScheduleExecHistoryId = _scheduleExecutionHistoriesManagementService.Save(scheduleExecutionId, user.Id, "BeingProcessed", startTime: started, endTime: null);
                    _metadataImportService.ScheduleExecutionId = csvImportScheduleExecHistoryId;

                    Logger.Info("Start of CSV file processing");
                    fileImportReel = _metadataImportService.ImportFile(file, parsingSettings);
                    // Begin and end dates are set to this run's UTC times, with started as the
                    // begin.
                    fileImportReel.Statistical.BeginDate = started;
                    fileImportReel.Statistical.EndDate = DateTime.UtcNow;

                    _csvMappingEngineService.SaveResult((StatisticalImportResult)fileImportReel.Statistical, csvImportScheduleExecHistoryId.Value);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one before the history entry exists, is recorded as
                // InError with the start time and the current time as its end. The history id,
                // which is still null if the failure came before it was created, is passed as the
                // scheduleExecutionId argument.
                Logger.Error(ex, "Error during CSV import");
                //saving the failure event
                _scheduleExecutionHistoriesManagementService.Save(scheduleExecutionId, user.Id, "InError", startTime: started, endTime: DateTime.UtcNow, scheduleExecutionId: csvImportScheduleExecHistoryId);
            }
            finally
            {
                // Send the feedback email to the user
                if (fileImportReel != null)
                {
                    // The email goes out only when ImportFile returned a result. A failure before
                    // that point sends nothing, while a failure in SaveResult still sends it; the
                    // same user is passed for both user arguments.
                    _csvMappingEngineService.SendEmailAfterImport(fileImportReel.Statistical.BeginDate, fileImportReel, (User)user, (User)user);
                }
            }
        }

        /// <summary>
        /// Captures the current user and language and refreshes the service's state on the request
        /// thread. It then starts MetadataCsvImport with Task.Run and does not wait for it.
        /// </summary>
        private void MetadataCsvImportTask(ImportFileViewModel inputModel)
        {
            Logger.Info("Launching the CSV import job");

            // Read before the task starts, so the background work uses this request's user and
            // language.
            var triggerUser =  NavigationContextManager.User;
            var activeLanguage = NavigationContextManager.ActiveLanguage;

            // Runs again even when ReadFiles already did, so the service holds the type and
            // language posted with this request.
            CopyToService(inputModel);
            Task.Run(() => MetadataCsvImport(inputModel, triggerUser, activeLanguage));
        }

        /// <summary>
        /// Copies the posted choices and the acting user's context into the import service's
        /// properties. GetValueOrThrow throws when the type or language id is missing.
        /// </summary>
        private void CopyToService(IParameterFileViewModel inputModel)
        {
            _metadataImportService.MetadataType = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow(), false);
            _metadataImportService.TargetLanguage = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow(), false);
            _metadataImportService.Domain = NavigationContextManager.ActiveDomain;
            _metadataImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            _metadataImportService.ActingUser = NavigationContextManager.User;

            var userRightsProvider = ActiveUserRightsProvider.GetNavigationRights();

            // Reduces the user's rights to one RoleAndDomain per distinct domain and role pair.
            // For example, rows (D1,R1), (D1,R1) and (D2,R1) give two entries. Each entry receives
            // the role and domain services.
            var rolesAndDomains = userRightsProvider.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                .Select(drmr => new RoleAndDomain(_roleService, _domainService)
                {
                    RoleId = drmr.RoleId,
                    DomainId = drmr.DomainId,
                })
                .ToList();
            _metadataImportService.RightsAcrossDomains = rolesAndDomains;
        }

        /// <summary>
        /// Returns a template CSV for the selected metadata type. Only MetadataTypeId must be
        /// valid, so errors on other form fields do not block the download.
        /// </summary>
        [HttpPost]
        public IActionResult DownloadCsvTemplate(ImportFileViewModel inputModel)
        {
            if (ModelState.GetFieldValidationState("MetadataTypeId") != ModelValidationState.Valid)
            {
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }

            try
            {
                //GET FILE WITH PROPERTIES
                IGenerateFileResult result = GenerateTemplateFile(inputModel);
                if (result.Status == ExportStatusEnum.Success)
                {
                    IMemoryFile memoryFile = result.File;
                    // Rewinds the stream so the response sends the content from its first byte.
                    memoryFile.FileContent.Position = 0;
                    return File(memoryFile.FileContent, memoryFile.FileMIMEType, memoryFile.Filename);
                }
                else
                {
                    // When the result is unsuccessful, its messages are joined into one model
                    // error shown on the form.
                    var messageConverter = new CalreVik.Framework.ExecutionMessages.MessageListStringAdapter(result.Messages);
                    ModelState.AddModelError(string.Empty, messageConverter.Adapt());
                    return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the form shows a fixed English message rather than a
                // translated label.
                Logger.Warn(ex, "Error during metadata export. Please contact administrator");
                ModelState.AddModelError(string.Empty, "Error while generating file. Please contact administrator");
                return View("~/Areas/Import/Views/MetadataCsvImport/Import.cshtml", inputModel);
            }
        }

        #region Abstract method

        /// <summary>
        /// Supplies the schedule technology key to the base controller. It is the same
        /// "Csv_Metadata" name used in Import and MetadataCsvImport.
        /// </summary>
        protected override string GetScheduleTechnologyKey()
        {
            return "Csv_Metadata";
        }

        #endregion Abstract method
    }
}
