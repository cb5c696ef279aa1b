/*
 * Seeds the three workflow action categories, Notification, Email and Delete, each with French and
 * English translations. InnerExecute gets or creates each category through
 * IWorkflowActionCategoriesSeedingOperations by internal name and description. It then passes the
 * returned record to CreateTranslation, which hands it with its InternalName to
 * ITranslationSeedingOperations. WorkflowActionsSeeding looks these categories up by the same
 * three internal names and reads their ActionCategoryId, so renaming one here breaks those
 * lookups.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using System.Runtime.CompilerServices;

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
    public class WorkflowActionCategoriesSeeding : DataSeedingBase
    {
        private readonly IWorkflowActionCategoriesSeedingOperations _workflowActionCategoriesSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        public WorkflowActionCategoriesSeeding(
            CalreVikContextProvider contextProvider,
            IWorkflowActionCategoriesSeedingOperations workflowActionCategoriesSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations
        ) : base(contextProvider)
        {
            _workflowActionCategoriesSeedingOperations = workflowActionCategoriesSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            var notificationOriginCategoryRecord = _workflowActionCategoriesSeedingOperations.GetOrCreateActionCategories("Notification", "Notification");
            CreateTranslation(notificationOriginCategoryRecord, "Notification", "Notification", "Notification dans l'application", "Notification in the application");

            var emailOriginCategoryRecord = _workflowActionCategoriesSeedingOperations.GetOrCreateActionCategories("Email", "Email");
            // The English label is Mail, but the internal name stays Email, which is the name
            // WorkflowActionsSeeding looks up.
            CreateTranslation(emailOriginCategoryRecord, "Email", "Mail", "Email en temps réel", "Mail in real time");

            var deleteOriginCategoryRecord = _workflowActionCategoriesSeedingOperations.GetOrCreateActionCategories("Delete", "Sending email to roles concerned by arrival state");
            CreateTranslation(deleteOriginCategoryRecord, "Suppression", "Deletion", "Suppression d'éléments", "Deleting items");
        }

        /// <summary>
        /// Uses the category's stored InternalName as the translation key. Descriptions left out
        /// are passed as null.
        /// </summary>
        private void CreateTranslation(ActionCategoriesRecord actionCategory, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(actionCategory, actionCategory.InternalName, french, english, frenchDescription, englishDescription);
        }

        public override int Priority
        {
            // Fixed ordering value 55000, while WorkflowActionsSeeding, which reads these
            // categories, uses 50000.
            get { return 55000; }
        }

        public override SeedingClassCategories Category
        {
            get { return SeedingClassCategories.Entities; }
        }
    }
}
