/*
 * Runs the association CSV import screens and the background import job. AssociationImport shows
 * the form, or redirects when the connectivity licence is missing. ReadFiles saves the upload
 * under the web root's temp import folder, parses it and returns column previews for mapping.
 * UploadFiles checks mandatory fields (manual mapping) or saves the file (auto mapping), then
 * starts a background task that re-reads the temp file, records schedule and execution history
 * rows, imports, saves statistics and emails the user. CopyToService must fill the shared
 * _associationCsvImportService before ReadFile or ImportFile runs, and the background job reuses
 * that instance after the request returns.
 */
namespace CalreVik.Front.UI.Areas.Import.Controllers;

using System;
using CalreVik.BLL.Core.Entities.Associations;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Export;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.UI;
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
using CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Front.UI.Models.Shared.Messages;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;
using System.Collections.Generic;
using System.IO;
using CalreVik.BLL.Services.Common.Structure;
using FileInfo = System.IO.FileInfo;

/// <summary>
/// Inherits the shared language, metadata type, file, CSV model and schedule services from
/// ImportController, and adds the association search, import, licence and execution history
/// services.
/// </summary>
[Area("Import")]
[FeatureRequirement("Csv_Association")]
[LicenceRequirement(LicenceModuleCode.CONN)]
public class AssociationCsvImportController : ImportController
{
    /// <summary>
    /// Static logger shared by all instances; request actions log warnings with it and the
    /// background import logs errors with it.
    /// </summary>
    private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
    /// <summary>
    /// Stateful service: CopyToService writes the association definition, target language, domain,
    /// rights and acting user into it, and MAssociationCsvImport also sets ScheduleExecutionId on
    /// it, so ReadFile and ImportFile work from whatever was last assigned here.
    /// </summary>
    private readonly IAssociationCsvImportService _associationCsvImportService;
    private readonly ILicenceManagementService _licenceManagementService;
    /// <summary>
    /// Writes the execution history row for a manual import, first as "BeingProcessed" and, on
    /// failure, as "InError".
    /// </summary>
    private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
    /// <summary>
    /// Concrete CSV mapping engine used after an import to store its statistics and send the result
    /// email.
    /// </summary>
    private readonly CsvMappingEngineService _csvMappingEngineService;

    /// <summary>
    /// Constructor
    /// </summary>
    public AssociationCsvImportController(ILanguageService                               languageService,
                                          IMetadataTypeService                           metadataTypeService,
                                          IAssociationDefinitionSearchService            associationDefinitionSearchService,
                                          IAssociationCsvImportService                   associationCsvImportService,
                                          IAssociationDefinitionService                  associationDefinitionService,
                                          IWebsiteHostingHelper                          websiteHostingHelper,
                                          IFileManager                                   fileManager,
                                          IAssociationDefinitionStructureService         associationDefinitionStructureService,
                                          IMetadataStructureWithRightsService            metadataStructureWithRightsService,
                                          IImportCsvModelService                       importCsvModelService,
                                          ILicenceManagementService                      licenceManagementService,
                                          IScheduleTechnologyService                     scheduleTechnologyService,
                                          ISchedulesManagementService                    schedulesManagementService,
                                          IScheduleFrequencyService                      scheduleFrequencyService,
                                          ISettingDefinitionService                      settingDefinitionService,
                                          ISettingCategoryService                        settingCategoryService,
                                          IScheduleSettingsManagementService             scheduleSettingsManagementService,
                                          IScheduleExecutionHistoriesManagementService   scheduleExecutionHistoriesManagementService,
                                          IAssociationLinkTypeService                    associationLinkTypeService,
                                          IMetadataTypePictureService                    metadataTypePictureService,
                                          IApplicationSettingService                     applicationSettingService)
        : base(languageService,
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
        this._associationDefinitionSearchService     = associationDefinitionSearchService;
        this._associationCsvImportService            = associationCsvImportService;
        this._licenceManagementService               = licenceManagementService;
        this._scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
        // Resolved from the global container under the key "Csv" rather than injected, and cast to
        // the concrete type because SaveResult and SendEmailAfterImport are called on it; the cast
        // throws InvalidCastException if that key resolves to another implementation.
        this._csvMappingEngineService               = (CsvMappingEngineService)DependencyLocator.Container.ResolveKeyed<IMappingEngineService>("Csv");
    }

