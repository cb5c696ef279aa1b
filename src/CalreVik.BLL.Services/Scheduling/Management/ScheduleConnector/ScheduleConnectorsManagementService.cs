/*
 * Deletes a schedule connector only when no schedule uses it, removing its linked schedule
 * settings first. It reports the outcome as a result object instead of throwing: the connector's
 * id and name plus a status, with any exception logged and turned into DeleteError.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using NLog;
using System;
using System.Linq;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleConnector
{
    /// <summary>
    /// Outcome returned to the caller; Id and ConnectionLabel stay null when the connector could
    /// not be loaded, as with a null id.
    /// </summary>
    public class ScheduleConnectorManagementResult
    {
        public long? Id { get; set; }

        public ScheduleConnectorManagementResultEnum Result { get; set; }

        public string ConnectionLabel { get; set; }
    }

    public class ScheduleConnectorsManagementService : IScheduleConnectorsManagementService
    {
       
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

       
        private readonly IScheduleService _scheduleService;

        private readonly IScheduleConnectorService _scheduleConnectorService;
        private readonly IScheduleSettingService _scheduleSettingService;

        public ScheduleConnectorsManagementService(IScheduleService scheduleService,
            IScheduleConnectorService scheduleConnectorService,
            IScheduleSettingService scheduleSettingService)
        {
            _scheduleService = scheduleService;
            _scheduleConnectorService = scheduleConnectorService;
            _scheduleSettingService = scheduleSettingService;
        }

        /// <summary>
        /// Returns DeleteFailedConnectorUsed when any schedule references the connector,
        /// DeleteSuccess after both deletions, or DeleteError for any exception, including the one
        /// thrown for a null id inside the try.
        /// </summary>
        public ScheduleConnectorManagementResult Delete(long? scheduleConnectorId)
        {
            var result = new ScheduleConnectorManagementResult();
            try
            {
                if (!scheduleConnectorId.HasValue) throw new ArgumentNullException(nameof(scheduleConnectorId));
                var scheduleConnector = _scheduleConnectorService.GetById(scheduleConnectorId.Value, false, false);
                // Id and name are filled before the usage check so that a refused deletion still
                // tells the caller which connector was kept.
                result.Id = scheduleConnector.Id;
                result.ConnectionLabel = scheduleConnector.Name;
                var scheduleUsingTheConnector = _scheduleService.GetAllByConnection(scheduleConnector.Id.Value);
                if (scheduleUsingTheConnector.Any())
                {
                    result.Result = ScheduleConnectorManagementResultEnum.DeleteFailedConnectorUsed;
                    return result;
                }
                // Linked settings are removed before the connector itself, and ToList hands
                // DeleteListPhysical a fixed list rather than a live query.
                var linkedScheduleSetting = _scheduleSettingService.GetByConnector(scheduleConnector.Id.Value).ToList();
                _scheduleSettingService.DeleteListPhysical(linkedScheduleSetting);
                _scheduleConnectorService.DeletePhysical(scheduleConnector);
                result.Result = ScheduleConnectorManagementResultEnum.DeleteSuccess;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace.
                Logger.Error($"Error occurred while deleting the schedule connector with id {scheduleConnectorId} - Message : {e.Message}");
                result.Result = ScheduleConnectorManagementResultEnum.DeleteError;
            }
            return result;
        }
    }
}
