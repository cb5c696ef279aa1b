/*
 * Reports the status of a schedule setting operation, with the affected Id when there is one and
 * the label of the setting definition.
 */
using System;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings
{
    public class ScheduleSettingsManagementResult
    {
        public ScheduleSettingsManagementResultEnum Status { get; set; }
        public Nullable<long> Id { get; set; }
        public string SettingDefinitionLabel { get; set; }
    }
}
