/*
 * Declares the operations on ScheduleExecutionStatus entities, with a lookup by internal name.
 */
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleExecutionStatusService
{
    IEnumerable<ScheduleExecutionStatus> GetAll();
    ScheduleExecutionStatus? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    /// <summary>
    /// The parameter is an internal name string; null when no status has that internal name.
    /// </summary>
    ScheduleExecutionStatus? GetByName(string internalName);
    void ClearCache();
    void Save(ScheduleExecutionStatus scheduleExecutionStatu);
    void SaveList(IList<ScheduleExecutionStatus> scheduleExecutionStatus);
    void DeletePhysical(ScheduleExecutionStatus scheduleExecutionStatu);
    void DeletePhysical(long scheduleExecutionStatuId);
    void DeleteListPhysical(IList<ScheduleExecutionStatus> scheduleExecutionStatus);
}
