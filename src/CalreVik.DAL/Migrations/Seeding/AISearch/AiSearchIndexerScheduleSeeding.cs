/*
 * Creates the daily schedule of the AI search indexer during seeding. InnerExecute reads the start
 * hour setting under the application settings usage and finds the indexer's schedule technology
 * and the daily frequency. It passes these, with the admin user's id, to CreateSchedule. Each
 * lookup goes through its own injected seeding operation.
 */
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Contracts.Constants.Settings;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.AISearch
{
    /// <summary>
    /// The schedule of the AI search indexer, under the alias AiSearchIndexer that its job, the AI search
    /// administration and the metadata type save look up: daily, at the hour of Technical_AiSearchIndexerStartHour.
    /// </summary>
    public class AiSearchIndexerScheduleSeeding : DataSeedingBase
    {
        private readonly IScheduleSeedingOperations _scheduleSeedingOperations;
        private readonly IScheduleTechnologiesSeedingOperation _scheduleTechnologiesSeedingOperation;
        private readonly IScheduleFrequenciesSeedingOperation _scheduleFrequenciesSeedingOperation;
        private readonly IUserSeedingOperations _userSeedingOperations;
        private readonly ISettingsSeedingOperations _settingsSeedingOperations;
        private readonly ISettingValuesSeedingOperations _settingValuesSeedingOperations;

        public AiSearchIndexerScheduleSeeding(CalreVikContextProvider contextProvider,
            IScheduleSeedingOperations scheduleSeedingOperations,
            IScheduleTechnologiesSeedingOperation scheduleTechnologiesSeedingOperation,
            IScheduleFrequenciesSeedingOperation scheduleFrequenciesSeedingOperation,
            IUserSeedingOperations userSeedingOperations,
            ISettingsSeedingOperations settingsSeedingOperations,
            ISettingValuesSeedingOperations settingValuesSeedingOperations) : base(contextProvider)
        {
            _scheduleSeedingOperations = scheduleSeedingOperations;
            _scheduleTechnologiesSeedingOperation = scheduleTechnologiesSeedingOperation;
            _scheduleFrequenciesSeedingOperation = scheduleFrequenciesSeedingOperation;
            _userSeedingOperations = userSeedingOperations;
            _settingsSeedingOperations = settingsSeedingOperations;
            _settingValuesSeedingOperations = settingValuesSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // Only the definition is fetched here; its current value is read below through the
            // setting values operations.
            var startHour = _settingsSeedingOperations.GetSettingDefinition(ApplicationSettingsKeys.AiSearchIndexerStartHour, _settingsSeedingOperations.GetSettingUsage("ApplicationSettings"));
            var technology = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology(ScheduleTechnologyKeys.AiSearchIndexer);
            // The empty day list goes with the daily frequency, so no weekday is picked.
            // TimeSpan.FromHours turns the setting text into a time of day: "3" gives 03:00:00,
            // while "24" gives a full day rather than midnight. Text that is not a whole number
            // makes int.Parse throw a FormatException, which stops this seeding.
            _scheduleSeedingOperations.CreateSchedule(_userSeedingOperations.GetAdminUser().UserId, technology.ScheduleTechnologyId, ScheduleTechnologyKeys.AiSearchIndexer, 0,
                _scheduleFrequenciesSeedingOperation.GetDailyFrequency().ScheduleFrequencyId, Enumerable.Empty<DayOfWeek>(),
                TimeSpan.FromHours(int.Parse(_settingValuesSeedingOperations.GetApplicationSettingValue(startHour).SettingValue)));
        }

        /// <summary>
        /// After the users (44000), the settings (50000) and the schedule technologies and frequencies (32000).
        /// </summary>
        public override int Priority => 29000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
