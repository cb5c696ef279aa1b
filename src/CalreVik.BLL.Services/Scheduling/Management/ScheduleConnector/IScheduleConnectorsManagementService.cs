/*
 * Declares deletion of a schedule connector by nullable id, reported as success, a generic error,
 * or a refusal because the connector is in use.
 */
using CalreVik.BLL.Services.ReferenceData;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleConnector
{
    public enum ScheduleConnectorManagementResultEnum
    {
        DeleteSuccess,
        DeleteError,
        DeleteFailedConnectorUsed
    }

    public interface IScheduleConnectorsManagementService
    {
        ScheduleConnectorManagementResult Delete(long? scheduleConnectorId);
    }
}
