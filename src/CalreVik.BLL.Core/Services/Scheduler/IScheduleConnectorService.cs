/*
 * Combines the members of IDataReadService and IDataSaveService for ScheduleConnector with
 * physical deletes and queries by technology, agent and user.
 */
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleConnectorService : IDataReadService<ScheduleConnector>, IDataSaveService<ScheduleConnector>
{
    List<ScheduleConnector> GetByTechnology(long technologyId);
    void DeletePhysical(ScheduleConnector scheduleConnector);
    void DeleteListPhysical(List<ScheduleConnector> scheduleConnectors);
    IEnumerable<ScheduleConnector> GetAllForSpecificUser(long userId);
    IEnumerable<ScheduleConnector> GetByTechnologyForSpecificUser(long technologyId, long userId);
    List<ScheduleConnector> GetByTechnologyAndAgent(long technologyId, long agentId);
    /// <summary>
    /// Reports whether the name is in use; connectionId is nullable, so the check can be made
    /// without a connector id.
    /// </summary>
    bool ExistsName(string name, long? connectionId);
}