    /// <summary>
    /// Index only redirects, so the import form has a single entry action.
    /// </summary>
    public IActionResult Index() => RedirectToAction("AssociationImport");

    /// <summary>
    /// Index controller
    /// </summary>
    [RequireAuthentication]
    public IActionResult AssociationImport()
    {
        // Without the "Csv_Association" connectivity licence the user goes to the Licence
        // controller's MissingModuleLicence page, with the menu key "Import_CSV" and a return URL
        // pointing at the Csv schedule creation page in the Import area.
        bool isLicenceAvailable = _licenceManagementService.IsConnectivityAvailable("Csv_Association");

        if (!isLicenceAvailable)
        {
            string actionLabel      = "Import_CSV";
            string informationLabel = Url.Action("CreateScheduleImportByCategory", "Schedule", (new {category = "Csv", area = "Import"}));

            return RedirectToAction("MissingModuleLicence", "Licence", (new {area = "", activeMenu = actionLabel, returnUrl = informationLabel}));
        }


        // The area, controller and action labels plus the display flags are read by the view;
        // ReadFiles later sets the same labels again with ActionLabel "ReadFiles".
        var viewModel = new ImportFileViewModel
        {
            AreaLabel = "Import",
            ControllerLabel = "AssociationCsvImport",
            ActionLabel = nameof(this.AssociationImport),
            DisplayingHelp = true,
            DisplayingUserProfileButton = true,
            ActiveActionTracking = true,
            ActionTrackingContext = "Import",
        };

        // Fills the form's option lists for an association import; every error path below repeats
        // this call with the same flags so a redisplayed form keeps its choices, while the
        // successful ReadFiles path passes false as the last flag.
        ImportCsvModelService.LoadModel(viewModel, CsvImportTypeEnum.Association, true, true);

        return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", viewModel);
    }

    /// <summary>
    /// Read file controller
    /// </summary>
    [HttpPost]
    public IActionResult ReadFiles(ImportFileViewModel inputModel)
    {
        MetadataImportResultModel metadataImportResultModel = new MetadataImportResultModel(GetService<MessageModelFactory>(), ContextAccessor);

        //check validity
        if (!ModelState.IsValid)
        {
            // An invalid model redisplays the import form with its lists reloaded and nothing read
            // or saved.
            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, true);

            return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
        }

        // A post without an uploaded file gets a translated "fileMandatory" error under the key
        // "FileIsMandatory" and the form is shown again.
        if (inputModel.File == null)
        {
            ModelState.AddModelError(key: "FileIsMandatory", errorMessage: UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, true);

            return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
        }

