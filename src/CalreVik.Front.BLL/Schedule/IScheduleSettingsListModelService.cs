/*
 * Contract loading setting items for a schedule id; technology defaults to null and the filter
 * flag to false.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.Schedule.Settings;

namespace CalreVik.Front.BLL.Schedule;

public interface IScheduleSettingsListModelService
{
    List<SettingItemModel> LoadSettingsModel(long scheduleId, ScheduleTechnology scheduleTechnology = null, bool isFilterSetting = false);
}
