/*
 * Serves settings and connection strings from an ApplicationConfigurationObject supplied through
 * IOptions. Each getter checks presence with the matching Has method before indexing. A missing
 * key therefore becomes a TechnicalException with the ConfigurationError code instead of a
 * KeyNotFoundException. GetKey and GetSetting read the same Settings dictionary and differ only in
 * their messages. Lookups use the dictionary's default string comparer, so keys are
 * case-sensitive.
 */
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.Extensions.Options;
using System;


namespace CalreVik.Framework.SettingsFile
{
  public class JsonConfigurationProvider : IAppConfigurationProvider
  {
    public JsonConfigurationProvider(IOptions<ApplicationConfigurationObject> applicationConfiguration)
    {
      // Rejects both a null options wrapper and a wrapper whose Value is null, so later members
      // can dereference Value without checks.
      if (applicationConfiguration?.Value == null)
      {
        throw new ArgumentNullException(nameof(applicationConfiguration));
      }
      this._applicationConfiguration = applicationConfiguration;
    }

    private readonly IOptions<ApplicationConfigurationObject> _applicationConfiguration;

    public string GetKey(string settingKey)
    {
      var settings = this._applicationConfiguration.Value.Settings;

      if (this.HasKey(settingKey))
      {
        return settings[settingKey];
      }

      throw new TechnicalException(
        TechnicalExceptionCodesEnum.ConfigurationError, 
        $"The setting with key {settingKey} doesn't exists");		
    }

    public bool HasKey(string settingKey)
    {
      return this._applicationConfiguration.Value.Settings.ContainsKey(settingKey);
    }

    public T GetKey<T>(string key)
    {
      // Convert.ChangeType does the conversion: "42" with T as int returns 42, while "abc" throws
      // FormatException. Any failure, including the missing-key TechnicalException from GetKey, is
      // wrapped in a new TechnicalException that keeps the cause as its inner exception.
      try
      {
        return (T)Convert.ChangeType(this.GetKey(key), typeof(T));
      }
      catch (Exception ex)
      {
        throw new TechnicalException(
          TechnicalExceptionCodesEnum.ConfigurationError,
          "Error while retrieving configuration key " + key, ex);
      }
    }

    public string GetConnectionString(string connectionName)
    {
      var connectionStrings = this._applicationConfiguration.Value.ConnectionStrings;

      if (this.HasConnectionString(connectionName))
      {
        return connectionStrings[connectionName];
      }

      // The message includes how many connection strings are present, which tells an empty section
      // apart from a mistyped name.
      throw new TechnicalException
        (TechnicalExceptionCodesEnum.ConfigurationError,
        $"The requested key {connectionName} does not exist. There was {connectionStrings.Count} items in dictionary.");
    }

    public bool HasConnectionString(string connectionName)
    {
      return this._applicationConfiguration.Value.ConnectionStrings.ContainsKey(connectionName);
    }

    public bool HasSetting(string settingName)
    {
      return this._applicationConfiguration.Value.Settings.ContainsKey(settingName);
    }

    public string GetSetting(string settingName)
    {
      var settings = this._applicationConfiguration.Value.Settings;
      if (this.HasSetting(settingName))
      {
        return settings[settingName];
      }

      throw new TechnicalException(
        TechnicalExceptionCodesEnum.ConfigurationError,
        $"The requested key {settingName} does not exist. There was {settings.Count} settings in dictionary.");
    }
  }
}
