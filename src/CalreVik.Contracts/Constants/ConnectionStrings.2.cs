/*
 * Holds the connection string name and, in a second class, a setting name plus two integer limits
 * for Entity Framework requests and criteria.
 */
namespace CalreVik.Contracts.Constants
{
    public static class ConnectionStrings
    {
        public const string CalreVik7Entities = "CalreVik7Entities";

        
    }

    public static class SettingConsts
    {
        public const string TimeoutEntityFrameworkSettingName = "TimeoutEntityFrameworkSetting";
        public const int DefaultTimeoutEntityFrameworkRequest = 120;
        public const int MaximumElementsForCriteria = 2000;
    }
}
