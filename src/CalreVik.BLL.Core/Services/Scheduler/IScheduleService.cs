/*
 * Declares the operations on Schedule entities: listing, with GetAllDeleted for deleted ones,
 * lookup by alias, id, technology, domain, connection or agent, saving and physical deletes.
 * Create is a separate path from Save for new schedules. Boolean checks report whether one
 * schedule or a set can be paused or enabled, and whether a schedule is immediate.
 */
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleService
{
    IEnumerable<Schedule> GetAll();
    IEnumerable<Schedule> GetAllDeleted();
    /// <summary>
    /// One alias can match several schedules, so a sequence is returned.
    /// </summary>
    IEnumerable<Schedule> GetByAlias(string alias);
    Schedule? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void ClearCache();
    void Save(Schedule schedule);
    /// <summary>
    /// Saves a new schedule, then the settings built with it, attached to its id.
    /// </summary>
    void Create(Schedule schedule);
    void SaveList(IList<Schedule> schedules);
    void DeletePhysical(Schedule schedule);
    IEnumerable<Schedule> GetAllByTechnologyAndDomain(long scheduleTechnologyId, long domainId);
    IEnumerable<Schedule> GetAllByConnection(long scheduleConnectionId);
    void DeletePhysical(long scheduleId);
    void DeleteListPhysical(IList<Schedule> schedules);
    bool ScheduleIsImmediate(long scheduleId);
    bool ScheduleCanBePaused(long scheduleId);
    bool SchedulesCanBePaused(IEnumerable<long> scheduleIds);
    bool ScheduleCanBeEnabled(long scheduleId);
    bool SchedulesCanBeEnabled(IEnumerable<long> scheduleIds);
    /// <summary>
    /// The id passed here is the agent's id.
    /// </summary>
    IEnumerable<Schedule> GetByAgentId(long scheduleId);
    IEnumerable<Schedule> GetAllByTechnology(long scheduleTechnologyId);
    IEnumerable<Schedule> GetAllByDomain(long domainId);
}
