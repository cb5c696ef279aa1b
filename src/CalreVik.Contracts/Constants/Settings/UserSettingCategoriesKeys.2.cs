/*
 * One user setting category name, Logon, held as a literal.
 */
namespace CalreVik.Contracts.Constants.Settings
{
    public class UserSettingCategoriesKeys
    {
        public const string Logon = "Logon";
    }
}
