/*
 * Supports the schedule import screens for connectivity technologies. It lists the technologies
 * and connections the current user may schedule, builds the parameter and filter forms from
 * setting definitions, saves filter settings, and starts discovery for CSV uploads.
 * SpecificSettingsByTechnology decides which extra setting entries a discovered element needs,
 * based on the technology's category and internal name. The parameter and filter forms pair each
 * setting definition with any stored value through SettingItemModel.Load. The two list builders
 * catch every exception, log a warning and return whatever they had collected up to that point.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.FlowTable;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public partial class ScheduleController : CalreVikControllerBase
    {
        #region partial settings

        /// <summary>
        /// Builds the technology-specific settings for one discovered element. The checks run in a
        /// fixed order: category "Bdd", then the internal name "FlowTable", then category "Etl",
        /// then "DataVisualization". A category matching none of them yields an empty list. Every
        /// generator receives resultScheduleManagement.Id.Value, so a result without an id throws
        /// InvalidOperationException.
        /// </summary>
        private List<ScheduleSettingsEntry> SpecificSettingsByTechnology(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology, DiscoverElementsActionViewModel cartographyElement, ScheduleManagementResult resultScheduleManagement)
        {
            var specificSetting = new List<ScheduleSettingsEntry>();
            // Within "Bdd", the named engines are keyed by base name and DataLakeGen2 by path. Any
            // other Bdd internal name falls through to the default and gets a schema setting.
            if (scheduleTechnology.CategoryInternalName == "Bdd")
            {
                switch (scheduleTechnology.InternalName)
                {
                    case "Snowflake":
                    case "SqlServer":
                    case "DedicatedSqlPool":
                    case "BigQuery":
                    case "SapHana":
                    case "Starburst":
                    case "MongoDB":
                        specificSetting.Add(SettingGeneratorBaseName(cartographyElement, resultScheduleManagement.Id.Value));
                        break;
                    case "DataLakeGen2":
                        specificSetting.Add(SettingGeneratorPath(cartographyElement, resultScheduleManagement.Id.Value));
                        break;
                    default:
                        specificSetting.Add(SettingGeneratorSchema(cartographyElement, resultScheduleManagement.Id.Value));
                        break;
                }
            }
            else if (scheduleTechnology.InternalName == "FlowTable")
            {
                // Only reached when the category is not "Bdd", because FlowTable is matched by
                // internal name rather than by category.
                specificSetting.Add(SettingGeneratorImportFlowTableModel(scheduleImportActionModel.ImportFlowColumns, resultScheduleManagement.Id.Value));
            }
            else if (scheduleTechnology.CategoryInternalName == "Etl")
            {
                // Every Etl technology gets the dynamic-parameter setting, including names the
                // switch below does not list. An unlisted Etl name therefore ends up with just
                // this one entry.
                specificSetting.Add(SettingGeneratorDynamicParameter(cartographyElement.ParametersElements, resultScheduleManagement.Id.Value));
                switch (scheduleTechnology.InternalName)
                {
                    case "Genio":
                    case "ODI":
                    case "SAPDS":
                        specificSetting.Add(SettingGeneratorProjectId(cartographyElement, resultScheduleManagement.Id.Value));
                        break;
                    case "Talend":
                    case "Stambia":
                    case "SSIS":
                        specificSetting.Add(SettingGeneratorProject(cartographyElement, resultScheduleManagement.Id.Value));
                        break;
                    case "DBT":
                        // DBT produces the same project-id entry as the Genio, ODI and SAPDS
                        // group.
                        specificSetting.Add(SettingGeneratorProjectId(cartographyElement, resultScheduleManagement.Id.Value));
                        break;
                    case "Databricks":
                        // Databricks is the only Etl case that adds two entries: the UID and the
                        // element type.
                        specificSetting.Add(SettingGeneratorUID(cartographyElement, resultScheduleManagement.Id.Value, scheduleTechnology));
                        specificSetting.Add(SettingGeneratorElementType(cartographyElement, resultScheduleManagement.Id.Value));
                        break;
                }
            }
            else if (scheduleTechnology.CategoryInternalName == "DataVisualization")
            {
                // Every DataVisualization technology gets a UID entry before any name-specific
                // additions.
                specificSetting.Add(SettingGeneratorUID(cartographyElement, resultScheduleManagement.Id.Value, scheduleTechnology));
                if (scheduleTechnology.InternalName == "SAPBIIdt")
                {
                    // For SAPBIIdt, the base-name-needed entry is added only when the element
                    // carries at least one database. A null or empty list adds nothing.
                    if (cartographyElement.DataBaseList != null && cartographyElement.DataBaseList.Count != 0)
                    {
                        specificSetting.Add(SettingGeneratorBaseNameNeeded(cartographyElement, resultScheduleManagement.Id.Value));
                    }
                }
                if (scheduleTechnology.InternalName == "Strategy")
                {
                    // For Strategy, the project id comes from the element that GetParentTopLevel
                    // returns from the full discovered list, not from cartographyElement itself.
                    var parentTopLevel = GetParentTopLevel(scheduleImportActionModel.DiscoverElements, cartographyElement);
                    specificSetting.Add(SettingGeneratorProjectId(parentTopLevel, resultScheduleManagement.Id.Value));
                }
            }
            return specificSetting;
        }

        /// <summary>
        /// Copies the posted column mapping into a FlowColumnsModel and stores it as JSON under the
        /// "ImportFlowTableModelJson" setting. When importFlowColumns is null, an entry is still
        /// produced, with an empty-string value.
        /// </summary>
        private ScheduleSettingsEntry SettingGeneratorImportFlowTableModel(ImportFlowColumnsViewModel importFlowColumns, long scheduleId)
        {
            var settingResult = string.Empty;
            if (importFlowColumns != null)
            {
                var importColumnsModel = new FlowColumnsModel
                {
                    DatabaseFlow = importFlowColumns.DatabaseFlow,
                    SourceFlow = importFlowColumns.SourceFlow,
                    Prefix = importFlowColumns.Prefix,
                    SourceTechnology = importFlowColumns.SourceTechnology,
                    SourceDatabase = importFlowColumns.SourceDatabase,
                    SourceSchema = importFlowColumns.SourceSchema,
                    SourceTable = importFlowColumns.SourceTable,
                    SourceQuery = importFlowColumns.SourceQuery,
                    TargetTechnology = importFlowColumns.TargetTechnology,
                    TargetDatabase = importFlowColumns.TargetDatabase,
                    TargetSchema = importFlowColumns.TargetSchema,
                    TargetTable = importFlowColumns.TargetTable
                };

                settingResult = JsonConvert.SerializeObject(importColumnsModel);
            }
            return GetNewSettingEntry(scheduleId, settingResult, "ImportFlowTableModelJson");
        }

        #endregion partial settings

        /// <summary>
        /// Lists the technologies offered for scheduling. With an id, only that technology is
        /// loaded, and it skips the licence and rights checks. Otherwise the category is filtered
        /// by licence availability and by the user's feature access in the active domain. Either
        /// way, only technologies whose JobInternalName is "Connectivity" and that have a scheduler
        /// setting keyed by their internal name are returned. Value holds the id as a string.
        /// </summary>
        public List<ScheduleTechnologyViewModel> GetScheduleTechnologies(string category, long? idTechnology)
        {
            var technologyList = new List<ScheduleTechnologyViewModel>();
            try
            {
                var rights = ActiveUserRightsProvider.GetNavigationRights();

                IEnumerable<ScheduleTechnology> list = null;

                if (idTechnology.HasValue == true)
                {
                    var scheduleTechnology = ScheduleTechnologyService.GetById(idTechnology.Value, true);
                    list = IEnumerableTools.SingleItemAsEnumerable(scheduleTechnology);
                }
                else
                {
                    // ActiveDomain.Id.Value throws when the active domain has no id. The catch
                    // below then returns an empty list.
                    var domain = new List<long> { NavigationContextManager.ActiveDomain.Id.Value };
                    // Where is deferred, so the licence and rights checks actually run while the
                    // loop below enumerates the list, still inside the try.
                    list = ScheduleTechnologyService.GetByCategory(category).Where(s => LicenceManagementService.IsConnectivityAvailable(s.InternalName)
                     &&  UserHasAccessToApplicationFeature(s.InternalName, domain, rights));
                }

                var possibleSettings = SettingDefinitionService.GetSettingForScheduler();
                var listConnectivity = list.Where(s => s.JobInternalName == "Connectivity");
                foreach (var scheduleTechnology in listConnectivity)
                {
                    // The menu is fetched for each connectivity technology, even one skipped by
                    // the settings check that follows. A null menu would throw at MenuId and stop
                    // the loop, leaving only the items already added.
                    var menu = ScheduleTechnologyMenuService.GetByScheduleTechnology(scheduleTechnology.Id.Value);

                    if (possibleSettings.Any(s => s.Key.InternalName == scheduleTechnology.InternalName))
                    {
                        technologyList.Add(new ScheduleTechnologyViewModel
                        {
                            Text = scheduleTechnology.GetLabel(),
                            Value = scheduleTechnology.Id.Value.ToString(),
                            MenuId = menu.MenuId,
                            TechnologyId = scheduleTechnology.Id.Value
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only logged as a warning, so the caller receives a partial or empty
                // list instead of an error.
                Logger.Warn(e, "Error while Get Schedule Technologies");
            }
            return technologyList;
        }

        /// <summary>
        /// Lists saved connectors visible to the current user, either for one technology or for
        /// every licensed "Connectivity" technology in the category. The category path checks
        /// licence and job name only, with no feature-rights check. Connectors are then kept only
        /// if their DomainIds include the active domain.
        /// </summary>
        public List<ScheduleConnectionViewModel> GetScheduleConnection(string category, long? technologyId)
        {
            var connectionList = new List<ScheduleConnectionViewModel>();
            try
            {
                var listScheduleConnector = new List<ScheduleConnector>();
                if (technologyId.HasValue)
                {
                    listScheduleConnector = ScheduleConnectorService.GetByTechnologyForSpecificUser(technologyId.Value, NavigationContextManager.UserId.Value).ToList();
                }
                else
                {
                    var connectivityList = ScheduleTechnologyService.GetByCategory(category).Where(s => LicenceManagementService.IsConnectivityAvailable(s.InternalName) && s.JobInternalName == "Connectivity");
                    foreach (var connectivity in connectivityList)
                    {
                        listScheduleConnector.AddRange(ScheduleConnectorService.GetByTechnologyForSpecificUser(connectivity.Id.Value, NavigationContextManager.UserId.Value));
                    }
                }
                // GetValueOrDefault yields 0 when the active domain has no id, so the comparison
                // below runs against 0 instead of throwing.
                var domainId = NavigationContextManager.ActiveDomain.Id.GetValueOrDefault();
                foreach (var scheduleConnector in listScheduleConnector)
                {
                    if (scheduleConnector.DomainIds.Contains(domainId))
                    {
                        // The menu is looked up once per kept connector, so several connectors of
                        // the same technology repeat the same lookup.
                        var menu = ScheduleTechnologyMenuService.GetByScheduleTechnology(scheduleConnector.ScheduleTechnologyId.Value);
                        connectionList.Add(new ScheduleConnectionViewModel
                        {
                            Text = scheduleConnector.Name,
                            Value = scheduleConnector.Id.Value.ToString(),
                            MenuId = menu.MenuId,
                            TechnologyId = scheduleConnector.ScheduleTechnologyId.Value
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // As in GetScheduleTechnologies, errors are logged and the list gathered so far is
                // returned.
                Logger.Warn(e, "Error while Get Schedule Connection");
            }

            return connectionList;
        }

        /// <summary>
        /// Renders the connection-parameter form for a technology. Non-CSV categories show their
        /// "ConnectivitySettings" definitions in _ParameterImport. CSV technologies return the
        /// dedicated CSV partial instead.
        /// </summary>
        [HttpPost]
        public IActionResult GetParameterImport(long connectivityId, long? scheduleId)
        {
            var scheduleTechnology = ScheduleTechnologyService.GetById(connectivityId);
            var settingCategory = SettingCategoryService.GetByName(scheduleTechnology.InternalName);
            var settingUsage = SettingUsageService.GetByName("ConnectivitySettings");
            var lstTechnologyConnections = new List<ISettingDefinition>();

            if (scheduleTechnology.CategoryInternalName != "Csv")
            {
                var settingConnectivities = SettingDefinitionService.GetSettingForAddSchedule(settingCategory, settingUsage).ToList();
                lstTechnologyConnections.AddRange(settingConnectivities);
            }
            else
            {
                var csvViewModel = new ScheduleImportActionViewModel(ContextAccessor);
                // Metadata is the default, so Csv_Metadata_Automatic and any CSV internal name not
                // listed below both map to Metadata.
                var csvImportType = CsvImportTypeEnum.Metadata;
                if (scheduleTechnology.InternalName == "Csv_Metadata_Automatic")
                {
                    csvImportType = CsvImportTypeEnum.Metadata;
                }
                else if (scheduleTechnology.InternalName == "Csv_Association_Automatic")
                {
                    csvImportType = CsvImportTypeEnum.Association;
                }
                else if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
                {
                    csvImportType = CsvImportTypeEnum.DataQuality;
                }
                else if (scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic")
                {
                    csvImportType = CsvImportTypeEnum.Translation;
                }

                // When editing a schedule, the CSV model is filled from that schedule's stored
                // settings. A new schedule loads a fresh model, and the second flag is false only
                // for the translations import.
                if (scheduleId.HasValue)
                {
                    csvViewModel.ScheduleId = scheduleId;
                    ImportCsvModelService.LoadModelWithScheduleSetting(csvViewModel, scheduleId, csvImportType);
                }
                else
                {
                    var isNotTranslationImport = scheduleTechnology.InternalName != "Csv_MetadataTranslations_Automatic";
                    ImportCsvModelService.LoadModel(csvViewModel, csvImportType, isNotTranslationImport, true);
                }
                // The CSV path returns early, so the generic setting loop below never runs for CSV
                // technologies.
                return PartialView("~/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml", csvViewModel);
            }

            var viewModel = new ScheduleImportActionViewModel(ContextAccessor);

            // Stored values are read only when editing. For a new schedule the list stays empty,
            // so Load receives null for every definition.
            var existingSchedulerSettings = new List<ScheduleSetting>();
            if (scheduleId.HasValue)
            {
                //EDIT
                var scheduleSettings = ScheduleSettingService.GetBySchedule(scheduleId.Value);
                existingSchedulerSettings.AddRange(scheduleSettings);
            }
            // Definitions keep the order the service returns; unlike GetFilter, nothing here sorts
            // them by DisplayOrder. Each one is matched to a stored value by SettingDefinitionId,
            // and the first match wins.
            foreach (var setting in lstTechnologyConnections)
            {
                var scheduleSetting = new SettingItemModel();
                var valeurExistante = existingSchedulerSettings.FirstOrDefault(s => s.SettingDefinitionId == setting.Id);
                scheduleSetting.Load(valeurExistante, setting);
                viewModel.Parameter.Settings.Add(scheduleSetting);
            }
            return PartialView("~/Areas/Import/Views/Schedule/_ParameterImport.cshtml", viewModel);
        }

        /// <summary>
        /// Renders the filter form. The setting category is the technology's internal name plus
        /// "_Filter", so internal name "X" looks up "X_Filter". Definitions are sorted by
        /// DisplayOrder.
        /// </summary>
        [HttpGet]
        public IActionResult GetFilter(long technologyId)
        {
            var viewModel = new ScheduleFiltersImportViewModel();
            var scheduleTechnology = ScheduleTechnologyService.GetById(technologyId);
            var settingCategory = SettingCategoryService.GetByName($"{scheduleTechnology.InternalName}_Filter");
            var settingUsage = SettingUsageService.GetByName("ConnectivitySettings");
            var settingConnectivities = SettingDefinitionService.GetSettingForAddSchedule(settingCategory, settingUsage).ToList().OrderBy(s=>s.DisplayOrder).ToList();
            // No stored settings are read into this list, so each filter item is loaded with a
            // null existing value.
            var existingSchedulerSettings = new List<ScheduleSetting>();
            foreach (var setting in settingConnectivities)
            {
                var scheduleSetting = new SettingItemModel();
                var valeurExistante = existingSchedulerSettings.FirstOrDefault(s => s.SettingDefinitionId == setting.Id);
                scheduleSetting.Load(valeurExistante, setting);
                viewModel.ScheduleFilters.Settings.Add(scheduleSetting);
            }
            return PartialView("~/Areas/Import/Views/Schedule/_FilterImport.cshtml", viewModel);
        }

        /// <summary>
        /// Saves the posted filters, then redirects to the History action of ScheduleHistory for
        /// the same schedule id.
        /// </summary>
        [HttpPost]
        public IActionResult EditFilterScheduleImportAction(ScheduleFiltersImportViewModel scheduleFiltersImportViewModel)
        {
            SaveFilterForSchedule(scheduleFiltersImportViewModel);
            return RedirectToAction("History", "ScheduleHistory", new { id = scheduleFiltersImportViewModel.ScheduleId });
        }

        /// <summary>
        /// Converts the posted filter items into schedule settings through SettingsFilterGenerator
        /// and saves each one with its own call. When no filter items were posted, nothing is
        /// saved.
        /// </summary>
        private void SaveFilterForSchedule(ScheduleFiltersImportViewModel scheduleFiltersImportViewModel)
        {
            // Filter config
            if (scheduleFiltersImportViewModel.ScheduleFilters.Settings.Count > 0)
            {
                var filterSettings = SettingsFilterGenerator(scheduleFiltersImportViewModel);
                foreach (var filterSetting in filterSettings)
                {
                    ScheduleSettingsManagementService.Save(filterSetting);
                }
            }
        }

        [HttpPost]
        public async Task<IActionResult> DiscoverElementsCsv(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            // The uploaded temporary file path is passed as the single "Path" connectivity
            // parameter, the only input the shared discovery receives for CSV.
            var connectivityParameters = new List<ConnectivityParameters>
            {
                new ConnectivityParameters("Path",scheduleImportActionModel.PathFileTemp)
            };

            // ScheduleTechnologySelected must have a value, or .Value throws before discovery
            // starts.
            var selectedScheduleTechnology = ScheduleTechnologyService.GetById(scheduleImportActionModel.ScheduleTechnologySelected.Value);
            // Name and category are copied onto the model before the call, so DiscoverElements
            // receives a model with both already filled in.
            scheduleImportActionModel.ScheduleTechnologyName = selectedScheduleTechnology.InternalName;
            scheduleImportActionModel.ScheduleTechnologyCategory = selectedScheduleTechnology.CategoryInternalName;

            var result = await DiscoverElements(scheduleImportActionModel, connectivityParameters);
            return (result);
        }
    }
}
