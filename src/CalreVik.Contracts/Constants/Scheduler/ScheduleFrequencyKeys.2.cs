/*
 * Schedule frequency names; each value matches its field name letter for letter.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public class ScheduleFrequencyKeys
    {
        public const string Weekly = "Weekly";
        public const string Monthly = "Monthly";
        public const string Daily = "Daily";
        public const string Immediate = "Immediate";
    }
}
