/*
 * Fills the scheduler's lookup records from constant classes by reflection. The public static
 * fields of three key classes become frequencies, execution statuses and result statuses. Those of
 * ScheduleTechnologyKeys become technologies, each tagged with a category and a job. Keys reads
 * the values of a class's fields, and CategoryAndJob maps a technology's field name to its
 * category and job. Each list is numbered 10, 20, 30 and so on, in the order reflection returns
 * the fields.
 */
using System.Reflection;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Scheduler
{
    /// <summary>
    /// Seeds the scheduler reference data: frequencies, execution and result statuses, and one
    /// schedule technology per ScheduleTechnologyKeys constant, which the menu seedings look up.
    /// </summary>
    public class SchedulerSeeding : DataSeedingBase
    {
        private readonly IScheduleTechnologiesSeedingOperation _scheduleTechnologiesSeedingOperation;
        private readonly IScheduleFrequenciesSeedingOperation _scheduleFrequenciesSeedingOperation;
        private readonly IScheduleExecutionStatusSeedingOperation _scheduleExecutionStatusSeedingOperation;
        private readonly IScheduleExecutionResultStatusSeedingOperation _scheduleExecutionResultStatusSeedingOperation;

        public SchedulerSeeding(CalreVikContextProvider contextProvider,
            IScheduleTechnologiesSeedingOperation scheduleTechnologiesSeedingOperation,
            IScheduleFrequenciesSeedingOperation scheduleFrequenciesSeedingOperation,
            IScheduleExecutionStatusSeedingOperation scheduleExecutionStatusSeedingOperation,
            IScheduleExecutionResultStatusSeedingOperation scheduleExecutionResultStatusSeedingOperation) : base(contextProvider)
        {
            _scheduleTechnologiesSeedingOperation = scheduleTechnologiesSeedingOperation;
            _scheduleFrequenciesSeedingOperation = scheduleFrequenciesSeedingOperation;
            _scheduleExecutionStatusSeedingOperation = scheduleExecutionStatusSeedingOperation;
            _scheduleExecutionResultStatusSeedingOperation = scheduleExecutionResultStatusSeedingOperation;
        }

        protected override void InnerExecute()
        {
            // The key value is passed twice, as the name and as the second argument, and order is
            // raised before each call, so the first frequency gets 10.
            var order = 0;
            foreach (var name in Keys(typeof(ScheduleFrequencyKeys)))
                _scheduleFrequenciesSeedingOperation.GetOrCreateScheduleFrequency(name, name, order += 10);

            // order is reset before each list, so every kind of record is numbered from 10
            // independently of the others.
            order = 0;
            foreach (var name in Keys(typeof(SchedulerExecutionStatusKeys)))
                _scheduleExecutionStatusSeedingOperation.GetOrCreateScheduleExecutionStatus(name, name, order += 10);

            order = 0;
            foreach (var name in Keys(typeof(ScheduleExecutionResultStatusKeys)))
                _scheduleExecutionResultStatusSeedingOperation.GetOrCreateScheduleExecutionResultStatus(name, name, order += 10);

            // The technologies are numbered from 10 as well, counting only the fields left after
            // Connection_List is filtered out.
            order = 0;
            // Connection_List names the connections' page (an application feature), which no job runs.
            foreach (var field in typeof(ScheduleTechnologyKeys).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.Name != nameof(ScheduleTechnologyKeys.Connection_List)))
            {
                // GetValue(null) reads the static field's value, which becomes the technology's
                // name, while the field's name is what CategoryAndJob reads. The cast requires
                // every public static field of ScheduleTechnologyKeys to be a string.
                var name = (string)field.GetValue(null);
                // For the field Csv_Metadata_Automatic this yields the Csv category and the
                // Connectivity job; Csv_Metadata yields the Csv category and the Csv job.
                var (category, job) = CategoryAndJob(field.Name);
                _scheduleTechnologiesSeedingOperation.GetOrCreateScheduleTechnology(name, name, order += 10, category, job);
            }
        }

        /// <summary>
        /// The constant's prefix names the technology category; connectors and the automatic CSV
        /// imports (read by the agent) run the Connectivity job, the other CSV imports the Csv job,
        /// and each other technology its own job.
        /// </summary>
        private static (string Category, string Job) CategoryAndJob(string constantName)
        {
            // The four prefixes are tested in order and the first match returns. None of them
            // begins another, so their order does not change the result.
            if (constantName.StartsWith("Bdd_")) return (ScheduleTechnologyCategoryKeys.Bdd, ScheduleJobKeys.Connectivity);
            if (constantName.StartsWith("Etl_")) return (ScheduleTechnologyCategoryKeys.Etl, ScheduleJobKeys.Connectivity);
            if (constantName.StartsWith("DataVisualization_")) return (ScheduleTechnologyCategoryKeys.DataVisualization, ScheduleJobKeys.Connectivity);
            // Only the ending decides the job inside the Csv_ family: Csv_Association_Automatic
            // runs Connectivity, while Csv_Association runs Csv.
            if (constantName.StartsWith("Csv_")) return (ScheduleTechnologyCategoryKeys.Csv, constantName.EndsWith("_Automatic") ? ScheduleJobKeys.Connectivity : ScheduleJobKeys.Csv);

            // A field name with none of the four prefixes must be one of these five. Any other new
            // constant in ScheduleTechnologyKeys makes the seeding throw ArgumentException, so a
            // new technology needs a prefix match or an arm here.
            return constantName switch
            {
                nameof(ScheduleTechnologyKeys.FavoriteMail) => (ScheduleTechnologyCategoryKeys.Notification, ScheduleJobKeys.FavoriteMail),
                nameof(ScheduleTechnologyKeys.WorkflowValidation) => (ScheduleTechnologyCategoryKeys.Workflow, ScheduleJobKeys.WorkflowTransitionValidation),
                nameof(ScheduleTechnologyKeys.ExportCleanup) => (ScheduleTechnologyCategoryKeys.Export, ScheduleJobKeys.ExportCleanup),
                nameof(ScheduleTechnologyKeys.ScheduleCleanup) => (ScheduleTechnologyCategoryKeys.Schedule, ScheduleJobKeys.ScheduleCleanup),
                nameof(ScheduleTechnologyKeys.AiSearchIndexer) => (ScheduleTechnologyCategoryKeys.Indexer, ScheduleJobKeys.AiSearchIndexer),
                _ => throw new ArgumentException("No category for schedule technology " + constantName),
            };
        }

        private static IEnumerable<string> Keys(Type keys)
        {
            // Each value is cast to string, so a non-string public static field in a key class
            // throws InvalidCastException, while non-public and instance fields are skipped. The
            // query is lazy and runs when the caller's loop enumerates it.
            return keys.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetValue(null));
        }

        /// <summary>
        /// Before the result messages (30000) and the menu seedings (5000 and 4000) that read these
        /// records.
        /// </summary>
        public override int Priority => 32000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
