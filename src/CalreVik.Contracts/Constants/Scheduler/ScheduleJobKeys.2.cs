/*
 * Job kind names for the scheduler. Csv has the same text as ScheduleTechnologyCategoryKeys.Csv.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public class ScheduleJobKeys
    {
        public const string Connectivity = "Connectivity";
        public const string MailSubscription = "MailSubscription";
        public const string WorkflowTransitionValidation = "WorkflowTransitionValidation";
        public const string Csv = "Csv";
    }
}
