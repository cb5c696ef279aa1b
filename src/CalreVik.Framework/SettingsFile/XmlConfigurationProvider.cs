/*
 * Implements the same configuration contract over ConfigurationManager, reading appSettings and
 * connectionStrings, where a null lookup means the entry is absent. Missing entries and failed
 * conversions raise ConfigurationErrorsException. The Obsolete attribute is marked as an error, so
 * any code that references this type fails to compile.
 */
using CalreVik.Framework.Exceptions.Technical;
using System;
using System.Configuration;


namespace CalreVik.Framework.SettingsFile
{
  [Obsolete("Use JSON configuration", true)]
  public class XmlConfigurationProvider : IAppConfigurationProvider
  {
    public string GetKey(string settingKey)
    {
      string value = ConfigurationManager.AppSettings.Get(settingKey);
      if (value != null)
      {
        return value;
      }
      throw new ConfigurationErrorsException("The setting with key " + settingKey + " doesn't exists");
    }

    public bool HasKey(string settingKey)
    {
      return ConfigurationManager.AppSettings.Get(settingKey) != null;
    }

    public T GetKey<T>(string key)
    {
      try
      {
        // Conversion goes through Convert.ChangeType. A missing key, or a value that cannot be
        // converted such as "abc" as int, is rethrown as ConfigurationErrorsException with the
        // cause attached.
        return (T)Convert.ChangeType(GetKey(key), typeof(T));
      }
      catch (Exception ex)
      {
        throw new ConfigurationErrorsException("Error while retrieving configuration key " + key, ex);
      }
    }

    public bool HasConnectionString(string connectionName)
    {
      return ConfigurationManager.ConnectionStrings[connectionName] != null;
    }

    public string GetConnectionString(string connectionName)
    {
      ConnectionStringSettings value = ConfigurationManager.ConnectionStrings[connectionName];
      if (value != null)
      {
        // Returns only the ConnectionString text, not the provider name stored with the entry.
        return value.ConnectionString;
      }
      throw new ConfigurationErrorsException("The connection with name " + connectionName + " doesn't exists");
    }

    public bool HasSetting(string settingName)
    {
      return ConfigurationManager.AppSettings[settingName] != null;
    }

    public string GetSetting(string settingName)
    {
      string value = ConfigurationManager.AppSettings[settingName];
      if (value != null)
      {
        return value;
      }
      throw new ConfigurationErrorsException("The setting key " + settingName + " does not exist.");
    }
  }
}
