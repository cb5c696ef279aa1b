/*
 * Names the two user setting categories, Logon and Navigation.
 */
namespace CalreVik.Contracts.Constants.Settings;

public class UserSettingCategoriesKeys
{
    public const string Logon = "Logon";
    public const string Navigation = "Navigation";
}
