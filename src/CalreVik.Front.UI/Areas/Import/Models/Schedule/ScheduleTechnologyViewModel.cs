/*
 * A select-list option for a technology that adds its setting usage id, menu id and technology id.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class ScheduleTechnologyViewModel : SelectListItem
{
    public long SettingUsageId { get; set; }
    
    public long MenuId { get; set; }

    public long TechnologyId { get; set; }
}
