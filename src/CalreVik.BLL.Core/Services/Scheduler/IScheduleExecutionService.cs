/*
 * Declares the operations on ScheduleExecutionHistory records and the scheduler's queries about
 * them. These cover GetLastExecuting and GetLastExecutingOk for a schedule, executions in
 * progress, being processed or being imported, and lookup by a connectivity follow-up id. Boolean
 * checks report whether a schedule has run, has an in-progress execution, or can be aborted or
 * executed, for one id or for a set of ids.
 */
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleExecutionService
{
    IEnumerable<ScheduleExecutionHistory> GetAll();
    ScheduleExecutionHistory? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void Save(ScheduleExecutionHistory scheduleExecution);
    void SaveList(IList<ScheduleExecutionHistory> scheduleExecutions);
    void DeletePhysical(ScheduleExecutionHistory scheduleExecution);
    void DeletePhysical(long ScheduleExecutionHistoryId);
    void DeleteListPhysical(IList<ScheduleExecutionHistory> scheduleExecutions);
    ScheduleExecutionHistory? GetLastExecuting(long scheduleId);
    ScheduleExecutionHistory? GetLastExecutingOk(long scheduleId);
    IEnumerable<ScheduleExecutionHistory> GetAllInProgressConnectivitySchedulesOrderedByStartTime();
    ScheduleExecutionHistory? GetInProgressAiSearchIndexer();
    IEnumerable<ScheduleExecutionHistory> GetAllInBeingProcessedScheduleExecutions(long scheduleId);
    /// <summary>
    /// Both ids are part of the lookup; the Guid is nullable, so null is an allowed argument.
    /// </summary>
    ScheduleExecutionHistory? GetByConnectivityFollowUpProcessingId(Guid? followUpProcessingId, long scheduleId);
    bool ScheduleHasBeenExecuted(long scheduleId);
    IEnumerable<ScheduleExecutionHistory> GetByScheduleIdFromDatabase(long scheduleId);
    bool ScheduleHasAnyInProgressExecution(long scheduleId);
    IEnumerable<ScheduleExecutionHistory> GetAllBeingImportedConnectivitySchedulesOrderedByStartTime();
    bool ScheduleCanBeAborted(long scheduleId);
    bool SchedulesCanBeAborted(IEnumerable<long> scheduleIds);
    bool ScheduleCanBeExecuted(long scheduleId);
    /// <summary>
    /// This overload keeps the singular name but takes a set of ids, like SchedulesCanBeAborted.
    /// </summary>
    bool ScheduleCanBeExecuted(IEnumerable<long> scheduleIds);
}
