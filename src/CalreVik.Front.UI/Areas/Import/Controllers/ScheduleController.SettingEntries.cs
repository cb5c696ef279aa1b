/*
 * Builds and stores import schedules for connected technologies, and works out the per-schedule
 * setting rows and display values they need. An unrouted action turns posted discovery settings
 * into connectivity parameters and queries the technology's API client. It then saves a schedule
 * with its trigger and settings, and reports the outcome as JSON. Small generator helpers each
 * turn one field of a discovered element into a setting entry through GetNewSettingEntry, which
 * finds the setting definition in the schedule technology's category. Plain string mappings pick
 * element-type and menu keys, and a recursive search finds the top-level ancestor of an element in
 * a tree.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Scheduling.Management;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Net.DependencyInjection;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Schedule;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public partial class ScheduleController : CalreVikControllerBase
    {
        /// <summary>
        /// Class-wide NLog logger; being static, it is shared by every instance of the controller.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        #region Datatable/JsTree de l'ecran
        
        #region SettingGenerator

        /// <summary>
        /// Asks the setting definition for its DataType so the model can read its value as that
        /// type, then converts the value to text and trims it; a null value yields null instead of
        /// a string.
        /// </summary>
        private string GetTrimmedSettingValue(SettingItemModel s) => s.GetValue(base.SettingDefinitionService.GetById(s.SettingDefinitionId, false, false).DataType)?.ToString().Trim();
            

        // Not routed: POST ScheduleImportAction is the form save in ScheduleController.SaveAction.cs
        // (with the filters), which the schedule pages post; two POST actions of that name would
        // make the request ambiguous.
        [NonAction]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public async Task<IActionResult> ScheduleImportAction(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            // Stays false unless every step up to and including ScheduleService.Create finishes,
            // so the JSON reports success only for a saved schedule.
            var isConnectionSuccessFull = false;
            var errorMessage = string.Empty;    
            List<ConnectivityParameters> settingValues = null;

            try
            {
                // Each posted discover setting becomes a (definition, text value) pair, with null
                // values kept as null, and Map turns the list into the connectivity parameters the
                // API client takes.
                settingValues = scheduleImportActionModel.DiscoverSettings
                                    .Select(d => (d.SettingDefinition, d.Value?.ToString()))
                                    .ToList()
                                    .Map();

                var sheduleTechnology = base.ScheduleTechnologyService.GetById(scheduleImportActionModel.ScheduleTechnology.Id, true, false);
                // The client is picked by name from the technology's InternalName plus
                // "ApiService", so a technology named "SSRS" resolves "SSRSApiService".
                var apiClient = base.ApiClientFactory.Create(sheduleTechnology.InternalName + "ApiService");

                // Both calls are started before either is awaited, so discovery and the base-URI
                // lookup run at the same time.
                var discoverElementResponseTask = apiClient.DiscoverElements(settingValues);
                var apiUriTask = apiClient.GetApiUriBase();

                var discoverElementResponse = await discoverElementResponseTask;
                var apiUri = await apiUriTask;

                // Stores the URI the client reports on the technology object that CreateSchedule
                // receives next.
                sheduleTechnology.Url = apiUri.ToString();

                var schedule = CreateSchedule(scheduleImportActionModel, settingValues, sheduleTechnology);
                // Seeds the next run with the schedule's current real execution date before the
                // trigger is attached.
                schedule.NextExecutionDate = schedule.GetCurrentRealExecutionDate();

                CreateAndAssignTrigger(scheduleImportActionModel, schedule);

                // Settings come from the discovered hierarchical graph together with the
                // connectivity values; the last argument is passed as null.
                schedule.ScheduleSettings = GetScheduleSettings(schedule.Id, settingValues, sheduleTechnology,
                    discoverElementResponse.CartographyHierarchicalGraph, null);

                base.ScheduleService.Create(schedule);

                isConnectionSuccessFull = true;
            }
            catch (Exception exception)
            {
                
                // Any failure in the steps above is reduced to a message for the client. The
                // action still returns JSON with success false, so the caller never sees an
                // exception.
                errorMessage = Support.GetExceptionMessage(exception);
            }

            return new JsonResult(new 
            {
                success = isConnectionSuccessFull,
                errorMessage = errorMessage
            });
        }

        private ScheduleSettingsEntry SettingGeneratorBaseNameNeeded(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            // Joins database names with commas and no spaces, e.g. ["Sales", "HR"] gives
            // "Sales,HR"; an empty list gives an empty string.
            var databaseNameList = string.Join(",", cartographyElement.DataBaseList);
            return GetNewSettingEntry(scheduleId, databaseNameList, "DatabaseNameList");
        }

        private ScheduleSettingsEntry SettingGeneratorPath(
            DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return GetNewSettingEntry(scheduleId, cartographyElement.InternalName, "Path");
        }

        private ScheduleSettingsEntry SettingGeneratorElementType(
            DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return GetNewSettingEntry(scheduleId, cartographyElement.TypeElement, "ElementType");
        }

        private ScheduleSettingsEntry SettingGeneratorUID(DiscoverElementsActionViewModel cartographyElement, long scheduleId, ScheduleTechnology sheduleTechnology)
        {
            // The setting key depends on the technology. SAPBIDocument, SSRS and Cognos store the
            // element Id as RepositoryId, PowerBi and QlikSense store it as WorkSpaceId, and all
            // others store it as Uid. Names are compared exactly, case included.
            if (sheduleTechnology.InternalName == "SAPBIDocument" || sheduleTechnology.InternalName == "SSRS" || sheduleTechnology.InternalName == "Cognos")
            {
                return GetNewSettingEntry(scheduleId, cartographyElement.Id, "RepositoryId");
            }
            else if (sheduleTechnology.InternalName == "PowerBi" || sheduleTechnology.InternalName == "QlikSense")
            {
                return GetNewSettingEntry(scheduleId, cartographyElement.Id, "WorkSpaceId");
            }
            return GetNewSettingEntry(scheduleId, cartographyElement.Id, "Uid");
        }

        private ScheduleSettingsEntry SettingGeneratorProjectId(
            DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return GetNewSettingEntry(scheduleId, cartographyElement.Id, "ProjectId");
        }

        private ScheduleSettingsEntry SettingGeneratorProject(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return this.GetNewSettingEntry(scheduleId, cartographyElement.Value, "Project");
        }

        private ScheduleSettingsEntry GetNewSettingEntry(long scheduleId, string settingValue, string settingKey)
        {
            // The schedule must already be retrievable by its id, because its technology's
            // InternalName names the setting category that holds the definitions.
            var schedule = base.ScheduleService.GetById(scheduleId, false, false);
            var settingCategory = base.SettingCategoryService.GetByName(schedule.ScheduleTechnology.InternalName);
            var settingDefinition = base.SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, settingKey);
            // A key with no definition in that category yields null instead of an entry, so
            // callers must handle a missing setting.
            if (settingDefinition == null) { return null; }
            var actualScheduleSetting = base.ScheduleSettingService.GetBySettingDefinitionIdAndScheduleId(settingDefinition.Id.Value, scheduleId, true);

            var scheduleSettingsEntry = new ScheduleSettingsEntry()
            {
                ScheduleId = scheduleId,
                SettingDefinitionId = settingDefinition.Id.Value,
                SettingValue = settingValue
            };
            // When the schedule already has a setting for this definition, the entry takes that
            // setting's Id; otherwise Id keeps its default value.
            if (actualScheduleSetting != null)
            {
                scheduleSettingsEntry.Id = actualScheduleSetting.Id;
            }
            return scheduleSettingsEntry;
        }

        private string GetElementType(string scheduleTechnology, string documentType)
        {            
            // Cognos gets prefixed names, "CognosDocuments" or "CognosDashboard", and every other
            // technology gets "Doc" or "Sem". Only the exact type name "DocumentElement" counts as
            // a document, so any other value, including null, falls to the second choice.
            if (scheduleTechnology == "Cognos")
            {
                var tamponType = documentType == nameof(DocumentElement) ? "Documents" : "Dashboard";
                return "Cognos" + tamponType;
            }
            var idElementType = documentType == (nameof(DocumentElement)) ? "Doc" : "Sem";
            return idElementType;
        }

        #endregion

        private string ActiveMenuLv2(string category)
        {
            // Maps an import category to the second-level menu key; matching is exact, and an
            // unknown category gives an empty string.
            switch (category)
            {
                case "Bdd":
                    return "Import_BDD";
                case "DataVisualization":
                    return "Import_DataVisualization";
                case "Etl":
                    return "Import_ETL"; 
                case "Csv":
                    return "Import_CSV_Automatic";
                default:
                    return string.Empty;
            }
        }

        // Méthode récursive pour trouver l'élément parent de niveau supérieur
        public DiscoverElementsActionViewModel GetParentTopLevel(List<DiscoverElementsActionViewModel> roots, DiscoverElementsActionViewModel target)
        {
            // Returns the outermost element in roots that is an ancestor of target, or null when
            // target is itself a root or absent. For A → B → C → D with roots [A], the nested call
            // finds C as D's parent, the loop climbs to B, and the outer level climbs again to A.
            // Contains relies on the element type's equality, and each visited element needs a
            // non-null ChildElement list.
            DiscoverElementsActionViewModel topLevelParent = null; // Initialiser l'élément parent de niveau supérieur

            foreach (var root in roots)
            {
                // Vérifie si l'élément racine contient directement la cible
                if (root.ChildElement.Contains(target))
                {
                    return root; // Retourne l'élément racine car la cible est directement dans ses enfants
                }

                // Recherche récursive de la cible dans chaque élément racine
                var parent = GetParentTopLevel(root.ChildElement, target);
                if (parent != null)
                {
                    topLevelParent = parent; // Mise à jour de l'élément parent de niveau supérieur
                   
                    // Tant que l'élément parent de niveau supérieur n'est pas nul, continuer la recherche
                    bool continueSearching = true;
                    while (continueSearching)
                    {
                        // Each pass asks for the parent of the current result within the same
                        // roots, and stops once no element in roots has the current result below
                        // it.
                        var nextTopLvlParent = GetParentTopLevel(roots, topLevelParent);
                        if (nextTopLvlParent == null)
                        {
                            continueSearching = false; // Arrêter la recherche s'il n'y a pas de parent de niveau supérieur
                        }
                        else
                        {
                            topLevelParent = nextTopLvlParent; // Mise à jour de l'élément parent de niveau supérieur
                        }
                    }
                    break; // Arrêter la recherche dans les autres éléments racine, car la cible a été trouvée
                }
            }

            return topLevelParent; // Retourne l'élément parent de niveau supérieur trouvé (ou null s'il n'est pas trouvé)
        }

        #endregion
    }
}
