/*
 * Seeds four weight records, Ignore, Low, Normal and Important, each with a French and an English
 * translation. InnerExecute requests each record from IWeightsSeedingOperations by internal name
 * and description, passing default and true as the last two arguments. It then hands the returned
 * record to CreateTranslation, which forwards it to ITranslationSeedingOperations.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Implementation de l'interface <see cref="IDataOperationsAccess"/>
    /// </summary>
    /// <remarks>
    /// Cette classe est une implementation de l'interface <see cref="IDataOperationsAccess"/>, 
    ///  elle meme etant issue d'une implementation de l'interface <see cref="ISeeder"/> de Evolve;
    /// Toutes les instructions de rechargement de donnees doivent être effectuées lors de l'execution de la methode Seed().
    /// </remarks>
    public class WeightsSeeding : DataSeedingBase
    {
        private readonly IWeightsSeedingOperations _weightsSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public WeightsSeeding(
            CalreVikContextProvider contextProvider,
            IWeightsSeedingOperations weightsSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations
        ) : base(contextProvider)
        {
            _weightsSeedingOperations = weightsSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // Each weight has to be obtained before its translation, because CreateTranslation
            // reads the record's InternalName.
            var ignore = _weightsSeedingOperations.GetOrCreateWeight("Ignore", "Not considered", default, true);
            CreateTranslation(ignore, "Ignoré", "Ignored", "Non comptabilisé", "Not considered");

            var low = _weightsSeedingOperations.GetOrCreateWeight($"Low", "Rated low", default, true);
            CreateTranslation(low, "Faible", "Low", "Peu considéré", "Rated low");

            var normal = _weightsSeedingOperations.GetOrCreateWeight($"Normal", "Normally considered", default, true);
            CreateTranslation(normal, "Normal", "Normal", "Considéré normalement", "Normally considered");

            var important = _weightsSeedingOperations.GetOrCreateWeight($"Important", "Highly regarded", default, true);
            // The internal name stays Important while the English label is Significant, so code
            // that looks weights up by key still uses Important.
            CreateTranslation(important, "Important", "Significant", "Hautement consdéré", "Highly regarded");
        }

        /// <summary>
        /// Translations are keyed by the record's stored InternalName, not by the literal passed to
        /// GetOrCreateWeight. Descriptions left out are passed on as null.
        /// </summary>
        private void CreateTranslation(WeightsRecord domain, string french, string english, string frenchDescription=null, string englishDescription=null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(domain, domain.InternalName, french, english, frenchDescription, englishDescription);
        }

        public override int Priority
        {
            // Fixed ordering value, 900000, that the seeding infrastructure reads to place this
            // seeder among the others.
            get { return 900000; }
        }

        public override SeedingClassCategories Category
        {
            get { return SeedingClassCategories.Entities; }
        }
    }
}
