/*
 * Registers the translation group that holds schedule agent translations, under the entity
 * translation type, as one step of the seeding run. The constructor only stores the translation
 * operations, InnerExecute makes the single GetOrCreateGroup call, and Priority and Category
 * describe this step to DataSeedingBase.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class ScheduleAgentSeeding : DataSeedingBase
    {
        private readonly ITranslationSeedingOperations _translationSeedingOperations;


        public ScheduleAgentSeeding(CalreVikContextProvider contextProvider, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
        }


        /// <summary>
        /// Permet de créer un groupe par défaut pour la gestion des agents planifiés : "Entities.ScheduleAgents"
        /// </summary>
        protected override void InnerExecute()
        {
            // The group is typed with GetTypeEntities, the same translation type that every other
            // seeding here passes for its groups.
            _translationSeedingOperations.GetOrCreateGroup("Entities.ScheduleAgents", "Translations for schedule agents", _translationSeedingOperations.GetTypeEntities(), true);
        }


        public override int Priority
        {
            get { return 40000; }
        }

        public override SeedingClassCategories Category
        {
            get
            {
                return SeedingClassCategories.Entities;
            }
        }
    }
}
