using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Schedule of an import through a technology's API client (ScheduleImportAction in ScheduleController.SettingEntries.cs).
    /// </summary>
    public partial class ScheduleController : CalreVikControllerBase
    {
        /// <summary>
        /// A new schedule of the technology in the active domain, named after the URI its API
        /// client reported.
        /// </summary>
        private Schedule CreateSchedule(ScheduleImportActionViewModel scheduleImportActionModel, List<ConnectivityParameters> settingValues, ScheduleTechnology scheduleTechnology)
        {
            return new Schedule(ScheduleTechnologyService, ScheduleConnectorService)
            {
                Alias = scheduleTechnology.Url,
                Description = scheduleImportActionModel.Description,
                Priority = scheduleImportActionModel.Priority,
                ScheduleTechnologyId = scheduleTechnology.Id,
                ScheduleAgentId = scheduleImportActionModel.ScheduleAgentSelected,
                DomainId = NavigationContextManager.ActiveDomain.Id,
                UserId = NavigationContextManager.UserId.Value
            };
        }

        /// <summary>
        /// Saves the trigger chosen in the form (frequency, time, days) and links it to the schedule.
        /// </summary>
        private void CreateAndAssignTrigger(ScheduleImportActionViewModel scheduleImportActionModel, Schedule schedule)
        {
            var days = DaysGenerator(scheduleImportActionModel);
            var scheduleTrigger = new ScheduleTrigger
            {
                ScheduleFrequencyId = scheduleImportActionModel.FrequencySelected.Value,
                ScheduleTime = scheduleImportActionModel.BeginHours,
                Monday = days.Contains(DayOfWeek.Monday),
                Tuesday = days.Contains(DayOfWeek.Tuesday),
                Wednesday = days.Contains(DayOfWeek.Wednesday),
                Thursday = days.Contains(DayOfWeek.Thursday),
                Friday = days.Contains(DayOfWeek.Friday),
                Saturday = days.Contains(DayOfWeek.Saturday),
                Sunday = days.Contains(DayOfWeek.Sunday)
            };
            ScheduleTriggerService.Save(scheduleTrigger);
            schedule.ScheduleTriggerId = scheduleTrigger.Id.Value;
        }

        /// <summary>
        /// One setting per connectivity parameter whose key the technology's setting category
        /// defines. The discovered elements are the whole source and the filters are saved by
        /// EditFilterScheduleImportAction: neither adds a setting here.
        /// </summary>
        private List<ScheduleSetting> GetScheduleSettings(long? scheduleId, List<ConnectivityParameters> settingValues, ScheduleTechnology scheduleTechnology,
            List<ICartographyElement> cartographyHierarchicalGraph, ScheduleFiltersImportViewModel filtersModel)
        {
            var settingCategory = SettingCategoryService.GetByName(scheduleTechnology.InternalName);
            var scheduleSettings = new List<ScheduleSetting>();
            foreach (var settingValue in settingValues)
            {
                var settingDefinition = SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, settingValue.SettingName);
                if (settingDefinition == null)
                {
                    continue;
                }

                scheduleSettings.Add(new ScheduleSetting(SettingDefinitionService)
                {
                    ScheduleId = scheduleId,
                    SettingDefinitionId = settingDefinition.Id,
                    SettingValue = settingValue.SettingValue
                });
            }

            return scheduleSettings;
        }
    }

    /// <summary>
    /// Text of an exception for the user: its message and those of its inner exceptions.
    /// </summary>
    internal static class Support
    {
        public static string GetExceptionMessage(Exception exception)
        {
            var messages = new List<string>();
            for (var e = exception; e != null; e = e.InnerException)
            {
                messages.Add(e.Message);
            }

            return string.Join(" ", messages);
        }
    }
}
