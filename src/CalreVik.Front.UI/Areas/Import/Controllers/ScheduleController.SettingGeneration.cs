/*
 * Turns the schedule import form models into stored schedule data, and reads stored settings back
 * for editing. ScheduleGenerator builds a SchedulesEntry, taking its days from DaysGenerator, and
 * saves it through SchedulesManagementService. The setting generators turn form fields into
 * ScheduleSettingsEntry lists, resolving each setting definition by key within the category named
 * after the technology. SettingGeneratorForCsv first physically deletes an existing schedule's
 * settings, then rebuilds a fixed set plus extras that depend on the technology.
 * EditDynamicsParameter goes the other way, loading stored settings into the discover-elements
 * partial view.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using CalreVik.Framework.Extensions;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using Kendo.Mvc.UI;
using DynamicParameterElementViewModel = CalreVik.Front.UI.Areas.Common.Models.Schedule.DynamicParameterElementViewModel;
using CalreVik.Front.BLL.ImportCsvModelService;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public partial class ScheduleController : CalreVikControllerBase
    {
        /// <summary>
        /// Rebuilds the discover-elements editor for one existing schedule. The alias becomes the
        /// element's internal name, and the setting flagged as schedule identifier becomes its Id.
        /// A stored DynamicParameter JSON list is deserialized into its parameter elements. The
        /// element type is "Rep" unless the technology's internal name is "SAPBIIdt", which gives
        /// "Unx".
        /// </summary>
        [HttpPost]
        public IActionResult EditDynamicsParameter(long scheduleId)
        {
            var schedule = ScheduleService.GetById(scheduleId);
            var actionModel = new ScheduleImportActionViewModel(ContextAccessor);
            var typeElementForParams = "Rep";
            if (schedule != null && schedule.ScheduleTechnology.InternalName == "SAPBIIdt")
                typeElementForParams = "Unx";
            var discoverElementViewModel = new DiscoverElementsActionViewModel()
            {
                InternalName = schedule.Alias,
                Selected = true,
                EditMode = true,
                TypeElement = typeElementForParams
            };
            // The DynamicParameter definition is resolved within the technology's own category. If
            // that category has no such definition, the element keeps the parameter list it was
            // created with.
            var settingCategory = SettingCategoryService.GetByName(schedule.ScheduleTechnology.InternalName);
            var settingDefinitionDynamicParameter = SettingDefinitionService.GetByKey("DynamicParameter", settingCategory);
            var scheduleSettings = ScheduleSettingService.GetBySchedule(scheduleId);
            // Only the first setting whose definition is flagged as schedule identifier is used;
            // with none, Id stays null.
            var scheduleSettingIdentifier = scheduleSettings.FirstOrDefault(s => s.SettingDefinition.IsScheduleIdentifier)?.GetStringValue();
            discoverElementViewModel.Id = scheduleSettingIdentifier;

            if (settingDefinitionDynamicParameter != null)
            {
                var scheduleSetting = scheduleSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDynamicParameter.Id);
                if (scheduleSetting != null)
                {
                    var parameterElements = JsonConvert.DeserializeObject<List<DynamicParameterElementViewModel>>(scheduleSetting.GetStringValue());
                    discoverElementViewModel.ParametersElements.AddRange(parameterElements);
                }
            }
            actionModel.ScheduleId = scheduleId;
            actionModel.ScheduleTechnologyCategory = schedule.ScheduleTechnology.CategoryInternalName;
            actionModel.DiscoverElements.Add(discoverElementViewModel);

            // The selectable list holds every database the application knows about, and stored
            // names are matched against it by exact Name.
            var listDB = CreateListOfExistingDatabaseInCalreVik();
            actionModel.SelectableDataBases = listDB;
            var scheduleSettingDBList = scheduleSettings.FirstOrDefault(s => s.SettingKey == "DatabaseNameList");
            if (scheduleSettingDBList != null)
            {
                // DatabaseNameList is stored as raw comma-separated names and split without
                // trimming. A name that matches no listed database, or whose match has a null or
                // empty Id, is skipped without error.
                var dbNameList = scheduleSettingDBList.SettingRawValue.Split(',');

                var listDBIdsSelected = new List<string>();
                foreach (var dbName in dbNameList)
                {
                    var dbImported = listDB.FirstOrDefault(s => s.Name == dbName);
                    var dbId = dbImported?.Id;
                    if (!string.IsNullOrEmpty(dbId))
                    {
                        listDBIdsSelected.Add(dbId);
                    }
                }
                // Writes a JSON object keyed by the element's IdForMultiSelect, with the matched
                // ids as unquoted array items. With key K and ids 3 and 7 this gives {"K":[3,7]},
                // and with no matches {"K":[]}.
                actionModel.DataBasesSelected = $"{{\"{discoverElementViewModel.IdForMultiSelect}\":[{string.Join(',', listDBIdsSelected)}]}}";
            }
            return PartialView("~/Areas/Import/Views/Schedule/_DiscoverElements.cshtml", actionModel);
        }

        /// <summary>
        /// A daily frequency yields all seven days, Sunday through Saturday, whatever was ticked.
        /// Any other frequency yields only the ticked checkboxes, each Value parsed as the
        /// DayOfWeek number: "1" gives Monday, and a non-numeric Value makes int.Parse throw.
        /// </summary>
        private List<DayOfWeek> DaysGenerator(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            var days = new List<DayOfWeek>();
            // This holds the frequency entity itself, and its Id is what gets compared with the
            // selected frequency.
            var scheduleFrequencyDailyId = ScheduleFrequencyService.GetByName("Daily");
            if (scheduleImportActionModel.FrequencySelected == scheduleFrequencyDailyId.Id)
            {
                for (var day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
                    days.Add(day);
                return days;
            }

            days.AddRange(scheduleImportActionModel.DaysOfWeek.Where(day => day.Selected).Select(day => (DayOfWeek)int.Parse(day.Value)));
            return days;
        }

        #region Setting generation

        /// <summary>
        /// Builds the settings for a CSV import schedule. Every CSV technology gets Path,
        /// Delimiter, SeparatorColumn, AutoMappingColumn, HeaderColumn, MappingColumn, MetadataType
        /// and Language. CreateParentOption, MetadataTypeAncestry, AssociationDefinitionAncestries
        /// and AssociationDefinition are added only for the internal names tested below. Each
        /// definition is looked up by key in the technology's category, and its Id must have a
        /// value.
        /// </summary>
        private List<ScheduleSettingsEntry> SettingGeneratorForCsv(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology, long scheduleId)
        {
            // Editing an existing schedule physically deletes all of its stored settings before
            // the new list is built, so no previous value is carried into the result.
            if (!scheduleImportActionModel.IsNew)
            {
                var schedule = ScheduleService.GetById(scheduleImportActionModel.ScheduleId.Value);
                var settings = ScheduleSettingService.GetBySchedule(schedule.Id.Value);
                ScheduleSettingService.DeleteListPhysical(settings.ToList());
            }

            var returnList = new List<ScheduleSettingsEntry>();
            var settingCategory = SettingCategoryService.GetByName(scheduleTechnology.InternalName);

            var settingDefinitionPath = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "Path");
            var scheduleSettingPath = new ScheduleSettingsEntry()
            {
                SettingDefinitionId = settingDefinitionPath.Id.Value,
                ScheduleId = scheduleId,
                SettingValue = scheduleImportActionModel.PathFileTemp
            };
            returnList.Add(scheduleSettingPath);

            // The delimiter is always a double quote character and is not taken from the form.
            var settingDefinitionDelimiterChar = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "Delimiter");
            var scheduleSettingDelimiterChar = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionDelimiterChar.Id.Value,
                ScheduleId = scheduleId,
                SettingValue = "\""
            };
            returnList.Add(scheduleSettingDelimiterChar);

            var settingDefinitionSeparator = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "SeparatorColumn");
            var scheduleSettingSeparatorColumn = new ScheduleSettingsEntry()
            {
                SettingDefinitionId = settingDefinitionSeparator.Id.Value,
                ScheduleId = scheduleId
            };


            // Choosing "Other" stores the free-text OtherSeparator; any other choice stores the
            // selected value itself.
            if (scheduleImportActionModel.SeparatorSelected == "Other") scheduleSettingSeparatorColumn.SettingValue = scheduleImportActionModel.OtherSeparator;
            else scheduleSettingSeparatorColumn.SettingValue = scheduleImportActionModel.SeparatorSelected;
            returnList.Add(scheduleSettingSeparatorColumn);

            var settingDefinitionAutoMapping = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "AutoMappingColumn");
            var scheduleSettingsAutoMappingColumn = new ScheduleSettingsEntry()
            {
                SettingDefinitionId = settingDefinitionAutoMapping.Id.Value,
                ScheduleId = scheduleId,
                SettingValue = scheduleImportActionModel.AutoMapping.ToString()
            };
            returnList.Add(scheduleSettingsAutoMappingColumn);

            var settingDefinitionColumnHeader = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "HeaderColumn");
            var scheduleSettingsColumnHeaderColumn = new ScheduleSettingsEntry()
            {
                SettingDefinitionId = settingDefinitionColumnHeader.Id.Value,
                ScheduleId = scheduleId,
                SettingValue = scheduleImportActionModel.ColumnHeader.ToString()
            };
            returnList.Add(scheduleSettingsColumnHeaderColumn);

            // The column mapping is stored as the JSON serialization of the form's Columns
            // collection.
            var settingDefinitionMapping = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "MappingColumn");
            var scheduleSettingsMappingColumn = new ScheduleSettingsEntry()
            {
                SettingDefinitionId = settingDefinitionMapping.Id.Value,
                ScheduleId = scheduleId,
                SettingValue = JsonConvert.SerializeObject(scheduleImportActionModel.Columns)
            };
            returnList.Add(scheduleSettingsMappingColumn);

            // Only Csv_Metadata_Automatic stores the parent-creation option, serialized as JSON.
            if (scheduleTechnology.InternalName == "Csv_Metadata_Automatic")
            {
                var settingDefinitionCreateParentOption = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "CreateParentOption");
                var scheduleSettingsCreateParentOption = new ScheduleSettingsEntry()
                {
                    SettingDefinitionId = settingDefinitionCreateParentOption.Id.Value,
                    ScheduleId = scheduleId,
                    SettingValue = JsonConvert.SerializeObject(scheduleImportActionModel.CreateParentMetadataOption)
                };
                returnList.Add(scheduleSettingsCreateParentOption);
            }

            //Tous les imports csv ont un type de donnée
            var settingDefinitionMetadataTypeForAll = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "MetadataType");
            // MetadataTypeId must be set here, because Nullable.Value throws
            // InvalidOperationException when it is null; LanguageId below follows the same rule.
            var scheduleSettingsMetadataType = new ScheduleSettingsEntry()
            {
                SettingDefinitionId = settingDefinitionMetadataTypeForAll.Id.Value,
                ScheduleId = scheduleId,
                SettingValue = scheduleImportActionModel.MetadataTypeId.Value.ToString()
            };
            returnList.Add(scheduleSettingsMetadataType);

            // For these three technologies, an ancestry left unselected falls back to the
            // definition's DefaultValue.
            if (scheduleTechnology.InternalName == "Csv_Metadata_Automatic" || scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic" || scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
            {
                var settingDefinitionMetadataType = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "MetadataTypeAncestry");
                var scheduleSettingsMetadataTypeAncestry = new ScheduleSettingsEntry()
                {
                    SettingDefinitionId = settingDefinitionMetadataType.Id.Value,
                    ScheduleId = scheduleId,
                    SettingValue = scheduleImportActionModel.MetadataTypeAncestrySelected ?? settingDefinitionMetadataType.DefaultValue
                };
                returnList.Add(scheduleSettingsMetadataTypeAncestry);
            }


            if (scheduleTechnology.InternalName == "Csv_Association_Automatic")
            {
                var settingDefinitionAssociationElements = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "AssociationDefinitionAncestries");
                var scheduleSettingAssociationElements = new ScheduleSettingsEntry()
                {
                    SettingDefinitionId = settingDefinitionAssociationElements.Id.Value,
                    ScheduleId = scheduleId,
                };
                // Maps each association element's id to its list of ancestry ids, then stores the
                // whole map as one JSON object. An element with id 40 and ancestry "7-2"
                // serializes as {"40":[7,2]}. A repeated element id makes Dictionary.Add throw
                // ArgumentException.
                var dictionary = new Dictionary<long, List<long>>();
                
                foreach (var associationElement in scheduleImportActionModel.AssociationElements)
                {
                    var idAssociationElement = Convert.ToInt64(associationElement.Element.Id.GetValueOrThrow("Impossible to retrieve the Id of the associationElementDefinition"));
                    // Ancestry is a dash-separated list of ids, e.g. "12-5-3" becomes [12, 5, 3];
                    // a non-numeric or empty segment makes Convert.ToInt64 throw. No ancestry gives the
                    // element's own metadata type.
                    var ancestries = string.IsNullOrEmpty(associationElement.Ancestry)
                        ? new List<long> { associationElement.Element.MetadataTypeId.GetValueOrThrow() }
                        : associationElement.Ancestry.Split('-').Select(s=> Convert.ToInt64(s)).ToList();
                    dictionary.Add(idAssociationElement, ancestries);
                }
                scheduleSettingAssociationElements.SettingValue = JsonConvert.SerializeObject(dictionary);
                returnList.Add(scheduleSettingAssociationElements);
            }
             

            var settingDefinitionLanguage = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "Language");
                var scheduleSettingsLanguage = new ScheduleSettingsEntry()
                {
                    SettingDefinitionId = settingDefinitionLanguage.Id.Value,
                    ScheduleId = scheduleId,
                    SettingValue = scheduleImportActionModel.LanguageId.Value.ToString()
                };
                returnList.Add(scheduleSettingsLanguage);

                // Association and data-quality imports also store the selected association
                // definition id as text.
                if (scheduleTechnology.InternalName == "Csv_Association_Automatic" || scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
                {
                    var settingDefinitionAssociationDefinition = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "AssociationDefinition");
                    var scheduleSettingsAssociationDefinition = new ScheduleSettingsEntry()
                    {
                        SettingDefinitionId = settingDefinitionAssociationDefinition.Id.Value,
                        ScheduleId = scheduleId,
                        SettingValue = scheduleImportActionModel.AssociationDefinitionId.ToString()
                    };
                    returnList.Add(scheduleSettingsAssociationDefinition);
                }
            

           

            return returnList;
        }

        /// <summary>
        /// Converts the generic parameter form settings into entries, typing each value through its
        /// definition's DataType and carrying SettingId into the entry's Id. Two kinds of setting
        /// produce no entry: protected strings flagged to keep their existing value, and
        /// conditional settings whose controlling dropdown holds a different value.
        /// </summary>
        private List<ScheduleSettingsEntry> SettingGenerator(ScheduleImportActionViewModel scheduleImportActionModel, long scheduleId)
        {
            var settingList = new List<ScheduleSettingsEntry>();
            var result = scheduleImportActionModel.Parameter.Settings;
            foreach (var setting in result)
            {
                var settingModel = setting;
                var settingDefinition = SettingDefinitionService.GetById(settingModel.SettingDefinitionId);
                var valueObject = settingModel.GetValue(settingDefinition.DataType);

                var scheduleSetting = new ScheduleSettingsEntry()
                {
                    SettingDefinitionId = settingModel.SettingDefinitionId,
                    SettingValue = valueObject?.ToString(),
                    ScheduleId = scheduleId,
                    Id = settingModel.SettingId
                };

                // The entry is built before this check, but a protected string flagged to keep its
                // stored value is never added to the list.
                if (settingDefinition.DataType.Is("ProtectedString") && setting.PreserveExistingValue)
                {
                    continue;
                }
                if (setting.HasConditionSetting)
                {
                    // The controlling setting is searched among the same submitted settings, and
                    // if it is absent the conditional setting is kept. For example, a required
                    // value "A" with the dropdown set to "B" drops the setting.
                    var conditionSetting = result.FirstOrDefault(s => s.SettingDefinitionId == setting.ConditionSettingDefinitionId);
                    if (conditionSetting != null && setting.ConditionSettingDefinitionValue != conditionSetting.DropDownListValue)
                    {
                        continue;
                    }
                    
                }

                settingList.Add(scheduleSetting);
                
            }
            return settingList;
        }

        /// <summary>
        /// Same mapping as SettingGenerator, applied to filter settings but with no skip rules.
        /// Every submitted filter setting yields one entry, tied to the model's ScheduleId.
        /// </summary>
        private List<ScheduleSettingsEntry> SettingsFilterGenerator(ScheduleFiltersImportViewModel scheduleImportActionModel)
        {
            var settingList = new List<ScheduleSettingsEntry>();
            var result = scheduleImportActionModel.ScheduleFilters.Settings;
            foreach (var setting in result)
            {
                var settingModel = setting;
                var settingDefinition = SettingDefinitionService.GetById(settingModel.SettingDefinitionId);
                var valueObject = settingModel.GetValue(settingDefinition.DataType);

                var scheduleSetting = new ScheduleSettingsEntry()
                {
                    SettingDefinitionId = settingModel.SettingDefinitionId,
                    SettingValue = valueObject?.ToString(),
                    ScheduleId = scheduleImportActionModel.ScheduleId,
                    Id = settingModel.SettingId
                };

                settingList.Add(scheduleSetting);

            }
            return settingList;
        }
        /// <summary>
        /// Builds and saves the schedule header, taking user and active domain from the navigation
        /// context. Technology and agent are set only when no connection is selected; with a
        /// connection both stay unset on the entry. The save result is returned unchanged.
        /// </summary>
        private ScheduleManagementResult ScheduleGenerator(ScheduleImportActionViewModel scheduleImportActionModel, string alias, ScheduleTechnology scheduleTechnology)
        {
            var days = DaysGenerator(scheduleImportActionModel);
            var scheduleEntry = new SchedulesEntry()
            {
                ScheduleFrequencyId = scheduleImportActionModel.FrequencySelected,
                ScheduleTime = scheduleImportActionModel.BeginHours,
                SelectedDays = days,
                UserId = NavigationContextManager.UserId,
                Id = scheduleImportActionModel.ScheduleId,
                Description = scheduleImportActionModel.Description,
                ScheduleConnectionId = scheduleImportActionModel.ScheduleConnectionSelected,
                DomainId = NavigationContextManager.ActiveDomain.Id,
                Alias = alias,
                Priority = scheduleImportActionModel.Priority,
            };
            if (!scheduleImportActionModel.ScheduleConnectionSelected.HasValue)
            {
                scheduleEntry.ScheduleTechnologyId = scheduleTechnology.Id;
                scheduleEntry.ScheduleAgentId = scheduleImportActionModel.ScheduleAgentSelected;
            }

            var saveResult = SchedulesManagementService.Save(scheduleEntry);
            return saveResult;
        }

        /// <summary>
        /// Stores the whole dynamic parameter list as one JSON string under the DynamicParameter
        /// key. EditDynamicsParameter reads it back as a list of DynamicParameterElementViewModel.
        /// </summary>
        private ScheduleSettingsEntry SettingGeneratorDynamicParameter(List<DynamicParameterElementViewModel> parametersElementModels, long scheduleId)
        {
            return GetNewSettingEntry(scheduleId, JsonConvert.SerializeObject(parametersElementModels), "DynamicParameter");
        }
        
        /// <summary>
        /// Schema and DatabaseName both store the discovered element's InternalName; only the
        /// setting key differs.
        /// </summary>
        private ScheduleSettingsEntry SettingGeneratorSchema(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return GetNewSettingEntry(scheduleId, cartographyElement.InternalName, "Schema");
        }

        private ScheduleSettingsEntry SettingGeneratorBaseName(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return GetNewSettingEntry(scheduleId, cartographyElement.InternalName, "DatabaseName");
        }

        #endregion
    }
}
