/*
 * Reads the seeding switches from application settings stored in the database and packs them into
 * a SeedingSettings object. Each switch goes through GetSettingValue, which looks up the
 * "ApplicationSettings" usage, then the key's definition, then its stored value, and parses that
 * text into the requested struct type. Two fallbacks are kept apart: one for a missing usage
 * record, taken to mean an empty database, and one for a missing definition, a missing value or a
 * parse error.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;
namespace CalreVik.DAL.Migrations.Seeding.Settings;
internal class SeedingSettingsHelper : ISeedingSettingsHelper
{
  private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

  private readonly ISettingsSeedingOperations _settingsSeedingOperations;
  private readonly ISettingValuesSeedingOperations _settingValuesSeedingOperations;

  public SeedingSettingsHelper(ISettingsSeedingOperations settingsSeedingOperations, ISettingValuesSeedingOperations settingValuesSeedingOperations)
  {
    _settingsSeedingOperations = settingsSeedingOperations;
    _settingValuesSeedingOperations = settingValuesSeedingOperations;
  }

  public bool SeedingEnabled()
  {
    // An empty database turns seeding on, while a missing or unparsable setting turns it off.
    return GetSettingValue("App_Technical_ExecuteSeeding", true, false);
  }

  public SeedingSettings GetSettings()
  {
    // Each switch makes its own GetSettingValue call, so the usage record is looked up five times.
    // On an empty database Azure entities stay off, and test data follows IsUnitTestAssembly.
    return new()
           {
             SeedingEnabled   = SeedingEnabled(),
             SeedEntities     = GetSettingValue("Seeding_SeedEntities", true, false),
             SeedAzureEntities = GetSettingValue("Seeding_SeedAzureEntities", false, false),
             SeedTranslations = GetSettingValue("Seeding_SeedTranslations", true, false),
             SeedTestData     = GetSettingValue("Seeding_SeedTestData", IsUnitTestAssembly(), false),
           };
  }

  internal bool IsUnitTestAssembly()
  {
    var friendlyName = AppDomain.CurrentDomain.FriendlyName;
    var isUnit = friendlyName.EndsWith(".UnitTests",StringComparison.OrdinalIgnoreCase) || friendlyName.EndsWith(".UnitTests.DLL",StringComparison.OrdinalIgnoreCase);
    Logger.Debug($"Start assembly is : {friendlyName}. IsUnitTest : {isUnit}");
    // True only when the app domain's friendly name is exactly "testhost"; the suffix test above
    // only feeds the debug message.
    return AppDomain.CurrentDomain.FriendlyName == "testhost";
  }

  public T GetSettingValue<T>(string settingKey, T fallbackValueOnEmptyDatabase, T fallbackValueOnMissingOrInvalidSetting) where T : struct
  {
    var settingUsage = _settingsSeedingOperations.GetSettingUsage("ApplicationSettings");
    if (settingUsage == null)
    {
      Logger.Info("The SettingUsage record for Application does not exist, the seeding will be executed. We assume the database is completely empty.");
      return fallbackValueOnEmptyDatabase;
    }
    
    var settingDefinition = _settingsSeedingOperations.GetSettingDefinition(settingKey, settingUsage);
    if (settingDefinition == null)
    {
      Logger.Info($"The setting definition for {settingKey} does not exist, returning {fallbackValueOnMissingOrInvalidSetting}");
      return fallbackValueOnMissingOrInvalidSetting;
    }
    var settingValue = _settingValuesSeedingOperations.GetApplicationSettingValue(settingDefinition);
    if (settingValue == null)
    {
      Logger.Info($"The setting value for {settingKey} does not exist, returning {fallbackValueOnMissingOrInvalidSetting}");
      return fallbackValueOnMissingOrInvalidSetting;
    }

    try
    {
      // If the parse gives back no value, GetValueOrDefault returns default(T), false for bool,
      // not the fallback; only a thrown exception reaches the fallback below.
      return settingValue.SettingValue.SafeParseAs<T>(true).GetValueOrDefault();
    }
    catch (Exception ex)
    {
      Logger.Warn(ex,$"Unable to parse the setting value of {settingKey}, returning {fallbackValueOnMissingOrInvalidSetting}");
      return fallbackValueOnMissingOrInvalidSetting;
    }

  }
}
