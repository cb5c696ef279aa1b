/*
 * Fills the translation store with keys and their French and English texts. InnerExecute runs a
 * long, fixed sequence of seeding steps. The steps written out below follow one pattern:
 * GetOrCreateGroup yields a group from a name, a description and a type field. GetOrCreateItem
 * yields items in that group from a string key or an entity id. GetOrCreateLabel attaches a text
 * to an item for a language field. Prepare runs before any group is requested and GenerateTestData
 * runs last, so anything new belongs between them.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Contracts;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Overrides the base Priority with 0.
        /// </summary>
        public override int Priority => 0;

        /// <summary>
        /// Hands the context provider, the domains repository and the translation seeding
        /// operations unchanged to the base constructor and does nothing else.
        /// </summary>
        public TranslationsSeeding(CalreVikContextProvider contextProvider, IDomainsRecordRepository domainsRepository, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider, domainsRepository, translationSeedingOperations)
        {
        }

        #region Inner Execute

        /// <summary>
        /// Runs every seeding step in a fixed order. The #region blocks only group the calls; they
        /// have no effect at run time. New steps should go after Prepare and before
        /// GenerateTestData to keep the start and end of the sequence as they are.
        /// </summary>
        protected override void InnerExecute()
        {
            #region Global

            // Called first, before any GetOrCreateGroup call in the method.
            Prepare();

            GenericErrors();

            GenericLabels();

            GenericStatus();

            GenericNotifications();

            EnumUserAccountStates();

            EnumUserManagementResult();

            EnumPictureUpdateResult();

            EnumDisplayModeUsageStatistics();

            EnumFileAttachmentUpdateResult();

            EnumFilterMenuElementEnum();

            EnumUserRoleManagementResult();

            EnumUserGroupRoleManagementResult();

            EnumUserInUserGroupManagementResult();

            EnumUserGroupInUserGroupManagementResult();

            EnumFieldManagementResult();

            EnumFieldCategoryManagementResult();

            EnumMetadataTypeManagementResult();

            EnumApiTokenManagementResult();

            EnumMetadataInstanceGroupingTypes();

            EnumApiTokenType();

            EnumExportContext();

            EnumExportEntityType();

            EnumAuthenticationResult();

            EnumUserCommentResult();

            EnumScheduleManagement();

            EnumScheduleSettingManagement();

            EnumLicenceManagement();

            EnumLanguageManagement();

            EnumUserSettings();

            EnumUserGridOptions();

            EnumSynonymManagementResult();

            EnumElementTypeUsingScheduleAgent();

            // Last of the steps grouped under Global; the steps that follow are feature-specific.
            UIAllPageLoad();

            #endregion Global

            #region Export

            // The method name is spelled TranlationExport and must be called by that exact name.
            TranlationExport();

            TranslationExportError();

            #endregion Export

            #region ImportCsv

            ImportCsv();

            ImportFlowTable();

            ImportCsvToolTips();

            ImportCSVMail();

            #endregion ImportCsv

            #region TranslationImport

            TranslationImport();

            TranslationImportErrors();

            #endregion TranslationImport

            #region Administration

            UIAdministrationTranslationCommon();

            #endregion Administration

            #region MetadataImport

            MetadataImport();

            MetadataImportErrors();

            #endregion MetadataImport

            #region Connectivity

            ConnectivityApiErrors();

            ConnectivityErrors();

            ConnectivityInfos();

            ButtonExportSuggestion();

            #endregion Connectivity

            #region PopInParameterExport

            PopInParameterExport();

            #endregion PopInParameterExport

            #region AnalysisReportMail

            AnalysisReportMail();

            #endregion AnalysisReportMail

            #region Custom Portal

            CustomPortal();

            #endregion Custom Portal

            #region Tasks

            Tasks();

            #endregion Tasks

            #region Metadata task mail transition

            // The two metadata task mail steps run back to back; their relative order is kept as
            // written.
            MetadataTaskAssignedToRoleMail();

            MetadataTaskTransitionTriggeredMail();

            #endregion Metadata task mail transition

            #region  Account Create Or Forget Password Mail

            AccountCreateOrForgetPasswordMail();

            #endregion  Account Create Or Forget Password Mail

            #region ResourcesTaskDeleted

            MetadataTaskDeletedMail();

            #endregion ResourcesTaskDeleted

            #region Entities

            #region Languages

            // Unlike most groups here, this one is created with _entityType rather than
            // _keyedElementsType, and its items are keyed by entity ids instead of string keys.
            var languageGroup = GetOrCreateGroup("Entities.Languages", "Labels for languages", _entityType);

            // The item key is the language entity's own id, read through EntityId.Value, so each
            // language record gets exactly one item here.
            var frenchItem = GetOrCreateItem(languageGroup, _french.EntityId.Value, "Translations for french");

            var englishItem = GetOrCreateItem(languageGroup, _english.EntityId.Value, "Translations for english");

            // Each language item gets one label per language, its name as written in that
            // language. For example, the French item gets "Français" for _french and "French" for
            // _english.
            GetOrCreateLabel(frenchItem, _french, "Français");

            GetOrCreateLabel(frenchItem, _english, "French");

            // Mirrors the French item: the English item is labelled "Anglais" for _french and
            // "English" for _english.
            GetOrCreateLabel(englishItem, _french, "Anglais");

            GetOrCreateLabel(englishItem, _english, "English");

            #endregion Languages

            #region Domain Groups

            // Only the group is requested here; the return value is discarded and no items or
            // labels are added to it.
            GetOrCreateGroup("Entities.DomainGroups", "Translations for domain groups entries", _entityType);

            #endregion Domain Groups

            #endregion Entities

            #region API

            // Seeds the messages used by the API; its group name comes from a shared Contracts
            // constant rather than a literal.
            APIMessages();

            #endregion API

            // Runs after every translation step, so all groups, items and labels above are already
            // requested when it starts.
            GenerateTestData();
        }

        /// <summary>
        /// Seeds the tasks feature texts in three passes. First it requests 40 items in one group,
        /// then it gives each item a French label, then an English label. Every item receives
        /// exactly one label per language, 80 GetOrCreateLabel calls in all. An item added to the
        /// first pass needs a matching line in both label passes, or it is left without text in
        /// that language.
        /// </summary>
        private void Tasks()
        {
            // A literal group name and the _keyedElementsType type, so items in it are addressed
            // by string keys.
            var group = GetOrCreateGroup("TasksFeatureLabels", "All labels and messages related to the tasks feature", _keyedElementsType);

            // The second argument is the item key and the third its description. The local
            // variable names are only handles for the label passes and do not always match the
            // keys. For example, myTasksToDoLabel uses "myTasksToDo", noTasksFound uses
            // "noTaskFound" and tooltipDeleteLabel uses "labelTooltipDelete".
            var TasksLabel = GetOrCreateItem(group, "tasksLabel", "Non specified");
            var MessageAddTaskSuccess = GetOrCreateItem(group, "messageAddTaskSuccess", "Notification message when a task has been added successfuly");
            var messageUpdateTaskSuccess = GetOrCreateItem(group, "messageUpdateTaskSuccess", "Notification message when a task has been updated successfuly");
            var messageTaskError = GetOrCreateItem(group, "messageTaskError", "Notification message when an error occurs during the save of the task");
            var messagedeleteTaskSuccess = GetOrCreateItem(group, "messageDeleteTaskSuccess", "Notification message when a task is deleted successfuly");
            // The key here is "messageDeleteListTaskSuccess", singular "Task", although the local
            // is messageDeleteListTasksSuccess.
            var messageDeleteListTasksSuccess = GetOrCreateItem(group, "messageDeleteListTaskSuccess", "Notification message when a list of tasks is deleted successfuly");
            var messageNoRightToDeleteTasks = GetOrCreateItem(group, "messageNoRightToDeleteTasks", "Notification message when the user has no right to delete the task(s)");
            var messageTransitionSuccess = GetOrCreateItem(group, "messageTransitionSuccess", "Notification message when a trasition is done");
            var stateLabel = GetOrCreateItem(group, "stateLabel", "State label");
            var messageRoleOrUserNotFound = GetOrCreateItem(group, "messageRoleOrUserNotFound", "Notification message when the role or the user for assignement is not found");
            var deadLineLabel = GetOrCreateItem(group, "deadLineLabel", "Dead Line");
            var creatorLabel = GetOrCreateItem(group, "creatorLabel", "Creator Label");
            var multiSelectPlaceHolderLabel = GetOrCreateItem(group, "multiSelectPlaceHolderLabel", "multi Select Place Holder Label Label");
            var taskName = GetOrCreateItem(group, "taskName", "Task Name");
            var taskTitle = GetOrCreateItem(group, "taskTitle", "Task Title");
            var taskSubject = GetOrCreateItem(group, "taskSubject", "Task Subject");
            var taskDescription = GetOrCreateItem(group, "taskDescription", "Task Description");
            var userOrRoleAssignment = GetOrCreateItem(group, "userOrRoleAssignment", "User Or Role Assignment");
            var tasksAssignedToMe = GetOrCreateItem(group, "tasksAssignedToMe", "tasksAssignedToMe");
            var tasksCreatedByMe = GetOrCreateItem(group, "tasksCreatedByMe", "tasksCreatedByMe");
            var myDemandsLabel = GetOrCreateItem(group, "myDemandsLabel", "My demands label");
            var myTasksToDoLabel = GetOrCreateItem(group, "myTasksToDo", "My tasks to do label");
            var roleOrUserLabel = GetOrCreateItem(group, "roleOrUserLabel", "role or user label");
            var requiredTaskNameMessage = GetOrCreateItem(group, "requiredTaskNameMessage", "required messgae for task name in case it is blank");
            var requiredTaskAssignmentMessage = GetOrCreateItem(group, "requiredTaskAssignmentMessage", "required messgae for task assignment in case it is blank");
            var requiredTaskDeadLineMessage = GetOrCreateItem(group, "requiredTaskDeadLineMessage", "required message for task DeadLine in case it is blank");
            var requiredTaskFieldErrorMessage = GetOrCreateItem(group, "requiredTaskFieldErrorMessage", "required error message for mandatory task  fields");
            var contentConfirmDeleteTask = GetOrCreateItem(group, "contentConfirmDeleteTask", "content message of task deletion confirmation");
            var newTask = GetOrCreateItem(group, "newTask", "newTask");
            var noTasksToDisplay = GetOrCreateItem(group, "noTasksToDisplay", "content dashboard message of tasks when there is no task");
            // The local says "WithCommas" but the key is "assignmentLabel". Its label texts end
            // with a colon and a space.
            var assignmentLabelWithCommas = GetOrCreateItem(group, "assignmentLabel", "Assignment label word");
            // Unlike the item above, this key does match its local name, deadLineLabelWithCommas.
            var deadLineLabelWithCommas = GetOrCreateItem(group, "deadLineLabelWithCommas", "deadLine Label With Commas");
            var commentLabel = GetOrCreateItem(group, "commentLabel", "comment word label");
            var commentStringPlaceHolder = GetOrCreateItem(group, "commentStringPlaceHolder", "Comment String Place Holder");
            var commentTaskStateEditorTitle = GetOrCreateItem(group, "commentTaskStateEditorTitle", "Comment Task State Editor Title");
            var allTasksLabel = GetOrCreateItem(group, "allTasksLabel", "Label All Tasks for grid management");
            var contentConfirmDeleteTaskMessageDialog = GetOrCreateItem(group, "contentConfirmDeleteTaskMessageDialog", "Content Confirm Delete Task Message Dialog");
            var noTasksFound = GetOrCreateItem(group, "noTaskFound", "No task found");
            var searchInTasksLabel = GetOrCreateItem(group, "searchInTasksLabel", "Label in search bar");
            var tooltipDeleteLabel = GetOrCreateItem(group, "labelTooltipDelete", "tooltip label delete button");

            // French pass. The labels are listed roughly in item order, but
            // messageDeleteListTasksSuccess and messageNoRightToDeleteTasks appear later, after
            // contentConfirmDeleteTaskMessageDialog. The order of the calls does not change which
            // item gets which text, since each call names its item.
            GetOrCreateLabel(TasksLabel, _french, "Tâches");
            GetOrCreateLabel(MessageAddTaskSuccess, _french, "La tâche saisie a bien été ajoutée");

            GetOrCreateLabel(messageUpdateTaskSuccess, _french, "La tâche a bien été modifiée");
            GetOrCreateLabel(messageTaskError, _french, "Erreur lors de la sauvegarde de la tâche");
            GetOrCreateLabel(messagedeleteTaskSuccess, _french, "La tâche a bien été supprimée");
            GetOrCreateLabel(messageTransitionSuccess, _french, "L'état de la tâche a bien été mis à jour");
            GetOrCreateLabel(stateLabel, _french, "État");
            GetOrCreateLabel(deadLineLabel, _french, "Echéance");
            GetOrCreateLabel(creatorLabel, _french, "Créateur");
            GetOrCreateLabel(messageRoleOrUserNotFound, _french, "Le rôle ou l'utilisateur n'ont pas été trouvé.");
            GetOrCreateLabel(multiSelectPlaceHolderLabel, _french, "Veuillez choisir un role ou un utilisateur.");
            GetOrCreateLabel(taskName, _french, "Nom de la tâche");
            GetOrCreateLabel(taskTitle, _french, "Titre");
            GetOrCreateLabel(taskSubject, _french, "Objet");
            GetOrCreateLabel(taskDescription, _french, "Description de la tâche");
            GetOrCreateLabel(userOrRoleAssignment, _french, "Affectée à");
            GetOrCreateLabel(tasksAssignedToMe, _french, "Tâches qui m'ont été assignées ou à l'un de mes rôles");
            GetOrCreateLabel(tasksCreatedByMe, _french, "Tâches que j'ai créées");
            GetOrCreateLabel(myDemandsLabel, _french, "Mes demandes");
            GetOrCreateLabel(myTasksToDoLabel, _french, "Mes tâches à effectuer");
            GetOrCreateLabel(roleOrUserLabel, _french, "Affecter à");
            GetOrCreateLabel(requiredTaskNameMessage, _french, "Veuillez saisir un nom pour la tâche");
            GetOrCreateLabel(requiredTaskAssignmentMessage, _french, "Veuilez choisir une un rôle ou un utilisateur pour la tâche");
            GetOrCreateLabel(requiredTaskDeadLineMessage, _french, "Veuillez choisir une date de deadline pour la tâche");
            GetOrCreateLabel(requiredTaskFieldErrorMessage, _french, "Veuillez remplir les champs obligatoires");
            GetOrCreateLabel(contentConfirmDeleteTask, _french, "Voulez-vous supprimer cette tâche ?");
            GetOrCreateLabel(newTask, _french, "Nouvelle tâche");
            GetOrCreateLabel(noTasksToDisplay, _french, "Aucune tâche n'a été trouvée");
            // This text and the deadline one below end in ": ", colon plus a trailing space, and
            // the stored value keeps that space.
            GetOrCreateLabel(assignmentLabelWithCommas, _french, "Affecté à : ");
            GetOrCreateLabel(deadLineLabelWithCommas, _french, "Echéance : ");
            GetOrCreateLabel(commentLabel, _french, "Commentaire");
            GetOrCreateLabel(commentStringPlaceHolder, _french, "Veuillez saisir votre commentaire");
            GetOrCreateLabel(commentTaskStateEditorTitle, _french, "Confirmation de transition de l'état de la tâche");
            GetOrCreateLabel(allTasksLabel, _french, "Toutes les tâches");
            GetOrCreateLabel(contentConfirmDeleteTaskMessageDialog, _french, "Voulez-vous supprimer la ou les tâche(s) sélectionnée(s)");
            // Belongs to the item requested under key "messageDeleteListTaskSuccess" near the top
            // of the method.
            GetOrCreateLabel(messageDeleteListTasksSuccess, _french, "La ou les tâche(s) sélectionnées ont bien été supprimée(s)");
            GetOrCreateLabel(messageNoRightToDeleteTasks, _french, "Vous n'avez pas le droit de supprimer cette tâche ou ces tâches");
            GetOrCreateLabel(noTasksFound, _french, "Aucune tâche");
            GetOrCreateLabel(searchInTasksLabel, _french, "Rechercher dans les tâches");
            GetOrCreateLabel(tooltipDeleteLabel, _french, "Supprimer");

            // English pass. It covers the same 40 items as the French pass, so the two passes stay
            // one-to-one.
            GetOrCreateLabel(TasksLabel, _english, "Tasks");
            GetOrCreateLabel(MessageAddTaskSuccess, _english, "The task has been added successfuly");
            GetOrCreateLabel(messageUpdateTaskSuccess, _english, "The Task has been updated successfuly");
            GetOrCreateLabel(messageTaskError, _english, "Error during the save of the task");
            GetOrCreateLabel(messagedeleteTaskSuccess, _english, "The task has been deleted successfuly");
            GetOrCreateLabel(messageTransitionSuccess, _english, "The task state has been updated successfuly");
            GetOrCreateLabel(stateLabel, _english, "State");
            GetOrCreateLabel(deadLineLabel, _english, "Due date");
            GetOrCreateLabel(creatorLabel, _english, "Creator");
            GetOrCreateLabel(messageRoleOrUserNotFound, _english, "The entered role or user does not exist");
            GetOrCreateLabel(multiSelectPlaceHolderLabel, _english, "Please choose a role or user");
            GetOrCreateLabel(taskName, _english, "Task Name");
            GetOrCreateLabel(taskTitle, _english, "Title");
            GetOrCreateLabel(taskSubject, _english, "Subject");
            GetOrCreateLabel(taskDescription, _english, "Task Description");
            GetOrCreateLabel(userOrRoleAssignment, _english, "Assigned to");
            GetOrCreateLabel(tasksAssignedToMe, _english, "Tasks assigned to me or to one of my roles");
            GetOrCreateLabel(tasksCreatedByMe, _english, "Tasks I created");
            GetOrCreateLabel(myDemandsLabel, _english, "My demands");
            GetOrCreateLabel(myTasksToDoLabel, _english, "My tasks to do");
            GetOrCreateLabel(roleOrUserLabel, _english, "Assign to");
            GetOrCreateLabel(requiredTaskNameMessage, _english, "Please do insert a name for the task");
            GetOrCreateLabel(requiredTaskAssignmentMessage, _english, "Please choose an assignment (role or user) for the task");
            GetOrCreateLabel(requiredTaskDeadLineMessage, _english, "Please choose a deadline for the task");
            GetOrCreateLabel(requiredTaskFieldErrorMessage, _english, "Please complete all required fields");
            GetOrCreateLabel(contentConfirmDeleteTask, _english, "Do you really want to delete this task");
            GetOrCreateLabel(newTask, _english, "New task");
            GetOrCreateLabel(noTasksToDisplay, _english, "No tasks were found");
            // Like its French counterpart, this English text ends in ": " with a trailing space.
            GetOrCreateLabel(assignmentLabelWithCommas, _english, "Assigned to : ");
            GetOrCreateLabel(deadLineLabelWithCommas, _english, "Due date : ");
            GetOrCreateLabel(commentLabel, _english, "Comment");
            GetOrCreateLabel(commentStringPlaceHolder, _english, "Please do insert your comment");
            GetOrCreateLabel(commentTaskStateEditorTitle, _english, "Task state transition confirmation");
            GetOrCreateLabel(allTasksLabel, _english, "All tasks");
            GetOrCreateLabel(contentConfirmDeleteTaskMessageDialog, _english, "Do you want to delete the selected task(s)");
            GetOrCreateLabel(messageDeleteListTasksSuccess, _english, "The selected task(s) has been deleted successfuly");
            GetOrCreateLabel(messageNoRightToDeleteTasks, _english, "You do not have the right to delete this task or these tasks");
            GetOrCreateLabel(noTasksFound, _english, "No task");
            GetOrCreateLabel(searchInTasksLabel, _english, "Search in tasks");
            GetOrCreateLabel(tooltipDeleteLabel, _english, "Delete");
        }

        /// <summary>
        /// Seeds the API's error and status messages. It requests nine items in one group, then
        /// gives each a French and an English label, eighteen label calls in total.
        /// </summary>
        private void APIMessages()
        {
            // The group name is taken from
            // Contracts.Constants.Globalization.TranslationsKeys.KeyedElementsGroups.APIMessages.
            // Code that reads the group by that constant stays in step with the name seeded here.
            var group = GetOrCreateGroup(Contracts.Constants.Globalization.TranslationsKeys.KeyedElementsGroups.APIMessages, "All Messages and labels used in the API", _keyedElementsType);

            // All nine items share the description "Non specified"; only their keys tell them
            // apart.
            var messageTitleUnauthorized = GetOrCreateItem(group, "unAuthorizedLabel", "Non specified");
            var messageUnauthorized = GetOrCreateItem(group, "unAuthorizedMessage", "Non specified");
            var messageUnableToFindUser = GetOrCreateItem(group, "unableToFindUser", "Non specified");
            var messageMissingSchedule = GetOrCreateItem(group, "missingSchedule", "Non specified");
            var messageMissingScheduleRights = GetOrCreateItem(group, "missingScheduleRights", "Non specified");
            // The local name is spelled messageInvlalidLoginPassword, while the key is
            // "invalidLoginOrPassword".
            var messageInvlalidLoginPassword = GetOrCreateItem(group, "invalidLoginOrPassword", "Non specified");
            var messageMissingScheduleTechnology = GetOrCreateItem(group, "missingScheduleTechnology", "Non specified");
            var messageMissingSchedules = GetOrCreateItem(group, "missingSchedules", "Non specified");
            var messageMissingSchedulesByRights = GetOrCreateItem(group, "missingSchedulesByRights", "Non specified");

            // French texts, one per item, in the same order as the items were requested.
            GetOrCreateLabel(messageTitleUnauthorized, _french, "Accès non autorisé");
            GetOrCreateLabel(messageUnauthorized, _french, "Vous n'êtes pas autorisé à accéder à ce point de terminaison d'API, essayez d'envoyer la demande avec le jeton d'authentification.");
            GetOrCreateLabel(messageUnableToFindUser, _french, "Nous n'avons pas pu trouver l'utilisateur par ses informations d'identification pour l'authentifier.");
            GetOrCreateLabel(messageMissingSchedule, _french, "La planification n'a pas été trouvée, veuillez renseigner un identifiant de planification valide.");
            GetOrCreateLabel(messageMissingScheduleRights, _french, "La planification a été trouvée mais vous ne disposez pas des droits nécessaires.");
            GetOrCreateLabel(messageInvlalidLoginPassword, _french, "Nom d'utilisateur ou mot de passe incorrect.");
            GetOrCreateLabel(messageMissingScheduleTechnology, _french, "Aucune technologie de connectivité n'a été trouvée.");
            GetOrCreateLabel(messageMissingSchedules, _french, "Aucune planification de connectivité n'a été trouvée.");
            GetOrCreateLabel(messageMissingSchedulesByRights, _french, "Aucune planification de connectivité n'a été trouvée par rapport à vos droits d'utilisateur.");

            // English texts for the same nine items. The last one ends with a trailing space,
            // which is kept in the stored value.
            GetOrCreateLabel(messageTitleUnauthorized, _english, "Unauthorized access.");
            GetOrCreateLabel(messageUnauthorized, _english, "You are not authorized to access this API endpoint, try to send the request with the authentication token.");
            GetOrCreateLabel(messageUnableToFindUser, _english, "We couldn't find the user by it's credential to authenticate.");
            GetOrCreateLabel(messageMissingSchedule, _english, "The schedule was not found, please enter a valid schedule ID.");
            GetOrCreateLabel(messageMissingScheduleRights, _english, "The schedule has been found, but you do not have the necessary rights.");
            GetOrCreateLabel(messageInvlalidLoginPassword, _english, "Invalid login or password.");
            GetOrCreateLabel(messageMissingScheduleTechnology, _english, "No connectivity technology was found.");
            GetOrCreateLabel(messageMissingSchedules, _english, "No connectivity schedule was found.");
            GetOrCreateLabel(messageMissingSchedulesByRights, _english, "No connectivity schedule was found in relation to your user rights. ");
        }

        #endregion Inner Execute
    }
}
