/*
 * Declares the operations on ScheduleExecutionResultStatus entities, plus a lookup that maps a
 * ScheduleExecutionResultStatusEnum value to its stored status entity.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.Constants.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleExecutionResultStatusService
{
    IEnumerable<ScheduleExecutionResultStatus> GetAll();
    ScheduleExecutionResultStatus? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void ClearCache();
    void Save(ScheduleExecutionResultStatus scheduleExecutionResultStatu);
    void SaveList(IList<ScheduleExecutionResultStatus> scheduleExecutionResultStatus);
    void DeletePhysical(ScheduleExecutionResultStatus scheduleExecutionResultStatu);
    void DeletePhysical(long scheduleExecutionResultStatuId);
    void DeleteListPhysical(IList<ScheduleExecutionResultStatus> scheduleExecutionResultStatus);
    /// <summary>
    /// An enum value, not a string, selects the status; null means no stored status matches it, so
    /// callers that need an entity must check.
    /// </summary>
    ScheduleExecutionResultStatus? GetByName(ScheduleExecutionResultStatusEnum status);
}