        try
        {
            // Runs before parsing so the import service holds the definition, language, domain,
            // rights and user for ReadFile; a missing AssociationDefinitionId or LanguageId throws
            // here and ends in the catch below.
            CopyToService(inputModel);

            // A zero-length upload skips the whole read block, so the form comes back as posted,
            // without column previews.
            if (inputModel.File != null && inputModel.File.Length > 0)
            {
                using MemoryStream filecontent = new MemoryStream();
                inputModel.File.CopyTo(filecontent);

                // Prefixes a new GUID in "N" format (32 hex digits, no dashes) and an underscore
                // to the upload's bare file name, so an upload named "links.csv" is stored as
                // those 32 digits followed by "_links.csv" and two uploads of the same name do not
                // collide.
                var filename       = Guid.NewGuid().ToString("N") + "_" + new FileInfo(inputModel.File.FileName).Name;
                // The web root is concatenated, not combined, with the temp import path, so any
                // separator between the two comes from the values themselves.
                var websiteRootPath = WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, filename);

                var memoryFile = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), filecontent);
                FileManager.SaveToDisk(memoryFile, websiteRootPath);
                // The full stored path goes back to the browser in the model; UploadFiles keeps
                // only its file name and rebuilds the path before opening it.
                inputModel.PathFileTemp = websiteRootPath; //So next, allow to get persisted file for further import

                // Builds the parsing settings from the posted options; here the second argument is
                // false, while the background import passes true.
                FileParsingSettings fileParsingSettings = GenerateFileParsing(inputModel, false, inputModel.AutoMapping);

                ImportReadFileResult result = _associationCsvImportService.ReadFile(memoryFile, fileParsingSettings);

                // AnalyseReadFileResult decides whether parsing failed; on failure the form is
                // returned straight away, without previews or labels.
                if (AnalyseReadFileResult(result, inputModel) == ImportStatusEnum.Failure) return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);

                // Each parsed column becomes a preview entry holding its header, its sample data
                // and its index, which the mapping step of the form displays.
                result.Columns.ForEach(e => inputModel.Columns.Add(new ImportFilesColumnsViewModel
                {
                    Header            = e.Header,
                    ColumnsData       = e.Data,
                    ColumnsIndex      = e.ColumnIndex
                }));

                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, false);

                // The labels below are for display only; each GetValueOrThrow throws when its id
                // is missing, and the catch turns that into a general error on the form.
                inputModel.AssociationDefinitionLabel = AssociationDefinitionService.GetById(inputModel.AssociationDefinitionId.GetValueOrThrow("Impossible to retrieve the association definition selected")).GetLabel();
                
                // Converts each element's hyphen-separated ancestry ids into readable labels for
                // the read-only summary.
                LoadingSelectedAncestriesLabel(inputModel);

                inputModel.LabelMetadataTypeSelected = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow()).GetLabel();

                inputModel.LabelLanguageSelected = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow("Impossible to retrieve the languageId selected")).GetLabel();

                inputModel.FileName = inputModel.File?.FileName;

                // After a successful read the form is locked, so the options that produced the
                // previews cannot be changed before the upload step.
                inputModel.DisableAllElements = true;

                inputModel.AreaLabel = "Import";
                inputModel.ControllerLabel = "AssociationCsvImport";
                inputModel.ActionLabel = "ReadFiles";

                inputModel.DisplayingHelp = true;
                inputModel.DisplayingUserProfileButton = true;
            }
        }

        catch (Exception e)
        {
            // Any failure while reading is logged, shown as the translated critical error with an
            // empty key (a model-level error) and the lists are reloaded; control then reaches the
            // final return with the same form.
            Logger.Warn(e, "Error during metadata import");
            metadataImportResultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");

            metadataImportResultModel.AddMessage(MessageLevelEnum.Critical, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"));
            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, true);
        }

        return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
    }
    
    /// <summary>
    /// Sets AncestryLabel on every association element: an element without an ancestry gets the
    /// label of its own metadata type, otherwise every id in the ancestry is resolved to its
    /// metadata type label.
    /// </summary>
    private void LoadingSelectedAncestriesLabel(ImportFileViewModel inputModel)
    {
        foreach (var importAssociationElement in inputModel.AssociationElements)
        {
            if (string.IsNullOrEmpty(importAssociationElement.Ancestry))
            {
                importAssociationElement.AncestryLabel = MetadataTypeService.GetById(importAssociationElement.Element.MetadataTypeId.GetValueOrThrow()).GetLabel();
                continue;
            }

            // Ancestry is a hyphen-separated list of metadata type ids; "12-40-7" gives ids 12, 40
            // and 7 and, for example, labels "Site", "Room" and "Desk" joined as
            // "Site->Room->Desk". A part that is not a number makes Convert.ToInt64 throw a
            // FormatException.
            List<long>   ancestryIds            = importAssociationElement.Ancestry.Split('-').Select(id => System.Convert.ToInt64(id)).ToList();

            List<string> labelsAssociationSplit = ancestryIds.Select(id => MetadataTypeService.GetById(id).GetLabel()).ToList();

            importAssociationElement.AncestryLabel = string.Join("->", labelsAssociationSplit);
        }
    }

    /// <summary>
    /// Copies the request's context into the shared import service: the selected definition, the
    /// target language, the active domain, the user's domain-role metadata rights and the acting
    /// user. Throws when AssociationDefinitionId or LanguageId is null, and must run before
    /// ReadFile and before the background ImportFile.
    /// </summary>
    private void CopyToService(ImportFileViewModel inputModel)
    {
        _associationCsvImportService.AssociationDefinition = AssociationDefinitionService.GetById(inputModel.AssociationDefinitionId.GetValueOrThrow());

        _associationCsvImportService.TargetLanguage = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow());

        _associationCsvImportService.Domain = NavigationContextManager.ActiveDomain;

        _associationCsvImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;

        _associationCsvImportService.ActingUser = NavigationContextManager.User;
    }

    /// <summary>
    /// Upload file controller
    /// </summary>
    [HttpPost]
    public IActionResult UploadFiles(ImportFileViewModel inputModel)
    {
        // Model for the ResultImport page; because the import itself runs in the background,
        // reaching that page without a Failure status only means the job was launched.
        AssociationImportResultModel metadataTypeImportResultModel = new AssociationImportResultModel(GetService<MessageModelFactory>(), ContextAccessor)
        {
            DisplayingUserProfileButton = true
        };

        //check validity
        if (!ModelState.IsValid)
        {
            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, true);

            return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
        }

        try
        {
            // The target language is always replaced by the default language here, whatever
            // LanguageId was posted, and CopyToService later copies it into the import service.
            inputModel.LanguageId = LanguageService.GetDefaultLanguageId();

            // With manual mapping the file was already stored by ReadFiles and only its path is
            // reused; with auto mapping the file must be uploaded in this same post.
            if (!inputModel.AutoMapping)
            {
                if (!string.IsNullOrEmpty(inputModel.PathFileTemp))
                {
                    // Rebuilds the posted temp path from its file name alone, so the file is
                    // always looked for in the temp import folder under the web root.
                    inputModel.PathFileTemp = GetTempImportFilePath(inputModel.PathFileTemp);
                }

                // Also fills inputModel.Fields as a side effect, so the redisplayed form gets the
                // association field list.
                var missingFields = FieldMandatoryMissingAssociation(inputModel);

                if (missingFields.Any())
                {
                    ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, true);

                    var fieldsMissing = string.Join(";", missingFields.Select(f => f.GetLabel()));


                    // When mandatory fields are missing, the stored temp file is deleted, so the
                    // file must be read again before another upload attempt.
                    if (System.IO.File.Exists(inputModel.PathFileTemp))
                    {
                        System.IO.File.Delete(inputModel.PathFileTemp);
                    }

                    // The error lists the labels of the missing fields joined by ";", for example
                    // "Name;Code".
                    ModelState.AddModelError(key: "field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", new[] { fieldsMissing }));
                    return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
                }
            }
            else
            {
                // Auto mapping has no earlier read step, so a missing file stops here with the
                // same "fileMandatory" error as ReadFiles.
                if (inputModel.File == null)
                {
                    ModelState.AddModelError(key: "FileIsMandatory", errorMessage: UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                    ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, true);

                    return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
                }

                using MemoryStream filecontent = new MemoryStream();
                inputModel.File.CopyTo(filecontent);

                var filename        = Guid.NewGuid().ToString("N") + "_" + new FileInfo(inputModel.File.FileName).Name;
                var websiteRootPath = WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, filename);

                var memoryFile = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), filecontent);
                FileManager.SaveToDisk(memoryFile, websiteRootPath);
                inputModel.PathFileTemp = websiteRootPath; //So next, allow to get persisted file for further import
            }

            Logger.Info("Start of CSV import");
            // Returns as soon as the background task is started; any error raised inside the task
            // is not seen by this catch.
            AssociationCsvImportTask(inputModel);
            Logger.Info("End of CSV import launching");
        }
        catch (Exception e)
        {
            // Errors raised before the task starts, such as a rejected temp path or a missing id,
            // set the result model to Failure with the generic critical message.
            Logger.Warn(e, "Error during association import");
            metadataTypeImportResultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");

            metadataTypeImportResultModel.AddMessage(MessageLevelEnum.Critical, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
        }

        // Keeps the CSV associations menu entry highlighted on the result page.
        ViewBag.ActiveMenuPath = "Import_CSV_CSVAssociations";
        return View("~/Areas/Import/Views/import/ResultImport.cshtml", metadataTypeImportResultModel);
    }

    /// <summary>
    /// Keeps only the last segment of the given path and rebuilds it under the temp import folder;
    /// "/any/dir/abc_links.csv" becomes the web root plus TempImport plus "abc_links.csv". An empty
    /// name (a path ending in a separator), "." or ".." throws ArgumentException, which UploadFiles
    /// reports as a failure.
    /// </summary>
    private string GetTempImportFilePath(string path)
    {
        var filename = Path.GetFileName(path);

        if (string.IsNullOrEmpty(filename) || filename == "." || filename == "..")
        {
            throw new ArgumentException("Invalid temporary import file name");
        }

        return WebsiteHostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, filename);
    }

    /// <summary>
    /// Collects the mandatory fields that the mapping leaves unfilled, across the metadata types of
    /// every element of the selected definition; an empty result lets the import go ahead.
    /// AssociationDefinitionId being null throws InvalidOperationException.
    /// </summary>
    private IEnumerable<FieldMissingModel> FieldMandatoryMissingAssociation(ImportFileViewModel inputModel)
    {
        List<FieldMissingModel> errorMandatoryFields  = new();
        var                     associationDefinition = AssociationDefinitionService.GetById(inputModel.AssociationDefinitionId!.Value);

        // Only fields and categories that are not deleted are taken from the association
        // definition structure.
        AssociationDefinitionStructure associationStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted));

        foreach (var categroy in associationStructure.FieldCategories)
        {
            // Each association field becomes a list item whose text is the translated
            // "dataSpyAssociation" label followed by the field label and whose value is the field
            // id.
            inputModel.Fields.AddRange(categroy.Fields.Select(f => new SelectListItem($"{UITranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "dataSpyAssociation")} {f.GetLabel()}", f.Id.Value.ToString())));
           
        }

        // One metadata type per element definition, so a type used by two elements is checked
        // twice.
        var metadataTypes = associationDefinition.ElementDefinitions.Select(ed => ed.MetadataType).ToList();

        foreach (MetadataType metadataType in metadataTypes)
        {
            // The metadata structure is filtered by the active roles of the current domain, so
            // only fields those roles can see are checked.
            MetadataStructure metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted), NavigationContextManager.ActiveRoleIdsForCurrentDomain);

            // Receives the shared errorMandatoryFields list, so the findings for every element
            // type end up in the single list returned below.
            StructureControl(inputModel, metadataStructure, errorMandatoryFields, true);
        }


        return errorMandatoryFields;
    }

    /// <summary>
    /// Template export controller
    /// </summary>
    [HttpPost]
    public IActionResult DownloadCsvTemplate(ImportFileViewModel templateExportModel)
    {
        // The template needs no upload, so the "File" entry is dropped and only the metadata type
        // and association definition ids must be valid.
        ModelState.Remove(key: "File");
        //check if the model is valid
        if (ModelState.GetFieldValidationState(key: "MetadataTypeId") != ModelValidationState.Valid || ModelState.GetFieldValidationState(key: "AssociationDefinitionId") != ModelValidationState.Valid)
        {
            ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.Association, true, true);
            return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", templateExportModel);
        }

        try
        {
            // A new template export service is resolved for each download and filled with the
            // definition, roles and ancestries before GenerateFile.
            IAssociationCsvTemplateExportService associationCsvTemplateExportService = GetService<IAssociationCsvTemplateExportService>();

            associationCsvTemplateExportService.AssociationDefinition = AssociationDefinitionService.GetById(templateExportModel.AssociationDefinitionId.GetValueOrThrow());

            associationCsvTemplateExportService.Roles = NavigationContextManager.ActiveRoleIdsForCurrentDomain;

            // Keyed by element definition id, each entry holds the metadata type chain for that
            // element: ancestry "12-40" gives the types 12 and 40, and an empty ancestry gives the
            // element's own type alone. A repeated element id makes Add throw ArgumentException.
            associationCsvTemplateExportService.ElementAncestries = new Dictionary<long,List<MetadataType>>();

            foreach (var associationElement in templateExportModel.AssociationElements)
            {
                List<MetadataType>   ancestries            = string.IsNullOrEmpty(associationElement.Ancestry)
                                                                 ? new List<MetadataType> { MetadataTypeService.GetById(associationElement.Element.MetadataTypeId.GetValueOrThrow()) }
                                                                 : associationElement.Ancestry.Split('-').Select(id => MetadataTypeService.GetById(System.Convert.ToInt64(id))).ToList();

                associationCsvTemplateExportService.ElementAncestries.Add(associationElement.Element.Id.GetValueOrThrow(), ancestries);
            }

            IGenerateFileResult exportResult = associationCsvTemplateExportService.GenerateFile();

            // Messages are logged whatever the status; only a Success status returns a file.
            exportResult.WriteMessagesToLog();

            if (exportResult.Status == ExportStatusEnum.Success)
            {
                var memoryFile = exportResult.File;
                // Rewinds the stream so the response starts at the first byte, whatever position
                // generation left it at.
                memoryFile.FileContent.Position = 0;

                return File(memoryFile.FileContent, memoryFile.FileMIMEType, memoryFile.Filename);
            }
            else
            {
                // On a non-success status all export messages are joined into one model-level
                // error and the form is redisplayed.
                var messagesListAdapter = new MessageListStringAdapter(exportResult.Messages);
                ModelState.AddModelError(string.Empty, messagesListAdapter.Adapt());

                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.Association, true, true);
                return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", templateExportModel);
            }
        }
        catch (Exception e)
        {
            // Unexpected errors are logged and shown with a fixed, untranslated message.
            Logger.Warn(e, "Error during association export. Please contact administrator");

            ModelState.AddModelError(string.Empty, "Error while generating file. Please contact administrator");

            ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.Association, true, true);
            return View(viewName: "~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", templateExportModel);
        }
    }

    /// <summary>
    /// Ajax source for the association definition combobox. Without a metadata type it returns an
    /// empty JSON list; otherwise it takes the definitions related to that type, filters them by
    /// text without regard to case, orders them, and keeps only those the user may read in full.
    /// </summary>
    public IActionResult GetAssociationDefinitions(long? metadataTypeId, string text)
    {
        List<AssociationDefinitionComboboxViewModel> jsonResult = new ();
        // A null text becomes "", and Contains("") is true for every label, so an empty search
        // returns all related definitions.
        text = text?.ToLower() ?? string.Empty;
        if(!metadataTypeId.HasValue)
            return new JsonResult(jsonResult);

        var metadataTypeParameter             = MetadataTypeService.GetById(metadataTypeId.Value);

        var associationsDefinition = _associationDefinitionSearchService.FindAssociationDefinitionsRelatedTo(metadataTypeParameter)
                                                                        .Where(ad => { if (ad.GetLabel().ToLower().Contains(text)) //search on association label
                                                                            {
                                                                                return true;
                                                                            }

                                                                            if (ad.ElementDefinitions.Any(e => e.AssociationLinkTermination.GetLabel().ToLower().Contains(text)) //search on association link termination
                                                                                || ad.ElementDefinitions.Any(e => e.MetadataType.GetLabel().ToLower().Contains(text)))// search on metadata type
                                                                                {
                                                                                return true;
                                                                            }

                                                                            return false;
                                                                        })
                                                                        .ToList()
                                                                        .OrderByDescending(ad => ad.ElementDefinitions.Any(ed => ed.MetadataTypeId == metadataTypeId && ed.IsParentOrSource))//definitions where the metadata type in parameter is source or parent come first
                                                                        .ThenBy(ad => ad.DisplayOrder);

        // The metadata type ids on which the user has read rights; the query is deferred, so it is
        // run again for each Contains check below.
        var allowedMetadataTypes = ActiveUserRightsProvider.GetNavigationRights()
                                                           .AllUserDomainRoleMetadataRights
                                                           .Where(drmr => drmr.AllowRead)
                                                           .Select(drmr => drmr.MetadataTypeId);

        foreach (var ad in associationsDefinition)
        {
            // A definition is kept only if every one of its element types is readable; with
            // elements of types 5 and 9 and read rights on 5 only, it is left out.
            bool allowed = ad.ElementDefinitions.All(ed => allowedMetadataTypes.Contains(ed.MetadataTypeId));
            if (allowed)
            {
                AssociationDefinitionComboboxViewModel associationDefinitionStructure = new AssociationDefinitionComboboxViewModel();

                associationDefinitionStructure.Load(ad, metadataTypeParameter);

                jsonResult.Add(associationDefinitionStructure);
            }
        }

        return new JsonResult(jsonResult);
    }
    
    /// <summary>
    /// Captures the user and the active language from the navigation context on the request thread
    /// and passes them to the background work. CopyToService runs again here because the manual
    /// mapping path of UploadFiles has not called it in this request. The task is not awaited, so
    /// the request finishes while the import runs.
    /// </summary>
    private void AssociationCsvImportTask(ImportFileViewModel inputModel)
    {
        Logger.Info("Launching the CSV import job");
        IUserExtendedInfos   triggerUser    = NavigationContextManager.User;
        ILanguage              activeLanguage = NavigationContextManager.ActiveLanguage;
        
        CopyToService(inputModel);
        Task.Run(() =>
                 {
                     var actingUserManager = DependencyLocator.Container.Resolve<IActingUserManager>();
                     MAssociationCsvImport(inputModel, triggerUser, activeLanguage);
                 });
    }
    
    /// <summary>
    /// Background import. It loads the temp file into memory, builds the parsing settings, creates
    /// a manual schedule header and its settings, and records an execution row as "BeingProcessed".
    /// It then imports, stamps the UTC begin and end times and saves the statistics against that
    /// execution. Any exception is logged and saved as "InError" with whatever ids exist so far
    /// (null if it failed before they were created); the result email goes out only when an import
    /// result exists.
    /// </summary>
    private void MAssociationCsvImport(ImportFileViewModel inputModel, IUserInfos user, ILanguage activeLanguage)
    {
        // Statistics
        var importBeginDate                     = DateTime.UtcNow;
        ImportFileResult result                 = null;
        long?                    jobHistoryHeaderId = null;
        long?                    scheduleExecutionId = null;
        try
        {
            using MemoryStream filecontent = new MemoryStream();
            {
                using FileStream sourceStream = System.IO.File.OpenRead(inputModel.PathFileTemp);
                sourceStream.CopyTo(filecontent);
                sourceStream.Close();
            }

            var filename    = Path.GetFileName(inputModel.PathFileTemp);
            var memoryFile  = new MemoryFile(filename, MimeHelper.GuessMimeType(filename), filecontent);

            Logger.Info("Retrieving the CSV import settings");
            // Unlike ReadFiles, the second argument is true here.
            FileParsingSettings fileParsingSettings = GenerateFileParsing(inputModel, true, inputModel.AutoMapping);
            
            Logger.Info("Parameter import service");

            Logger.Info("Start of CSV file processing");
            
            //logic of history
            ScheduleTechnology scheduleTechnology = _scheduleTechnologyService.GetByInternalName("Csv_Association");

            // Creates the schedule header for this manual run under the "Csv_Association"
            // technology; a null user id or domain id throws here, before any history row exists.
            jobHistoryHeaderId = GenerateScheduleForImportCsvManual(scheduleTechnology,filename,user.Id.Value,_associationCsvImportService.Domain.Id.Value);

            // Records the parsing settings, language, metadata type and association definition
            // used by the run against that header.
            GenerateScheduleSettingsForImportCsvManual(fileParsingSettings,scheduleTechnology,jobHistoryHeaderId.Value, _associationCsvImportService.TargetLanguage.Id.Value, inputModel.MetadataTypeId,_associationCsvImportService.AssociationDefinition.Id);

            // Save returns the id of the new execution row; the catch calls Save again with this
            // id as the last argument and the status "InError".
            scheduleExecutionId = _scheduleExecutionHistoriesManagementService.Save(
                jobHistoryHeaderId, user.Id, "BeingProcessed", connectivityFollowUpProcessingId:null, startTime:DateTime.UtcNow, endTime:null, null);

            // Given to the import service before ImportFile runs, with the other context
            // CopyToService set earlier.
            _associationCsvImportService.ScheduleExecutionId = scheduleExecutionId;
            
            Logger.Info("Start of CSV file processing");
            result = _associationCsvImportService.ImportFile(memoryFile, fileParsingSettings);
            // BeginDate is the time taken before the file was read, so the recorded duration
            // includes reading the file and setting up the history.
            result.Statistical.BeginDate = importBeginDate;
            result.Statistical.EndDate   = DateTime.UtcNow;
            
            
            //Save the result of the import
            
            _csvMappingEngineService.SaveResult((CalreVik.BLL.Services.ImportExportCommon.StatisticalImportResult)result.Statistical,scheduleExecutionId.Value);
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error during CSV import");
            _scheduleExecutionHistoriesManagementService.Save(
                jobHistoryHeaderId, user.Id, "InError", connectivityFollowUpProcessingId: null, startTime: importBeginDate, endTime: DateTime.UtcNow, scheduleExecutionId);
        }
        finally
        {
            if (result != null)
            {
                // Runs even when SaveResult threw after the import returned, so the email is sent
                // and the history is also marked "InError"; the same user is passed as both user
                // arguments.
                _csvMappingEngineService.SendEmailAfterImport(result.Statistical.BeginDate,  result, (User)user, (User)user);
            }
        }
    }
    
    /// <summary>
    /// Action controller called by Ajax to load the association elements with their ancestries
    /// </summary>
    [HttpGet]
    public IActionResult LoadAssociationElementsAncestries(long associationDefinitionId, Dictionary<long,string> selectedAncestries, bool disabledElements)
    {
        // Rebuilds the element list for a newly chosen definition and renders it as a partial
        // view.
        var importFileViewModel                = LoadImportAssociationElementViewModel(associationDefinitionId, selectedAncestries, disabledElements);

        return PartialView(viewName: "~/Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml", model: importFileViewModel);
    }
    
    /// <summary>
    ///  Action controller called by Ajax to load the association elements with their ancestries for a schedule
    /// </summary>
    [HttpGet]
    public IActionResult LoadAssociationElementsAncestriesForSchedule(long associationDefinitionId, Dictionary<long,string> selectedAncestries, bool disabledElements)
    {
        // Builds the same model and renders the same partial as LoadAssociationElementsAncestries.
        var importFileViewModel                = LoadImportAssociationElementViewModel(associationDefinitionId, selectedAncestries, disabledElements);

        return PartialView(viewName: "~/Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml", model: importFileViewModel);
    }
    
    /// <summary>
    /// An id of 0, or an id GetById returns null for, gives an empty model that keeps only the
    /// disabled flag. Otherwise there is one element entry per element definition, each taking its
    /// ancestry from selectedAncestries keyed by element definition id; for example {3: "12-40", 4:
    /// ""} gives element 3 the chain "12-40" and element 4 none.
    /// </summary>
    private ImportFileViewModel LoadImportAssociationElementViewModel(long associationDefinitionId, Dictionary<long, string> selectedAncestries, bool disabledElements)
    {
        var model = new ImportFileViewModel();
        model.DisableAllElements = disabledElements;
        
        if (associationDefinitionId == 0)
        {
            return model;
        }
        
        var associationDefinition = AssociationDefinitionService.GetById(associationDefinitionId);

        if(associationDefinition != null)
        {
            foreach (var elementDefinitions in associationDefinition.ElementDefinitions)
            {
                ImportAssociationElementViewModel elementImport = new ImportAssociationElementViewModel();
                    
                elementImport.Element.Load(elementDefinitions);
                    
                // The page's script sends no ancestries when the association changes (MVC then binds null).
                if (selectedAncestries != null && selectedAncestries.Any())
                {
                    // Once any ancestries are sent, each element definition id must be among the
                    // keys, or the indexer throws KeyNotFoundException.
                    elementImport.Ancestry = selectedAncestries[elementDefinitions.Id.GetValueOrThrow()];
                }
                
                model.AssociationElements.Add(elementImport);
            }
        }

        return model;
    }
}
