/*
 * Declares saving and deleting a schedule settings entry, with outcomes named by
 * ScheduleSettingsManagementResultEnum and localized under the
 * Enum.ScheduleSettingsManagementResult resource.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings
{
    /// <summary>
    /// Members have no explicit numbers, so they count from zero in declaration order; reordering
    /// them changes their values.
    /// </summary>
    public enum ScheduleSettingsManagementResultEnum
    {
        /// <summary>
        /// The blank line below does not detach this attribute; it still applies to AddSuccess.
        /// </summary>
        [LocalizedDescription("Enum.ScheduleSettingsManagementResult", "addSuccess")]

        AddSuccess,
        [LocalizedDescription("Enum.ScheduleSettingsManagementResult", "addError")]
        AddError,
        [LocalizedDescription("Enum.ScheduleSettingsManagementResult", "deleteError")]
        DeleteError,
        [LocalizedDescription("Enum.ScheduleSettingsManagementResult", "deleteSuccess")]
        DeleteSuccess,
        [LocalizedDescription("Enum.ScheduleSettingsManagementResult", "updateError")]
        UpdateError,
        [LocalizedDescription("Enum.ScheduleSettingsManagementResult", "updateSuccess")]
        UpdateSuccess,
        [LocalizedDescription("Enum.ScheduleSettingsManagementResult", "error")]
        Error
    }

    public interface IScheduleSettingsManagementService
    {
        ScheduleSettingsManagementResult Save(ScheduleSettingsEntry scheduleSettingsEntry);
        ScheduleSettingsManagementResult Delete(ScheduleSettingsEntry scheduleSettingsEntry);
    }
}
