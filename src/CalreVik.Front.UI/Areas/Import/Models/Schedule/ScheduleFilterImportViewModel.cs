/*
 * Holds one import filter: its optional id, its type, an include or exclude flag, and its value.
 */
namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class ScheduleFilterImportViewModel
{
    public long? FilterId { get; set; }

    public string FilterTypeLabel { get; set; }

    public long FilterTypeId { get; set; }

    public bool IsIncludeFilter { get; set; }

    public string FilterValue { get; set; }
}
