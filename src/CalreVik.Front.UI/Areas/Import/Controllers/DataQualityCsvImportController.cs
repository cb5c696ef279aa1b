/*
 * Serves the data quality CSV import screens: a licence-gated entry page, a read step that stores
 * the upload in the web root's temp import folder and lists its parsed columns for mapping, a
 * template download, and an upload step that starts the import in the background. Each step turns
 * the chosen metadata type into the first data-quality association definition found for it.
 * CopyToService then loads that definition onto AssociationCsvImportService, along with the target
 * language, active domain, user rights and acting user. ReadFiles and UploadFiles share the stored
 * file through the model's PathFileTemp, which UploadFiles rebuilds from its file name alone.
 * DataQualityCsvImportTask reads the request context and then runs DataQualityCsvImport on a pool
 * thread, which creates a manual schedule with an execution history, imports the file, saves the
 * statistics and sends the result e-mail.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.Export;
using CalreVik.BLL.Services.Associations.Import.Entity;
using CalreVik.BLL.Services.Associations.Import.Engine;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Associations.Structure.Models;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Meta.Export;
using CalreVik.BLL.Services.Meta.Import.Engine;
using CalreVik.BLL.Services.Meta.Import.File;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Meta.Structure.Models;
using CalreVik.BLL.Services.Taxonomy.HierarchicalViewNav;
using CalreVik.BLL.Services.Taxonomy.StandardView.GetByPathValue;
using CalreVik.BLL.Services.Taxonomy.StandardView.Navigation;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Contracts.Constants.Messages;
using CalreVik.Contracts.Constants.Scheduler.TechnologiesConstants;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileExport.Service;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Administration.Models.AssociationCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Front.UI.Common.ControllerLogic;
using CalreVik.Front.UI.Models.Shared.Messages;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using NLog;
using System.Collections.Generic;
using System.IO;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Globalization;
using System.Linq;
using System;
using CalreVik.Front.UI.Areas.Import.Models.Import.SelectedIgnoredType;
using Association = CalreVik.BLL.Core.Entities.Associations.Association;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.ImportExportCommon;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// The area route, feature attribute and licence attribute apply to every action of this
    /// controller, so each one needs the Csv_DataQuality feature and the QUAL licence module.
    /// </summary>
    [Area("Import")]
    [FeatureRequirement("Csv_DataQuality")]
    [LicenceRequirement(LicenceModuleCode.QUAL)]
    public class DataQualityCsvImportController : ImportController
    {
        /// <summary>
        /// A single static NLog logger is shared by all requests and by the background import tasks
        /// started from UploadFiles.
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The parameterless constructor takes nothing; services are reached through members such
        /// as GetService rather than through constructor parameters.
        /// </summary>
        public DataQualityCsvImportController()
        {
        }

        /// <summary>
        /// Redirects to the data quality import page.
        /// </summary>
        /// <returns></returns>
        public IActionResult Index()
        {
            // Index only redirects, so the form is always reached through DataQualityImport and
            // its connectivity licence check.
            return RedirectToAction("DataQualityImport");
        }

        /// <summary>
        /// Import file CSV
        /// </summary>
        [RequireAuthentication]
        public IActionResult DataQualityImport()
        {
            // The connectivity check uses the same "Csv_DataQuality" key as the feature attribute;
            // if it fails, the user gets the missing-licence page instead of the form.
            var isConnectivityAvailable = LicenceManagementService.IsConnectivityAvailable("Csv_DataQuality");

            var csvImportType = CsvImportTypeEnum.DataQualityImport;

            if (!isConnectivityAvailable)
            {
                // The callback link leads to schedule creation in the Csv area for the Import
                // category and is handed to the licence page as actionLink.
                var callbackUrl = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Csv", category = "Import" });
                return RedirectToAction("MissingModuleLicence", "Licence", new { packageNameLabel = "Import_CSV", actionLink = callbackUrl });
            }
            else
            {
                // A fresh view model for the empty form; the area, controller and action labels
                // identify this first step, and action tracking is turned on with context
                // "Import".
                var viewModel = new ImportFileViewModel(ContextAccessor)
                {
                    AreaLabel = "Import",
                    ControllerLabel = "DataQualityCsvImport",
                    ActionLabel = "DataQualityImport",
                    DisplayingHelp = true,
                    DisplayingUserProfileButton = true,
                    ActiveActionTracking = true,
                    ActionTrackingContext = "Import",
                };

                // LoadModel fills the form's selectable data for the data-quality import type;
                // every action in this controller calls it with the same two true flags before
                // showing this view.
                ImportCsvModelService.LoadModel(viewModel, csvImportType, true, true);

                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", viewModel);
            }
        }

        /// <summary>
        /// read CSV/Flat file columns
        /// </summary>
        /// <param name="inputModel"></param>
        [HttpPost]
        public IActionResult ReadFiles(ImportFileViewModel inputModel)
        {
            var metadataImportModel = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor);
            var csvImportType = CsvImportTypeEnum.DataQualityImport;

            // An invalid post redisplays the same form, with LoadModel called again so the view
            // gets its data back.
            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, csvImportType, true, true);

                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
            }

            // A missing file adds a translated model error under the key "FileIsMandatory" and
            // redisplays the form without touching the import service.
            if (inputModel.File == null)
            {
                ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                ImportCsvModelService.LoadModel(inputModel, csvImportType, true, true);
                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
            }

            try
            {
                // CopyToService runs before the file is read because the ReadFile call below goes
                // through AssociationCsvImportService, which then already holds the association
                // definition, language, domain, rights and user.
                CopyToService(inputModel);
             
                // A zero-length upload skips reading and falls through to the final return, which
                // shows the form again without columns.
                if (inputModel.File != null && inputModel.File.Length > 0)
                {
                    using (var ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);
                        // FileInfo(...).Name keeps only the name part of the client-supplied file
                        // name, dropping any directory part it carries.
                        string fileName = new FileInfo(inputModel.File.FileName).Name;

                        // The web root and the combined relative path are joined by plain
                        // concatenation; UploadFiles and GetTempImportPath build the path the same
                        // way, so all three give the same path for one file name.
                        var filePath = HostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, fileName);

                        var file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(file, filePath);
                        // PathFileTemp travels back through the form, so UploadFiles can find the
                        // stored file when manual mapping is used and no new upload is sent.
                        inputModel.PathFileTemp = filePath;

                        // Both flags are false for this preview read, while the background import
                        // passes true and the AutoMapping flag.
                        FileParsingSettings settings = GenerateFileParsing(inputModel, false, false);
                        // The cast calls the IFileImportService form of ReadFile, which returns
                        // the parsed columns and the read status.
                        var importReadFileResult = ((IFileImportService)AssociationCsvImportService).ReadFile(file, settings);

                        //Récupère si le fichier est correct
                        if (AnalyseReadFileResult(importReadFileResult, inputModel) == ImportStatusEnum.Error)
                        {
                            // On a read error the view is returned at once; unlike the other error
                            // returns, LoadModel is not called first.
                            return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
                        }

                        // Each parsed column becomes a mapping row with its header, sample data
                        // and column index, in the order ReadFile returned them.
                        importReadFileResult.Columns.ForEach(e =>
                        {
                            inputModel.Columns.Add(new ImportFilesColumnsViewModel()
                            {
                                Header = e.Header,
                                ColumnsData = e.Data,
                                ColumnsIndex = e.ColumnIndex
                            });
                        });

                        // LoadModel is called after the columns are added, so the reloaded form
                        // data sits next to the parsed columns.
                        ImportCsvModelService.LoadModel(inputModel, csvImportType, true, true);

                        // GetValueOrThrow throws when no metadata type id was posted; the catch
                        // below turns that into a logged warning and a redisplay.
                        inputModel.LabelMetadataTypeSelected = MetadataTypeService
                             .GetById(inputModel.MetadataTypeId.GetValueOrThrow(), throwExceptionIfNotFound: false, onlyActive: false)
                             .GetLabel();

                        // The language label is resolved the same way, with an explicit message if
                        // no language id was posted.
                        inputModel.LabelLanguageSelected = LanguageService
                            .GetById(inputModel.LanguageId.GetValueOrThrow(errorMessage: "Impossible to retrieve the languageId selected"), throwExceptionIfNotFound: false)
                           .GetLabel();
                        inputModel.FileName = inputModel.File?.FileName;
                        // The remaining settings put the returned model into the after-read state,
                        // with ActionLabel "ReadFiles" and DisableAllElements set.
                        inputModel.DisableAllElements = true;
                        inputModel.AreaLabel = "Import";
                        inputModel.ControllerLabel = "DataQualityCsvImport";
                        inputModel.ActionLabel = "ReadFiles";
                        inputModel.DisplayingHelp = true;
                        inputModel.DisplayingUserProfileButton = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while saving or reading is logged as a warning, and the method still
                // ends by redisplaying the form from inputModel.
                Logger.Warn(e, "Error during metadata import");
                metadataImportModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                metadataImportModel.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
        }

        /// <summary>
        /// Copy some value to ImportServices for AssociationCsv and DataQualityCsv
        /// </summary>
        /// <param name="inputModel"></param>
        private void CopyToService (ImportFileViewModel inputModel)
        {
            // Nullable .Value throws InvalidOperationException when MetadataTypeId is null, so
            // callers need a selected metadata type.
            MetadataType metadataType = MetadataTypeService
                    .GetById(inputModel.MetadataTypeId.Value, false);

                    // First() below throws when the metadata type has no data-quality association
                    // definition; when there are several, only the first is used, as in
                    // FieldMandatoryMissingDataQuality and DownloadCsvTemplate.
                    IEnumerable<AssociationDefinition> associationDefinitions =
                        AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);

            AssociationCsvImportService.AssociationDefinition = associationDefinitions.First();

            // The target language comes from the posted LanguageId, and GetValueOrThrow fails if
            // it is absent.
            AssociationCsvImportService.TargetLanguage = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow(),false);
            // Domain, rights and acting user are read from the current navigation context, so this
            // method has to run on the request thread before any background task starts.
            AssociationCsvImportService.Domain = NavigationContextManager.ActiveDomain;
            AssociationCsvImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            AssociationCsvImportService.ActingUser = NavigationContextManager.User;

      }

        /// <summary>
        /// Upload CSV data quality file
        /// </summary>
        /// <param name="inputModel"></param>
        [HttpPost]
        public IActionResult UploadFiles(ImportFileViewModel inputModel)
        {
            // This result page is shown whether the import started or not; Status and an error
            // message are set only when starting fails in the catch block.
            var viewResult = new AssociationImportResultModel(GetService<MessageModelFactory>(), ContextAccessor)
            {
                DisplayingUserProfileButton = true,
            };
            var csvImportType = CsvImportTypeEnum.DataQualityImport;

            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, csvImportType, true, true);

                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
            }

            try
            {
                // GetTempImportPath keeps only the file name of the posted PathFileTemp and
                // rebuilds it under the temp import folder, discarding any directory part posted
                // with it.
                inputModel.PathFileTemp = GetTempImportPath(inputModel.PathFileTemp);

                // Manual mapping reuses the file stored by ReadFiles and first checks mandatory
                // fields; auto mapping needs a new upload and skips that check.
                if (!inputModel.AutoMapping)
                {
                    // Lists the mandatory fields of the association's element metadata structures
                    // that the posted mapping leaves uncovered; an empty list lets the import go
                    // on.
                    IEnumerable<FieldMissingModel> missingField = FieldMandatoryMissingDataQuality(inputModel);

                    if (missingField.Any())
                    {
                        // The missing field labels are joined with ";", so missing "Code" and
                        // "Name" give "Code;Name" in the translated fieldMissing message.
                        var args = string.Join(";", missingField.Select(f => f.GetLabel()));

                        // The stored temp file is deleted before the form is shown again, so the
                        // user has to read the file once more before retrying.
                        if (System.IO.File.Exists(inputModel.PathFileTemp))
                            System.IO.File.Delete(inputModel.PathFileTemp);

                        ModelState.AddModelError("field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", args));
                        ImportCsvModelService.LoadModel(inputModel, csvImportType, true, true);

                        return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
                    }
                }
                else
                {
                    // With auto mapping the file must be part of this post, because no preview
                    // step stored it beforehand.
                    if (inputModel.File == null)
                    {
                        ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                        ImportCsvModelService.LoadModel(inputModel, csvImportType, true, true);
                        return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", inputModel);
                    }

                    // The auto-mapping upload is stored in the temp import folder exactly as
                    // ReadFiles does, and PathFileTemp is pointed at it.
                    using (var ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);

                        var fileName = new FileInfo(inputModel.File.FileName).Name;
                        var filePath = HostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, fileName);

                        var file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(file, filePath);
                        inputModel.PathFileTemp = filePath;
                    }
                }

                // This returns as soon as the background task is queued, so exceptions raised
                // inside the task never reach the catch below.
                DataQualityCsvImportTask(inputModel);
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error during association import");
                viewResult.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                viewResult.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            // Sets the menu path for the shared ResultImport view, which is shown instead of the
            // import form.
            ViewBag.ActiveMenuPath = ("Import_CSV_CSVDataQuality");
            return View("~/Areas/Import/Views/import/ResultImport.cshtml", viewResult);
        }

        /// <summary>
        /// Resolves a temporary import file path to its file name inside the temp import folder
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetTempImportPath(string path)
        {
            // A null or empty path is returned unchanged, so a manual import without a stored file
            // keeps an empty PathFileTemp.
            if (string.IsNullOrEmpty(path))
                return path;

            // For example, "/x/y/dq.csv" becomes "dq.csv" and then web root plus TempImport
            // combined with "dq.csv".
            var fileName = Path.GetFileName(path);
            return HostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, fileName);
        }

        /// <summary>
        /// Check that the mandatory fields is present - Data quality import
        /// </summary>
        /// <param name="inputModel"></param>
        /// <returns></returns>
        private IEnumerable<FieldMissingModel> FieldMandatoryMissingDataQuality(ImportFileViewModel inputModel)
        {
            // Shared list that StructureControl appends to for each element definition checked
            // below.
            List<FieldMissingModel> fieldMissingModel = new List<FieldMissingModel>();

            // The explicit cast of the nullable MetadataTypeId throws when no type was posted.
            MetadataType metadataType = MetadataTypeService
                 .GetById((long)inputModel.MetadataTypeId, throwExceptionIfNotFound: false, onlyActive: false);

            IEnumerable<AssociationDefinition> associationDefinitions =
                        AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);

            // The same first-found definition that CopyToService loads onto the import service.
            AssociationDefinition associationDefinition = associationDefinitions.First();

            AssociationDefinitionStructure associationDefinitionStructure = AssociationDefinitionStructureService
                .GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(
                    associationDefinition, true, FieldVisibilityFilter.Admin, CategoryVisibilityFilter.All));

            // For each element definition, its metadata type's structure is loaded with admin
            // field visibility and filtered by the active roles of the current domain, then
            // checked against the posted mapping.
            for (int i = 0; i < associationDefinition.ElementDefinitions.Count(); i++)
            {
                var elementDefinition = associationDefinition.ElementDefinitions.ElementAt(i);

                metadataType = MetadataTypeService
                    .GetById((long)elementDefinition.MetadataTypeId, throwExceptionIfNotFound: false, onlyActive: false);

                MetadataStructure metadataStructure = MetadataStructureWithRightsService
                    .GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.Admin, CategoryVisibilityFilter.All), NavigationContextManager.ActiveRoleIdsForCurrentDomain, true);
                
                // StructureControl adds each missing mandatory field of this structure to
                // fieldMissingModel, so the list gathers results from all element definitions.
                StructureControl(inputModel, metadataStructure, fieldMissingModel, true);
            }

            // An empty list means every mandatory field is mapped.
            return fieldMissingModel;
        }

        /// <summary>
        /// Download Template CSV Metadata
        /// </summary>
        /// <param name="templateExportModel"></param>
        [HttpPost]
        public IActionResult DownloadCsvTemplate(ImportFileViewModel templateExportModel)
        {
            // File is removed from validation because a template needs no upload; only
            // MetadataTypeId has to be valid.
            ModelState.Remove("File");
            if (ModelState.GetFieldValidationState("MetadataTypeId") != ModelValidationState.Valid)
            {
                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.DataQualityImport, true, true);

                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", templateExportModel);
            }

            try
            {
                // The template export service is resolved per request and set up below with the
                // definition, ancestry and roles before GenerateFile.
                var dataService = GetService<IAssociationCsvTemplateExportService>();

                var metadataType = MetadataTypeService
                    .GetById((long)templateExportModel.MetadataTypeId, throwExceptionIfNotFound: false, onlyActive: false);

                IEnumerable<AssociationDefinition> associationDefinitions =
                        AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);

                dataService.AssociationDefinition = associationDefinitions.First();
                // The parents come from GetAncestry: either the selected type alone or the types
                // listed in MetadataTypeAncestrySelected.
                dataService.Parents = GetAncestry(templateExportModel);
                dataService.Roles = NavigationContextManager.ActiveRoleIdsForCurrentDomain;

                IGenerateFileResult generateFileResult = ((IExportService)dataService).GenerateFile();

                // Generator messages are written to the log on success and on failure.
                generateFileResult.WriteMessagesToLog();

                if (generateFileResult.Status == ExportStatusEnum.Success)
                {
                    var file = generateFileResult.File;

                    // The stream is rewound so the response sends the generated file from its
                    // first byte.
                    file.FileContent.Position = 0;

                    return File(file.FileContent, file.FileMIMEType, file.Filename);
                }

                // If generation did not succeed, all its messages are joined into one model-level
                // error and the form is shown again.
                var strMessages = new MessageListStringAdapter(generateFileResult.Messages);
                ModelState.AddModelError(string.Empty, strMessages.Adapt());

                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.DataQualityImport, true, true);

                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", templateExportModel);
            }
            catch (Exception ex)
            {
                // Any exception is logged as a warning, and the user sees a fixed English message
                // instead of the exception text.
                Logger.Warn(ex, "Error during association export. Please contact administrator");
                ModelState.AddModelError(string.Empty, "Error while generating file. Please contact administrator");

                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.DataQualityImport, true, true);

                return View("~/Areas/Import/Views/DataQualityCsvImport/DataQualityImport.cshtml", templateExportModel);
            }
        }

        /// <summary>
        /// Starting the import algorithm of Data Quality in parallel task
        /// </summary>
        /// <param name="templateExportModel"></param>
        private void DataQualityCsvImportTask(ImportFileViewModel templateExportModel)
        {
            // Get all properties here before leaving the HTTPContext available
            var user = NavigationContextManager.User;
            var activeLanguage = NavigationContextManager.ActiveLanguage;
            // CopyToService and InitializeImportServiceBeforeTask both run here on the request
            // thread, because the background task cannot read the navigation context or user
            // rights.
            CopyToService(templateExportModel);

            InitializeImportServiceBeforeTask();

            // Start the background import in a new task, to let the user continue
            Task.Run(() => DataQualityCsvImport(templateExportModel, user, activeLanguage, ScheduleExecutionHistoriesManagementService));
        }

        /// <summary>
        /// Import Data Quality
        /// </summary>
        /// <param name="inputModel"></param>
        /// <param name="user"></param>
        /// <param name="activeLanguage"></param>
        /// <param name="scheduleExecutionHistoriesManagementService"></param>
        private void DataQualityCsvImport(ImportFileViewModel inputModel, IUserInfos user, ILanguage activeLanguage, IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService)
        {
            // The start time is taken before the file is read; it becomes the statistics BeginDate
            // and the start of an InError record.
            var beginDate = DateTime.UtcNow;
            ImportFileResult resultImport = null;
            // Both ids stay null if a failure happens before the schedule or its execution history
            // is created, and the catch passes them on as they are.
            long? originalScheduleId = null;
            long? scheduleExecutionId = null;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The whole temp file is copied into memory and wrapped as a MemoryFile named
                    // after the stored file.
                    System.IO.FileStream fs = System.IO.File.OpenRead(inputModel.PathFileTemp);
                    fs.CopyTo(ms);
                    fs.Close();

                    var fileName = Path.GetFileName(inputModel.PathFileTemp);
                    var file = new MemoryFile(fileName, MimeHelper.GuessMimeType(fileName), ms);

                    // Unlike the preview read, this passes true and the user's AutoMapping choice
                    // to build the parsing settings.
                    FileParsingSettings settings = GenerateFileParsing(inputModel, true, inputModel.AutoMapping);

                    var scheduleTechnology = ScheduleTechnologyService.GetByInternalName("Csv_DataQuality");
                    var metadataTypeId = inputModel.MetadataTypeId;
                    // A manual schedule record is created for this run from the Csv_DataQuality
                    // technology, the file name, the user and the service's domain; each .Value
                    // throws if its id is missing.
                    originalScheduleId = GenerateScheduleForImportCsvManual(scheduleTechnology, fileName, user.Id.Value, AssociationCsvImportService.Domain.Id.Value);
                    // The parsing settings are saved with the schedule, together with the target
                    // language, metadata type and association definition set by CopyToService.
                    GenerateScheduleSettingsForImportCsvManual(settings, scheduleTechnology, (long)originalScheduleId, (long)AssociationCsvImportService.TargetLanguage.Id, metadataTypeId, AssociationCsvImportService.AssociationDefinition.Id);

                    // An execution history in state "BeingProcessed" is saved with the current
                    // start time; its id is set on the import service before ImportFile runs.
                    scheduleExecutionId = scheduleExecutionHistoriesManagementService.Save(originalScheduleId, user.Id, "BeingProcessed", null, DateTime.UtcNow, null, null);
                    AssociationCsvImportService.ScheduleExecutionId = scheduleExecutionId;
                    Logger.Info("Start of CSV file processing");
                    resultImport = ((IFileImportService)AssociationCsvImportService).ImportFile(file, settings);
                    // The captured begin time and the current time overwrite the result's
                    // statistical dates before the statistics are saved.
                    resultImport.Statistical.BeginDate = beginDate;
                    resultImport.Statistical.EndDate = DateTime.UtcNow;

                    // Call the mapping engine to complete the resulting statistical information with details from the mapping
                    // And save the result in the schedule execution history
                    CsvMappingEngineService.SaveResult((StatisticalImportResult)resultImport.Statistical, scheduleExecutionId.Value);
                }
            }
            catch (Exception e)
            {
                // An import failure is logged as an error, and an "InError" history entry is saved
                // from beginDate to now with the execution id obtained earlier, or null if none
                // was created.
                Logger.Error(e, "Error during CSV import");
                ScheduleExecutionHistoriesManagementService.Save(originalScheduleId, user.Id, "InError", null, beginDate, DateTime.UtcNow, scheduleExecutionId);
            }
            finally
            {
                // Placed in finally so the e-mail step is reached after both the success path and
                // the error path, once the import returned a result. The same user is passed as
                // both user arguments.
                if (resultImport != null)
                    CsvMappingEngineService.SendEmailAfterImport(resultImport.Statistical.BeginDate, resultImport, (User)user, (User)user);
            }
        }
        /// <summary>
        /// With no ancestry string, the result holds only the selected metadata type. Otherwise the
        /// string is split on '-' and each part is converted and looked up in order, so "12-34"
        /// gives the types with ids 12 and 34. Convert.ToInt64 throws FormatException on a part
        /// that is not a number.
        /// </summary>
        private List<MetadataType> GetAncestry(IImportFilesViewModel inputModel)
        {
            if (string.IsNullOrEmpty(inputModel.MetadataTypeAncestrySelected))
            {
                return new List<MetadataType> { MetadataTypeService
                    .GetById(inputModel.MetadataTypeId.GetValueOrThrow(), throwExceptionIfNotFound: false, onlyActive: false) };
            }

            return inputModel.MetadataTypeAncestrySelected.Split(new[] { '-' }).Select(id => MetadataTypeService
                    .GetById(Convert.ToInt64(id), throwExceptionIfNotFound: false, onlyActive: false)).ToList();
        }
    }
}
