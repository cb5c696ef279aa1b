/*
 * Declares deletion, saving and installation-archive generation for schedule agents, with outcomes
 * described by ScheduleAgents resource keys. The entity type is written with its full name
 * because, inside this namespace, the simple name ScheduleAgent resolves to the namespace itself.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Globalization.Attributes;
using CalreVik.Framework.FileSystem.Types;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent
{
    public enum ScheduleAgentManagementResultEnum
    {
        [LocalizedDescription("ScheduleAgents", "deleteSingleSuccessMessage")]
        DeleteSuccess,

        [LocalizedDescription("ScheduleAgents", "deleteErrorMessage")]
        DeleteError,

        [LocalizedDescription("ScheduleAgents", "deleteMultipleScheduleAgentSuccessMessage")]
        DeleteSuccessMultiple,

        [LocalizedDescription("ScheduleAgents", "deleteMultipleScheduleAgentErrorMessage")]
        DeleteErrorMultiple,

        [LocalizedDescription("ScheduleAgents", "addScheduleAgentSuccessMessage")]
        AddSuccess,

        [LocalizedDescription("ScheduleAgents", "updateScheduleAgentSuccessMessage")]
        UpdateSuccess,

        [LocalizedDescription("ScheduleAgents", "alreadyExistsScheduleAgentMessage")]
        AlreadyExist,

        [LocalizedDescription("ScheduleAgents", "errorSaveScheduleAgentMessage")]
        Error,

        /// <summary>
        /// Deletion outcome for an agent that is still in use, kept apart from the generic
        /// DeleteError.
        /// </summary>
        [LocalizedDescription("ScheduleAgents", "deleteScheduleAgentFailedMessage")]
        DeleteFailedSheduleAgentUsed
    }

    public interface IScheduleAgentManagementService
    {
        ScheduleAgentManagementResult ScheduleAgentDelete(long scheduleAgentId);
        /// <summary>
        /// List form of ScheduleAgentDelete that returns a sequence of results; the enum has
        /// separate DeleteSuccessMultiple and DeleteErrorMultiple values for this form.
        /// </summary>
        IEnumerable<ScheduleAgentManagementResult> ScheduleAgentDeleteList(List<long> scheduleAgentIds);

        ScheduleAgentManagementResult Save(CalreVik.BLL.Core.Entities.Scheduler.ScheduleAgent model);

        /// <summary>
        /// Returns an in-memory file built from the agent, a web application path and a certificate
        /// password.
        /// </summary>
        IMemoryFile GenerateInstallationArchive(CalreVik.BLL.Core.Entities.Scheduler.ScheduleAgent scheduleAgent, string webAppPath, string certificatePassword);
    }
}
