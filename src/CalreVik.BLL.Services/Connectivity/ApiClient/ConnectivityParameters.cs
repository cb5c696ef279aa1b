/*
 * Holds one named connection setting as a pair of name and value strings, and marks the settings
 * whose values are secrets.
 */
namespace CalreVik.BLL.Services.Connectivity.ApiClient
{
    public class ConnectivityParameters
    {
        public ConnectivityParameters(string settingName, string settingValue)
        {
            SettingName = settingName;
            SettingValue = settingValue;
        }

        public string SettingName { get; set; }
        public string SettingValue { get; set; }
        /// <summary>
        /// Exact, case-sensitive match on five setting names; any other name, including null, gives
        /// false.
        /// </summary>
        public bool IsProtectedValue => SettingName == "Password" ||
                                        SettingName == "ClientSecret" ||
                                        SettingName == "PrivateKey" ||
                                        SettingName == "PrivateKeyPwd" ||
                                        SettingName == "TokenPat";
    }
}
