/*
 * Serves the page that lists the results of CSV imports, and the data for its grid. Index checks
 * which of four CSV import features the current user's navigation rights include, then hands those
 * flags and the profile name and label to the view model. GetResults finds the CSV schedule
 * technologies and their schedules, reads each schedule's execution history from the database, and
 * turns every history entry into one grid row. The whole row list is built in memory before the
 * grid's paging, sorting and filtering are applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Contrôleur de l'application pour l'import des résultats
    /// </summary>
    /// <seealso cref="CalreVik.Front.UI.Areas.Import.Controllers.ImportController" />
    [Area("Import")]
    [FeatureRequirement(featureInternalNameCheckedParameters:
        new[]
        {
                "Import_CSVResults"
        })]
    [LicenceRequirement(
        LicenceModuleCode.Import)]
    public class ResultsCsvImportController : ImportController
    {
        /// <summary>
        /// Récupère le contenu de la page des résultats des imports CSV.
        /// </summary>
        [RequireAuthentication]
        public IActionResult Index()
        {
            // The same internal name is used to look up the menu entry and is passed to the view
            // model as the profile.
            const string currentUserProfile = "Import_CSVResults";

            var viewModel = new ResultsCsvManualViewModel(ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "ResultsCsvImport",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };

            var currentUser = MenuService.GetByInternalName(currentUserProfile);
            // If no menu entry matches, the label stays null and is passed on as null.
            var currentUserLabel = currentUser?.GetLabel();
            var activeDomainRoleData = ActiveUserRightsProvider.GetNavigationRights();

            // Each of these four features must exist, because the checks below read their Id
            // without a null check.
            var featureImportCsvMetadata = ApplicationFeatureService.GetByInternalName("Csv_Metadata");
            var featureImportCsvAssociation = ApplicationFeatureService.GetByInternalName("Csv_Association");
            var featureImportCsvDataQuality = ApplicationFeatureService.GetByInternalName("Csv_DataQuality");
            var featureImportCsvTranslation = ApplicationFeatureService.GetByInternalName("Csv_MetadataTranslations");

            // A feature counts as visible when any feature entry in the user's domain-role rights
            // carries its Id.
            var canViewCsvMetadata = activeDomainRoleData
                .UserDomainRoleApplicationFeature
                .Any(draf => draf.ApplicationFeatureId == featureImportCsvMetadata.Id);
            var canViewCsvAssociation = activeDomainRoleData
                .UserDomainRoleApplicationFeature
                .Any(draf => draf.ApplicationFeatureId == featureImportCsvAssociation.Id);
            var canViewCsvDataQuality = activeDomainRoleData
                .UserDomainRoleApplicationFeature
                .Any(draf => draf.ApplicationFeatureId == featureImportCsvDataQuality.Id);
            var canViewCsvTranslation = activeDomainRoleData
                .UserDomainRoleApplicationFeature
                .Any(draf => draf.ApplicationFeatureId == featureImportCsvTranslation.Id);

            viewModel.Load(canViewCsvMetadata, canViewCsvAssociation, canViewCsvDataQuality, canViewCsvTranslation,
                currentUserProfile, currentUserLabel);

            return View("~/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml", viewModel);
        }
        /// <summary>
        /// Récupère une page des résultats des imports
        /// </summary>
        /// <param name="request">La requête passée par la grille DataSource</param>
        /// <returns>La page du résultat</returns>
        public IActionResult GetResults([DataSourceRequest]
                                                      DataSourceRequest request)
        {
            const string connectorInternalNameCsv = "Csv";
            var schedules = new List<Schedule>();
            var schedulesHistory = new Dictionary<Schedule, List<ScheduleExecutionHistory>>();
            var models = new List<ResultsCsvManualGridViewModel>();
            // Only technologies in the "Csv" category whose job internal name is also "Csv" are
            // kept; the query runs when the loop below enumerates it.
            var scheduleTechnologies = ScheduleTechnologyService.GetByCategory("Csv")
                .Where(j => j.JobInternalName == connectorInternalNameCsv);

            foreach (var scheduleTechnology in scheduleTechnologies)
            {
                schedules.AddRange(ScheduleService.GetAllByTechnology(scheduleTechnology.Id.Value));
            }

            foreach (var schedule in schedules)
            {
                var histories = ScheduleExecutionService.GetByScheduleIdFromDatabase(schedule.Id.Value);
                // Dictionary.Add throws if a schedule equal to an earlier key comes back from
                // another technology.
                schedulesHistory.Add(schedule, histories.ToList());
            }

            // Rows come from histories, not schedules: a schedule with three executions gives
            // three rows, and one with none gives no row.
            foreach (var entry in schedulesHistory)
            {
                var schedule = entry.Key;
                foreach (var history in entry.Value)
                {
                    var model = new ResultsCsvManualGridViewModel(UITranslationProvider, DataTypeService);

                    // Récupération du user
                    var user = UserService.GetById(history.UserId.Value);

                    model.Load(history, schedule.ScheduleTechnology, schedule.Alias, user);
                    models.Add(model);
                }
            }

            // Every row is built before the request's filter, sort and page are applied: with 250
            // rows and a page size of 50, page 2 returns rows 51 to 100.
            return Json(models.ToDataSourceResult(request));
        }
    }
}
