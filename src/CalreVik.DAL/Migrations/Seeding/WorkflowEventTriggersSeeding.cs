/*
 * Seeds the workflow event triggers, one record for each pairing of a metadata operation with a
 * creation origin, each with French and English labels and descriptions. InnerExecute first looks
 * up the three operation records and the five origin records. For each pairing it then calls
 * GetOrCreateAction and passes the returned record to CreateTranslation. Five origins times three
 * operations gives fifteen triggers, grouped into Create, Update and Delete regions. The
 * operations it reads are the ones WorkflowMetadataOperationsSeeding creates, and the origins come
 * from records named Portal, Advanced module, CSV, Connector and API.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class WorkflowEventTriggersSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Four operation services are injected. One writes the triggers, one writes their
        /// translations, and two only read back the origins and operations that each trigger
        /// references.
        /// </summary>
        private readonly IWorkflowEventTriggersSeedingOperations _workflowEventTriggersSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly IMetadataCreationOriginSeedingOperations _metadataCreationOriginSeedingOperations;
        private readonly IWorkflowMetadataOperationsSeedingOperations _metadataOperationsSeedingOperations;

        
        public WorkflowEventTriggersSeeding(CalreVikContextProvider contextProvider, IWorkflowEventTriggersSeedingOperations workflowEventTriggersSeedingOperations, ITranslationSeedingOperations translationSeedingOperations, IMetadataCreationOriginSeedingOperations metadataCreationOriginSeedingOperations, IWorkflowMetadataOperationsSeedingOperations metadataOperationsSeedingOperations) : base(contextProvider)
        {
            _workflowEventTriggersSeedingOperations = workflowEventTriggersSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
            _metadataCreationOriginSeedingOperations = metadataCreationOriginSeedingOperations;
            _metadataOperationsSeedingOperations = metadataOperationsSeedingOperations;
        }

        protected override void InnerExecute()
        {
            #region get Actions (MetadataOperations)
            // These names match the keys WorkflowMetadataOperationsSeeding passes to
            // GetOrCreateMetadataOperaton, so renaming an operation there means changing the
            // matching string here too.
            var operationCreate = _metadataOperationsSeedingOperations.GetMetadataOperation("Create");
            var operationUpdate = _metadataOperationsSeedingOperations.GetMetadataOperation("Update");
            var operationDelete = _metadataOperationsSeedingOperations.GetMetadataOperation("Delete");
            #endregion
            
            #region get Origins
            // Each origin is fetched once and reused by all three regions below; Portal, for
            // example, is paired with Create, Update and Delete.
            var originPortail = _metadataCreationOriginSeedingOperations.GetMetadataCreationOrigin("Portal");
            var originAdvancedModule = _metadataCreationOriginSeedingOperations.GetMetadataCreationOrigin("Advanced module");
            var originCSV = _metadataCreationOriginSeedingOperations.GetMetadataCreationOrigin("CSV");
            var originConnector = _metadataCreationOriginSeedingOperations.GetMetadataCreationOrigin("Connector");
            var originApi = _metadataCreationOriginSeedingOperations.GetMetadataCreationOrigin("API");
            #endregion

            #region Creation seedings

            // Each call gets two strings plus the origin and operation looked up above. The origin
            // and operation pair is what distinguishes the fifteen triggers, for example Portal
            // with Create here.
            var eventTriggersRecordCreationPortal = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataCreationFromPortal",
                "Metadata creation from portal",
                originPortail, operationCreate);
            // The arguments are the French label, the English label, then the French and English
            // descriptions. The translation key is not passed here; CreateTranslation takes it
            // from the record's InternalName.
            CreateTranslation(eventTriggersRecordCreationPortal, "Création d’une instance de métadonnée via portail", "Metadata creation from portal", "Création d’une instance de métadonnée via portail", "Metadata creation from portal");
            
            var eventTriggersRecordCreationAdvanced_module = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataCreationFromAdvancedModule",
                "Metadata creation from advanced module",
                originAdvancedModule, operationCreate);
            CreateTranslation(eventTriggersRecordCreationAdvanced_module, "Création d’une instance de métadonnée via module avancé", "Metadata creation from advanced module", "Création d’une instance de métadonnée via module avancé", "Metadata creation from advanced module");

            var eventTriggersRecordCreationCSV = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataCreationFromCSV",
                "Metadata creation from CSV",
                originCSV, operationCreate);
            CreateTranslation(eventTriggersRecordCreationCSV, "Création d’une instance de métadonnée via CSV ", "Metadata creation from CSV", "Création d’une instance de métadonnée via CSV", "Metadata creation from CSV");
            
            var eventTriggersRecordCreationConnector = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataCreationFromConnector",
                "Metadata creation from connector",
                originConnector, operationCreate);
            CreateTranslation(eventTriggersRecordCreationConnector, "Création d’une instance de métadonnée via connecteur", "Metadata creation from connector", "Création d’une instance de métadonnée via connecteur", "Metadata creation from connector");
            
            // The API origin closes each region. Its key ends in FromAPI in uppercase, while its
            // English text uses lowercase api.
            var eventTriggersRecordCreationAPI = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataCreationFromAPI",
                "Metadata creation from api",
                originApi, operationCreate);
            CreateTranslation(eventTriggersRecordCreationAPI, "Création d’une instance de métadonnée via api", "Metadata creation from api", "Création d’une instance de métadonnée via api", "Metadata creation from api");
            
            #endregion
            
            #region Update seedings
            // Update triggers reuse the same five origins with operationUpdate; only the operation
            // and the strings change from the creation block.
            var eventTriggersRecordUpdatePortal = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataUpdateFromPortal",
                "Metadata update from portal",
                originPortail, operationUpdate);
            CreateTranslation(eventTriggersRecordUpdatePortal, "Mise à jour d’une instance de métadonnée via portail", "Metadata update from portal", "Mise à jour d’une instance de métadonnée via portail", "Metadata update from portal");
            
            var eventTriggersRecordUpdateAdvancedModule = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataUpdateFromAdvancedModule",
                "Metadata update from advanced module",
                originAdvancedModule, operationUpdate);
            CreateTranslation(eventTriggersRecordUpdateAdvancedModule, "Mise à jour d’une instance de métadonnée via module avancé", "Metadata update from advanced module", "Mise à jour d’une instance de métadonnée via module avancé", "Metadata update from advanced module");

            var eventTriggersRecordUpdateCSV = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataUpdateFromCSV",
                "Metadata update from CSV",
                originCSV, operationUpdate);
            CreateTranslation(eventTriggersRecordUpdateCSV, "Mise à jour d’une instance de métadonnée via CSV", "Metadata update from CSV", "Mise à jour d’une instance de métadonnée via CSV", "Metadata update from CSV");
            
            var eventTriggersRecordUpdateConnector = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataUpdateFromConnector",
                "Metadata update from connector",
                originConnector, operationUpdate);
            CreateTranslation(eventTriggersRecordUpdateConnector, "Mise à jour d’une instance de métadonnée via connecteur", "Metadata update from connector", "Mise à jour d’une instance de métadonnée via connecteur", "Metadata update from connector");
            
            var eventTriggersRecordCreationAPI2 = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataUpdateFromAPI",
                "Metadata creation from api",
                originApi, operationUpdate);
            CreateTranslation(eventTriggersRecordCreationAPI2, "Mise à jour d’une instance de métadonnée via api", "Metadata update from api", "Mise à jour d’une instance de métadonnée via api", "Metadata update from api");
            
            #endregion

            #region Delete seedings
            // Delete triggers repeat the pattern a third time with operationDelete, which
            // completes the five-by-three grid of origins and operations.
            var eventTriggersRecordDeletePortal = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataDeleteFromPortal",
                "Metadata delete from portal",
                originPortail, operationDelete);
            CreateTranslation(eventTriggersRecordDeletePortal, "Suppression d’une instance de métadonnée via portail", "Metadata delete from portal", "Suppression d’une instance de métadonnée via portail", "Metadata delete from portal");
            
            var eventTriggersRecordDeleteAdvancedModule = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataDeleteFromAdvancedModule",
                "Metadata delete from advanced module",
                originAdvancedModule, operationDelete);
            CreateTranslation(eventTriggersRecordDeleteAdvancedModule, "Suppression d’une instance de métadonnée via module avancé", "Metadata delete from advanced module", "Suppression d’une instance de métadonnée via module avancé", "Metadata delete from advanced module");

            var eventTriggersRecordDeleteCSV = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataDeleteFromCSV",
                "Metadata delete from CSV",
                originCSV, operationDelete);
            CreateTranslation(eventTriggersRecordDeleteCSV, "Suppression d’une instance de métadonnée via CSV", "Metadata delete from CSV", "Suppression d’une instance de métadonnée via CSV", "Metadata delete from CSV");
            
            var eventTriggersRecordDeleteConnector = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataDeleteFromConnector",
                "Metadata delete from connector",
                originConnector, operationDelete);
            CreateTranslation(eventTriggersRecordDeleteConnector, "Suppression d’une instance de métadonnée via connecteur", "Metadata delete from connector", "Suppression d’une instance de métadonnée via connecteur", "Metadata delete from connector");
            
            var eventTriggersRecordCreationAPI3 = _workflowEventTriggersSeedingOperations.GetOrCreateAction(
                "MetadataDeleteFromAPI",
                "Metadata delete from api",
                originApi, operationDelete);
            CreateTranslation(eventTriggersRecordCreationAPI3, "Suppression d’une instance de métadonnée via api", "Metadata delete from api", "Suppression d’une instance de métadonnée via api", "Metadata delete from api");
            #endregion
        }
        
        /// <summary>
        /// Wraps CreateTranslationForEntity so each trigger is translated under the key given by
        /// its own InternalName. All fifteen calls above pass both descriptions, so the null
        /// defaults are not used in this file.
        /// </summary>
        private void CreateTranslation(EventTriggersRecord metadataCreationOriginsRecord, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            // The record is passed alongside its own InternalName, so the entity and its
            // translation key always come from the same object.
            _translationSeedingOperations.CreateTranslationForEntity(
                                   metadataCreationOriginsRecord, 
                                             metadataCreationOriginsRecord.InternalName, 
                                             french, 
                                             english, 
                                             frenchDescription, 
                                             englishDescription);
        }


        /// <summary>
        /// Priority 50000 is the same value WorkflowMetadataVisibilityOptionsSeeding uses.
        /// WorkflowMetadataOperationsSeeding, which creates the operations looked up here, declares
        /// 90000; keep that relation in mind when changing either value.
        /// </summary>
        public override int Priority => 50000;
        /// <summary>
        /// Placed in the Entities category with the other entity seeders rather than in
        /// Translations, even though it also writes translations.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
