/*
 * Declares the operations on ScheduleFrequency entities, including lookup by internal name.
 */
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleFrequencyService
{
    IEnumerable<ScheduleFrequency> GetAll();
    ScheduleFrequency? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void ClearCache();
    void Save(ScheduleFrequency scheduleFrequency);
    void SaveList(IList<ScheduleFrequency> scheduleFrequencys);
    void DeletePhysical(ScheduleFrequency scheduleFrequency);
    void DeletePhysical(long scheduleFrequencyId);
    void DeleteListPhysical(IList<ScheduleFrequency> scheduleFrequencys);
    /// <summary>
    /// Keyed by internal name; returns null when no frequency carries it.
    /// </summary>
    ScheduleFrequency? GetByName(string internalName);
}
