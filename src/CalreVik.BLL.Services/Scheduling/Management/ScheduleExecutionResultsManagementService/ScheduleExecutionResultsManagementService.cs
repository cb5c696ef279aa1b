/*
 * Records per-element outcomes of a schedule execution: single results, bulk lists built from
 * result entries, and the removal of all results of a schedule. Status ids are resolved by enum
 * name through GetStatusId, which throws when the status row is missing. Message ids are looked up
 * leniently and stay null when not found. Delete walks from the schedule to its executions and
 * then to their results.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService
{
    /// <inheritdoc />
    public class ScheduleExecutionResultsManagementService : IScheduleExecutionResultsManagementService
    {
        private readonly IScheduleExecutionResultService _scheduleExecutionResultService;
        private readonly IScheduleExecutionResultStatusService _scheduleExecutionResultStatusService;
        private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        private readonly IScheduleExecutionService _scheduleExecutionService;

        public ScheduleExecutionResultsManagementService(IScheduleExecutionResultService scheduleExecutionResultService,
            IScheduleExecutionResultStatusService scheduleExecutionResultStatusService,
            IScheduleExecutionResultMessageService scheduleExecutionResultMessageService,
            IScheduleExecutionService scheduleExecutionService)
        {
            _scheduleExecutionResultService = scheduleExecutionResultService;
            _scheduleExecutionResultStatusService = scheduleExecutionResultStatusService;
            _scheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
            _scheduleExecutionService = scheduleExecutionService;
        }

        /// <summary>
        /// The message key is looked up by internal name. An unknown key still saves the result
        /// without a message id, whereas an unknown status throws and saves nothing.
        /// </summary>
        public void CreateScheduleExecutionResult(long scheduleExecutionId, ScheduleExecutionResultStatusEnum scheduleExecutionStatus, string scheduleExecutionMessageKey, string message)
        {
            _scheduleExecutionResultService.Save(new ScheduleExecutionResult
            {
                ScheduleExecutionId = scheduleExecutionId,
                ScheduleExecutionResultStatusId = GetStatusId(scheduleExecutionStatus),
                ScheduleExecutionResultMessageId = _scheduleExecutionResultMessageService.GetByInternalName(scheduleExecutionMessageKey)?.Id,
                MessageComplement = message
            });
        }

        /// <summary>
        /// Updates the result given by its id, else adds one to the execution.
        /// </summary>
        public void Save(ScheduleExecutionResultStatusEnum status, long? scheduleExecutionId, string messageComplement,
            long? scheduleExecutionResultId = null, long? metadataId = null, long? associationId = null,
            CartographyElementErrorEnum cartographyElementError = CartographyElementErrorEnum.Unknown)
        {
            var result = scheduleExecutionResultId.HasValue
                ? _scheduleExecutionResultService.GetById(scheduleExecutionResultId.Value)
                : new ScheduleExecutionResult();
            // A null execution id keeps the loaded result's execution; on a new result it leaves
            // the default value.
            if (scheduleExecutionId.HasValue)
            {
                result.ScheduleExecutionId = scheduleExecutionId.Value;
            }
            result.ScheduleExecutionResultStatusId = GetStatusId(status);
            // MessageComplement and the message id are always replaced, even by null, while the
            // metadata and association ids keep their stored values when not given.
            result.MessageComplement = messageComplement;
            result.MetadataId = metadataId ?? result.MetadataId;
            result.AssociationId = associationId ?? result.AssociationId;
            // The message comes from the cartography error. A call without one therefore sets the
            // message found for Unknown, or no message if that name has none.
            result.ScheduleExecutionResultMessageId = _scheduleExecutionResultMessageService.GetByName(cartographyElementError)?.Id;
            _scheduleExecutionResultService.Save(result);
        }

        /// <summary>
        /// One result per message of each entry: metadata messages are bound to their metadata, association
        /// messages to their association, the others to nothing.
        /// </summary>
        public void SaveList(long? scheduleExecutionId, IEnumerable<ScheduleExecutionResultEntry> resultEntries)
        {
            // Nothing is saved for a missing execution id or entry list, nor when the entries hold
            // no items at all.
            if (!scheduleExecutionId.HasValue || resultEntries == null)
            {
                return;
            }
            var results = new List<ScheduleExecutionResult>();
            foreach (var entry in resultEntries)
            {
                var statusId = GetStatusId(entry.Status);
                // Null lists count as empty. The three lists are concatenated in the order
                // metadata, associations, messages, and each item becomes one row. Example: an
                // entry with two metadata items, one association and no messages gives three rows
                // carrying the entry's status.
                IEnumerable<ScheduleExecutionResultBase> messages = (entry.ScheduledMetadataList ?? new List<ScheduleExecutionResultBase>())
                    .Concat(entry.AssociationIdList ?? new List<ScheduleExecutionResultBase>())
                    .Concat(entry.Messages ?? new List<ScheduleExecutionResultBase>());
                // The status id is resolved once per entry. Saving happens only after the loop, so
                // an unknown status in any entry throws before any row of the call is stored.
                results.AddRange(messages.Select(m => new ScheduleExecutionResult
                {
                    ScheduleExecutionId = scheduleExecutionId.Value,
                    ScheduleExecutionResultStatusId = statusId,
                    ScheduleExecutionResultMessageId = m.ScheduleExecutionResultMessageId,
                    MessageComplement = m.MessageComplement,
                    MetadataId = m.Metadata?.Id,
                    AssociationId = m.Association?.Id
                }));
            }
            if (results.Any())
            {
                _scheduleExecutionResultService.BulkSaveList(results);
            }
        }

        /// <summary>
        /// Removes the results of every execution of the schedule.
        /// </summary>
        public void Delete(long? scheduleId)
        {
            if (!scheduleId.HasValue)
            {
                return;
            }
            // Results are deleted execution by execution, with one physical delete per execution
            // that has any; executions without an id are skipped.
            foreach (var execution in _scheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId.Value).Where(e => e.Id.HasValue))
            {
                // Materialized first, so the emptiness check and the delete work on the same list.
                var results = _scheduleExecutionResultService.GetByScheduleExecutionId(execution.Id.Value).ToList();
                if (results.Any())
                {
                    _scheduleExecutionResultService.DeleteListPhysical(results);
                }
            }
        }

        /// <summary>
        /// Shared by every save path: a status enum with no matching row raises ObjectNotFound
        /// instead of storing a missing id.
        /// </summary>
        private long GetStatusId(ScheduleExecutionResultStatusEnum status)
        {
            return _scheduleExecutionResultStatusService.GetByName(status)?.Id
                   ?? throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound, "Schedule execution result status " + status + " not found");
        }
    }
}
