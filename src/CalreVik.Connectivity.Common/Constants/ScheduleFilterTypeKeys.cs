/*
 * Filter target values that prefix the operator keys in filter key strings.
 */
namespace CalreVik.Connectivity.Common.Constants
{
    public class ScheduleFilterTypeKeys
    {
        public const string Schema = "Schema";
        public const string ElementInSchema = "ElementInSchema";
    }
}
