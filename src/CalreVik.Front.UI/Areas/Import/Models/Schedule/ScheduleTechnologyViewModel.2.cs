/*
 * A dropdown option for a schedule technology that also carries its setting usage id and menu id.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule
{
    public class ScheduleTechnologyViewModel: SelectListItem
    {
        public long SettingUsageId { get; set; }
        public long MenuId { get; set; }
    }
}
