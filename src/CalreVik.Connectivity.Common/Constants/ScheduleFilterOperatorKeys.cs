/*
 * Operator values that pair with ScheduleFilterTypeKeys to form filter keys.
 */
namespace CalreVik.Connectivity.Common.Constants
{
    public class ScheduleFilterOperatorKeys
    {
        public const string Include = "Include";
        public const string Exclude = "Exclude";
    }
}
