/*
 * Seeds eight workflow actions, each linked to one action category and given French and English
 * translations. InnerExecute first looks up the Delete, Email and Notification categories by
 * internal name through IWorkflowActionCategoriesSeedingOperations. It then gets or creates each
 * action through IWorkflowActionsSeedingOperations, passing an internal name, an English
 * description and the matching category's ActionCategoryId. Each returned action goes straight to
 * CreateTranslation, which forwards it with its InternalName to ITranslationSeedingOperations. The
 * categories are only read here, never created, so they must already exist when this seeder runs.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;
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
    public class WorkflowActionsSeeding : DataSeedingBase
    {
        /// <summary>
        /// Creates or fetches the action records themselves.
        /// </summary>
        private readonly IWorkflowActionsSeedingOperations _workflowActionsSeedingOperations;
        /// <summary>
        /// Writes the French and English labels and descriptions for each action.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        /// <summary>
        /// Used here only to read existing categories, never to create them.
        /// </summary>
        private readonly IWorkflowActionCategoriesSeedingOperations _workflowActionCategoriesSeedingOperations;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// The context provider goes to DataSeedingBase, and the three operation objects are kept
        /// for InnerExecute.
        /// </summary>
        public WorkflowActionsSeeding(
            CalreVikContextProvider contextProvider,
            IWorkflowActionsSeedingOperations workflowActionsSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations,
            IWorkflowActionCategoriesSeedingOperations workflowActionCategoriesSeedingOperations
        ) : base(contextProvider)
        {
            _workflowActionsSeedingOperations = workflowActionsSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
            _workflowActionCategoriesSeedingOperations = workflowActionCategoriesSeedingOperations;
        }

        /// <summary>
        /// Seeds two notification actions, four email actions and two delete actions, in that
        /// order.
        /// </summary>
        protected override void InnerExecute()
        {
            //------------------------------------------ Recuperation des categories
            var deleteActionCategory = _workflowActionCategoriesSeedingOperations.GetActionCategories("Delete");
            // Each ActionCategoryId is read below, so the categories that
            // WorkflowActionCategoriesSeeding creates under these internal names must already be
            // present.
            var emailActionCategory = _workflowActionCategoriesSeedingOperations.GetActionCategories("Email");
            var notificationActionCategory = _workflowActionCategoriesSeedingOperations.GetActionCategories("Notification");

            // Notification aux profils concernes par l'etat d'arrivée
            var action = _workflowActionsSeedingOperations.GetOrCreateAction("WebNotificationToRolesConcernedByArrivalState", "Web notification to roles concerned by arrival state", notificationActionCategory.ActionCategoryId);
            // The single variable action is reused for every action, so each translation must be
            // created right after its GetOrCreateAction call, before the next assignment replaces
            // the record.
            CreateTranslation(action, "Notification web aux rôles concernés par l'état d'arrivé ", "Web notification to roles concerned by arrival state", "Notification web aux rôles concernés par l'état d'arrivé", "Web notification to roles concerned by arrival state");

            // Notification aux profils concernes par les etats relatifs (ea, ec et ep)
            action = _workflowActionsSeedingOperations.GetOrCreateAction("WebNotificationToRolesConcernedByRelativeStates", "Web notification to roles concerned by relative states", notificationActionCategory.ActionCategoryId);
            // The label speaks of relative states, and the description spells them out as the
            // arrival, current and previous states.
            CreateTranslation(action, "Notification web aux rôles concernés par les états relatifs", "Web notification to roles concerned by relative states", "Notification dans l'application aux rôles concernés par l’état d’arrivée, l’actuel et les précédents", "Web notification to roles concerned by arrival state, actual and previous");

            // Email aux responsables concernes par l'etat d'arrivée
            action = _workflowActionsSeedingOperations.GetOrCreateAction("SendingEmailToRolesConcernedByArrivalState", "Sending email to roles concerned by arrival state", emailActionCategory.ActionCategoryId);
            // The email actions mirror the two notification actions but carry the Email category's
            // id.
            CreateTranslation(action, "Envoi email aux rôles concernés par l'état d'arrivé ", "Sending email to roles concerned by arrival state", "Envoi d'un email aux rôles concernés par l'état d'arrivé", "Sending email to roles concerned by arrival state");

            // Email aux responsables concernes par les etats relatifs (ea, ec et ep)
            action = _workflowActionsSeedingOperations.GetOrCreateAction("SendingEmailToRolesConcernedByRelativeStates", "Sending email to roles concerned by relative states", emailActionCategory.ActionCategoryId);
            CreateTranslation(action, "Envoi email aux rôles concernés par les états relatifs", "Sending email to roles concerned by relative states", "Envoi d'un email aux rôles concernés par l’état d’arrivée, l’actuel et les précédents", "Sending email to roles concerned by arrival state, actual and previous");

            // Email à tous les utilisateurs
            action = _workflowActionsSeedingOperations.GetOrCreateAction("SendingEmailToEverybody", "Sending email to everybody", emailActionCategory.ActionCategoryId);
            // This is the only email action whose internal name targets neither roles nor
            // subscribers.
            CreateTranslation(action, "Envoi email à tout le monde", "Sending email to everybody", "Envoi d'un email à tout le monde", "Sending email to everybody");

            // Email aux souscripteurs de la metadonnee
            action = _workflowActionsSeedingOperations.GetOrCreateAction("SendingEmailToSubscribers", "Sending email to subscribers of metadata", emailActionCategory.ActionCategoryId);
            // The English description names the recipients as subscribers of the metadata.
            CreateTranslation(action, "Envoi email aux abonnés", "Sending email to subscribers", "Envoi d'un email aux abonnés de la métadonnée", "Sending email to subscribers of metadata");

            // Suppression de la métadonnée
            action = _workflowActionsSeedingOperations.GetOrCreateAction("DeleteMetadata", "Delete metadata", deleteActionCategory.ActionCategoryId);
            // Delete actions carry the Delete category's id, and the descriptions tie the deletion
            // to passing a transition.
            CreateTranslation(action, "Supprimer la métadonnée", "Delete metadata", "Supprimer la métadonnée au passage de la transition", "Delete the metadata at the transition");
            
            // Suppression de l'association
            action = _workflowActionsSeedingOperations.GetOrCreateAction("DeleteAssociation", "Delete metadata", deleteActionCategory.ActionCategoryId);
            CreateTranslation(action, "Supprimer l'association", "Delete association", "Supprimer l'association au passage de la transition", "Delete the association on transition");
        }

        /// <summary>
        /// Translations are keyed by the action's stored InternalName. Descriptions left out are
        /// passed as null.
        /// </summary>
        private void CreateTranslation(ActionsRecord metadataCreationOriginsRecord, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(metadataCreationOriginsRecord, metadataCreationOriginsRecord.InternalName, french, english, frenchDescription, englishDescription);
        }

        public override int Priority
        {
            // Fixed ordering value 50000, while WorkflowActionCategoriesSeeding uses 55000.
            get { return 50000; }
        }

        public override SeedingClassCategories Category
        {
            get { return SeedingClassCategories.Entities; }
        }
    }
}
