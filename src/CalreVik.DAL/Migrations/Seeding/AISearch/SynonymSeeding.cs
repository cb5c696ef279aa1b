/*
 * Seeding step that asks the translation seeding operations for an "Entities.Synonyms" group under
 * the entity type. With the Entities category and priority 70000, it runs after higher-priority
 * steps such as the AI search seeding at 1000000.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.AISearch
{
    public class SynonymSeeding : DataSeedingBase
    {
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public SynonymSeeding(CalreVikContextProvider contextProvider
            , ITranslationSeedingOperations translationSeedingOperations
            ) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            _translationSeedingOperations.GetOrCreateGroup("Entities.Synonyms", "Translations for synonyms", _translationSeedingOperations.GetTypeEntities(), true);
        }

        public override int Priority => 70000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
