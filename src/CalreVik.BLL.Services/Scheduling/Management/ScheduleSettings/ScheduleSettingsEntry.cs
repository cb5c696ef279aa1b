/*
 * Holds one schedule setting value for saving, tied to a setting definition and optionally to a
 * schedule or connector; IsNew is true whenever Id has no value.
 */
namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings
{
    public class ScheduleSettingsEntry
    {
        public long? Id {  get; set; }
        public long SettingDefinitionId { get; set; }
        public string SettingValue { get; set; }
        public long? ScheduleId { get; set; }
        public long? ConnectorId { get; set; }
        public bool IsNew => !Id.HasValue;
    }
}
