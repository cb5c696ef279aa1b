/*
 * Holds the on/off switches that decide which seeding steps run, as filled by
 * SeedingSettingsHelper.GetSettings.
 */
namespace CalreVik.DAL.Migrations.Seeding.Settings;

public class SeedingSettings
{
  public bool SeedingEnabled { get; set; }
  public bool SeedEntities { get; set; }
  public bool SeedAzureEntities { get; set; }
  public bool SeedTranslations { get; set; }
  public bool SeedTestData { get; set; }
}
