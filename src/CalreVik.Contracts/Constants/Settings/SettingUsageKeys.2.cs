/*
 * Setting usage names, each value spelled exactly as its field name.
 */
namespace CalreVik.Contracts.Constants.Settings
{
    public class SettingUsageKeys
    {
        public const string ApplicationSettings = "ApplicationSettings";
        public const string UserSettings = "UserSettings";
        public const string ConnectivitySettings = "ConnectivitySettings";
    }
}
