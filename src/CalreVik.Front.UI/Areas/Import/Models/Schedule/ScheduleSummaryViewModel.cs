/*
 * Gathers what a schedule summary shows: discovered elements, the description, periodicity text,
 * connection and technology names, and filter settings with a flag for filter availability. The
 * constructor gives both the element list and the filter list an empty value.
 */
using CalreVik.Front.UI.Areas.Common.Models.Settings;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class ScheduleSummaryViewModel
{
    public ScheduleSummaryViewModel()
    {
        DiscoverElements = new List<DiscoverElementsActionViewModel>();
        ScheduleFilters = new SettingsListModel();
    }

    public List<DiscoverElementsActionViewModel> DiscoverElements { get; set; }
    public string Description { get; set; }

    public string PeriodicityString { get; set; }
    
    public string ScheduleConnectionName { get; set; }
    
    public string ScheduleTechnologyName { get; set; }
    
    public bool FilterAvailable { get; set; }
    
    public SettingsListModel ScheduleFilters { get; set; }
}
