/*
 * Turns a schedule-import form into saved schedules, then reports the outcome to the user.
 * SaveScheduleForCategoryOther builds a parameter dictionary and picks the discovered elements to
 * save according to technology category and name. For each kept element it generates a schedule,
 * saves its settings and filters, and queues its id for a first run or a refresh.
 * SaveScheduleForFlowTable does the same for a single flow-table source. Both gather saved aliases
 * into the four notification strings, and these strings reach GenerateNotification only once, at
 * the end.
 */
using System;using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Kendo.Mvc.Extensions;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public partial class ScheduleController : CalreVikControllerBase
    {
        /// <summary>
        /// The four notification strings are passed by value, so aliases appended here stay local
        /// until the final GenerateNotification call. Callers may pass in text that is already
        /// filled.
        /// </summary>
        private void SaveScheduleForCategoryOther(ScheduleImportActionViewModel scheduleImportActionModel,
                                                  ScheduleFiltersImportViewModel filtersModel,
                                                  ScheduleTechnology scheduleTechnology,
                                                  string nameEntityNotificationScheduleAddSuccess,
                                                  string nameEntityNotificationScheduleUpdateSuccess,
                                                  string nameEntityNotificationScheduleAddError,
                                                  string nameEntityNotificationScheduleUpdateError)
        {
            // Holds every element that may become a schedule; the selection rules in the main loop
            // still filter it.
            var elementsToSave = new List<DiscoverElementsActionViewModel>();

            // Both branches below assign this, and the SSIS case reads its "Path" entry.
            Dictionary<string, string> keyValuesParameter;

            // With a saved connection, values come from that connection's stored settings, keyed
            // by SettingKey. Otherwise they come from the posted form, keyed by SettingName.
            if (scheduleImportActionModel.ScheduleConnectionSelected.HasValue)
            {
                var connector = ScheduleConnectorService.GetById(scheduleImportActionModel.ScheduleConnectionSelected.Value);

                var settings = GetsettingsValueBySettingDefinitionIdKeyAndAgentId(scheduleImportActionModel.ScheduleConnectionSelected.Value);

                // ToDictionary throws if two settings share a key; null values stay null.
                keyValuesParameter = settings.ToDictionary(d => d.Item1.SettingKey, d => d.Item2?.ToString());
            }
            else
            {
                // Each posted value is converted using the DataType of its setting definition,
                // then trimmed, so this does one definition lookup per setting.
                keyValuesParameter = scheduleImportActionModel.Parameter.Settings.ToDictionary(s => s.SettingName, s =>
                {
                    var value = s.GetValue(SettingDefinitionService.GetById(s.SettingDefinitionId).DataType);
                    return value?.ToString().Trim();
                });
            }

            if (scheduleTechnology.CategoryInternalName == "DataVisualization")
            {
                switch (scheduleTechnology.InternalName)
                {
                    case "PowerBi":
                    case "QlikSense":
                        // A new schedule flattens the nested ChildElement tree with
                        // SelectRecursive and keeps only selected nodes. An existing schedule
                        // takes the top-level list as it is.
                        elementsToSave.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected) : scheduleImportActionModel.DiscoverElements);
                        break;
                    case "Tableau":
                    case "Cognos":
                        elementsToSave.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected) : scheduleImportActionModel.DiscoverElements);
                        break;
                    case "SAPBIIdt":
                        elementsToSave.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected) : scheduleImportActionModel.DiscoverElements);
                        // DataBasesSelected is JSON mapping a widget key to a list of database
                        // ids, for example {"multiselect_abc":["1","2"]}.
                        if (!string.IsNullOrEmpty(scheduleImportActionModel.DataBasesSelected))
                        {
                            var dictDataBasesIdAssociateForEachElement = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(scheduleImportActionModel.DataBasesSelected);

                            foreach (var databaseKeyValues in dictDataBasesIdAssociateForEachElement)
                            {
                                // Keys are matched by removing dots from the element Id and the
                                // "multiselect_" prefix from the key. For example, Id "a.b.c" and
                                // key "multiselect_abc" both become "abc". Keys with no matching
                                // element are ignored.
                                var element = elementsToSave.FirstOrDefault(d => d.Id.Replace(".", "").Equals(databaseKeyValues.Key.Replace("multiselect_", "")));
                                if (element != null)
                                {
                                    // Loaded again for each matched element.
                                    var databasesIntermediate = CreateListOfExistingDatabaseInCalreVik();
                                    var databasesHarmonisedForDataVisualisation = new List<string>();

                                    foreach (var idDatabase in databaseKeyValues.Value)
                                    {
                                        // Only ids found among existing databases are kept, in the
                                        // order they were selected. A repeated id is added again.
                                        var databaseTeable = databasesIntermediate.FirstOrDefault(d => d.Id == (idDatabase))?.Id;

                                        if (databaseTeable != null)
                                        {
                                            databasesHarmonisedForDataVisualisation.Add(databaseTeable);
                                        }
                                    }

                                    // Replaces the element's whole list. It can end up empty when
                                    // no selected id exists.
                                    element.DataBaseList = databasesHarmonisedForDataVisualisation;
                                }
                            }
                        }
                        break;
                    default:
                        elementsToSave.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected) : scheduleImportActionModel.DiscoverElements);
                        break;
                }
            }
            else if (scheduleTechnology.CategoryInternalName == "Etl")
            {
                switch (scheduleTechnology.InternalName)
                {
                    case "SSIS":
                        // SSIS saves exactly one element, built from the first discovered element.
                        // This needs at least one element and a "Path" entry; otherwise the lookup
                        // or the dereference throws.
                        var element = scheduleImportActionModel.DiscoverElements.FirstOrDefault();

                        // Id, InternalName and Value all become the path, and Selected is forced
                        // on so the element passes the loop filter.
                        element.Id = keyValuesParameter["Path"];
                        element.InternalName = element.Id;
                        element.Value = element.Id;
                        element.Selected = true;
                        elementsToSave.Add(element);
                        break;

                    default:
                        elementsToSave.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected) : scheduleImportActionModel.DiscoverElements);
                        break;
                }
            }
            else
            {
                // Categories other than DataVisualization and Etl filter only top-level elements
                // by Selected and never flatten children.
                elementsToSave.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.Where(d => d.Selected) : scheduleImportActionModel.DiscoverElements);
            }

            var scheduleToAddListIds = new List<long>();
            var scheduleToUpdateListIds = new List<long>();

            foreach (var discoverElement in elementsToSave)
            {
                // These five technologies schedule every selected element. All others, including
                // QlikSense and SAPBIIdt, also skip an element that has any selected child, so
                // only the deepest selection is scheduled. For example, a selected folder with a
                // selected report inside yields one schedule, for the report.
                if (scheduleTechnology.InternalName == "Tableau" ||
                    scheduleTechnology.InternalName == "PowerBi" ||
                    scheduleTechnology.InternalName == "Strategy" ||
                    scheduleTechnology.InternalName == "Cognos" ||
                    scheduleTechnology.InternalName == "SAPBIDocument")
                {
                    if (discoverElement.Selected == false)
                    {
                        continue;
                    }
                }
                else
                {
                    if (discoverElement.Selected == false)
                    {
                        continue;
                    }

                    if (discoverElement.ChildElement.Any(c => c.Selected))
                    {
                        continue;
                    }
                }

                //On lance la génération de la planification ETL

                var result = ScheduleGenerator(scheduleImportActionModel, discoverElement.InternalName, scheduleTechnology);
                // Only success results reach settings, filters and execution. Any other result
                // just records its alias.
                if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.AddSuccess ||
                    result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.UpdateSuccess)
                {
                    if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.AddSuccess)
                    {
                        // Aliases accumulate as "A; B; ". GenerateNotification trims the trailing
                        // separator.
                        nameEntityNotificationScheduleAddSuccess += result.Alias + "; ";
                    }
                    else
                    {
                        nameEntityNotificationScheduleUpdateSuccess += result.Alias + "; ";
                    }

                    // This step reads result.Id.Value, so it assumes a successful result always
                    // carries an id. Generic settings come first, then technology-specific ones
                    // are appended, and each is saved on its own.
                    var scheduleSettings = SettingGenerator(scheduleImportActionModel, result.Id.Value);

                    var additionalSettings = SpecificSettingsByTechnology(scheduleImportActionModel, scheduleTechnology, discoverElement, result);

                    if (additionalSettings.Any())
                    {
                        scheduleSettings.AddRange(additionalSettings);
                    }

                    foreach (var scheduleSetting in scheduleSettings)
                    {
                        ScheduleSettingsManagementService.Save(scheduleSetting);
                    }

                    // filtersModel is shared across the loop. ScheduleId is overwritten each time,
                    // so the same filters are saved once per schedule.
                    filtersModel.ScheduleId = result.Id;
                    SaveFilterForSchedule(filtersModel);

                    // IsNew, not the result kind, chooses between the run list and the refresh
                    // list.
                    if (scheduleImportActionModel.IsNew)
                    {
                        scheduleToAddListIds.Add(result.Id.Value);
                    }
                    else
                    {
                        scheduleToUpdateListIds.Add(result.Id.Value);
                    }
                }
                else if (!scheduleImportActionModel.IsNew)
                {
                    nameEntityNotificationScheduleAddError += result.Alias + "; ";
                }
                else
                {
                    nameEntityNotificationScheduleAddError += result.Alias + "; ";
                }
            }

            // This list fills only when IsNew is true, so Run here always gets
            // fromScheduleCreation true. Each list is sent as one batch, and only when it is
            // non-empty.
            if (scheduleToAddListIds.Any())
            {
                SchedulingExecutorService.Run(scheduleToAddListIds, NavigationContextManager.UserId, fromScheduleCreation: scheduleImportActionModel.IsNew);
            }

            if (scheduleToUpdateListIds.Any())
            {
                SchedulingExecutorService.Refresh(scheduleToUpdateListIds, NavigationContextManager.UserId);
            }

            // Sends the combined notifications after all execution requests have been issued.
            GenerateNotification(nameEntityNotificationScheduleAddSuccess, nameEntityNotificationScheduleUpdateSuccess, nameEntityNotificationScheduleAddError, nameEntityNotificationScheduleUpdateError);
        }

        /// <summary>
        /// Creates or updates one schedule for a flow table. ScheduleConnectionSelected must have a
        /// value, or .Value throws before anything is saved.
        /// </summary>
        private void SaveScheduleForFlowTable(ScheduleImportActionViewModel scheduleImportActionModel,
                                              ScheduleTechnology scheduleTechnology,
                                              string nameEntityNotificationScheduleAddSuccess,
                                              string nameEntityNotificationScheduleUpdateSuccess,
                                              string nameEntityNotificationScheduleAddError,
                                              string nameEntityNotificationScheduleUpdateError)
        {
            //On lance la génération de la planification ETL
            var scheduleConnector = ScheduleConnectorService.GetById(scheduleImportActionModel.ScheduleConnectionSelected.Value);

            var settings = GetsettingsValueBySettingDefinitionIdKeyAndAgentId(scheduleImportActionModel.ScheduleConnectionSelected.Value);

            var keyValuesParameter = settings.ToDictionary(d => d.Item1.SettingKey, d => d.Item2?.ToString());

            var scheduleAddedListIds = new List<long>();
            // The source is "database.table", for example DatabaseFlow "Sales" and SourceFlow
            // "Orders" give "Sales.Orders".
            var sourceToLoad = scheduleImportActionModel.ImportFlowColumns.DatabaseFlow + "." + scheduleImportActionModel.ImportFlowColumns.SourceFlow;

            var result = ScheduleGenerator(scheduleImportActionModel, sourceToLoad, scheduleTechnology);
            if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.AddSuccess ||
                result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.UpdateSuccess)
            {
                if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.AddSuccess)
                {
                    nameEntityNotificationScheduleAddSuccess += result.Alias + "; ";
                }
                else
                {
                    nameEntityNotificationScheduleUpdateSuccess += result.Alias + "; ";
                }

                // No discovered element exists here, so null is passed. Unlike the per-element
                // path, SettingGenerator is not called and no filters are saved; only
                // technology-specific settings are stored.
                var additionalSettings = SpecificSettingsByTechnology(scheduleImportActionModel, scheduleTechnology, null, result);

                foreach (var additionalSetting in additionalSettings)
                {
                    ScheduleSettingsManagementService.Save(additionalSetting);
                }

                // The id is queued whether the schedule was added or updated. Both cases go to
                // Run, and fromScheduleCreation follows IsNew.
                scheduleAddedListIds.Add(result.Id.Value);
            }
            else
            {
                // Any non-success result lands in the add-error text, whatever the mode.
                nameEntityNotificationScheduleAddError += result.Alias + "; ";
            }

            if (scheduleAddedListIds.Any())
            {
                SchedulingExecutorService.Run(scheduleAddedListIds, NavigationContextManager.UserId, fromScheduleCreation: scheduleImportActionModel.IsNew);
            }

            GenerateNotification(nameEntityNotificationScheduleAddSuccess, nameEntityNotificationScheduleUpdateSuccess, nameEntityNotificationScheduleAddError, nameEntityNotificationScheduleUpdateError);
        }

        /// <summary>
        /// Registers up to four notifications, in this order: add success, add error, update error,
        /// update success. An empty or null string produces nothing. TrimEnd removes every trailing
        /// ';' and space, so "A; B; " becomes "A; B". Each title is the description of the matching
        /// ScheduleManagementResultEnum value.
        /// </summary>
        private void GenerateNotification(string nameEntityNotificationScheduleAddSuccess,
                                          string nameEntityNotificationScheduleUpdateSuccess,
                                          string nameEntityNotificationScheduleAddError,
                                          string nameEntityNotificationScheduleUpdateError)
        {
            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddSuccess))
            {
                UserNotificationManager.RegisterNotification(new UserNotification("success", EnumTools.GetDescription(ScheduleManagementResultEnum.AddSuccess), nameEntityNotificationScheduleAddSuccess.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddError))
            {
                UserNotificationManager.RegisterNotification(new UserNotification("error", EnumTools.GetDescription(ScheduleManagementResultEnum.AddError), nameEntityNotificationScheduleAddError.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateError))
            {
                UserNotificationManager.RegisterNotification(new UserNotification("error", EnumTools.GetDescription(ScheduleManagementResultEnum.UpdateError), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateSuccess))
            {
                UserNotificationManager.RegisterNotification(new UserNotification("success", EnumTools.GetDescription(ScheduleManagementResultEnum.UpdateSuccess), nameEntityNotificationScheduleUpdateSuccess.TrimEnd(';', ' ')));
            }
        }
    }
}
