/*
 * Holds user setting keys whose values all start with "Usr_Selected", so a constant's name is not
 * its value; for example, TimeZone holds "Usr_SelectedTimeZone".
 */
namespace CalreVik.Contracts.Constants.Settings;

public class UserSettingsKeys
{
    public const string SelectedStartupDomain = "Usr_SelectedStartupDomain";
    public const string SelectedPortalStartupDomains = "Usr_SelectedPortalStartupDomains";
    public const string SelectedStartupRoles = "Usr_SelectedStartupRoles";
    public const string TimeZone = "Usr_SelectedTimeZone";
    public const string StartPage = "Usr_SelectedStartPage";
    public const string StartPageParameter = "Usr_SelectedStartPageParameter";
}
