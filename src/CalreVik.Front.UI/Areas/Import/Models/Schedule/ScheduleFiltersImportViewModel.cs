/*
 * Holds a schedule's filter settings list, which the constructor creates empty and only code in
 * this assembly can replace, plus an optional schedule id.
 */
using CalreVik.Front.UI.Areas.Common.Models.Settings;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class ScheduleFiltersImportViewModel
{
    public ScheduleFiltersImportViewModel()
    {
        ScheduleFilters = new SettingsListModel();
    }

    public long? ScheduleId { get; set; }

    public SettingsListModel ScheduleFilters { get; internal set; }

    public bool DisplayOneColumns { get; set; }
}
