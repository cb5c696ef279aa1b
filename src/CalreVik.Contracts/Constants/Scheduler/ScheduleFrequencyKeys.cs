/*
 * Names how often a schedule runs: daily, weekly, monthly or immediately.
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public class ScheduleFrequencyKeys
{
    public const string Weekly = "Weekly";
    public const string Monthly = "Monthly";
    public const string Daily = "Daily";
    public const string Immediate = "Immediate";
}
