/*
 * Seeds the three metadata visibility options: visible for all, visible for roles that can do a
 * transition, and visible for roles that can do a workflow transition. Each option has French and
 * English translations. Every option goes through GetOrCreateMetadataVisibilityOption with a short
 * name and an English text, and the returned record is handed straight to CreateTranslation. One
 * local variable carries each record in turn.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class WorkflowMetadataVisibilityOptionsSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IWorkflowMetadataVisibilityOptionsSeedingOperations _metadataVisibilityOptionsSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        
        public WorkflowMetadataVisibilityOptionsSeeding(CalreVikContextProvider contextProvider, IWorkflowMetadataVisibilityOptionsSeedingOperations metadataVisibilityOptionsSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _metadataVisibilityOptionsSeedingOperations = metadataVisibilityOptionsSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // The English text passed here is repeated unchanged as the English label and the
            // English description in the next call, in all three pairs. A wording change therefore
            // has to be made in three places.
            var metadataCreationOriginsRecord = _metadataVisibilityOptionsSeedingOperations.GetOrCreateMetadataVisibilityOption("ForAll", "Metadata visible for all");
            // The French label and French description are identical strings in each of the three
            // calls, so the description adds no extra text in either language.
            CreateTranslation(metadataCreationOriginsRecord, "Métadonnée visible pour tout le monde", "Metadata visible for all","Métadonnée visible pour tout le monde", "Metadata visible for all");
            metadataCreationOriginsRecord = _metadataVisibilityOptionsSeedingOperations.GetOrCreateMetadataVisibilityOption("ForRolesCanDoTransition", "Metadata visible for roles can do transition");
            CreateTranslation(metadataCreationOriginsRecord, "Métadonnée visible pour les rôles pouvant effectuer une transition", "Metadata visible for roles can do transition","Métadonnée visible pour les rôles pouvant effectuer une transition", "Metadata visible for roles can do transition");
            metadataCreationOriginsRecord = _metadataVisibilityOptionsSeedingOperations.GetOrCreateMetadataVisibilityOption("ForRolesCanDoWorkflowTransition", "Metadata visible for roles can do workflow transition");
            CreateTranslation(metadataCreationOriginsRecord, "Métadonnée visible pour les rôles pouvant effectuer une transition dans le workflow", "Metadata visible for roles can do workflow transition","Métadonnée visible pour les rôles pouvant effectuer une transition dans le workflow", "Metadata visible for roles can do workflow transition");
        }
        
        /// <summary>
        /// Passes the record and its own InternalName, so each option is translated under the name
        /// it carries. The null description defaults are never reached, because every call here
        /// gives all four strings.
        /// </summary>
        private void CreateTranslation(MetadataVisibilityOptionsRecord metadataCreationOriginsRecord, string french, string english, string frenchDescription = null, string englishDescription = null)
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
        /// Same priority value as WorkflowEventTriggersSeeding; no code here refers to the
        /// operations or triggers.
        /// </summary>
        public override int Priority => 50000;
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
