/*
 * User setting keys. Each value adds a Usr_ prefix, and TimeZone's value also inserts Selected.
 */
namespace CalreVik.Contracts.Constants.Settings
{
    public class UserSettingsKeys
    {
        public const string SelectedStartupDomain = "Usr_SelectedStartupDomain";
        public const string SelectedStartupRoles = "Usr_SelectedStartupRoles";
        public const string TimeZone = "Usr_SelectedTimeZone";
    }
}
