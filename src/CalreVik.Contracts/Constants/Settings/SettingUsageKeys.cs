/*
 * Names where a setting applies: application-wide, per user or to connectivity.
 */
namespace CalreVik.Contracts.Constants.Settings;

public class SettingUsageKeys
{
    public const string ApplicationSettings = "ApplicationSettings";
    public const string UserSettings = "UserSettings";
    public const string ConnectivitySettings = "ConnectivitySettings";
}
