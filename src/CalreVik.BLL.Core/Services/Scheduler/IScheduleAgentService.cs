/*
 * Declares the operations on ScheduleAgent entities, including lookup by name, and inherits the
 * members of IFindExisting.
 */
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleAgentService : IFindExisting
{
    IEnumerable<ScheduleAgent> GetAll();
    ScheduleAgent? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    /// <summary>
    /// Null when no agent carries that name.
    /// </summary>
    ScheduleAgent? GetByName(string name);
    void ClearCache();
    void Save(ScheduleAgent scheduleAgent);
    void SaveList(IList<ScheduleAgent> scheduleAgents);
    void DeletePhysical(ScheduleAgent scheduleAgent);
    void DeletePhysical(long scheduleAgentId);
    void DeleteListPhysical(IList<ScheduleAgent> scheduleAgents);
}
