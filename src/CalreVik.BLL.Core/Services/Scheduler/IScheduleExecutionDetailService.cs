/*
 * Declares the operations on ScheduleExecutionDetailHistory records, plus a lookup of the details
 * that belong to one schedule execution.
 */
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleExecutionDetailService
{
    IEnumerable<ScheduleExecutionDetailHistory> GetAll();
    ScheduleExecutionDetailHistory? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void ClearCache();
    void Save(ScheduleExecutionDetailHistory scheduleExecutionDetail);
    void SaveList(IList<ScheduleExecutionDetailHistory> scheduleExecutionDetails);
    void DeletePhysical(ScheduleExecutionDetailHistory scheduleExecutionDetail);
    void DeletePhysical(long scheduleExecutionDetailId);
    void DeleteListPhysical(IList<ScheduleExecutionDetailHistory> scheduleExecutionDetails);
    /// <summary>
    /// Returns a sequence, so one execution id can map to many detail records.
    /// </summary>
    IEnumerable<ScheduleExecutionDetailHistory> GetByScheduleExecutionId(long scheduleExecutionId);
}
