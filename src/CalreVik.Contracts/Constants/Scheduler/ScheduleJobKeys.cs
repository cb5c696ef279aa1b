/*
 * Names the job kinds a schedule can run.
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public class ScheduleJobKeys
{
    public const string Connectivity = "Connectivity";
    public const string FavoriteMail = "FavoriteMail";
    /// <summary>
    /// Differs from ScheduleTechnologyKeys.WorkflowValidation, whereas FavoriteMail, ExportCleanup,
    /// ScheduleCleanup and AiSearchIndexer share their text with that class.
    /// </summary>
    public const string WorkflowTransitionValidation = "WorkflowTransitionValidation";
    public const string Csv = "Csv";
    public const string ExportCleanup = "ExportCleanup";
    public const string ScheduleCleanup = "ScheduleCleanup";
    public const string AiSearchIndexer = "AiSearchIndexer";
}
