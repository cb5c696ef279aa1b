/*
 * Runs a CSV import of metadata translations in two posted steps, plus a blank-template download.
 * Import checks the licence and shows the form. ReadFiles stores the upload in the temp import
 * folder, parses it, and returns a column preview for mapping. UploadFiles checks the mapping, or
 * stores a fresh upload when AutoMapping is set, then starts the import on a background task.
 * CopyToService loads the selected metadata type, target language, domain, user and rights into
 * the shared translation import service, which the read and import calls then use. The background
 * run records a manual schedule and its execution history, saves statistics and emails the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Common.Structure;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.GlobalizationImport;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileImport.Entity;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Front.UI.Models.Shared.Messages;
using NLog;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Reachable only with the CONN licence module and the Csv_MetadataTranslations feature; the
    /// base controller supplies the services and shared import helpers used below.
    /// </summary>
    [Area("Import")]
    [LicenceRequirement(LicenceModuleCode.CONN)]
    [FeatureRequirement("Csv_MetadataTranslations")]
    public class MetadataTranslationsCsvImportController : MetadataImportController
    {
        /// <summary>
        /// One static NLog logger serves every request, including work done on the background
        /// import task.
        /// </summary>
        private static readonly ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly ILicenceManagementService _licenceManagementService;
        /// <summary>
        /// Used as a stateful object: CopyToService sets its properties before ReadFile and
        /// ImportFile are called, and the background import reads Domain, TargetLanguage and
        /// MetadataType back from it.
        /// </summary>
        private readonly IMetadataTranslationCsvImportService _metadataTranslationCsvImportService;
        private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
        /// <summary>
        /// Held as the concrete CSV engine type; the background import calls SaveResult and
        /// SendEmailAfterImport on it.
        /// </summary>
        private readonly CsvMappingEngineService _csvMappingEngineService;
        private readonly IRoleService _roleService;
        private readonly IDomainService _domainService;

        public MetadataTranslationsCsvImportController(
            ILanguageService languageService,
            IMetadataTypeService metadataTypeService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationDefinitionService associationDefinitionService,
            IWebsiteHostingHelper websiteHostingHelper,
            IFileManager fileManager,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IMetadataStructureWithRightsService metadataStructureWithRightsService,
            IImportCsvModelService importCsvModelService,
            ILicenceManagementService licenceManagementService,
            IMetadataTranslationCsvImportService metadataTranslationCsvImportService,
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
            IApplicationSettingService applicationSettingService)
            : base(
                languageService,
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
            _licenceManagementService = licenceManagementService;
            _metadataTranslationCsvImportService = metadataTranslationCsvImportService;
            _scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
            // Resolved from the container by the "Csv" key rather than injected; the cast throws
            // InvalidCastException while the controller is built if that key maps to another
            // implementation.
            _csvMappingEngineService = (CsvMappingEngineService)DependencyLocator.Container.ResolveKeyed<IMappingEngineService>("Csv");
            _roleService = roleService;
            _domainService = domainService;
        }

        #region Actions

        /// <summary>
        /// The area's default route only forwards to the Import form.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction("Import");
        }

        [RequireAuthentication]
        public IActionResult Import()
        {
            // Without the Csv_Metadata connectivity licence the user goes to the missing-licence
            // page, whose return link points at creating a CSV import schedule.
            if (!_licenceManagementService.IsConnectivityAvailable("Csv_Metadata"))
            {
                string missingModule = "Import_CSV";
                string returnUrl = Url.Action("CreateScheduleImportByCategory", "Schedule", new { category = "Csv", area = "Import" });
                return RedirectToAction("MissingModuleLicence", "Licence", new { area = "", activeMenu = missingModule, returnUrl });
            }

            // Fresh form model for the first step; the tracking flags feed right and trace
            // management under the Import context.
            ImportFileViewModel model = new ImportFileViewModel()
            {
                AreaLabel = "Import",
                ControllerLabel = "MetadataTranslationsCsvImport",
                ActionLabel = nameof(Import),
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                // Associated with right and trace management
                ActiveActionTracking = true,
                ActionTrackingContext = "Import",
            };
            
            // Fills the selectable lists the translations form needs before the view renders.
            ImportCsvModelService.LoadModelForMetadataTranslations(model);
            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", model);
        }

        [HttpPost]
        public IActionResult ReadFiles(ImportFileViewModel inputModel)
        {
            // Shown only at the end of this action, which is reached after an exception or when
            // the uploaded file has zero length.
            MetadataImportResultModel resultModel = new(GetService<MessageModelFactory>(), ContextAccessor);

            // On binding errors the form lists are reloaded so the redisplayed view still has its
            // choices.
            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Translation, false, true);

                return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
            }

            // A missing file adds a model error under the FileIsMandatory key and redisplays the
            // form.
            if (inputModel.File == null)
            {
                ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Translation, false, true);

                return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
            }

            try
            {
                // Pushes the selections into the import service before parsing; the ids go through
                // GetValueOrThrow, and any exception here lands in the catch below and shows the
                // failure result.
                CopyToService(inputModel);
                if (inputModel.File != null && inputModel.File.Length > 0)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);
                        var fileInfo = new FileInfo(inputModel.File.FileName);
                        // The N format gives 32 hex digits with no hyphens, so "data.csv" is
                        // stored as "<32 hex digits>_data.csv".
                        var fileName = $"{Guid.NewGuid():N}_{fileInfo.Name}";

                        // FileInfo.Name keeps only the last path segment of the uploaded name.
                        // Files are stored flat in the temp import folder, each under a unique
                        // prefix, so uploads with the same name stay separate.
                        string fullPath = WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, fileName);
                        // The in-memory file keeps the uploaded name and a MIME type guessed from
                        // it.
                        MemoryFile mf = new CalreVik.Framework.FileSystem.Types.MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(mf, fullPath);
                        // The stored path rides on the model; when AutoMapping is off, UploadFiles
                        // later finds the file through it.
                        inputModel.PathFileTemp = fullPath;

                        //Reading csv
                        FileParsingSettings fileParsingSettings = GenerateFileParsing(inputModel, false, false);
                        // Parses the file with the service state set by CopyToService and returns
                        // the headers, sample data and column indexes for each column.
                        ImportReadFileResult importFileResult = _metadataTranslationCsvImportService.ReadFile(mf, fileParsingSettings);

                        // Return to display if error
                        if (AnalyseReadFileResult(importFileResult, inputModel) == ImportStatusEnum.Error)
                        {
                            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                        }

                        // Transformation (because model using C# struct unable to access by RAZOR)
                        importFileResult.Columns.ForEach(e =>
                        {
                            inputModel.Columns.Add(
                                new ImportFilesColumnsViewModel()
                                {
                                    Header = e.Header,
                                    ColumnsData = e.Data,
                                    ColumnsIndex = e.ColumnIndex
                                });
                        });
                        // Lists are reloaded after the columns are added so the mapping step can
                        // offer fields for each column.
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Translation, false, true);

                        // The selected language and metadata type are turned into labels for the
                        // read-only summary; a missing LanguageId throws with the given message
                        // and lands in the catch.
                        inputModel.LabelLanguageSelected = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow($"Impossible to retrieve the languageId selected")).GetLabel();
                        inputModel.LabelMetadataTypeSelected = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow()).GetLabel();
                        inputModel.MetadataTypeAncestryLabelSelected = ImportCsvModelService.LoadingSelectedAncestryLabel(inputModel);

                        inputModel.FileName = inputModel.File?.FileName;
                        // In this step the earlier selections are shown disabled, and ActionLabel
                        // marks the page as the ReadFiles stage.
                        inputModel.DisableAllElements = true;
                        inputModel.AreaLabel = "Import";
                        inputModel.ControllerLabel = "MetadataTranslationsCsvImport";
                        inputModel.ActionLabel = nameof(ReadFiles);
                        inputModel.DisplayingHelp = true;
                        inputModel.DisplayingUserProfileButton = true;
                        return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during metadata translations import");
                resultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                resultModel.AddMessage(MessageLevelEnum.Critical, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            // Also reached with an empty result model when the posted file has zero length.
            return View("~/Areas/Import/Views/MetadataCsvImport/ImportResult.cshtml", resultModel);
        }

        /// <summary>
        /// Second step: takes either the mapping built on the ReadFiles preview or, with
        /// AutoMapping, a freshly uploaded file, and starts the import without waiting for it.
        /// </summary>
        [HttpPost]
        public IActionResult UploadFiles(ImportFileViewModel inputModel)
        {
            // The returned result only describes the launch; the import outcome is recorded in the
            // execution history and sent by email.
            MetadataImportResultModel resultModel = new(GetService<MessageModelFactory>(), ContextAccessor)
            {
                DisplayingUserProfileButton = true
            };

            // Unlike ReadFiles, an invalid model here is shown again without reloading the form
            // lists.
            if (!ModelState.IsValid)
            {
                return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
            }

            try
            {
                // Manual mapping works on the file that ReadFiles saved.
                if (!inputModel.AutoMapping)
                {
                    // The posted path is reduced to its file name and rebuilt under the temp
                    // import folder before use.
                    inputModel.PathFileTemp = GetTempImportFilePath(inputModel.PathFileTemp);
                    IEnumerable<FieldMissingModel> fieldMandatoryMissing = FieldMandatoryMissingMetadata(inputModel);
                    // When any mandatory field is unmapped, the stored file is deleted and the
                    // form shows the missing labels joined by semicolons, for example "Name;Code",
                    // so the user has to upload again.
                    if (fieldMandatoryMissing.Any())
                    {
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Translation, false, true);

                        string fieldN = string.Join(";", fieldMandatoryMissing.Select(f => f.GetLabel()));

                        if (System.IO.File.Exists(inputModel.PathFileTemp))
                        {
                            System.IO.File.Delete(inputModel.PathFileTemp);
                        }

                        ModelState.AddModelError("field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", fieldN));
                        return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                    }
                }
                else
                {
                    // With AutoMapping there was no preview step, so the file must come with this
                    // post.
                    if (inputModel.File == null)
                    {
                        ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Translation, false, true);

                        return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                    }

                    // Stores the upload exactly as ReadFiles does: a unique prefix and the temp
                    // import folder, with the path kept on the model for the background import.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);
                        var fileInfo = new System.IO.FileInfo(inputModel.File.FileName);
                        var fileName = $"{Guid.NewGuid():N}_{fileInfo.Name}";
                        string fullPath = WebsiteHostingHelper.GetWebRootPath() + System.IO.Path.Combine(UIPathsConsts.TempImport, fileName);
                        MemoryFile mf = new CalreVik.Framework.FileSystem.Types.MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(mf, fullPath);
                        inputModel.PathFileTemp = fullPath;
                    }
                }

                // The task is only started here; the closing log line marks the launch, not the
                // end of the import.
                Logger.Info("Start of translations CSV import");
                MetadataTranslationCsvImportTask(inputModel);
                Logger.Info("End of translations CSV import launching");
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during metadata translations import");
                resultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                resultModel.AddMessage(MessageLevelEnum.Critical, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            // Highlights the CSV metadata translations entry in the menu on the result page.
            ViewBag.ActiveMenuPath = "Import_CSV_CSVMetadataTranslations";

            return View("~/Areas/Import/Views/import/ResultImport.cshtml", resultModel);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks that each composite-key field outside the Internal category has a mapped column,
        /// and records each one that has none as missing identification.
        /// </summary>
        public override void StructureControl(IImportFilesViewModel inputModel, MetadataStructure structure, List<FieldMissingModel> fieldMandatoryMissing, bool associationControl = false)
        {
            // Mapped columns whose FieldId ends in "DefaultLanguage" after the last hyphen count
            // as key columns.
            List<ImportFilesColumnsViewModel> languageColumns = inputModel.Columns.Where(c => c.FieldId != null && c.FieldId.Split('-').LastOrDefault() == "DefaultLanguage").ToList();
            // The part before the first hyphen is read as a field id, so "42-DefaultLanguage"
            // yields 42; a part that is not numeric makes Convert.ToInt64 throw a FormatException.
            var languageIds = languageColumns.Select(c => Convert.ToInt64(c.FieldId.Split('-').FirstOrDefault())).ToList();

            // On regarde les champs obligatoires de type "Identification"
            foreach (var fieldCategory in structure.FieldCategories)
            {
                // Fields in the category named Internal are never required here.
                if (fieldCategory.FieldCategory.InternalName != "Internal")
                {
                    foreach (var fieldS in fieldCategory.Fields)
                    {
                        if (fieldS.IsPartOfCompositeKey)
                        {
                            // Check of the Field missing is already mapped
                            if (!languageIds.Contains(fieldS.Id.GetValueOrThrow($"Impossible to retrieve the field ID for field with InternalName : {fieldS.InitialValue} and metadataTypeId : {fieldS.MetadataTypeId}")))
                            {
                                // The missing field is listed with the translated "identification"
                                // label as its complement; a key field without an id throws
                                // through GetValueOrThrow with its initial value and metadata type
                                // id in the message.
                                string firstMandatory = UITranslationProvider.GetLabel("Generic.Import", "identification");
                                fieldMandatoryMissing.Add(new FieldMissingModel { Field = fieldS, Complement = firstMandatory });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a background task: it reads the stored file, creates a manual schedule with its
        /// settings, opens an execution history entry, imports, saves statistics and closes the
        /// entry, then sends an email when an import result exists.
        /// </summary>
        private void MetadataTranslationCsvImport(ImportFileViewModel inputModel, IUserInfos user, ILanguage activeLanguage)
        {
            // Taken before the file is read, so the recorded begin time covers the whole run in
            // UTC.
            var beginDate = DateTime.UtcNow;

            ImportFileResult importFileResult = null;
            long? scheduleExecutionId = null;
            long? scheduleSettings = null;

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Retrieve info
                    var domain = _metadataTranslationCsvImportService.Domain;

                    // The whole stored file is copied into memory before parsing.
                    using (FileStream stream = System.IO.File.OpenRead(inputModel.PathFileTemp))
                    {
                        // Save file from FileStream to MemoryStream
                        stream.CopyTo(ms);
                        stream.Close();
                    }
                    // The stored name still carries its unique prefix and becomes the schedule's
                    // file name.
                    string fileName = Path.GetFileName(inputModel.PathFileTemp);
                    MemoryFile mf = new CalreVik.Framework.FileSystem.Types.MemoryFile(fileName, MimeHelper.GuessMimeType(fileName), ms);

                    Logger.Info("Retrieving the translations CSV import settings");

                    // Unlike the preview read, the first flag is true and the second follows
                    // AutoMapping.
                    FileParsingSettings fileParsingSettings = GenerateFileParsing(inputModel, true, inputModel.AutoMapping);

                    Logger.Info("Parameter translations import service");

                    Logger.Info("Start of translations CSV file processing");
                    var scheduleTechnology = _scheduleTechnologyService.GetByInternalName("Csv_MetadataTranslations");
                    // Creates a manual schedule for the Csv_MetadataTranslations technology; the
                    // returned id is used as scheduleId in every history save below, and
                    // user.Id.Value and domain.Id.Value throw when those ids are missing.
                    scheduleSettings = GenerateScheduleForImportCsvManual(scheduleTechnology, fileName, user.Id.Value, domain.Id.Value);
                    // The schedule settings record the target language and metadata type held on
                    // the service.
                    GenerateScheduleSettingsForImportCsvManual(fileParsingSettings, scheduleTechnology, scheduleSettings.Value, _metadataTranslationCsvImportService.TargetLanguage.Id.Value, _metadataTranslationCsvImportService.MetadataType.Id.Value, null);

                    // The execution entry starts as BeingProcessed, and its id is stored on the
                    // service before ImportFile runs.
                    scheduleExecutionId = _scheduleExecutionHistoriesManagementService.Save(scheduleId: scheduleSettings, userId: user.Id, executionStatusInternalName: "BeingProcessed", startTime: DateTime.UtcNow);
                    _metadataTranslationCsvImportService.ScheduleExecutionId = scheduleExecutionId;

                    Logger.Info("Start of CSV file processing");
                    importFileResult = _metadataTranslationCsvImportService.ImportFile(mf, fileParsingSettings);
                    // Begin and end times on the statistics are both UTC, with the end set right
                    // after ImportFile returns.
                    importFileResult.Statistical.BeginDate = beginDate;
                    importFileResult.Statistical.EndDate = DateTime.UtcNow;
                    // Statistics are cast to StatisticalImportResult before saving; a cast failure
                    // goes to the catch and marks the execution InError.
                    _csvMappingEngineService.SaveResult((StatisticalImportResult)importFileResult.Statistical, scheduleExecutionId.Value);

                    // Closes the same execution entry as Ok, with the same end time as the
                    // statistics.
                    _scheduleExecutionHistoriesManagementService.Save(scheduleId: scheduleSettings, userId: user.Id, executionStatusInternalName: "Ok", startTime: null, endTime: importFileResult.Statistical.EndDate, scheduleExecutionId: scheduleExecutionId);
                }
            }
            catch (Exception ex)
            {
                // A failure before the schedule or the execution entry exists saves InError with
                // null ids for them.
                Logger.Error(ex, "Error during CSV import");
                _scheduleExecutionHistoriesManagementService.Save(scheduleId: scheduleSettings, userId: user.Id, executionStatusInternalName: "InError", startTime: beginDate, endTime: DateTime.UtcNow, scheduleExecutionId: scheduleExecutionId);
            }
            finally
            {
                // An email goes out only if ImportFile returned, even when a later step failed;
                // the trigger user is cast to User and passed as both user arguments.
                if (importFileResult != null)
                {
                    _csvMappingEngineService.SendEmailAfterImport(
                        importFileResult.Statistical.BeginDate,
                        importFileResult,
                        (User)user,
                        (User)user);
                }
            }
        }

        /// <summary>
        /// Maps each mapped column's index to its field key with language ids filled in, skipping
        /// columns without a FieldId; two columns with the same index make Dictionary.Add throw.
        /// </summary>
        public override Dictionary<int, string> GenerateColumnMapping(List<ImportFilesColumnsViewModel> columns, long? importLanguage)
        {
            Dictionary<int, string> dicMapping = new Dictionary<int, string>();

            foreach (ImportFilesColumnsViewModel column in columns)
            {
                if (column.FieldId != null)
                {
                    // The import language is needed only when at least one column is mapped; with
                    // none, an empty mapping is returned and the language is never read.
                    var field = FormatField(column.FieldId, importLanguage.GetValueOrThrow("Impossible to retrieve the import language"));
                    dicMapping.Add(column.ColumnsIndex, field);
                }
            }

            return dicMapping;
        }

        /// <summary>
        /// Replaces every case-sensitive "DefaultLanguage" with the default language id and every
        /// "Translation" with the import language id, so with default 1 and import 3,
        /// "12-DefaultLanguage" becomes "12-1" and "12-Translation" becomes "12-3".
        /// </summary>
        private string FormatField(string field, long importLanguage)
        {
            var defaultLanguageId = LanguageService.GetDefaultLanguageId();
            string csvFieldDefaultLanguage = field.Replace("DefaultLanguage", $"{defaultLanguageId}");
            return csvFieldDefaultLanguage.Replace("Translation", $"{importLanguage}");
        }

        /// <summary>
        /// The user and active language are read here on the request thread and passed in; the
        /// background method reads no navigation context itself.
        /// </summary>
        private void MetadataTranslationCsvImportTask(ImportFileViewModel inputModel)
        {
            Logger.Info("Launching the translations CSV import job");

            IUserExtendedInfos triggerUser = NavigationContextManager.User;
            ILanguage activeLanguage = NavigationContextManager.ActiveLanguage;
            // Loads this post's selections into the service before the task starts, because the
            // background import reads them from the service.
            CopyToService(inputModel);

            // The task is not awaited, so the request returns while the import runs; exceptions
            // inside the import are handled by its own catch.
            Task.Run(() =>
            {
                MetadataTranslationCsvImport(
                    inputModel,
                    triggerUser,
                    activeLanguage);
            });
        }

        /// <summary>
        /// Only MetadataTypeId has to validate; other invalid fields do not block the template
        /// download.
        /// </summary>
        [HttpPost]
        public IActionResult DownloadCsvTemplate(ImportFileViewModel inputModel)
        {
            if (ModelState.GetFieldValidationState(nameof(inputModel.MetadataTypeId)) != ModelValidationState.Valid)
            {
                return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
            }

            try
            {
                IGenerateFileResult result = GenerateTemplateFile(inputModel);

                if (result.Status == ExportStatusEnum.Ok)
                {
                    IMemoryFile fileResult = result.File;
                    // The stream is rewound so the download starts at the first byte and not where
                    // generation left it.
                    fileResult.FileContent.Position = 0;
                    return File(fileResult.FileContent, fileResult.FileMIMEType, fileResult.Filename);
                }
                else
                {
                    // All messages from the template generation are flattened into one model error
                    // for the form.
                    var messageListAdapter = new CalreVik.Framework.ExecutionMessages.MessageListStringAdapter(result.Messages);
                    ModelState.AddModelError(string.Empty, messageListAdapter.Adapt());
                    return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                }
            }
            catch (Exception ex)
            {
                // Any exception redisplays the form with a generic message, and the details go
                // only to the log.
                Logger.Warn(ex, "Error during metadata export. Please contact administrator");
                ModelState.AddModelError(string.Empty, "Error while generating file. Please contact administrator");
                return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
            }
        }

        #endregion

        #region Override methods

        /// <summary>
        /// The key matches the technology name the background import uses to create its schedule.
        /// </summary>
        protected override string GetScheduleTechnologyKey()
        {
            return "Csv_MetadataTranslations";
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A null or empty path is returned unchanged; otherwise only the file name is kept, so
        /// "/any/dir/abc_data.csv" becomes the web root plus the temp import folder and
        /// "abc_data.csv".
        /// </summary>
        private string GetTempImportFilePath(string pathFileTemp)
        {
            if (string.IsNullOrEmpty(pathFileTemp))
            {
                return pathFileTemp;
            }

            string fileName = Path.GetFileName(pathFileTemp);
            return WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, fileName);
        }

        /// <summary>
        /// Sets the state on the shared import service that both ReadFile and ImportFile depend on;
        /// MetadataTypeId and LanguageId are read through GetValueOrThrow.
        /// </summary>
        private void CopyToService(IParameterFileViewModel inputModel)
        {
            _metadataTranslationCsvImportService.MetadataType = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow());
            _metadataTranslationCsvImportService.TargetLanguage = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow());

            _metadataTranslationCsvImportService.Domain = NavigationContextManager.ActiveDomain;

            _metadataTranslationCsvImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            _metadataTranslationCsvImportService.ActingUser = NavigationContextManager.User;

            INavigationRightsCache navigationContext = ActiveUserRightsProvider.GetNavigationRights();
            // Rights are deduplicated per domain and role pair, so entries (D1,R1), (D1,R1) and
            // (D2,R1) give two RoleAndDomain objects.
            var list = navigationContext.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId }).Select(drmr =>
                new RoleAndDomain(_roleService, _domainService)
                {
                    RoleId = drmr.RoleId,
                    DomainId = drmr.DomainId
                });
            // ToList builds the list once, so the lazy query does not run again each time the
            // service enumerates it.
            _metadataTranslationCsvImportService.RightsAcrossDomains = list.ToList();
        }

        #endregion
    }
}
