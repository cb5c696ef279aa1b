/*
 * Creates three entity-type translation groups, for workflows, workflow states and workflow
 * transitions, without adding any items or labels to them.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class WorkflowSeeding : DataSeedingBase
    {
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        public WorkflowSeeding(CalreVikContextProvider contextProvider, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // The last argument marks each group as user-updatable, the reverse of the false
            // default in TranslationSeedingBase.GetOrCreateGroup. GetTypeEntities is looked up
            // again for each of the three calls.
            _translationSeedingOperations.GetOrCreateGroup("Entities.Workflow", "Translations for workflow", _translationSeedingOperations.GetTypeEntities(), true);
            _translationSeedingOperations.GetOrCreateGroup("Entities.WorkflowStates", "Translations for workflow states", _translationSeedingOperations.GetTypeEntities(), true);
            _translationSeedingOperations.GetOrCreateGroup("Entities.WorkflowTransitions", "Translations for workflow transitions", _translationSeedingOperations.GetTypeEntities(), true);
        }

        /// <summary>
        /// This is the lowest priority value among these seeders; the others declare 50000 or
        /// 90000.
        /// </summary>
        public override int Priority => 40000;
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
