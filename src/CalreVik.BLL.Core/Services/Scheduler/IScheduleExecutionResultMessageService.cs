/*
 * Declares the operations on ScheduleExecutionResultMessage entities. One lookup is keyed by a
 * CartographyElementErrorEnum value and another by an internal name string.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Connectivity.Common.Enums;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleExecutionResultMessageService
{
    IEnumerable<ScheduleExecutionResultMessage> GetAll();
    ScheduleExecutionResultMessage? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void ClearCache();
    void Save(ScheduleExecutionResultMessage scheduleExecutionResultMessage);
    void SaveList(IList<ScheduleExecutionResultMessage> scheduleExecutionResultMessages);
    void DeletePhysical(ScheduleExecutionResultMessage scheduleExecutionResultMessage);
    void DeletePhysical(long scheduleExecutionResultMessageId);
    void DeleteListPhysical(IList<ScheduleExecutionResultMessage> scheduleExecutionResultMessages);
    /// <summary>
    /// The key here is a CartographyElementErrorEnum value rather than a string; null when no
    /// message matches it.
    /// </summary>
    ScheduleExecutionResultMessage? GetByName(CartographyElementErrorEnum error);
    /// <summary>
    /// String-keyed counterpart of GetByName; it also returns null when nothing matches.
    /// </summary>
    ScheduleExecutionResultMessage? GetByInternalName(string internalName);
}
