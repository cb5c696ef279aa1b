/*
 * A select-list option for a connection that also carries its menu id and technology id.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class ScheduleConnectionViewModel : SelectListItem
{
    public long MenuId { get; set; }

    public long TechnologyId { get; set; }
}
