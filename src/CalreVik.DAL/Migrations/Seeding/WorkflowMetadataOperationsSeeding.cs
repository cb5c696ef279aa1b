/*
 * Seeds the three metadata operations, Create, Update and Delete. Each goes through
 * GetOrCreateMetadataOperaton and then CreateTranslation, which adds French and English labels and
 * descriptions. The names given here are the ones WorkflowEventTriggersSeeding looks up with
 * GetMetadataOperation.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class WorkflowMetadataOperationsSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IWorkflowMetadataOperationsSeedingOperations _workflowMetadataOperationsSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        
        public WorkflowMetadataOperationsSeeding(CalreVikContextProvider contextProvider, IWorkflowMetadataOperationsSeedingOperations workflowMetadataOperationsSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _workflowMetadataOperationsSeedingOperations = workflowMetadataOperationsSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // Both strings are the same word for each operation. The one variable is reassigned
            // for all three records, and each record is used only by the translation call right
            // after it.
            var metadataCreationOriginsRecord = _workflowMetadataOperationsSeedingOperations.GetOrCreateMetadataOperaton("Create", "Create");
            // Unlike the event triggers, the labels here are short words and the descriptions
            // carry the longer phrase, for example Création with Création d'une métadonnée.
            CreateTranslation(metadataCreationOriginsRecord, "Création", "Create", "Création d'une métadonnée", "Metadata creation");
            metadataCreationOriginsRecord = _workflowMetadataOperationsSeedingOperations.GetOrCreateMetadataOperaton("Update", "Update");
            CreateTranslation(metadataCreationOriginsRecord, "Mise à jour", "Update", "Mise à jour d'une métadonnée", "Update a metadata");
            metadataCreationOriginsRecord = _workflowMetadataOperationsSeedingOperations.GetOrCreateMetadataOperaton("Delete", "Delete");
            CreateTranslation(metadataCreationOriginsRecord, "Suppression", "Delete", "Suppression d'une métadonnée", "Delete a metadata");
        }
        
        /// <summary>
        /// Translates the record under its own InternalName as key. Every call here supplies both
        /// descriptions, so the null defaults go unused.
        /// </summary>
        private void CreateTranslation(MetadataOperationsRecord metadataCreationOriginsRecord, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(
                                   metadataCreationOriginsRecord, 
                                             metadataCreationOriginsRecord.InternalName, 
                                             french, 
                                             english, 
                                             frenchDescription, 
                                             englishDescription);
        }


        /// <summary>
        /// This is the highest priority value among these seeders, which otherwise declare 40000 or
        /// 50000. WorkflowEventTriggersSeeding depends on the operations created here.
        /// </summary>
        public override int Priority => 90000;
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
