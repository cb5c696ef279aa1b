/*
 * Execution status strings. InError, InWarning and Ok read the same as in
 * ScheduleExecutionResultStatusKeys, so a status compared by text alone can't show which set it
 * came from.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public class SchedulerExecutionStatusKeys
    {
        public const string BeingProcessed = "BeingProcessed";
        public const string InError = "InError";
        public const string AgentUnavailable = "AgentUnavailable";
        public const string InWarning = "InWarning";
        public const string Ok = "Ok";
        public const string Aborted = "Aborted";
        public const string BeingImported = "BeingImported";
        public const string AwaitingProcessing = "AwaitingProcessing";
        public const string BeingDeserialized = "BeingDeserialized";
        public const string DownloadingResult = "DownloadingResult";
    }
}
