/*
 * Runs the registered seeding steps. It first checks that seeding is enabled, then loads the
 * settings, logs configuration anomalies and keeps only steps whose category the settings enable.
 * It executes them from highest to lowest priority, handing each the settings first. The first
 * failure stops the run. Step failures arrive already wrapped as SeedingException and are rethrown
 * as is; anything else is wrapped under the name "Initializer".
 */
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Timers;
using CalreVik.DAL.Migrations.Seeding.Settings;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Base
{
    internal class SeedingInitializer : ISeedingInitializer
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IEnumerable<IDataSeeding> _seedingClasses;
        private readonly ISeedingSettingsHelper _seedingSettingsHelper;

        public SeedingInitializer(IEnumerable<IDataSeeding> dataSeedingClasses, ISeedingSettingsHelper seedingSettingsHelper)
        {
            _seedingClasses = dataSeedingClasses;
            _seedingSettingsHelper = seedingSettingsHelper;
        }

        public void ExecuteSeeding()
        {
            try
            {
                if (!_seedingSettingsHelper.SeedingEnabled())
                {
                    Logger.Info("The seeding is disabled, exiting seeding initializer");
                    return;
                }

                // The count covers every registered step, before category filtering.
                var measurement = new PerformanceMeasurement(true, "Start seeding process. Found " + _seedingClasses.Count() + " seeding classes.", LogLevel.Info);
                var seedingSettings = _seedingSettingsHelper.GetSettings();

                // Anomalies are only logged at Info level and never stop the run.
                LogAnomalies(_seedingClasses.ToList());

                foreach (var seedingInstance in GetClassesToRun(_seedingClasses, seedingSettings))
                {
                    // Must come before Execute, because a step's CreateTestData reads Settings.
                    seedingInstance.Settings = seedingSettings;
                    seedingInstance.Execute();
                }

                measurement.Stop("End of seeding, total time : {0}", false);
            }
            catch (SeedingException e)
            {
                Logger.Fatal(e, "SeedingException occured while running seeding");
                // A bare throw keeps the original SeedingException and its stack trace.
                throw;
            }
            catch (Exception e)
            {
                Logger.Fatal(e, "Error occured while running seeding");
                throw new SeedingException("Initializer", e);
            }
        }

        internal IEnumerable<IDataSeeding> GetClassesToRun(IEnumerable<IDataSeeding> seedingClasses, SeedingSettings seedingSettings)
        {
            // Undefined matches no clause, so such steps never run. For example, with SeedEntities
            // true and SeedAzureEntities false, SynonymSeeding is kept and AiSearchSeeding is
            // dropped.
            var result = seedingClasses.Where(s =>
                    (s.Category == SeedingClassCategories.Entities && seedingSettings.SeedEntities)
                    ||
                    (s.Category == SeedingClassCategories.Translations && seedingSettings.SeedTranslations)
                    ||
                    (s.Category == SeedingClassCategories.AzureEntities && seedingSettings.SeedAzureEntities)
            )
                .OrderByDescending(s => s.Priority)
                .ThenBy(s => s.GetType().Name)
                .ToList();

            Logger.Info("Found " + result.Count + " seeding classes to run after filtering");

            return result;
        }

        internal void LogAnomalies(IEnumerable<IDataSeeding> seedingClasses)
        {
            // Lists each priority value shared by two or more classes, since their relative order
            // then rests only on type name.
            var priorityAnomalies = seedingClasses.GroupBy(s => s.Priority).Where(grp => grp.Count() > 1).Select(grp => $"Priority : {grp.Key}, classes : {string.Join(", ", grp.Select(v => v.GetType().Name))}").ToList();
            if (priorityAnomalies.Any())
            {
                Logger.Info($"At least two classes have the same priority : {Environment.NewLine}- {string.Join($"{Environment.NewLine}\t- ", priorityAnomalies)}");
            }

            var undefinedCategories = seedingClasses.Where(s => s.Category == SeedingClassCategories.Undefined).ToList();
            if (undefinedCategories.Any())
            {
                Logger.Info($"At least one class without Category : {Environment.NewLine}- {string.Join($"{Environment.NewLine}\t- ", undefinedCategories.Select(s => s.GetType().Name))}");
            }

            // Priority 0 is flagged, but such steps still run, last among their category peers
            // unless others are negative.
            var classesWithUndefinedPriority = seedingClasses.Where(s => s.Priority == 0).ToList();
            if (classesWithUndefinedPriority.Any())
            {
                Logger.Info($"At least one class with Priority 0 : {Environment.NewLine}- {string.Join($"{Environment.NewLine}\t- ", classesWithUndefinedPriority.Select(s => s.GetType().Name))}");
            }
        }
    }
}
