/*
 * Serves the page that lists the results of CSV import runs. Index builds the page model and tells
 * it which of the four CSV import kinds the current user may use, judged from their navigation
 * rights. GetResults feeds the page's Kendo grid: it goes from every Csv-category schedule
 * technology whose job is also Csv, to each of their schedules, to each schedule's execution
 * history read from the database, and makes one grid row per history entry together with the user
 * who ran it. Most constructor services belong to the base import controller; only the ones these
 * two actions use are kept in fields.
 */
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Framework.FileSystem;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Every action of this controller sits behind a feature requirement on Import_CSVResults and a
    /// licence requirement on the connectivity module, so neither action repeats those checks.
    /// </summary>
    [Area("Import")]
    [FeatureRequirement("Import_CSVResults")]
    [LicenceRequirement(LicenceModuleCode.CONN)]
    public class ResultsCsvImportController : ImportController
    {
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleService _scheduleService;
        private readonly IUITranslationProvider _translationProvider;
        private readonly IMenuService _menuService;
        private readonly IDataTypeService _dataTypeService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IUserService _userService;

        /// <summary>
        /// The constructor passes most services on to the base import controller in that
        /// controller's own parameter order, where schedules management comes before schedule
        /// technology. It keeps the remaining seven for Index and GetResults.
        /// </summary>
        public ResultsCsvImportController(ILanguageService languageService,
            IMetadataTypeService metadataTypeService,
            IWebsiteHostingHelper websiteHostingHelper,
            IFileManager fileManager,

            IMetadataStructureWithRightsService metadataStructureWithRightsService,
            IAssociationDefinitionService associationDefinitionService,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IImportCsvModelService importCsvModelService,

            IScheduleTechnologyService scheduleTechnologyService,
            ISchedulesManagementService schedulesManagementService,
            IScheduleFrequencyService scheduleFrequencyService,
            ISettingDefinitionService settingDefinitionService,
            ISettingCategoryService settingCategoryService,
            IScheduleSettingsManagementService scheduleSettingsManagementService,
            IScheduleExecutionService scheduleExecutionService,
            IScheduleService scheduleService,
            IUITranslationProvider translationProvider,
            IMenuService menuService,
            IDataTypeService dataTypeService,
            IApplicationFeatureService applicationFeatureService,
            IUserService userService,
            IAssociationLinkTypeService associationLinkTypeService,
            IMetadataTypePictureService metadataTypePictureService,
            IApplicationSettingService applicationSettingService) :
            base(languageService, metadataTypeService, websiteHostingHelper, fileManager, metadataStructureWithRightsService, associationDefinitionService, associationDefinitionStructureService, associationDefinitionSearchService,
                importCsvModelService, schedulesManagementService, scheduleTechnologyService, scheduleFrequencyService, settingDefinitionService, settingCategoryService,
                scheduleSettingsManagementService, associationLinkTypeService, metadataTypePictureService, applicationSettingService)
        {
            _scheduleExecutionService = scheduleExecutionService;
            _scheduleService = scheduleService;
            _translationProvider = translationProvider;
            _menuService = menuService;
            _dataTypeService = dataTypeService;
            _applicationFeatureService = applicationFeatureService;
            _userService = userService;
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            ResultsCsvManualViewModel resultsCsvManualViewModel = new ResultsCsvManualViewModel(ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "ResultsCsvImport",
                ActionLabel = "Index",

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,

                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };

            // A missing menu entry gives a null label rather than an error, because of the
            // null-conditional call.
            var menu = _menuService.GetByInternalName("Import_CSVResults");
            string menuLabel = menu?.GetLabel(null);

            // Each import kind is allowed when any of the user's domain-role feature grants
            // carries that feature's id. A grant for one kind says nothing about the others.
            var userNavigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

            // All four features must exist under these internal names, because their Id is read
            // directly in the checks below.
            var featureImportCsvMetadata = _applicationFeatureService.GetByInternalName("Csv_Metadata");
            var featureImportCsvAssociation = _applicationFeatureService.GetByInternalName("Csv_Association");
            var featureImportCsvDataQuality = _applicationFeatureService.GetByInternalName("Csv_DataQuality");
            var featureImportCsvMetadataTranslation = _applicationFeatureService.GetByInternalName("Csv_MetadataTranslations");

            var userCanImportMetadataCsv = userNavigationRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == featureImportCsvMetadata.Id);
            var userCanImportAssociationCsv = userNavigationRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == featureImportCsvAssociation.Id);
            var userCanImportDataQualityCsv = userNavigationRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == featureImportCsvDataQuality.Id);
            var userCanImportMetadataTranslationCsv = userNavigationRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == featureImportCsvMetadataTranslation.Id);

            // Load takes the four flags in the order metadata, association, data quality,
            // translation, followed by the page's menu internal name and its label (possibly
            // null). The argument order must match its parameter list.
            resultsCsvManualViewModel.Load(userCanImportMetadataCsv, userCanImportAssociationCsv, userCanImportDataQualityCsv, userCanImportMetadataTranslationCsv, "Import_CSVResults", menuLabel);

            return View("~/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml", resultsCsvManualViewModel);
        }

        /// <summary>
        /// Builds the whole result list in memory, then lets ToDataSourceResult apply the grid's
        /// paging, sorting and filtering from the request. Every call therefore loads every history
        /// row of every matching schedule.
        /// </summary>
        public IActionResult GetResults([DataSourceRequest] DataSourceRequest request)
        {
            List<Schedule> schedules = new List<Schedule>();
            Dictionary<Schedule, List<ScheduleExecutionHistory>> scheduleHistory = new Dictionary<Schedule, List<ScheduleExecutionHistory>>();
            List<ResultsCsvManualGridViewModel> resultsCsvManualGridViewModel = new List<ResultsCsvManualGridViewModel>();


            // Only technologies that are in the Csv category and whose job internal name is also
            // Csv are read; other technologies in that category are left out.
            IEnumerable<ScheduleTechnology> scheduleTechnologies = _scheduleTechnologyService.GetByCategory("Csv")
                .Where(j => j.JobInternalName == "Csv");

            foreach(ScheduleTechnology technology in scheduleTechnologies)
            {
                // Schedules of all matching technologies go into one list. Id.Value requires each
                // technology to have a saved id.
                schedules.AddRange(_scheduleService.GetAllByTechnology(technology.Id.Value));
            }

            foreach (Schedule schedule in schedules)
            {
                IEnumerable<ScheduleExecutionHistory> scheduleExecutionHistories = _scheduleExecutionService.GetByScheduleIdFromDatabase(schedule.Id.Value);
                // The dictionary is keyed by Schedule, so if the same schedule instance came back
                // twice, Add would throw.
                scheduleHistory.Add(schedule, scheduleExecutionHistories.ToList());
            }

            foreach (KeyValuePair<Schedule, List<ScheduleExecutionHistory>> keyValuePair in scheduleHistory)
            {
                Schedule schedule = keyValuePair.Key;
                foreach (ScheduleExecutionHistory scheduleExecutionHistory in keyValuePair.Value)
                {
                    // Each execution gets a fresh grid row, and the translation and data-type
                    // services are handed to it for its own display work.
                    var gridElement = new ResultsCsvManualGridViewModel(_translationProvider, _dataTypeService);
                    // The user is looked up once per history row, so N rows mean N lookups.
                    // UserId.Value requires every history entry to have a user.
                    var user = _userService.GetById(scheduleExecutionHistory.UserId.Value, false, false);
                    // Each row carries its schedule's technology and alias, so rows from different
                    // schedules can be told apart in the one flat grid.
                    gridElement.Load(scheduleExecutionHistory, schedule.ScheduleTechnology,schedule.Alias, user);
                    resultsCsvManualGridViewModel.Add(gridElement);
                }
            }

            // The result is returned as JSON in Kendo's data-source shape, after the request's
            // grid operations have been applied.
            return Json(resultsCsvManualGridViewModel.ToDataSourceResult(request));
        }
    }
}
