/*
 * Runs the association CSV import screens: it shows the upload page once the "Csv_Association"
 * licence connectivity check passes, and then handles a two-step import. ReadFiles saves the
 * upload to a fresh temp folder, reads the column headers and returns the page locked, with one
 * mapping row per column. UploadFiles then checks the mapping, or saves the file directly when
 * auto-mapping is on, and starts a background job. That job creates a manual schedule and an
 * execution-history entry, imports the file, saves the statistics and sends an email. Several
 * steps share state through properties on AssociationCsvImportService, which CopyToService sets
 * before any read or import. Template download, the association-definition combobox JSON and the
 * element-ancestry partials use the same view model.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Reporting;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Associations.Export;
using CalreVik.BLL.Services.Associations.Management;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Administration.Models.AssociationCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    [Area("Import")]
    [FeatureRequirement("Csv_Association")]
    [LicenceRequirement(LicenceModuleCode.Csv)]
    public class AssociationCsvImportController : ImportController
    {
        /// <summary>
        /// One static logger shared by every controller instance, including the background import
        /// started from UploadFiles.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public AssociationCsvImportController() : base()
        {
        }

        /// <summary>
        /// No page of its own; sends the user to the import page.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction("AssociationImport");
        }

        [RequireAuthentication]
        public IActionResult AssociationImport()
        {
            // Without connectivity for the "Csv_Association" module, the user goes to the
            // missing-licence page, which gets the schedule-creation URL built below as its
            // subscription link.
            var isServiceFiscalSigningAvailable = LicenceManagementService.IsConnectivityAvailable("Csv_Association");
            var importCsvlabel = "Import_CSV";

            var url = Url.Action("CreateScheduleImportByCategory", "Schedule", new {controller = "Csv", area = "Import"});

            if (!isServiceFiscalSigningAvailable)
                return RedirectToAction("MissingModuleLicence", "Licence", new {module = importCsvlabel, linkSubscriptionCsv = url});

            // These labels and flags tell the shared view which area, controller and action it
            // renders for, and turn on help, the profile button and action tracking.
            ImportFileViewModel inputModel = new ImportFileViewModel(ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "AssociationCsvImport",
                ActionLabel = "AssociationImport",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import",
            };

            // LoadModel fills the model's selection data for the association import type; every
            // path that re-renders this page calls it first.
            ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association);

            return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
        }

        [HttpPost]
        public IActionResult ReadFiles(ImportFileViewModel inputModel)
        {
            var resultModel = new MetadataImportResultModel(GetService<UI.Models.Shared.Messages.MessageModelFactory>(), ContextAccessor);

            // An invalid bound model is returned as posted, with its lists reloaded.
            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association);

                return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
            }

            // A missing upload adds a translated "file mandatory" error instead of throwing.
            if (inputModel.File == null)
            {
                ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association);

                return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
            }

            try
            {
                // Must run before the file is read so the import service holds the chosen
                // definition, language, domain, rights and user; any exception here falls into the
                // catch below.
                CopyToService(inputModel);

                // An empty upload skips all reading, and the page comes back as posted with no
                // columns.
                if (inputModel.File != null && inputModel.File.Length > 0)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);

                        var name = new FileInfo(inputModel.File.FileName).Name;
                        // Each upload gets its own folder named by a 32-hex-digit GUID ("N"
                        // format), so files with the same name never overwrite each other;
                        // FileInfo.Name keeps only the last segment of the client file name.
                        var path = HostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, Guid.NewGuid().ToString("N"), name);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));

                        MemoryFile file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(file, path);

                        // The saved path goes back to the client in the model so UploadFiles can
                        // reopen this exact file; UploadFiles checks that it still points inside
                        // the temp import folder.
                        inputModel.PathFileTemp = path;

                        //Check file header
                        var csvSettings = GenerateFileParsing(inputModel, false, inputModel.AutoMapping);
                        // The header read uses settings built with copyFiles false, while the
                        // background import builds its own settings with copyFiles true.
                        var readedValues = AssociationCsvImportService.ReadFile(file, csvSettings);
                        var analyseResult = AnalyseReadFileResult(readedValues, inputModel);

                        // On failure the page returns at once, before any columns or labels are
                        // filled.
                        if (analyseResult == ImportStatusEnum.Failure)
                            return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);

                        // Each column read from the file becomes one mapping row holding its
                        // header, sample data and zero-based position as the reader reports it.
                        readedValues.Columns.ForEach(e =>
                        {
                            inputModel.Columns.Add(new ImportFilesColumnsViewModel()
                            {
                                Header = e.Header,
                                ColumnsData = e.Data,
                                ColumnsIndex = e.ColumnIndex
                            });
                        });

                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association, true, false);

                        // Labels for the read-only summary; a missing definition, metadata type or
                        // language id throws and lands in the catch.
                        inputModel.AssociationDefinitionLabel = AssociationDefinitionService
                        .GetById(inputModel.AssociationDefinitionId.GetValueOrThrow("Impossible to retrieve the association definition selected"))
                        .GetLabel();

                        LoadingSelectedAncestriesLabel(inputModel);
                        inputModel.LabelMetadataTypeSelected = MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow()).GetLabel();
                        inputModel.LabelLanguageSelected = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow("Impossible to retrieve the languageId selected"))
                            .GetLabel();

                        inputModel.FileName = inputModel.File?.FileName;

                        // The selections are locked because the column mapping just built depends
                        // on them.
                        inputModel.DisableAllElements = true;

                        inputModel.AreaLabel = "Import";
                        inputModel.ControllerLabel = "AssociationCsvImport";
                        inputModel.ActionLabel = "ReadFiles";
                        inputModel.DisplayingHelp = true;
                        inputModel.DisplayingUserProfileButton = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while saving, reading or labelling logs a warning and adds a general
                // error to ModelState, so the page shows the error instead of the mapping.
                Logger.Warn(ex, "Error during metadata import");

                resultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                resultModel.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
                ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"));
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association);
            }

            return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
        }

        /// <summary>
        /// Builds a readable path for each element. With Ancestry "12-34", types 12 and 34 are
        /// looked up and their labels joined as "A-&gt;B". With an empty Ancestry, the element's
        /// own metadata type label is used.
        /// </summary>
        private void LoadingSelectedAncestriesLabel(ImportFileViewModel inputModel)
        {
            // Load metadata type associations selected ancestries (labels), without being overwritten by the UpdateElements() method. 
            foreach (var associationElement in inputModel.AssociationElements)
            {
                if (string.IsNullOrEmpty(associationElement.Ancestry))
                {
                    associationElement.AncestryLabel =
                    MetadataTypeService.GetById(associationElement.Element.MetadataTypeId.GetValueOrThrow()).GetLabel();
                    continue;
                }

                // Each dash-separated segment must be a number; a non-numeric one makes
                // Convert.ToInt64 throw, and the caller reports that as a general error.
                List<long> elements = associationElement.Ancestry.Split('-').Select(id => Convert.ToInt64(id)).ToList();
                List<string> ancestryLabels = elements.Select(id => MetadataTypeService.GetById(id).GetLabel()).ToList();

                associationElement.AncestryLabel = string.Join("->", ancestryLabels);
            }
        }

        /// <summary>
        /// Sets the import service's shared properties from the request. The definition is loaded
        /// without resources or values. Domain and user come from the navigation context.
        /// UploadFiles runs this again on the request thread before the background job, which reads
        /// these properties.
        /// </summary>
        private void CopyToService(ImportFileViewModel inputModel)
        {
            // AssociationDefinitionId and LanguageId must both be set, or GetValueOrThrow throws
            // before any property is set.
            AssociationCsvImportService.AssociationDefinition = AssociationDefinitionService
                .GetById(inputModel.AssociationDefinitionId.GetValueOrThrow(), retrieveResources: false, retrieveValues: false);
            AssociationCsvImportService.TargetLanguage = LanguageService.GetById(inputModel.LanguageId.GetValueOrThrow(), false);
            AssociationCsvImportService.Domain = NavigationContextManager.ActiveDomain;
            AssociationCsvImportService.UserDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights(forceReload: false).AllUserDomainRoleMetadataRights;
            AssociationCsvImportService.ActingUser = NavigationContextManager.User;
        }

        [HttpPost]
        public IActionResult UploadFiles(ImportFileViewModel inputModel)
        {
            var resultModel = new AssociationImportResultModel(GetService<UI.Models.Shared.Messages.MessageModelFactory>(), ContextAccessor)
            {
                DisplayingUserProfileButton = true
            };

            if (!ModelState.IsValid)
            {
                ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association);
                return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
            }

            try
            {
                // Use the default language to use the source file language
                inputModel.LanguageId = LanguageService.GetDefaultLanguageId();

                if (!inputModel.AutoMapping)
                {
                    // In manual mode the path comes from the posted form, so it is checked against
                    // the temp import folder before the file is opened; a path outside it throws
                    // and the result view reports a failure.
                    if (!IsInTempImportFolder(inputModel.PathFileTemp))
                    {
                        throw new InvalidOperationException("The temporary import file path is not located in the import folder");
                    }

                    //Verify that all mandatory elements appear in column sources
                    var fieldMissing = FieldMandatoryMissingAssociation(inputModel);

                    // If mandatory fields are missing, the temp file is deleted, so the user has
                    // to upload again after fixing the mapping. The error lists the missing field
                    // labels joined by ";".
                    if (fieldMissing.Any())
                    {
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association);

                        var joinString = string.Join(";", fieldMissing.Select(f => f.GetLabel()));

                        if (System.IO.File.Exists(inputModel.PathFileTemp))
                        {
                            System.IO.File.Delete(inputModel.PathFileTemp);
                        }

                        ModelState.AddModelError("field missing", UITranslationProvider.GetLabelFormat("Generic.Import", "fieldMissing", joinString));

                        return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
                    }
                }
                else
                {
                    // Auto-mapping skips ReadFiles, so the upload is checked and saved here in the
                    // same GUID-folder layout.
                    if (inputModel.File == null)
                    {
                        ModelState.AddModelError("FileIsMandatory", UITranslationProvider.GetLabel("Translations.Import.Errors", "fileMandatory"));
                        ImportCsvModelService.LoadModel(inputModel, CsvImportTypeEnum.Association);
                        return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", inputModel);
                    }

                    using (MemoryStream ms = new MemoryStream())
                    {
                        inputModel.File.CopyTo(ms);

                        var name = new FileInfo(inputModel.File.FileName).Name;
                        var path = HostingHelper.GetWebRootPath() + Path.Combine(UIPathsConsts.TempImport, Guid.NewGuid().ToString("N"), name);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));

                        MemoryFile file = new MemoryFile(inputModel.File.FileName, MimeHelper.GuessMimeType(inputModel.File.FileName), ms);
                        FileManager.SaveToDisk(file, path);

                        inputModel.PathFileTemp = path;
                    }
                }

                //Task lanching
                Logger.Info("Start of CSV import");
                // Returns once the job is queued; the import itself has not finished when the next
                // log line is written.
                AssociationCsvImportTask(inputModel);
                Logger.Info("End of CSV import launching");
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during association import");

                resultModel.Status = UITranslationProvider.GetLabel("Generic.Status", "Failure");
                resultModel.AddMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabel("Metadata.Import.Errors", "CriticalGeneralError"), DateTime.Now);
            }

            // Marks the CSV associations entry as active in the menu of the result page.
            ViewBag.ActiveMenuPath = "Import_CSV_CSVAssociations";

            return View("~/Areas/Import/Views/import/ResultImport.cshtml", resultModel);
        }

        /// <summary>
        /// Accepts only paths strictly inside the temp import folder. With base /www/tmp/import,
        /// the path /www/tmp/import/ab/f.csv gives "ab/f.csv" and passes. /www/tmp/import/../x
        /// gives "../x" and fails. The base itself gives "." and fails. GetRelativePath returns a
        /// rooted path when the roots differ, so another drive fails too.
        /// </summary>
        private bool IsInTempImportFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            // Both sides are made absolute first, so ".." segments in the posted path are resolved
            // before the comparison.
            var baseFolder = Path.GetFullPath(HostingHelper.GetWebRootPath() + UIPathsConsts.TempImport);
            var relative = Path.GetRelativePath(baseFolder, Path.GetFullPath(path));

            return relative != "."
                && relative != ".."
                && !relative.StartsWith(".." + Path.DirectorySeparatorChar)
                && !relative.StartsWith(".." + Path.AltDirectorySeparatorChar)
                && !Path.IsPathRooted(relative);
        }

        /// <summary>
        /// Returns the mandatory fields that no source column covers, for the posted elements'
        /// metadata types. It also appends the association definition's fields to
        /// inputModel.Fields, which the re-rendered page uses.
        /// </summary>
        private IEnumerable<FieldMissingModel> FieldMandatoryMissingAssociation(ImportFileViewModel inputModel)
        {
            List<FieldMissingModel> fieldMissings = new List<FieldMissingModel>();

            // Uses .Value directly, so a missing AssociationDefinitionId throws
            // InvalidOperationException, which UploadFiles reports as a failure.
            var associationDefinition = AssociationDefinitionService.GetById(inputModel.AssociationDefinitionId.Value, false, false);

            var associationDefinitionStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(associationDefinition, retrieveValues: true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.Ignore)
                );

            foreach (var fieldCategory in associationDefinitionStructure.FieldCategories)
            {
                // Each item's text is a translated prefix plus the field label, and its value is
                // the field id. Items are appended, not replaced, on every call.
                inputModel.Fields.AddRange(fieldCategory.Fields.Select(f =>
                        new SelectListItem($"{UITranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "dataSpyAssociation")} {f.GetLabel()}",
                        f.Id.Value.ToString())
                ));
            }

            // An element without ancestry uses its own metadata type; otherwise its Ancestry is
            // split as dash-separated ids. A non-numeric segment makes Convert.ToInt64 throw, and
            // UploadFiles reports that as a general failure.
            var metadataTypeIds = inputModel.AssociationElements.ToList()
                .SelectMany(m => string.IsNullOrEmpty(m.Ancestry)
                    ? new[] { m.Element.MetadataTypeId.GetValueOrThrow() }
                    : m.Ancestry.Split('-').Select(id => Convert.ToInt64(id)).ToArray()).ToList();

            //checking that specific metadata have fields
            //must be set as mandatory, otherwise the error does not present itself with incomplete template
            var metadataTypes = MetadataTypeService.GetByIds(metadataTypeIds);

            // Loads each metadata type's structure filtered by the active roles of the current
            // domain. StructureControl then adds any mandatory field missing from the column
            // sources to fieldMissings.
            foreach (var metadataType in metadataTypes)
            {
                var metadataTypeStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(
                    new CalreVik.BLL.Services.Meta.Structure.MetadataStructureParameters(metadataType, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.Ignore),
                    NavigationContextManager.ActiveRoleIdsForCurrentDomain, doAuthorizeMetadataTypeReading: true);

                StructureControl(inputModel, metadataTypeStructure, fieldMissings, columnSources: true);
            }

            return fieldMissings;
        }

        [HttpPost]
        public IActionResult DownloadCsvTemplate(ImportFileViewModel templateExportModel)
        {
            //Prevents the form from validating and triggering the file required message is the file is not null
            ModelState.Remove("File");

            // Only the metadata type and the association definition have to be valid; other form
            // errors do not block the download.
            if (ModelState.GetFieldValidationState("MetadataTypeId") != Microsoft.AspNetCore.Mvc.ModelBinding.ModelValidationState.Valid ||
                ModelState.GetFieldValidationState("AssociationDefinitionId") != Microsoft.AspNetCore.Mvc.ModelBinding.ModelValidationState.Valid)
            {
                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.Association);
                return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", templateExportModel);
            }

            try
            {
                // Resolved per request; its properties are filled below before GenerateFile.
                var templateExportService = GetService<IAssociationCsvTemplateExportService>();

                templateExportService.AssociationDefinition = AssociationDefinitionService
                    .GetById(templateExportModel.AssociationDefinitionId.GetValueOrThrow(), retrieveResources: false, retrieveValues: false);

                templateExportService.Roles = NavigationContextManager.ActiveRoleIdsForCurrentDomain;

                // Keyed by element id and filled with Add, so an element id posted twice throws
                // and ends in the catch below.
                templateExportService.ElementAncestries = new Dictionary<long, List<MetadataType>>();

                foreach (var element in templateExportModel.AssociationElements)
                {
                    // Same ancestry rule as the import: either the element's own type alone, or
                    // every type in the dash-separated Ancestry, in order.
                    List<MetadataType> metadatasType = string.IsNullOrEmpty(element.Ancestry)
                        ? new List<MetadataType> { MetadataTypeService.GetById(element.Element.MetadataTypeId.GetValueOrThrow()) }
                        : element.Ancestry.Split('-').Select(id => MetadataTypeService.GetById(Convert.ToInt64(id))).ToList();
                    templateExportService.ElementAncestries.Add(element.Element.Id.GetValueOrThrow(), metadatasType);
                }

                var result = templateExportService.GenerateFile();

                result.WriteMessagesToLog();

                if (result.Status == CalreVik.Framework.FileSystem.FileExport.Result.ExportStatusEnum.Success)
                {
                    var file = result.File;
                    // The stream is rewound to 0 so the file result sends the content from the
                    // start.
                    file.FileContent.Position = 0;

                    return File(file.FileContent, file.FileMIMEType, file.Filename);
                }
                else
                {
                    // Export messages are turned into a single string and shown as one model
                    // error.
                    var msg = new MessageListStringAdapter(result.Messages);
                    ModelState.AddModelError(string.Empty, msg.Adapt());
                    ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.Association);

                    return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", templateExportModel);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the user sees a fixed message instead of the
                // exception text.
                Logger.Warn(ex, "Error during association export. Please contact administrator");

                ModelState.AddModelError(string.Empty, "Error while generating file. Please contact administrator");
                ImportCsvModelService.LoadModel(templateExportModel, CsvImportTypeEnum.Association);

                return View("~/Areas/Import/Views/AssociationCsvImport/AssociationImport.cshtml", templateExportModel);
            }
        }

        /// <summary>
        /// Feeds the association-definition combobox. A missing metadata type returns an empty
        /// list. The text filter is case-insensitive and matches the definition label, a
        /// link-termination label or an element's metadata-type label. Empty text matches
        /// everything, because Contains("") is true.
        /// </summary>
        public IActionResult GetAssociationDefinitions(long? metadataTypeId, string text)
        {
            List<AssociationDefinitionComboboxViewModel> ret = new List<AssociationDefinitionComboboxViewModel>();
            text = text?.ToLower() ?? string.Empty;

            if (!metadataTypeId.HasValue)
            {
                return new JsonResult(ret);
            }

            var metadataType = MetadataTypeService.GetById(metadataTypeId.Value);
            // Definitions where the given type is a parent or source element come first; within
            // each group they are sorted by DisplayOrder.
            var associationdefinitions = AssociationDefinitionSearchService.FindAssociationDefinitionsRelatedTo(metadataType, fetchFields: true)
                .Where(ad => ad.GetLabel().ToLower().Contains(text) || ad.ElementDefinitions.Any(e => e.AssociationLinkTermination.GetLabel().ToLower().Contains(text))
                || ad.ElementDefinitions.Any(e => e.MetadataType.GetLabel().ToLower().Contains(text)))
                .ToList()
                .OrderByDescending(ad => ad.ElementDefinitions.Any(aed => aed.MetadataTypeId == metadataTypeId && aed.IsParentOrSource))
                .ThenBy(ad => ad.DisplayOrder);

            // Deferred query of the metadata types the user may read; it is enumerated again for
            // each Contains check below.
            IEnumerable<long?> allowedMetadataTypes = ActiveUserRightsProvider.GetNavigationRights(forceReload: false).AllUserDomainRoleMetadataRights.Where(drmr => drmr.AllowRead).Select(drmr => drmr.MetadataTypeId);
            
            foreach (AssociationDefinition associationDefinition in associationdefinitions)
            {
                // A definition is offered only if every one of its element types appears among the
                // readable types.
                bool valid = associationDefinition.ElementDefinitions.All(ed => allowedMetadataTypes.Contains(ed.MetadataTypeId));
                if (valid)
                {
                    var association = new AssociationDefinitionComboboxViewModel();
                    association.Load(associationDefinition, metadataType);

                    ret.Add(association);
                }
            }

            return new JsonResult(ret);
        }

        /// <summary>
        /// Captures the user and language on the request thread and primes the import service. It
        /// then starts the import with Task.Run and returns without awaiting it, so exceptions are
        /// handled inside the job.
        /// </summary>
        private void AssociationCsvImportTask(ImportFileViewModel inputModel)
        {
            Logger.Info("Launching the CSV import job");

            IUserExtendedInfos triggerUser = NavigationContextManager.User;
            ILanguage activeLanguage = NavigationContextManager.ActiveLanguage;

            CopyToService(inputModel);
            InitializeImportServiceBeforeTask();

            Task.Run(() => MAssociationCsvImport(inputModel, triggerUser, activeLanguage, ScheduleExecutionHistoriesManagementService));
        }

        /// <summary>
        /// Background import. It copies the temp file into memory and creates a manual schedule,
        /// its settings and an execution-history entry marked "BeingProcessed". It then imports,
        /// stamps UTC begin and end times and saves the statistics under that execution. Any
        /// exception saves an "InError" entry instead. The email goes out only when ImportFile
        /// returned a result.
        /// </summary>
        private void MAssociationCsvImport
            (ImportFileViewModel inputModel, IUserInfos user, ILanguage activeLanguage, IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService)
        {
            DateTime beginImport = DateTime.UtcNow;
            // Stays null when a step fails before or inside ImportFile, which is what the finally
            // block checks.
            ImportFileResult importResult = null!;
            long? newScheduleId = default;
            long? scheduleExecutionId = default;

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The file is loaded fully into memory and closed before any schedule work
                    // starts.
                    var copyStream = System.IO.File.OpenRead(inputModel.PathFileTemp);
                    copyStream.CopyTo(ms);
                    copyStream.Close();

                    // Gets the file name from the web path
                    var name = Path.GetFileName(inputModel.PathFileTemp);
                    // Open file on physic path
                    var file = new MemoryFile(name, MimeHelper.GuessMimeType(name), ms);

                    Logger.Info("Retrieving the CSV import settings");
                    var csvSettings = GenerateFileParsing(inputModel, copyFiles: true, inputModel.AutoMapping);

                    Logger.Info("Parameter import service");

                    Logger.Info("Start of CSV file processing");
                    var scheduleTechnology = ScheduleTechnologyService.GetByInternalName("Csv_Association");

                    // Needs the user and the service's domain to have ids; the schedule is named
                    // after the file.
                    newScheduleId = GenerateScheduleForImportCsvManual(scheduleTechnology, name, user.Id.Value, AssociationCsvImportService.Domain.Id.Value);

                    GenerateScheduleSettingsForImportCsvManual(csvSettings, scheduleTechnology, newScheduleId.Value,
                        AssociationCsvImportService.TargetLanguage.Id.Value, inputModel.MetadataTypeId, AssociationCsvImportService.AssociationDefinition.Id);

                    // The returned id goes to the import service and is used again in the error
                    // path; this first call passes null as the last argument, while the error call
                    // passes this id there.
                    scheduleExecutionId = scheduleExecutionHistoriesManagementService.Save(newScheduleId, user.Id, "BeingProcessed", null, DateTime.UtcNow, null, null);
                    AssociationCsvImportService.ScheduleExecutionId = scheduleExecutionId;

                    Logger.Info("Start of CSV file processing");
                    importResult = AssociationCsvImportService.ImportFile(file, csvSettings);
                    // The statistics are restamped with this job's own start time and the current
                    // UTC time as its end.
                    importResult.Statistical.BeginDate = beginImport;
                    importResult.Statistical.EndDate = DateTime.UtcNow;

                    CsvMappingEngineService.SaveResult((CalreVik.BLL.Services.ImportExportCommon.StatisticalImportResult)importResult.Statistical, scheduleExecutionId.Value);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error during CSV import");
                // The entry is written with the original begin time; newScheduleId and
                // scheduleExecutionId are still null when the failure comes before they are
                // assigned.
                scheduleExecutionHistoriesManagementService.Save(newScheduleId, user.Id, "InError", null, beginImport, DateTime.UtcNow, scheduleExecutionId);
            }
            finally
            {
                if (importResult != null)
                {
                    // The same user is passed in both user positions and cast to User.
                    CsvMappingEngineService.SendEmailAfterImport(importResult.Statistical.BeginDate, importResult, (User)user, (User)user);
                }
            }
        }

        [HttpGet]
        public IActionResult LoadAssociationElementsAncestries(long associationDefinitionId, Dictionary<long, string> selectedAncestries, bool disabledElements)
        {
            ImportFileViewModel modeImportAssociation = ImportViewModelCreator(associationDefinitionId, selectedAncestries, disabledElements);

            return PartialView("~/Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml", modeImportAssociation);
        }

        [HttpGet]
        public IActionResult LoadAssociationElementsAncestriesForSchedule(long associationDefinitionId, Dictionary<long, string> selectedAncestries, bool disabledElements)
        {
            ImportFileViewModel modeImportAssociation = ImportViewModelCreator(associationDefinitionId, selectedAncestries, disabledElements);

            return PartialView("~/Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml", modeImportAssociation);
        }

        /// <summary>
        /// An id of 0 or an unknown definition yields a model with only DisableAllElements set. If
        /// selectedAncestries has any entry, it must hold every element id of the definition,
        /// because a missing key makes the indexer throw.
        /// </summary>
        private ImportFileViewModel ImportViewModelCreator(long associationDefinitionId, Dictionary<long, string> selectedAncestries, bool disabledElements)
        {
            ImportFileViewModel ret = new ImportFileViewModel(ContextAccessor);

            ret.DisableAllElements = disabledElements;

            if (associationDefinitionId == 0)
            {
                return ret;
            }

            AssociationDefinition associationDefinition = AssociationDefinitionService.GetById(associationDefinitionId, false, false);

            if (associationDefinition != null)
            {
                foreach (AssociationElementDefinition e in associationDefinition.ElementDefinitions)
                {
                    ImportAssociationElementViewModel definitionViewModel = new ImportAssociationElementViewModel();
                    // Each element definition is loaded into its own view model in the
                    // definition's order, so the partial lists them in that order.
                    definitionViewModel.Element.Load(e);

                    if (selectedAncestries.Any())
                    {
                        definitionViewModel.Ancestry = selectedAncestries[e.Id.GetValueOrThrow()];
                    }
                    
                    ret.AssociationElements.Add(definitionViewModel);
                }
            }

            return ret;
        }
    }
}
