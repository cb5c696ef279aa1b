/*
 * Registers the two translation groups used for tags and tag categories as one seeding step in the
 * Entities category. InnerExecute makes one GetOrCreateGroup call per group, both under the entity
 * translation type. Priority gives this step a value of -25000, the lowest among these seedings.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class TagSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITranslationSeedingOperations _translationSeedingOperations;


        public TagSeeding(CalreVikContextProvider contextProvider, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
        }


        /// <summary>
        /// Permet de créer un groupe par défaut pour la gestion des tags : "Entities.Tag" et "Entities.TagCategory"
        /// </summary>
        protected override void InnerExecute()
        {
            // The category group is requested before the tag group. Both calls pass true as the
            // last argument, as every group call in these seedings does.
            _translationSeedingOperations.GetOrCreateGroup("Entities.TagCategory", "Translations for tag category", _translationSeedingOperations.GetTypeEntities(), true);
            _translationSeedingOperations.GetOrCreateGroup("Entities.Tag", "Translations for tag", _translationSeedingOperations.GetTypeEntities(), true);
        }


        public override int Priority
        {
            get { return -25000; }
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
