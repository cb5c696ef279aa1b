/*
 * Uses the application setting service from the shared BackEnd fixture's container. It checks that
 * a seeded setting is found whatever the case of its key and can be flipped and read back. A
 * missing key throws unless allowMissing is set, and GetSettingValue gives null for it.
 */
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.BLLCore
{
    [Collection("BackEnd")]
    public class SettingsCollectionTests
    {
        private readonly BackEndFixture _backEnd;

        public SettingsCollectionTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void Seeded_settings_are_found_in_any_case_typed_updated_and_a_missing_key_is_refused()
        {
            var settings = _backEnd.Container.Resolve<IApplicationSettingService>();
            // Clearing the cache first makes the reads come from the database rather than from
            // values cached earlier in the collection.
            settings.ClearCache();

            var seeded = settings.GetByKey("app_technical_executeseeding").GetValueAs<bool>();
            Assert.NotNull(seeded);

            // Writing the inverse of the current value, as lowercase "true" or "false", lets the
            // check hold whether seeding is on or off.
            settings.UpdateSettingValue("App_Technical_ExecuteSeeding", (!seeded.Value).ToString().ToLowerInvariant());
            Assert.Equal(!seeded, settings.GetByKey("APP_TECHNICAL_EXECUTESEEDING").GetValueAs<bool>());

            Assert.Throws<MissingElementException>(() => settings.GetByKey("No_Such_Setting"));
            Assert.Null(settings.GetByKey("No_Such_Setting", allowMissing: true));
            Assert.Null(settings.GetSettingValue("No_Such_Setting"));
        }
    }
}
