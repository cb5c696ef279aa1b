/*
 * Contract for reading application settings and connection strings by name. It has Has methods so
 * callers can check that a name exists before calling the matching getter.
 */
namespace CalreVik.Framework.SettingsFile
{
    public interface IAppConfigurationProvider
    {
        string GetKey(string settingKey);
        T GetKey<T>(string key);
        string GetConnectionString(string connectionName);
        bool HasKey(string settingKey);
        bool HasConnectionString(string connectionName);
        bool HasSetting(string settingName);
        string GetSetting(string settingName);
    }
}
