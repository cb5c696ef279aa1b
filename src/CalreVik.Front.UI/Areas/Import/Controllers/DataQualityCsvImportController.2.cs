/*
 * Runs the CSV import of data-quality associations for a chosen metadata type. DataQualityImport
 * shows the upload form after a connectivity licence check. ReadFiles saves the upload to a
 * temporary import folder and parses it so the user can map columns. UploadFiles either reuses
 * that temporary file (manual mapping) or saves a new upload (auto mapping), then starts the
 * import on a background task that records a manual schedule and its execution history. Every path
 * configures the shared association import service through CopyToService before that service reads
 * or imports a file. DownloadCsvTemplate returns an empty CSV template built from the same
 * association definition.
 */
using Autofac;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Export;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.ExecutionMessages;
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
using CalreVik.Front.UI.Areas.Administration.Models.AssociationCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Front.UI.Models.Shared.Messages;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IMetadataTypeService = CalreVik.BLL.Core.Services.Abstractions.IMetadataTypeService;
using LicenceModuleCode = CalreVik.Contracts.Constants.Licences.LicenceModuleCode;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Controller for the data-quality CSV import pages; the attributes gate every action behind
    /// the Csv_DataQuality feature and the CONN licence module before any action runs.
    /// </summary>
    [Area("Import")]
    [FeatureRequirement("Csv_DataQuality")]
    [LicenceRequirement(LicenceModuleCode.CONN)]
    public class DataQualityCsvImportController : ImportController
    {
        /// <summary>
        /// Hides the inherited Logger, so entries written here carry this controller's class name.
        /// </summary>
        private static new readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Stateful service: CopyToService sets its definition, language, domain, rights and user,
        /// and ReadFile, ImportFile and the schedule code all read those values back.
        /// </summary>
        private readonly IAssociationCsvImportService _associationCsvImportService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
        /// <summary>
        /// Concrete CSV mapping engine, used after an import to save statistics and send the result
        /// email.
        /// </summary>
        private readonly CsvMappingEngineService _csvMappingEngineService;

        /// <summary>
        /// Most services are handed on to the base ImportController; only the services this
        /// controller uses directly are kept in fields.
        /// </summary>
        public DataQualityCsvImportController(ILanguageService languageService, IMetadataTypeService metadataTypeService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,  
            IAssociationCsvImportService associationCsvImportService, IWebsiteHostingHelper websiteHostingHelper,
            IFileManager fileManager, IMetadataStructureWithRightsService metadataStructureWithRightsService,
            IAssociationDefinitionService associationDefinitionService,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IImportCsvModelService importCsvModelService, ILicenceManagementService licenceManagementService,
            IScheduleTechnologyService scheduleTechnologyService, ISchedulesManagementService schedulesManagementService,
            IScheduleFrequencyService scheduleFrequencyService, ISettingDefinitionService settingDefinitionService,
            ISettingCategoryService settingCategoryService, IScheduleSettingsManagementService scheduleSettingsManagementService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IAssociationLinkTypeService associationLinkTypeService,
            IMetadataTypePictureService metadataTypePictureService, IApplicationSettingService applicationSettingService) :

            base(languageService, metadataTypeService, websiteHostingHelper, fileManager, metadataStructureWithRightsService,
                associationDefinitionService, associationDefinitionStructureService, associationDefinitionSearchService, importCsvModelService, schedulesManagementService,
                scheduleTechnologyService, scheduleFrequencyService, settingDefinitionService, settingCategoryService, scheduleSettingsManagementService,
                associationLinkTypeService, metadataTypePictureService, applicationSettingService)
        {
            _associationCsvImportService = associationCsvImportService;
            _licenceManagementService = licenceManagementService;
            _scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
            // Resolved from the container under the "Csv" key rather than injected. The cast
            // throws InvalidCastException if that key is ever bound to another
            // IMappingEngineService type.
            _csvMappingEngineService = (CsvMappingEngineService)DependencyLocator.Container.ResolveKeyed<IMappingEngineService>("Csv");
        }

        /// <summary>
        /// The area's default route always forwards to the import form.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction("DataQualityImport");
        }

        /// <summary>
        /// Shows the empty import form, or sends the user to the missing-licence page when the
        /// Csv_DataQuality connectivity is not licensed.
        /// </summary>
        [RequireAuthentication]
        public IActionResult DataQualityImport()
        {
            var resultLicenceCheck = _licenceManagementService.IsConnectivityAvailable("Csv_DataQuality");
            if (!resultLicenceCheck)
            {
                // Return URL for the licence page: the schedule creation page for the Csv category
                // in the Import area.
                var redirectActionUrl = Url.Action("CreateScheduleImportByCategory", "Schedule",
                    new { category = "Csv", area = "Import" });
                const string module = "Import_CSV";
   
                return RedirectToAction("MissingModuleLicence", "Licence", new { area = "", activeMenu = module, returnUrl = redirectActionUrl });
            }

            var model = new ImportFileViewModel
            {
                AreaLabel = "Import",
                ControllerLabel = "DataQualityCsvImport",
                ActionLabel = "DataQualityImport",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };
            // Fills the model's lists for the DataQuality import type; every error path below
            // calls this again so the form can be redrawn.
            ImportCsvModelService.LoadModel(model, CsvImportTypeEnum.DataQuality, true, true);

            return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", model);

        }

        /// <summary>
        /// First post of the form: saves the upload, parses it and returns the same view with its
        /// columns so the user can map them. The view carries PathFileTemp forward to UploadFiles.
        /// </summary>
        [HttpPost]
        public IActionResult ReadFiles(ImportFileViewModel inputModel)
        {
            var importResultModel = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor);

            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.DataQuality, true, true);
                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
            }

            // A null file is reported as a model error rather than an exception, so the form comes
            // back with the user's choices kept.
            if (inputModel.File == null)
            {
                ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.DataQuality, true, true);
                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
            }

            // Any exception below, including First() on an empty definition list inside
            // CopyToService, is logged and turned into a generic error on the form.
            try
            {

                // Must run before ReadFile, which relies on the definition and language set here.
                CopyToService(inputModel);

                // An empty upload (length 0) skips parsing and returns the form without columns.
                if (inputModel.File != null && inputModel.File.Length > 0)
                {
                    using MemoryStream memoryStream = new MemoryStream();
                    inputModel.File.CopyTo(memoryStream);
                    var fileInfo = new FileInfo(inputModel.File.FileName);
                    var filename = Guid.NewGuid().ToString("N") + "_" + fileInfo.Name;
                    // The file is saved under a unique name in the temp import folder, so uploads
                    // with the same name do not share a path.
                    var newPath = WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, filename);
                    var file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), memoryStream);
                    FileManager.SaveToDisk(file, newPath);
                    inputModel.PathFileTemp = newPath;

                    // Parsing settings built with both flags false for this preview read; the
                    // background import later passes true and the AutoMapping choice.
                    var fileParsingSettings = GenerateFileParsing(inputModel, false, false);

                    var result = _associationCsvImportService.ReadFile(file, fileParsingSettings);

                    // A read result judged as Error returns the form at once, without columns or
                    // locked fields.
                    if (AnalyseReadFileResult(result, inputModel) == ImportStatusEnum.Error)
                    {
                        return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
                    }

                    // Each parsed column becomes a view column holding its header, its data and
                    // its index in the file.
                    result.Columns.ForEach(e =>
                    {
                        inputModel.Columns.Add(new ImportFilesColumnsViewModel
                        {
                            Header = e.Header,
                            ColumnsData = e.Data,
                            ColumnsIndex = e.ColumnIndex,
                        });
                    });
                    ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.DataQuality, true, true);

                    // Both labels throw if the metadata type or language id is missing; the
                    // exception lands in the catch below.
                    inputModel.LabelMetadataTypeSelected =
                        MetadataTypeService.GetById((inputModel.MetadataTypeId).GetValueOrThrow()).GetLabel();
                    inputModel.LabelLanguageSelected =
                       LanguageService.GetById((inputModel.LanguageId).GetValueOrThrow("Impossible to retrieve the languageId selected")).GetLabel();
                    inputModel.FileName = inputModel.File?.FileName;
                    // Locks the form fields so the mapping step keeps the metadata type and
                    // language used for parsing.
                    inputModel.DisableAllElements = true;
                    inputModel.AreaLabel = "Import";
                    inputModel.ControllerLabel = "DataQualityCsvImport";
                    inputModel.ActionLabel = "ReadFiles";
                    inputModel.DisplayingHelp = true;
                    inputModel.DisplayingUserProfileButton = true;
                }

            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during metadata import");
                ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"));
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.DataQuality, true, true);

                importResultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                importResultModel.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);

        }

        /// <summary>
        /// Copies the user's choices and the navigation context into the shared import service.
        /// With several data-quality definitions for a metadata type, only the first is used; with
        /// none, First() throws.
        /// </summary>
        private void CopyToService(ImportFileViewModel inputModel)
        {
            var md = MetadataTypeService.GetById(inputModel.MetadataTypeId.Value);
            var associationDefinitions =
                AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(md);

            _associationCsvImportService.AssociationDefinition = associationDefinitions.First();
            _associationCsvImportService.TargetLanguage = (ILanguage)LanguageService.GetById((inputModel.LanguageId).GetValueOrThrow());
            _associationCsvImportService.Domain = NavigationContextManager.ActiveDomain;
            _associationCsvImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            _associationCsvImportService.ActingUser = NavigationContextManager.User;
        }

        /// <summary>
        /// Second post: checks or saves the import file, starts the background import and shows the
        /// result page. The import is not awaited, so the page shows before it ends, and Failure is
        /// set only when starting it throws.
        /// </summary>
        [HttpPost]
        public IActionResult UploadFiles(ImportFileViewModel inputModel)
        {
            var importResultModel = new AssociationImportResultModel(GetService<MessageModelFactory>(), ContextAccessor)
            {
                DisplayingUserProfileButton = true,
            };
            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.DataQuality, true, true);
                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
            }

            try
            {
                // Manual mapping reuses the temporary file saved by ReadFiles; auto mapping skips
                // the mapping step and needs a fresh upload.
                if (!inputModel.AutoMapping)
                {
                    // PathFileTemp comes back from the posted form, so it is checked to lie inside
                    // the temporary import folder before being read or deleted.
                    if (!IsInTempImportFolder(inputModel.PathFileTemp))
                    {
                        throw new InvalidOperationException("The temporary import file is not located in the import folder");
                    }

                    // Mandatory fields of the association's elements that the mapping leaves out;
                    // any hit stops the import.
                    var fieldMissing = FieldMandatoryMissingDataQuality(inputModel);
                    if (fieldMissing.Any())
                    {
                        var field = string.Join(";", fieldMissing.Select(f => f.GetLabel()));
                        // The temporary file is removed on this error, so a new upload through
                        // ReadFiles is needed before retrying.
                        if (System.IO.File.Exists(inputModel.PathFileTemp))
                        {
                            System.IO.File.Delete(inputModel.PathFileTemp);
                        }

                        ModelState.AddModelError("field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", field));
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.DataQuality, true, true);
                        return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
                    }
                }
                else
                {
                    if (inputModel.File == null)
                    {
                        ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.DataQuality, true, true);
                        return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
                    }


                    using MemoryStream memoryStream = new MemoryStream();
                    inputModel.File.CopyTo(memoryStream);
                    var fileInfo = new FileInfo(inputModel.File.FileName);
                    var filename = Guid.NewGuid().ToString("N") + "_" + fileInfo.Name;
                    // Same naming as in ReadFiles: a GUID prefix keeps each upload at its own
                    // path.
                    var newPath = WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, filename);
                    var file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), memoryStream);
                    FileManager.SaveToDisk(file, newPath);
                    inputModel.PathFileTemp = newPath;
                }

                // Runs CopyToService on this request thread and then starts the import in the
                // background.
                DataQualityCsvImportTask(inputModel);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during association import");

                importResultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                importResultModel.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            // Selects the CSV data-quality entry in the menu on the result page.
            ViewBag.ActiveMenuPath = "Import_CSV_CSVDataQuality";
            return View("~/Areas/Import/Views/import/ResultImport.cshtml", importResultModel);
        }

        /// <summary>
        /// True only when the full path lies inside the temporary import folder; null or empty
        /// paths fail. GetFullPath resolves ".." segments before the prefix test, and the
        /// comparison is case-sensitive.
        /// </summary>
        private bool IsInTempImportFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            var baseFolder = Path.GetFullPath(WebsiteHostingHelper.GetWebRootPath() + UIPathsConsts.TempImport);
            // The trailing separator stops a sibling folder from matching: with base "/web/tmp/" a
            // path "/web/tmp2/a.csv" no longer passes, as it would against "/web/tmp".
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }

            return Path.GetFullPath(path).StartsWith(baseFolder, StringComparison.Ordinal);
        }

        /// <summary>
        /// Collects mandatory fields missing from the mapping for every element of the first
        /// data-quality association definition of the chosen metadata type.
        /// </summary>
        private IEnumerable<FieldMissingModel> FieldMandatoryMissingDataQuality(ImportFileViewModel inputModel)
        {
            var resultModels = new List<FieldMissingModel>();
            var md = MetadataTypeService.GetById(inputModel.MetadataTypeId.Value);
            var associationDefinitions =
                AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(md);
            var associationDefinition = associationDefinitions.First();
            var associationDefinitionStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(
                    new AssociationDefinitionStructureParameters(associationDefinition, true,
                        FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted));

            // Loop over the element definitions by index; each one may point to a different
            // metadata type.
            var nb = associationDefinition.ElementDefinitions.Count();

            for (var i = 0; i < nb; i++)
            {
                var element = associationDefinition.ElementDefinitions.ElementAt(i);
                md = MetadataTypeService.GetById(element.MetadataTypeId.Value);
                // Structure limited to fields visible to the active roles of the current domain
                // and not deleted; StructureControl appends any missing mandatory field of it to
                // resultModels.
                var structure = MetadataStructureWithRightsService.GetMetadataStructureForRights(
                    new MetadataStructureParameters(md, true, FieldVisibilityFilter.ShowOnlyNotDeleted,
                        CategoryVisibilityFilter.ShowOnlyNotDeleted), NavigationContextManager.ActiveRoleIdsForCurrentDomain, true);

                StructureControl(inputModel, structure, resultModels, true);
            }

            return resultModels;
        }

        /// <summary>
        /// Returns an empty CSV template for the chosen metadata type, or redraws the form with the
        /// errors.
        /// </summary>
        [HttpPost]
        public IActionResult DownloadCsvTemplate(ImportFileViewModel templateExportModel)
        {
            // No upload is needed for a template, so only the metadata type's validation state
            // decides whether to go on.
            ModelState.Remove("File");
            if (ModelState.GetFieldValidationState(nameof(ImportFileViewModel.MetadataTypeId)) != ModelValidationState.Valid)
            {
                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.DataQuality, true, true);
                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", templateExportModel);
            }

            try
            {
                var templateService = GetService<IAssociationCsvTemplateExportService>();
                var md = MetadataTypeService.GetById(templateExportModel.MetadataTypeId.Value);
                var associationDefinitions = AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(md);
                templateService.AssociationDefinition = associationDefinitions.First();
                // Parent chain of metadata types shown in the template, limited to the active
                // roles of the current domain.
                templateService.Parents = GetAncestry(templateExportModel);
                templateService.Roles = NavigationContextManager.ActiveRoleIdsForCurrentDomain;

                var generateFileResult = templateService.GenerateFile();
                generateFileResult.WriteMessagesToLog();

                if (generateFileResult.Status == ExportStatusEnum.Success)
                {
                    var file = generateFileResult.File;
                    // Rewinds the stream, which the generator may leave at its end, so the
                    // download starts at the first byte.
                    file.FileContent.Position = 0;
                    return File(file.FileContent, file.FileMIMEType, file.Filename);
                }
                else
                {
                    // The generator's messages are joined into a single form error.
                    var messageListStringAdapter = new MessageListStringAdapter(generateFileResult.Messages);
                    ModelState.AddModelError(string.Empty, messageListStringAdapter.Adapt());
                    ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.DataQuality, true, true);
                    return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", templateExportModel);
                }

            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during association export. Please contact administrator");
                ModelState.AddModelError(string.Empty, "Error while generating file. Please contact administrator");
                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.DataQuality, true, true);
                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", templateExportModel);
            }
        }

        /// <summary>
        /// The navigation user and language are read here, before Task.Run, so the background work
        /// uses values taken on the request thread.
        /// </summary>
        private void DataQualityCsvImportTask(ImportFileViewModel templateExportModel)
        {
            IUserExtendedInfos triggerUser = NavigationContextManager.User;
            ILanguage activeLanguage = NavigationContextManager.ActiveLanguage;

            CopyToService(templateExportModel);

            // Fire-and-forget: exceptions are handled inside DataQualityCsvImport, and nothing
            // waits on the task.
            Task.Run(() =>
            {
                DependencyLocator.Container.Resolve<IActingUserManager>();
                DataQualityCsvImport(templateExportModel, triggerUser, activeLanguage);
            });
        }

        /// <summary>
        /// Runs the import and records it. It reads the temporary file into memory, creates a
        /// manual schedule with its settings under the Csv_DataQuality technology, opens an
        /// execution history entry, imports, then saves the statistics to that execution.
        /// </summary>
        private void DataQualityCsvImport(ImportFileViewModel inputModel,
            IUserInfos user, ILanguage activeLanguage)
        {
            var startDate = DateTime.UtcNow;
            // Stays null unless ImportFile returns; the finally block uses this to decide whether
            // to send the email.
            ImportFileResult result = null;

            // Both ids stay null if a failure happens before the schedule or the execution is
            // saved, and are passed to the error record that way.
            long? scheduleId = null;
            long? executionId = null;
            try
            {
                using MemoryStream memoryStream = new MemoryStream();
                using var streamReader = System.IO.File.OpenRead(inputModel.PathFileTemp);
                streamReader.CopyTo(memoryStream);
                streamReader.Close();
                var filename = Path.GetFileName(inputModel.PathFileTemp);
                var file = new MemoryFile(filename, MimeHelper.GuessMimeType(filename), memoryStream);

                // Final parsing settings: the first flag is true for a real import, and the second
                // follows the user's auto-mapping choice.
                var fileParsingSettings = GenerateFileParsing(inputModel, true, inputModel.AutoMapping);

                var scheduleTechnology = _scheduleTechnologyService.GetByInternalName("Csv_DataQuality");
                var metadataTypeId = inputModel.MetadataTypeId;
                // Domain, language and definition come from the shared service set by
                // CopyToService; a null id there makes .Value throw and goes to the catch.
                scheduleId = GenerateScheduleForImportCsvManual(scheduleTechnology, filename, user.Id.Value, _associationCsvImportService.Domain.Id.Value);
                GenerateScheduleSettingsForImportCsvManual(fileParsingSettings, scheduleTechnology, scheduleId.Value, _associationCsvImportService.TargetLanguage.Id.Value, metadataTypeId, _associationCsvImportService.AssociationDefinition.Id);

                //Starting the task
                executionId = _scheduleExecutionHistoriesManagementService.Save(
                    scheduleId: scheduleId,
                    userId: user.Id,
                    executionStatusInternalName: "BeingProcessed",
                    startTime: DateTime.UtcNow);

                // start an execution in ExecutionHistory
                _associationCsvImportService.ScheduleExecutionId = executionId;

                Logger.Info("Start of CSV file processing");

                result = _associationCsvImportService.ImportFile(file, fileParsingSettings);
                result.Statistical.BeginDate = startDate;
                result.Statistical.EndDate = DateTime.UtcNow;

                // Statistics are saved against the execution opened above; the cast assumes the
                // import result holds StatisticalImportResult.
                _csvMappingEngineService.SaveResult((StatisticalImportResult)result.Statistical, executionId.Value);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error during CSV import");
                // Failure record for the same schedule and execution, keeping the original start
                // time and adding the end time.
                _scheduleExecutionHistoriesManagementService.Save(
                    scheduleId: scheduleId,
                    userId: user.Id,
                    executionStatusInternalName: "InError",
                    startTime: startDate,
                    endTime: DateTime.UtcNow,
                    scheduleExecutionId: executionId);
            }
            finally
            {
                // The email is sent whenever ImportFile returned, even if saving the statistics
                // failed afterwards; it goes to the triggering user, who is passed as both User
                // arguments.
                if (result != null)
                {
                    _csvMappingEngineService.SendEmailAfterImport(result.Statistical.BeginDate, result, (User)user, (User)user);
                }
            }

        }

        /// <summary>
        /// Builds the metadata type chain for the template. An empty selection yields only the
        /// chosen type. Otherwise the ids are split on '-', so "3-7-12" gives the types with ids 3,
        /// 7 and 12 in that order; a part that is not a number makes Convert.ToInt64 throw.
        /// </summary>
        private List<MetadataType> GetAncestry(IImportFilesViewModel inputModel)
        {
            if (string.IsNullOrEmpty(inputModel.MetadataTypeAncestrySelected))
            {
                return new List<MetadataType>
                {
                    MetadataTypeService.GetById((inputModel.MetadataTypeId).GetValueOrThrow())
                };
            }

            return inputModel.MetadataTypeAncestrySelected
                .Split('-')
                .Select(id => MetadataTypeService.GetById(Convert.ToInt64(id)))
                .ToList();
        }
    }
}
