/*
 * Exposes a seeding on/off check and the current SeedingSettings.
 */
namespace CalreVik.DAL.Migrations.Seeding.Settings {

    public interface ISeedingSettingsHelper {

        bool SeedingEnabled();

        SeedingSettings GetSettings();

    }

}
