/*
 * Declares how schedule execution results are created, saved one at a time or as a list, and
 * deleted.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants.Scheduler;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService
{
    public interface IScheduleExecutionResultsManagementService
    {
        void CreateScheduleExecutionResult(long scheduleExecutionId, ScheduleExecutionResultStatusEnum scheduleExecutionStatus, string scheduleExecutionMessageKey, string message);
        /// <summary>
        /// Only status, execution id and message complement are required; the result, metadata and
        /// association ids default to null, and the cartography error defaults to Unknown.
        /// </summary>
        void Save(
            ScheduleExecutionResultStatusEnum status,
            long? scheduleExecutionId,
            string messageComplement,
            long? scheduleExecutionResultId = null,
            long? metadataId = null,
            long? associationId = null,
            CartographyElementErrorEnum cartographyElementError = CartographyElementErrorEnum.Unknown);

        void SaveList(long? scheduleExecutionId, IEnumerable<ScheduleExecutionResultEntry> resultEntries);
        /// <summary>
        /// Takes a schedule id, not the schedule execution id that the other members use.
        /// </summary>
        void Delete(long? scheduleId);
    }
}
