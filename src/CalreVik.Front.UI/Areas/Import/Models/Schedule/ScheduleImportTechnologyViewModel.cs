namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

/// <summary>
/// Technology posted with an import through its API client.
/// </summary>
public class ScheduleImportTechnologyViewModel
{
    public long Id { get; set; }
}
