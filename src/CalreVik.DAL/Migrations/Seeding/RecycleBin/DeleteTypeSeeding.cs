/*
 * Seeds the recycle-bin delete types. For each of six internal names it asks the delete-type
 * operations for a record, then attaches a French and an English label and description through the
 * translation operations. The private helper skips any record that comes back null, so a missing
 * type only leaves its translations unwritten. Category and priority are exposed for the seeding
 * base class.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.RecycleBin
{
    public class DeleteTypeSeeding : DataSeedingBase
    {
        private readonly IDeleteTypeSeedingOperations _deleteTypeSeedingOperation;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public DeleteTypeSeeding(CalreVikContextProvider contextProvider, IDeleteTypeSeedingOperations deleteTypeSeedingOperation, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _deleteTypeSeedingOperation = deleteTypeSeedingOperation;
            _translationSeedingOperations = translationSeedingOperations;
        }

        /// <summary>
        /// Each pair of calls fetches or creates a record by internal name, then hands it to the
        /// translation helper. A null record is still passed on, and the helper drops it.
        /// </summary>
        protected override void InnerExecute()
        {
            var deleteType = _deleteTypeSeedingOperation.GetOrCreateDeleteType("Manual");
            CreateTranslationDeleteType(deleteType, "Manuelle", "Manual", "Suppression effectuée par un utilisateur dans l'interface", "Deletion by a user in the interface");

            // The record requested under the name "Schedule" is the one that receives the
            // Connectivity labels and descriptions below.
            var connectivity = _deleteTypeSeedingOperation.GetOrCreateDeleteType("Schedule");
            CreateTranslationDeleteType(connectivity, "Connectivité", "Connectivity", "Suppression effectuée par une connectivité", "Suppression by connectivity");

            var domain = _deleteTypeSeedingOperation.GetOrCreateDeleteType("Domain");
            CreateTranslationDeleteType(domain, "Domaine", "Domain", "Suppression effectuée à la suite d'une suppression de domaine", "Deletion by domain deletion");

            var workflow = _deleteTypeSeedingOperation.GetOrCreateDeleteType("Workflow");
            CreateTranslationDeleteType(workflow, "Workflow", "Workflow", "Suppression effectuée par une transition de workflow", "Deletion by workflow transition");

            var api = _deleteTypeSeedingOperation.GetOrCreateDeleteType("Api");
            CreateTranslationDeleteType(api, "API", "API", "Suppression effectuée par une requête API", "Deletion by API request");

            var csv = _deleteTypeSeedingOperation.GetOrCreateDeleteType("Csv");
            CreateTranslationDeleteType(csv, "CSV", "CSV", "Suppression effectuée par import CSV", "Deletion by CSV import");
        }

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
        
        /// <summary>
        /// Ordering value read by the seeding base. The menu seeding uses 4000, and how the base
        /// compares these numbers decides which of the two runs first.
        /// </summary>
        public override int Priority => 800000;

        /// <summary>
        /// Arguments run French label, English label, French description, English description. The
        /// record's InternalName, not one of its labels, is passed as the key for the translations.
        /// </summary>
        private void CreateTranslationDeleteType(DeleteTypesRecord deleteTypeRecord, string french, string english, string frenchDescription, string englishDescription)
        {
            if (deleteTypeRecord == null)
            {
                return;
            }
            _translationSeedingOperations.CreateTranslationForEntity(deleteTypeRecord, deleteTypeRecord.InternalName, french, english, frenchDescription, englishDescription);
        }

      
    }
}
