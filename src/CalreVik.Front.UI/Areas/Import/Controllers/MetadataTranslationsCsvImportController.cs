/*
 * Imports metadata translations from a CSV file in two steps. ReadFiles saves the upload under the
 * web root's TempImport folder and parses its columns so the user can map them. UploadFiles then
 * checks the mapping, or takes a fresh upload when auto-mapping is on, and starts the import on a
 * background task. CopyToService loads the selected metadata type, target language, domain, acting
 * user and rights into the import service before each step. The background run records a manual
 * schedule and its execution history, saves statistics and sends an email. The model's
 * PathFileTemp value carries the saved file from the read step to the upload step.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Common.Structure;
using CalreVik.BLL.Services.Connectivity.EngineMapping;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Models;
using CalreVik.BLL.Services.Meta.GlobalizationImport;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileImport.Entity;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;

namespace CalreVik.Front.UI.Areas.Import.Controllers;

/// <summary>
/// Access requires the Csv_MetadataTranslations feature and the Csv licence module. Helpers that
/// are called here but not declared, such as GenerateFileParsing, FieldMandatoryMissingMetadata and
/// the schedule generators, come from the base controller.
/// </summary>
[Area("Import")]
[FeatureRequirement("Csv_MetadataTranslations")]
[LicenceRequirement(LicenceModuleCode.Csv)]
public class MetadataTranslationsCsvImportController : MetadataImportController
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// The service is resolved lazily, once per controller instance. The same instance is set up by
    /// CopyToService and then read by ReadFiles, the background import and schedule generation.
    /// </summary>
    private IMetadataTranslationCsvImportService _metadataTranslationCsvImportService;
    protected IMetadataTranslationCsvImportService MetadataTranslationCsvImportService =>
        _metadataTranslationCsvImportService ??= GetService<IMetadataTranslationCsvImportService>();

    /// <summary>
    /// No page of its own; it sends the user to the Import form.
    /// </summary>
    public IActionResult Index() => RedirectToAction(nameof(Import));

    [RequireAuthentication]
    public IActionResult Import()
    {
        // The licence check uses the "Csv_Metadata" connectivity key, not the translations key.
        // Without it, the user is redirected to the missing-licence page with a back link to the
        // CSV import schedule creation page.
        var connectivityAvailable = LicenceManagementService.IsConnectivityAvailable("Csv_Metadata");
        var moduleName = "Import_CSV";
        if (!connectivityAvailable)
        {
            var urlBackSchedule = Url.Action("CreateScheduleImportByCategory", "Schedule", new { technologyCategory = "Csv", technologySubCategory = "Import" });
            return RedirectToAction(nameof(LicenceController.MissingModuleLicence), "Licence", new { areaName = moduleName, urlBack = urlBackSchedule });
        }

        // The flags and labels describe the form's area, controller and action for help, the
        // profile button and action tracking.
        var model = new ImportFileViewModel(ContextAccessor)
        {
            AreaLabel = "Import",
            ControllerLabel = "MetadataTranslationsCsvImport",
            ActionLabel = "Import",
            DisplayingHelp = true,
            DisplayingUserProfileButton = true,
            ActiveActionTracking = true,
            ActionTrackingContext = "Import"
        };

        // Fills the form's selectable data for the metadata translations import before rendering.
        ImportCsvModelService.LoadModelForMetadataTranslations(model);

        return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", model);
    }

    [HttpPost]
    public IActionResult ReadFiles(ImportFileViewModel inputModel)
    {
        // This result model is only rendered when the try block throws or the uploaded file is
        // empty.
        var result = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor);
        if (!ModelState.IsValid)
        {
            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.MetadataTranslationsCreation, loadColumns: true);
            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
        }

        // Model validation can pass with no file, so a missing file is reported under the
        // FileIsMandatory key and the form is rebuilt with its columns.
        if (inputModel.File == null)
        {
            ModelState.AddModelError(nameof(ImportFileViewModel.FileIsMandatory),
                UITranslationProvider.GetLabel(
                    "Translations.Import.Errors",
                    "fileMandatory"));

            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.MetadataTranslationsCreation, loadColumns: true);
            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
        }

        try
        {
            // Loads type, language and rights into the service before ReadFile. A missing
            // MetadataTypeId or LanguageId throws here, and the catch below then shows the generic
            // failure result.
            CopyToService(inputModel);

            // A zero-length upload skips parsing and reaches the ImportResult view with no
            // messages added.
            if (inputModel.File != null && inputModel.File.Length > 0)
            {
                using var memoryFileStream = new MemoryStream();

                inputModel.File.CopyTo(memoryFileStream);
                // FileInfo.Name keeps only the last segment of the client-supplied name. The
                // target path is the web root followed by TempImport combined with that name.
                var fileCsv = new System.IO.FileInfo(inputModel.File.FileName);
                var filenameCsv = fileCsv.Name;
                var pathFileCsv = $"{HostingHelper.GetWebRootPath()}{Path.Combine(UIPathsConsts.TempImport, filenameCsv)}";
                var memoryFileCsv = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), memoryFileStream);

                FileManager.SaveToDisk(memoryFileCsv, pathFileCsv);
                // The saved path travels with the model so the mapping form can post it back to
                // UploadFiles.
                inputModel.PathFileTemp = pathFileCsv;

                // Both flags are false here, while the background import passes true and the
                // AutoMapping value.
                var settings = GenerateFileParsing(inputModel, false, false);
                var readFileResult = MetadataTranslationCsvImportService.ReadFile(memoryFileCsv, settings);
                // If the read analysis reports Fail, the form is shown again with the input model
                // instead of the column mapping.
                if (AnalyseReadFileResult(readFileResult, inputModel) == ImportStatusEnum.Fail)
                {
                    return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                }

                // Each parsed column becomes a mappable row with its header, sample data and
                // position. ColumnsIndex later becomes the key in GenerateColumnMapping.
                readFileResult.Columns.ForEach(col =>
                {
                    inputModel.Columns.Add(new ImportFilesColumnsViewModel
                    {
                        Header = col.Header,
                        ColumnsData = col.Data,
                        ColumnsIndex = col.ColumnIndex
                    });
                });

                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.MetadataTranslationsCreation, loadColumns: true);
                // Resolves display labels for the chosen language, metadata type and type
                // ancestry. A missing LanguageId throws with the message given.
                inputModel.LabelLanguageSelected = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow($"Impossible to retrieve the languageId selected"), false).GetLabel();
                inputModel.LabelMetadataTypeSelected = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow(), false).GetLabel();
                inputModel.MetadataTypeAncestryLabelSelected = ImportCsvModelService.LoadingSelectedAncestryLabel(inputModel);
                inputModel.FileName = inputModel.File?.FileName;
                // Switches the form into its post-read state with ReadFiles as the action label.
                inputModel.DisableAllElements = true;
                inputModel.AreaLabel = "Import";
                inputModel.ControllerLabel = "MetadataTranslationsCsvImport";
                inputModel.ActionLabel = "ReadFiles";
                inputModel.DisplayingHelp = true;
                inputModel.DisplayingUserProfileButton = true;

                return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
            }
        }
        catch (Exception e)
        {
            Logger.Warn(e, "Error during metadata translations import");
            result.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
            result.AddMessage(MessageLevelEnum.Failure, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
        }

        return View("~/Areas/Import/Views/MetadataCsvImport/ImportResult.cshtml", result);
    }

    [HttpPost]
    public IActionResult UploadFiles(ImportFileViewModel inputModel)
    {
        var result = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor) { DisplayingUserProfileButton = true };

        if (!ModelState.IsValid)
        {
            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
        }

        try
        {
            // Manual mapping reuses the file saved by ReadFiles. The posted path is rebuilt from
            // its file name only, so it always points inside the TempImport folder.
            if (!inputModel.AutoMapping)
            {
                inputModel.PathFileTemp = GetTempImportPath(inputModel.PathFileTemp);
                // When mandatory fields are unmapped, the temp file is deleted and their labels
                // are shown joined by ";". The user must upload and read the file again.
                var fieldsMissing = FieldMandatoryMissingMetadata(inputModel);
                if (fieldsMissing.Any())
                {
                    ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.MetadataTranslationsCreation, loadColumns: true);
                    var resultString = string.Join(";", fieldsMissing.Select(f => f.GetLabel()));
                    if (System.IO.File.Exists(inputModel.PathFileTemp))
                        System.IO.File.Delete(inputModel.PathFileTemp);
                    ModelState.AddModelError("field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", resultString));
                    return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                }
            }
            else
            {
                // With auto-mapping there is no read step, so the file must come with this post
                // and is saved the same way as in ReadFiles.
                if (inputModel.File == null)
                {
                    ModelState.AddModelError(nameof(ImportFileViewModel.FileIsMandatory),
                        UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                    ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.MetadataTranslationsCreation, loadColumns: true);
                    return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
                }

                using var memoryFileStream = new MemoryStream();

                inputModel.File.CopyTo(memoryFileStream);
                var fileCsv = new System.IO.FileInfo(inputModel.File.FileName);
                var filenameCsv = fileCsv.Name;
                var pathFileCsv = $"{HostingHelper.GetWebRootPath()}{Path.Combine(UIPathsConsts.TempImport, filenameCsv)}";
                var memoryFileCsv = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), memoryFileStream);

                FileManager.SaveToDisk(memoryFileCsv, pathFileCsv);
                inputModel.PathFileTemp = pathFileCsv;
            }

            Logger.Info("Start of translations CSV import");

            // Returns as soon as the background task is queued. The result page therefore shows a
            // failure only if launching threw, never the outcome of the import itself.
            MetadataTranslationCsvImportTask(inputModel);

            Logger.Info("End of translations CSV import launching");
        }
        catch (Exception e)
        {
            Logger.Warn(e, "Error during metadata translations import");
            result.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
            result.AddMessage(MessageLevelEnum.Failure, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
        }

        // Highlights the CSV metadata translations entry in the navigation menu on the result
        // page.
        ViewBag.ActiveMenuPath = "Import_CSV_CSVMetadataTranslations";

        return View("~/Areas/Import/Views/import/ResultImport.cshtml", result);
    }

    /// <summary>
    /// Mapped columns carry a FieldId of the form "&lt;fieldId&gt;-&lt;suffix&gt;", and only those
    /// ending in DefaultLanguage count. For example, "42-DefaultLanguage" yields 42. Every
    /// composite-key field outside the "Internal" category must be among these ids, or it is added
    /// as missing with the "identification" complement. A non-numeric first segment makes
    /// Convert.ToInt64 throw.
    /// </summary>
    public override void StructureControl(IImportFilesViewModel inputModel, MetadataStructure structure, List<FieldMissingModel> fieldMandatoryMissing, bool associationControl = false)
    {
        var columnsToImport = inputModel.Columns.Where(c => c.FieldId != null && c.FieldId.Split("-").LastOrDefault() == nameof(FieldsEnum.DefaultLanguage)).ToList();
        var listFieldsToImport = columnsToImport.Select(c => Convert.ToInt64(c.FieldId.Split("-").FirstOrDefault())).ToList();

        foreach (var categoryStructure in structure.FieldCategories)
        {
            if (categoryStructure.FieldCategory.InternalName == "Internal")
                continue;
            foreach (var field in categoryStructure.Fields)
            {
                if (field.IsPartOfCompositeKey)
                {
                    if (!listFieldsToImport.Contains(field.Id.GetValueOrThrow($"Impossible to retrieve the field ID for field with InternalName : {field.InitialValue} and metadataTypeId : {field.MetadataTypeId}")))
                    {
                        var complementaryKey = UITranslationProvider.GetLabel("Generic.Import", "identification");
                        fieldMandatoryMissing.Add(new FieldMissingModel { Field = field, Complement = complementaryKey });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs on a background thread, so it gets the user and active language as arguments instead of
    /// reading them from the navigation context. Its steps are: read the temp file into memory,
    /// create a manual schedule and its settings, record a "BeingProcessed" execution, import, save
    /// statistics, then record "Ok".
    /// </summary>
    private void MetadataTranslationCsvImport(ImportFileViewModel inputModel, IUserInfos user, ILanguage activeLanguage, IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService)
    {
        var beginDate = DateTime.UtcNow;
        ImportFileResult result = null;
        // Both ids stay null if a failure happens before they are assigned, and the "InError" save
        // then receives nulls.
        long? scheduleId = null;
        long? execId = null;

        try
        {
            using var memoryFileStream = new MemoryStream();

            var domain = MetadataTranslationCsvImportService.Domain;
            // The file is copied fully into memory and the file stream is closed before parsing
            // starts.
            var fs = System.IO.File.OpenRead(inputModel.PathFileTemp);
            fs.CopyTo(memoryFileStream);
            fs.Close();
            var filename = Path.GetFileName(inputModel.PathFileTemp);
            var memoryFileCsv = new MemoryFile(filename, MimeHelper.GuessMimeType(filename), memoryFileStream);

            // Get parameters for import
            Logger.Info($"Retrieving the translations CSV import settings");
            var settings = GenerateFileParsing(inputModel, true, inputModel.AutoMapping);

            Logger.Info($"Parameter translations import service");

            Logger.Info($"Start of translations CSV file processing");

            var scheduleTechnology = ScheduleTechnologyService.GetByInternalName("Csv_MetadataTranslations");
            // user.Id and domain.Id must have values; Value throws otherwise, and the catch
            // records "InError".
            scheduleId = GenerateScheduleForImportCsvManual(scheduleTechnology, filename, user.Id.Value, domain.Id.Value);

            GenerateScheduleSettingsForImportCsvManual(settings, scheduleTechnology, scheduleId.Value, MetadataTranslationCsvImportService.TargetLanguage.Id.Value, MetadataTranslationCsvImportService.MetadataType.Id.Value);

            execId = scheduleExecutionHistoriesManagementService.Save(scheduleId, user.Id, "BeingProcessed", null, beginDate: DateTime.UtcNow);

            // The execution id is set on the service before ImportFile runs.
            MetadataTranslationCsvImportService.ScheduleExecutionId = execId;

            // Start reading and import of the file
            Logger.Info($"Start of CSV file processing");
            result = MetadataTranslationCsvImportService.ImportFile(memoryFileCsv, settings);
            // BeginDate is replaced with the time taken at method entry, so the statistics cover
            // schedule setup as well as parsing.
            result.Statistical.BeginDate = beginDate;
            result.Statistical.EndDate = DateTime.UtcNow;
            CsvMappingEngineService.SaveResult(result.Statistical, execId.Value);

            //save also execution Schedule
            ScheduleExecutionHistoriesManagementService.Save(scheduleId, user.Id, "Ok", null, null, result.Statistical.EndDate, execId);
        }
        catch (Exception e)
        {
            Logger.Error(e, $"Error during CSV import");
            ScheduleExecutionHistoriesManagementService.Save(scheduleId, user.Id, "InError", null, beginDate, DateTime.UtcNow, execId);
        }
        finally
        {
            // The email is sent whenever ImportFile returned a result, even if saving statistics
            // or history failed afterwards.
            if (result != null)
                CsvMappingEngineService.SendEmailAfterImport(result.Statistical.BeginDate, result, (User)user, (User)user);
        }
    }

    /// <summary>
    /// Maps each column's index to its FieldId with placeholders replaced by language ids. A
    /// duplicate ColumnsIndex makes Dictionary.Add throw. A null importLanguage throws only when at
    /// least one column is mapped.
    /// </summary>
    public override Dictionary<int, string> GenerateColumnMapping(List<ImportFilesColumnsViewModel> columns, long? importLanguage)
    {
        var mapping = new Dictionary<int, string>();
        foreach (var column in columns)
        {
            if (column.FieldId != null)
            {
                var field = FormatField(column.FieldId, importLanguage.GetValueOrThrow($"Impossible to retrieve the import language"));
                mapping.Add(column.ColumnsIndex, field);
            }
        }

        return mapping;
    }

    /// <summary>
    /// Keeps only the file name from the supplied path and rebuilds it under the TempImport folder.
    /// A null or empty path is returned unchanged.
    /// </summary>
    private string GetTempImportPath(string path)
    {
        if (string.IsNullOrEmpty(path))
            return path;
        return $"{HostingHelper.GetWebRootPath()}{Path.Combine(UIPathsConsts.TempImport, Path.GetFileName(path))}";
    }

    /// <summary>
    /// Plain substring replacement across the whole id. With default language 1 and import language
    /// 3, "42-DefaultLanguage" becomes "42-1" and "42-Translation" becomes "42-3".
    /// </summary>
    private string FormatField(string field, long importLanguage)
    {
        var defaultLanguageId = LanguageService.GetDefaultLanguageId();
        var result = field.Replace(nameof(FieldsEnum.DefaultLanguage), defaultLanguageId.ToString());
        return result.Replace(nameof(FieldsEnum.Translation), importLanguage.ToString());
    }

    private void MetadataTranslationCsvImportTask(ImportFileViewModel inputModel)
    {
        Logger.Info($"Launching the translations CSV import job");

        // The user and language are captured on the request thread because the task is not awaited
        // and runs after the response.
        var triggerUser = NavigationContextManager.User;
        var activeLanguage = NavigationContextManager.ActiveLanguage;

        // Refreshes the service state from the posted model just before the task starts, since the
        // task reads it later through the property.
        CopyToService(inputModel);
        InitializeImportServiceBeforeTask();
        Task.Run(() =>
        {
            MetadataTranslationCsvImport(inputModel, triggerUser, activeLanguage, ScheduleExecutionHistoriesManagementService);
        });
    }

    /// <summary>
    /// Only the MetadataTypeId validation state is checked, so errors on other fields do not block
    /// the template download.
    /// </summary>
    [HttpPost]
    public IActionResult DownloadCsvTemplate(ImportFileViewModel inputModel)
    {
        if (ModelState.GetFieldValidationState(nameof(ImportFileViewModel.MetadataTypeId)) != ModelValidationState.Valid)
        {
            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
        }

        try
        {
            var extractFile = GenerateTemplateFile(inputModel);

            if (extractFile.Status == ExportStatusEnum.Success)
            {
                IMemoryFile file = extractFile.File;
                // The generated stream is rewound so the file result sends the content from its
                // first byte.
                file.FileContent.Position = 0;
                return File(file.FileContent, file.FileMIMEType, file.Filename);
            }

            // On a non-success status, the export messages are joined into one model-level error
            // on the form.
            var messagesAdapter = new MessageListStringAdapter(extractFile.Messages);
            ModelState.AddModelError(string.Empty, messagesAdapter.Adapt());
            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
        }
        catch (Exception e)
        {
            Logger.Warn(e, $"Error during metadata export. Please contact administrator");
            ModelState.AddModelError(string.Empty, $"Error while generating file. Please contact administrator");
            return View("~/Areas/Import/Views/MetadataTranslationsCsvImport/MetadataTranslationsCsvImport.cshtml", inputModel);
        }
    }

    protected override string GetScheduleTechnologyKey()
    {
        // Must match the schedule technology internal name used by the background import.
        return "Csv_MetadataTranslations";
    }

    /// <summary>
    /// Each GetValueOrThrow throws when its id is missing, so callers need a selected type and
    /// language.
    /// </summary>
    private void CopyToService(IParameterFileViewModel inputModel)
    {
        MetadataTranslationCsvImportService.MetadataType = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow(), false);
        MetadataTranslationCsvImportService.TargetLanguage = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow(), false);

        MetadataTranslationCsvImportService.Domain = NavigationContextManager.ActiveDomain;
        MetadataTranslationCsvImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
        MetadataTranslationCsvImportService.ActingUser = NavigationContextManager.User;

        var rights = ActiveUserRightsProvider.GetNavigationRights();
        // Rights are reduced to one entry per distinct (DomainId, RoleId) pair, each wrapped in a
        // RoleAndDomain built with the role and domain services.
        var rightsAcrossDomains = rights.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId }).Select(drmr =>
        new RoleAndDomain(RoleService, DomainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId }).ToList();

        MetadataTranslationCsvImportService.RightsAcrossDomains = rightsAcrossDomains;
    }
}
