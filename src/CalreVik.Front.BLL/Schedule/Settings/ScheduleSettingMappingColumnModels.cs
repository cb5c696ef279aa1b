/*
 * Display label and column index for one mapped CSV import column.
 */
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.BLL.Schedule.Settings
{
    public class ScheduleSettingMappingColumnModels
    {
        public string Label { get; set; }
        public int ColumnIndex { get; set; }
    }
}
