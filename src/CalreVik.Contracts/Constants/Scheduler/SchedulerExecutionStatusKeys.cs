/*
 * Lists ten scheduler execution statuses, including processing stages and outcomes such as ok,
 * warning, error, aborted and agent unavailable.
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public class SchedulerExecutionStatusKeys
{
    public const string BeingProcessed = "BeingProcessed";
    /// <summary>
    /// InError, InWarning and Ok equal the ScheduleExecutionResultStatusKeys values of the same
    /// names.
    /// </summary>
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
