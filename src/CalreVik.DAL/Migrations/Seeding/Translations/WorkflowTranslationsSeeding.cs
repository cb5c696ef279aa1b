/*
 * Seeds the workflow translations: groups, items within them, and a French and an English label
 * for each item, all through the inherited GetOrCreateGroup, GetOrCreateItem and GetOrCreateLabel
 * helpers. InnerExecute calls Prepare first, then seven private helpers in a fixed sequence: two
 * for UI views, then five for result enums, validation errors and default names. Each helper
 * follows the same pattern: it creates one group with a dotted key and _keyedElementsType, creates
 * its items keyed inside that group, then sets one label per item for _french and one for
 * _english. The helpers share only the inherited members _french, _english and _keyedElementsType,
 * and none uses a value returned by another.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using System;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    /// <summary>
    /// Seeding pour les traductions du workflow
    /// </summary>
    public class WorkflowTranslationsSeeding : TranslationSeedingBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowTranslationsSeeding"/> class.
        /// </summary>
        /// <param name="contextProvider">The database context provider</param>
        /// <param name="domainsRepository">Domains repository</param>
        /// <param name="translationSeedingOperations">Translation seeding operations</param>
        public WorkflowTranslationsSeeding(CalreVikContextProvider contextProvider, IDomainsRecordRepository domainsRepository, ITranslationSeedingOperations translationSeedingOperations)
            : base(contextProvider, domainsRepository, translationSeedingOperations)
        {
        }

        #endregion // Constructors

        #region Properties

        /// <inheritdoc />
        public override int Priority => -4;

        #endregion // Properties

        #region Methods

        /// <inheritdoc />
        protected override void InnerExecute()
        {
            // Prepare runs before every helper below. Anything it sets up on the base is therefore
            // in place before the first group, item or label call reads _french, _english or
            // _keyedElementsType.
            Prepare();

            // UI
            UIAdministrationWorkflow();
            // UIOrganizationWorkflow works on the "UI.Organization.Workflow" group, which is apart
            // from the "UI.AdministrationWorkflow" group of the call above. It takes no value from
            // that call.
            UIOrganizationWorkflow();

            // Enum
            EnumWorkflowManagementResult();
            // WorkflowValidationErrors sits between the enum helpers although its group key is
            // "Enum.WorkflowValidationErrors". Like the helpers around it, it touches only its own
            // group and the shared language members.
            WorkflowValidationErrors();
            // The state result helper and the transition result helper both reuse the item key
            // "alreadyExist", which also appears in the workflow result group; the state helper
            // also reuses "assignedToMetadata". The keys stay apart because each GetOrCreateItem
            // call passes its own group record.
            EnumStateWorkflowManagementResult();
            EnumTransitionWorkflowManagementResult();
            // WorkflowDefaultValues runs last and adds the four default names for the initial and
            // final state and the initial and final transition under "Workflow.DefaultValues".
            WorkflowDefaultValues();
        }

        /// <summary>
        /// Translation for the workflow default values
        /// </summary>
        private void WorkflowDefaultValues()
        {
            // This single group holds all four default names, and it is created with the same
            // _keyedElementsType member that every other group in this class passes.
            TranslationGroupsRecord groupDefaultValues = GetOrCreateGroup("Workflow.DefaultValues", "Workflow default values", _keyedElementsType);
            // All four items pass the same item text, "Non specified", so only the key in the
            // second argument tells them apart. Keep the keys distinct when adding a name here.
            TranslationItemsRecord itemDefaultInitialState = GetOrCreateItem(groupDefaultValues, "defaultInitialStateName", "Non specified");
            TranslationItemsRecord itemDefaultFinalState = GetOrCreateItem(groupDefaultValues, "defaultFinalStateName", "Non specified");
            TranslationItemsRecord itemDefaultInitialTransition = GetOrCreateItem(groupDefaultValues, "defaultInitialTransitionName", "Non specified");
            TranslationItemsRecord itemDefaultFinalTransition = GetOrCreateItem(groupDefaultValues, "defaultFinalTransitionName", "Non specified");

            // Each label call ties one item to one language. The last argument is false here, as
            // it is in every label call in this class, so the labels are created the same way
            // throughout.
            GetOrCreateLabel(itemDefaultInitialState, _french, "Initial", false);
            // The final state gets "Validé" and the final transition "Valider". State and
            // transition names come from separate items, so changing one does not change the
            // other.
            GetOrCreateLabel(itemDefaultFinalState, _french, "Validé", false);
            GetOrCreateLabel(itemDefaultInitialTransition, _french, "Initialiser", false);
            GetOrCreateLabel(itemDefaultFinalTransition, _french, "Valider", false);

            // The English initial state text is "Initial", the same as the French one. It is still
            // a separate call, so each language holds its own label for the item.
            GetOrCreateLabel(itemDefaultInitialState, _english, "Initial", false);
            // The English block sets the same four items in the same order as the French block:
            // initial state, final state, initial transition, final transition.
            GetOrCreateLabel(itemDefaultFinalState, _english, "Validated", false);
            GetOrCreateLabel(itemDefaultInitialTransition, _english, "Initialize", false);
            GetOrCreateLabel(itemDefaultFinalTransition, _english, "Validation", false);
        }

        /// <summary>
        /// Traduction pour les erreurs de validation d'un workflow
        /// </summary>
        private void WorkflowValidationErrors()
        {
            // The group record is kept in a local named transitionAlreadyExistsGroup. All fifteen
            // validation error items below are created in it, not only the transitionAlreadyExists
            // item.
            TranslationGroupsRecord transitionAlreadyExistsGroup = GetOrCreateGroup("Enum.WorkflowValidationErrors", "Workflow errors", _keyedElementsType);

            // Most items here pass their key as both the second and the third argument, so their
            // item text reads the same as their key. The items are created in a different order
            // from the labels below, and that is harmless because each label call names its item.
            TranslationItemsRecord atLeastOneInitialTransition = GetOrCreateItem(transitionAlreadyExistsGroup, "atLeastOneInitialTransition", "atLeastOneInitialTransition");
            TranslationItemsRecord transitionAlreadyExistsItem = GetOrCreateItem(transitionAlreadyExistsGroup, "transitionAlreadyExists", "transitionAlreadyExists");
            TranslationItemsRecord onlyOneInitialTransition = GetOrCreateItem(transitionAlreadyExistsGroup, "onlyOneInitialTransition", "onlyOneInitialTransition");
            TranslationItemsRecord atLeastOneInitialState = GetOrCreateItem(transitionAlreadyExistsGroup, "atLeastOneInitialState", "atLeastOneInitialState");
            TranslationItemsRecord onlyOneInitialState = GetOrCreateItem(transitionAlreadyExistsGroup, "onlyOneInitialState", "onlyOneInitialState");
            TranslationItemsRecord initialTransitionMustArrivalInitialState = GetOrCreateItem(transitionAlreadyExistsGroup, "initialTransitionMustArrivalInitialState", "initialTransitionMustArrivalInitialState");
            TranslationItemsRecord atLeastOneFinalState = GetOrCreateItem(transitionAlreadyExistsGroup, "atLeastOneFinalState", "atLeastOneFinalState");
            TranslationItemsRecord arrivalStateNull = GetOrCreateItem(transitionAlreadyExistsGroup, "arrivalStateNull", "arrivalStateNull");
            TranslationItemsRecord incorrectArrivalState = GetOrCreateItem(transitionAlreadyExistsGroup, "incorrectArrivalState", "incorrectArrivalState");
            TranslationItemsRecord noPathFromStartToFinalState = GetOrCreateItem(transitionAlreadyExistsGroup, "noPathFromStartToFinalState", "noPathFromStartToFinalState");
            TranslationItemsRecord noPathFromAssignedStateToFinalState = GetOrCreateItem(transitionAlreadyExistsGroup, "noPathFromAssignedStateToFinalState", "noPathFromStartToFinalState");
            TranslationItemsRecord arrivalStateDifferentStartState = GetOrCreateItem(transitionAlreadyExistsGroup, "arrivalStateDifferentStartState", "arrivalStateDifferentStartState");
            TranslationItemsRecord expirationTransitionIncorrect = GetOrCreateItem(transitionAlreadyExistsGroup, "expirationTransitionIncorrect", "expirationTransitionIncorrect");
            TranslationItemsRecord initialStateCantBeFinalState = GetOrCreateItem(transitionAlreadyExistsGroup, "initialStateCantBeFinalState", "initialStateCantBeFinalState");
            // The key string passed here is "cannotDeleteDefaultTransition". The local variable
            // name holding the record plays no part in what is stored.
            TranslationItemsRecord cannotDeleteDefaultTtransition = GetOrCreateItem(transitionAlreadyExistsGroup, "cannotDeleteDefaultTransition", "cannotDeleteDefaultTransition");

            // French
            GetOrCreateLabel(transitionAlreadyExistsItem, _french, "Une transition existe déjà entre l'état '{0}' et l'état '{1}'", false);
            // The transitionAlreadyExists label above is the only text in this group with two
            // placeholders, {0} and {1}. For every item, the French and English texts keep the
            // same placeholder indices, so one argument list fits either language.
            GetOrCreateLabel(atLeastOneInitialTransition, _french, "Il doit y avoir au minimum une transition initiale dans le workflow", false);
            GetOrCreateLabel(onlyOneInitialTransition, _french, "Il ne peut y avoir qu'une transition initiale", false);
            GetOrCreateLabel(atLeastOneInitialState, _french, "Il doit y avoir au minimum un état initial dans le workflow", false);
            GetOrCreateLabel(onlyOneInitialState, _french, "Il ne peut y avoir plusieurs états initiaux", false);
            GetOrCreateLabel(initialTransitionMustArrivalInitialState, _french, "La transition initiale doit être affectée à l'état initial", false);
            GetOrCreateLabel(atLeastOneFinalState, _french, "Il doit y avoir au moins un état final", false);
            // This text and the ones for incorrectArrivalState, arrivalStateDifferentStartState
            // and cannotDeleteDefaultTransition put a transition name in {0}. The texts for
            // noPathFromAssignedStateToFinalState and expirationTransitionIncorrect put a state
            // name there.
            GetOrCreateLabel(arrivalStateNull, _french, "L'état d'arrivée de la transition '{0}' doit être renseigné", false);
            GetOrCreateLabel(incorrectArrivalState, _french, "La transition '{0}' n'a pas un état d'arrivée correct", false);
            // The two no-path items differ in placeholders: noPathFromStartToFinalState has none,
            // while noPathFromAssignedStateToFinalState takes the state name in {0}.
            GetOrCreateLabel(noPathFromStartToFinalState, _french, "Le workflow n'a aucun chemin vers un état final", false);
            GetOrCreateLabel(noPathFromAssignedStateToFinalState, _french, "L'état '{0}' assigné à une métadonnée n'a pas de chemin vers un état final", false);
            GetOrCreateLabel(arrivalStateDifferentStartState, _french, "L'état de départ de la transition '{0}' doit être différent de son état d'arrivée ", false);
            GetOrCreateLabel(expirationTransitionIncorrect, _french, "La transition d'expiration de l'état '{0}' ne correspond à aucune transition définie pour cet état", false);
            GetOrCreateLabel(initialStateCantBeFinalState, _french, "L'état initial ne peut pas être un état final", false);
            // This is the fifteenth French call, one per item created above. An item added to the
            // group needs a French call here and an English call below so that it has a label in
            // each language.
            GetOrCreateLabel(cannotDeleteDefaultTtransition, _french, "Impossible de supprimer la transition '{0} 'car elle est utilisée comme transition par défaut", false);

            // Default label
            GetOrCreateLabel(transitionAlreadyExistsItem, _english, "Transition already exists between state '{0}' and state '{1}'", false);
            // The English labels follow the French block item for item, in the same order, fifteen
            // calls in all, starting with transitionAlreadyExists on the line above.
            GetOrCreateLabel(atLeastOneInitialTransition, _english, "At least one initial transition in the workflow", false);
            GetOrCreateLabel(onlyOneInitialTransition, _english, "Need only one initial transition in the workflow", false);
            GetOrCreateLabel(atLeastOneInitialState, _english, "At least one initial state in the workflow", false);
            GetOrCreateLabel(onlyOneInitialState, _english, "Need only one initial state in the workflow", false);
            GetOrCreateLabel(initialTransitionMustArrivalInitialState, _english, "Initial transition must be associated with initial state", false);
            GetOrCreateLabel(atLeastOneFinalState, _english, "At least one final state", false);
            // In English, {0} sits in the same position of meaning as in French, the transition
            // name here. A caller passing one value gets a complete sentence in either language.
            GetOrCreateLabel(arrivalStateNull, _english, "Arrival state of transition '{0}' must be assigned", false);
            GetOrCreateLabel(incorrectArrivalState, _english, "The arrival state of transition '{0}' is incorrect", false);
            GetOrCreateLabel(noPathFromStartToFinalState, _english, "Workflow has no path to final state", false);
            GetOrCreateLabel(noPathFromAssignedStateToFinalState, _english, "State '{0}' assigned to a metadata has no path to final state", false);
            GetOrCreateLabel(arrivalStateDifferentStartState, _english, "Start state of transition '{0}' must be different from arrival state", false);
            GetOrCreateLabel(expirationTransitionIncorrect, _english, "Expiration transition of state '{0}' doesn't match any transition of state", false);
            GetOrCreateLabel(initialStateCantBeFinalState, _english, "Initial state can't be final state", false);
            // Like the French text, the English cannotDeleteDefaultTransition text takes the
            // transition name in {0}. It is the last label of the validation group.
            GetOrCreateLabel(cannotDeleteDefaultTtransition, _english, "Cannot delete transition '{0}' because it's a default transition", false);
        }

        /// <summary>
        /// Traduction pour les valeurs de l'enum du resultat de laction worflow
        /// </summary>
        private void EnumWorkflowManagementResult()
        {
            // Create the ui group
            TranslationGroupsRecord workflowManagementResultGroup = GetOrCreateGroup("Enum.EnumWorkflowManagementResult", "Translation for enum workflow management result", _keyedElementsType);

            // There are ten items. Add, update and delete each get a success key and an error key,
            // and then come alreadyExist, atLeastOneAffectationRequired, assignedToMetadata and
            // duplicateEventTriggersMetadataTypes.
            TranslationItemsRecord addworkflowSuccess = GetOrCreateItem(workflowManagementResultGroup, "addWorkflowSuccess", "Add workflow succeeded");
            TranslationItemsRecord addworkflowError = GetOrCreateItem(workflowManagementResultGroup, "addWorkflowError", "Add workflow error");
            TranslationItemsRecord updateworkflowSuccess = GetOrCreateItem(workflowManagementResultGroup, "updateWorkflowSuccess", "update workflow succeeded");
            TranslationItemsRecord updateworkflowError = GetOrCreateItem(workflowManagementResultGroup, "updateWorkflowError", "update workflow error");
            TranslationItemsRecord deleteworkflowSuccess = GetOrCreateItem(workflowManagementResultGroup, "deleteWorkflowSuccess", "delete workflow error");
            TranslationItemsRecord deleteworkflowError = GetOrCreateItem(workflowManagementResultGroup, "deleteWorkflowError", "delete workflow error");
            TranslationItemsRecord alreadyExist = GetOrCreateItem(workflowManagementResultGroup, "alreadyExist", "already exist");
            // The item text of atLeastOneAffectationRequired is the same sentence later set as its
            // English label. The French label below is a separate translation.
            TranslationItemsRecord atLeastOneAffectationRequired = GetOrCreateItem(workflowManagementResultGroup, "atLeastOneAffectationRequired", "At least one affectation of event triggers and metadatatype is required");
            TranslationItemsRecord assignedToMetadata = GetOrCreateItem(workflowManagementResultGroup, "assignedToMetadata", "Deletion not allowed : Workflow is assigned to metadata");
            // duplicateEventTriggersMetadataTypes is the only item in this group whose labels take
            // placeholders, four of them, {0} to {3}.
            TranslationItemsRecord duplicateEventTriggersMetadataTypes = GetOrCreateItem(workflowManagementResultGroup, "duplicateEventTriggersMetadataTypes", "Metadata types already existing for specified operation on event triggers ");

            // French
            GetOrCreateLabel(addworkflowSuccess, _french, "Le workflow a été ajouté avec succès", false);
            // The French labels run in the same order as the item creation above, ten calls, one
            // per item.
            GetOrCreateLabel(addworkflowError, _french, "Le workflow n'a pas pu être ajouté", false);
            GetOrCreateLabel(updateworkflowSuccess, _french, "Le workflow a été mis à jour avec succès", false);
            GetOrCreateLabel(updateworkflowError, _french, "Le workflow n'a pas pu être mis à jour", false);
            GetOrCreateLabel(deleteworkflowSuccess, _french, "Le workflow a été supprimé avec succès", false);
            GetOrCreateLabel(deleteworkflowError, _french, "Le workflow n'a pas pu être supprimé", false);
            GetOrCreateLabel(alreadyExist, _french, "Un workflow portant ce nom existe déjà", false);
            GetOrCreateLabel(atLeastOneAffectationRequired, _french, "Au moins une affectation d'évènement déclencheur avec un type de métadonnée est nécessaire", false);
            GetOrCreateLabel(assignedToMetadata, _french, "Impossible de supprimer le workflow car il est affecté à une métadonnée", false);
            // The four placeholders fill in this order: {0} metadata type, {1} event trigger, {2}
            // operation type, {3} workflow. The English text below keeps that order, so one set of
            // arguments reads correctly in both languages.
            GetOrCreateLabel(duplicateEventTriggersMetadataTypes, _french, "Le type de métadonnée '{0}' est déjà affecté au déclencheur '{1}' pour les opérations de type '{2}' dans le workflow '{3}'. Celui ci n'a pas été pris en compte.", false);


            // Default
            GetOrCreateLabel(addworkflowSuccess, _english, "The workflow has been created successfully", false);
            // The English labels mirror the French block call for call. None of the first nine
            // texts has a placeholder.
            GetOrCreateLabel(addworkflowError, _english, "The workflow could not be created", false);
            GetOrCreateLabel(updateworkflowSuccess, _english, "The workflow has been update successfully", false);
            GetOrCreateLabel(updateworkflowError, _english, "The workflow could not be updated", false);
            GetOrCreateLabel(deleteworkflowSuccess, _english, "The workflow has been deleted successfully", false);
            GetOrCreateLabel(deleteworkflowError, _english, "he workflow could not be deleted", false);
            GetOrCreateLabel(alreadyExist, _english, "A workflow already exists with this name", false);
            GetOrCreateLabel(atLeastOneAffectationRequired, _english, "At least one affectation of event triggers and metadatatype is required", false);
            GetOrCreateLabel(assignedToMetadata, _english, "Deletion not allowed because the workflow is assigned to metadata", false);
            // The English text uses {0} to {3} for the same metadata type, trigger, operations and
            // workflow as the French text above. Reordering the indices in only one language would
            // swap values in that language alone.
            GetOrCreateLabel(duplicateEventTriggersMetadataTypes, _english, "Metadata type '{0}' is already assigned to event trigger '{1}' for operation(s) '{2}' in the workflow '{3}'. This one was not taken into account.", false);
        }

        /// <summary>
        /// Traduction pour les valeurs de l'enum du resultat de laction state worflow
        /// </summary>
        private void EnumStateWorkflowManagementResult()
        {
            // Create the ui group
            TranslationGroupsRecord workflowStateManagementResultGroup = GetOrCreateGroup("Enum.EnumStateWorkflowManagementResult", "Translation for enum state workflow management result", _keyedElementsType);

            // There are eight items. The add, update and delete success and error keys repeat the
            // workflow group's pattern with State in the name, followed by alreadyExist and
            // assignedToMetadata.
            TranslationItemsRecord addStateSuccess = GetOrCreateItem(workflowStateManagementResultGroup, "addStateSuccess", "Add State succeeded");
            TranslationItemsRecord addStateError = GetOrCreateItem(workflowStateManagementResultGroup, "addStateError", "Add State error");
            TranslationItemsRecord updateStateSuccess = GetOrCreateItem(workflowStateManagementResultGroup, "updateStateSuccess", "update State succeeded");
            TranslationItemsRecord updateStateError = GetOrCreateItem(workflowStateManagementResultGroup, "updateStateError", "update State error");
            TranslationItemsRecord deleteStateSuccess = GetOrCreateItem(workflowStateManagementResultGroup, "deleteStateSuccess", "delete State error");
            TranslationItemsRecord deleteStateError = GetOrCreateItem(workflowStateManagementResultGroup, "deleteStateError", "delete State error");
            // This "alreadyExist" key is also used in the workflow and transition result groups.
            // Passing workflowStateManagementResultGroup keeps this item under the state group.
            TranslationItemsRecord alreadyExist = GetOrCreateItem(workflowStateManagementResultGroup, "alreadyExist", "already exist");
            // This "assignedToMetadata" key is also used in the workflow result group. The state
            // version speaks of a metadata instance in both of its labels below.
            TranslationItemsRecord assignedToMetadata = GetOrCreateItem(workflowStateManagementResultGroup, "assignedToMetadata", "Deletion not allowed: state is assigned to metadata");


            // French
            GetOrCreateLabel(addStateSuccess, _french, "L'état a été ajouté avec succès", false);
            // The French state labels run in item creation order, eight calls, and none of them
            // contains a placeholder.
            GetOrCreateLabel(addStateError, _french, "L'état n'a pas pu être ajouté", false);
            GetOrCreateLabel(updateStateSuccess, _french, "L'état a été mis à jour avec succès", false);
            GetOrCreateLabel(updateStateError, _french, "L'état n'a pas pu être mis à jour", false);
            GetOrCreateLabel(deleteStateSuccess, _french, "L'état a été supprimé avec succès", false);
            GetOrCreateLabel(deleteStateError, _french, "L'état n'a pas pu être supprimé", false);
            GetOrCreateLabel(alreadyExist, _french, "Un état portant ce nom existe déjà", false);
            // This is the last French label of the state group. The English block below repeats
            // the same eight items in the same order.
            GetOrCreateLabel(assignedToMetadata, _french, "Suppression de l'état impossible car il est affecté à une instance de métadonnée", false);


            // Default
            GetOrCreateLabel(addStateSuccess, _english, "The state has been created successfully", false);
            // The English labels start with addStateSuccess on the line above and cover the same
            // eight items as the French block.
            GetOrCreateLabel(addStateError, _english, "The state could not be created", false);
            GetOrCreateLabel(updateStateSuccess, _english, "The state has been updated successfully", false);
            GetOrCreateLabel(updateStateError, _english, "The state could not be updated", false);
            GetOrCreateLabel(deleteStateSuccess, _english, "The state has been deleted successfully", false);
            GetOrCreateLabel(deleteStateError, _english, "he State could not be deleted", false);
            GetOrCreateLabel(alreadyExist, _english, "A state already exists with this name", false);
            // The English assignedToMetadata text, like the French one, refers to a metadata
            // instance rather than to metadata in general.
            GetOrCreateLabel(assignedToMetadata, _english, "Deletion not allowed because state is assigned to a metadata instance", false);
        }

        /// <summary>
        /// Traduction pour les valeurs de l'enum du resultat de laction transition worflow
        /// </summary>
        private void EnumTransitionWorkflowManagementResult()
        {
            // Create the ui group
            TranslationGroupsRecord workflowTransitionManagementResultGroup = GetOrCreateGroup("Enum.EnumTransitionWorkflowManagementResult", "Translation for enum transition workflow management result", _keyedElementsType);

            // There are seven items, the same pattern as the state group but without
            // assignedToMetadata.
            TranslationItemsRecord addTransitionSuccess = GetOrCreateItem(workflowTransitionManagementResultGroup, "addTransitionSuccess", "Add Transition succeeded");
            TranslationItemsRecord addTransitionError = GetOrCreateItem(workflowTransitionManagementResultGroup, "addTransitionError", "Add Transition error");
            TranslationItemsRecord updateTransitionSuccess = GetOrCreateItem(workflowTransitionManagementResultGroup, "updateTransitionSuccess", "update Transition succeeded");
            TranslationItemsRecord updateTransitionError = GetOrCreateItem(workflowTransitionManagementResultGroup, "updateTransitionError", "update Transition error");
            TranslationItemsRecord deleteTransitionSuccess = GetOrCreateItem(workflowTransitionManagementResultGroup, "deleteTransitionSuccess", "delete Transition error");
            TranslationItemsRecord deleteTransitionError = GetOrCreateItem(workflowTransitionManagementResultGroup, "deleteTransitionError", "delete Transition error");
            // This is the third use of the "alreadyExist" key in this class. It is bound here to
            // workflowTransitionManagementResultGroup.
            TranslationItemsRecord alreadyExist = GetOrCreateItem(workflowTransitionManagementResultGroup, "alreadyExist", "already Exist");

            // French
            GetOrCreateLabel(addTransitionSuccess, _french, "La transition a été ajoutée avec succès", false);
            // The French transition labels run in creation order, seven calls, with no
            // placeholders.
            GetOrCreateLabel(addTransitionError, _french, "La transition n'a pas pu être ajoutée", false);
            GetOrCreateLabel(updateTransitionSuccess, _french, "La transition a été mise à jour avec succès", false);
            GetOrCreateLabel(updateTransitionError, _french, "La transition n'a pas pu être mise à jour", false);
            GetOrCreateLabel(deleteTransitionSuccess, _french, "La transition a été supprimée avec succès", false);
            GetOrCreateLabel(deleteTransitionError, _french, "La transition n'a pas pu être supprimée", false);
            GetOrCreateLabel(alreadyExist, _french, "Une transition portant ce nom existe déjà", false);


            // Default
            GetOrCreateLabel(addTransitionSuccess, _english, "The transition has been created successfully", false);
            // The English transition labels mirror the French block, seven calls in the same
            // order, starting with addTransitionSuccess on the line above.
            GetOrCreateLabel(addTransitionError, _english, "The transition could not be created", false);
            GetOrCreateLabel(updateTransitionSuccess, _english, "The transition has been updated successfully", false);
            GetOrCreateLabel(updateTransitionError, _english, "The transition could not be updated", false);
            GetOrCreateLabel(deleteTransitionSuccess, _english, "The transition has been deleted successfully", false);
            GetOrCreateLabel(deleteTransitionError, _english, "The Transition could not be deleted", false);
            // This is the last label of the transition group. Each of the seven items now has one
            // French and one English label.
            GetOrCreateLabel(alreadyExist, _english, "A transition already exists with this name", false);
        }

        /// <summary>
        /// Traduction pour les valeurs des vues de l'administration des workflows
        /// </summary>
        private void UIAdministrationWorkflow()
        {
            // Create the ui group
            TranslationGroupsRecord uiAdministrationWorkflowGroup = GetOrCreateGroup("UI.AdministrationWorkflow", "UI workflow area administration", _keyedElementsType);

            // There are nineteen items in three runs. Several local names differ from the key they
            // pass: labelTransitionAutomatic passes "labelStateTransitionAutomatic",
            // defaultTrigger passes "labelWorkflowDefaultTransition" and
            // headerGridransitionStateEnd passes "headerGridTransitionStateEnd". Search by key
            // string, not by variable name.
            TranslationItemsRecord titleNewWorkflow = GetOrCreateItem(uiAdministrationWorkflowGroup, "titleNewWorkflow", "title New Workflow");
            TranslationItemsRecord deleteMetadataTypeMessageDialog = GetOrCreateItem(uiAdministrationWorkflowGroup, "deleteMetadataTypeMessageDialog", "delete Metadata Type  Message Dialog");
            TranslationItemsRecord deleteWorkflowDialog = GetOrCreateItem(uiAdministrationWorkflowGroup, "deleteWorkflowDialog", "delete workflow Message Dialog");
            TranslationItemsRecord deleteStateMessageDialog = GetOrCreateItem(uiAdministrationWorkflowGroup, "deleteStateMessageDialog", "delete states Message Dialog");
            TranslationItemsRecord deleteTransitionMessageDialog = GetOrCreateItem(uiAdministrationWorkflowGroup, "deleteTransitionMessageDialog", "delete transition Message Dialog");
            TranslationItemsRecord titleNewTransition = GetOrCreateItem(uiAdministrationWorkflowGroup, "titleNewTransition", "title new transition");
            TranslationItemsRecord labelTransitionAutomatic = GetOrCreateItem(uiAdministrationWorkflowGroup, "labelStateTransitionAutomatic", "label state transition automatic");
            // The item text for this key is a full sentence. Most other items in this group pass a
            // spaced-out form of their key as text.
            TranslationItemsRecord defaultTrigger = GetOrCreateItem(uiAdministrationWorkflowGroup, "labelWorkflowDefaultTransition", "Default transition to execute when applying workflow");
            TranslationItemsRecord labelStateChooseColor = GetOrCreateItem(uiAdministrationWorkflowGroup, "labelStateChooseColor", "label State Choose Color");
            TranslationItemsRecord isInitialState = GetOrCreateItem(uiAdministrationWorkflowGroup, "isInitialState", "Is state is initial state of workflow");
            TranslationItemsRecord isFinalState = GetOrCreateItem(uiAdministrationWorkflowGroup, "isFinalState", "Is state is final state of workflow");
            TranslationItemsRecord enabledWorkflow = GetOrCreateItem(uiAdministrationWorkflowGroup, "enabledWorkflow", "enabled workflow");
            TranslationItemsRecord deleteRoleMessageDialog = GetOrCreateItem(uiAdministrationWorkflowGroup, "deleteRoleMessageDialog", "Delete role message dialog");
            TranslationItemsRecord startState = GetOrCreateItem(uiAdministrationWorkflowGroup, "startState", "startState");
            // The key is "arrivalState" but the item text passed is "stateEnd". The labels set
            // below for this item are "Arrivée" and "Arrival".
            TranslationItemsRecord arrivalState = GetOrCreateItem(uiAdministrationWorkflowGroup, "arrivalState", "stateEnd");

            TranslationItemsRecord titleAction = GetOrCreateItem(uiAdministrationWorkflowGroup, "titleAction", "title Action");
            // The labelDaysBeforeExpiration item is labelled below as a number of days before
            // transition in both languages.
            TranslationItemsRecord labelDaysBeforeExpiration = GetOrCreateItem(uiAdministrationWorkflowGroup, "labelDaysBeforeExpiration", "label days before expiration");

            TranslationItemsRecord headerGridTransitionStateBegin = GetOrCreateItem(uiAdministrationWorkflowGroup, "headerGridTransitionStateBegin", "header grid transition state begin");
            // The two grid header items label the start and arrival state columns of a transition
            // grid, "Etat de départ" and "Etat d'arrivée" in French.
            TranslationItemsRecord headerGridransitionStateEnd = GetOrCreateItem(uiAdministrationWorkflowGroup, "headerGridTransitionStateEnd", "header grid transition state end");

            // French
            GetOrCreateLabel(titleNewWorkflow, _french, "Nouveau workflow", false);
            // The French labels are set in a different order from item creation: the dialogs and
            // titleAction come first. Order within a block does not decide which item gets which
            // text, because each call names its item.
            GetOrCreateLabel(deleteMetadataTypeMessageDialog, _french, "Voulez-vous vraiment supprimer le type de métadonnées ?", false);
            GetOrCreateLabel(deleteWorkflowDialog, _french, "Voulez-vous vraiment supprimer le workflow ?", false);
            GetOrCreateLabel(deleteStateMessageDialog, _french, "Voulez-vous vraiment supprimer l'état ?", false);
            GetOrCreateLabel(deleteTransitionMessageDialog, _french, "Voulez-vous vraiment supprimer la transition ?", false);
            GetOrCreateLabel(titleAction, _french, "Actions", false);
            GetOrCreateLabel(deleteRoleMessageDialog, _french, "Voulez-vous vraiment supprimer les rôles ?", false);
            // startState and arrivalState get short texts, "Départ" and "Arrivée". The grid header
            // items further down get longer ones for the same ideas.
            GetOrCreateLabel(startState, _french, "Départ", false);
            GetOrCreateLabel(arrivalState, _french, "Arrivée", false);

            GetOrCreateLabel(titleNewTransition, _french, "Nouvelle transition", false);
            GetOrCreateLabel(labelTransitionAutomatic, _french, "Activation d'une transition automatique", false);
            GetOrCreateLabel(defaultTrigger, _french, "Transition à exécuter par défaut", false);
            GetOrCreateLabel(labelStateChooseColor, _french, "Couleur de l'état", false);
            // The French text here speaks of a number of days before a transition, although the
            // key mentions expiration.
            GetOrCreateLabel(labelDaysBeforeExpiration, _french, "Nombre de jours avant transition", false);
            GetOrCreateLabel(isInitialState, _french, "Etat initial du workflow", false);
            GetOrCreateLabel(isFinalState, _french, "Etat final du workflow", false);
            GetOrCreateLabel(headerGridTransitionStateBegin, _french, "Etat de départ", false);
            GetOrCreateLabel(headerGridransitionStateEnd, _french, "Etat d'arrivée", false);
            // enabledWorkflow is labelled last in each language, which closes the nineteen French
            // calls.
            GetOrCreateLabel(enabledWorkflow, _french, "Activé", false);

            // The English labels mirror the French block call for call, in the same order,
            // nineteen calls.
            GetOrCreateLabel(titleNewWorkflow, _english, "New workflow", false);
            GetOrCreateLabel(deleteMetadataTypeMessageDialog, _english, "Are you sure you want to delete the type of metadata?", false);
            GetOrCreateLabel(deleteWorkflowDialog, _english, "Are you sure you want to delete the workflow?", false);
            GetOrCreateLabel(deleteStateMessageDialog, _english, "Are you sure you want to delete the report?", false);
            GetOrCreateLabel(deleteTransitionMessageDialog, _english, "Are you sure you want to delete the transition?", false);
            // titleAction gets the same text, "Actions", in both languages, and is still set once
            // per language.
            GetOrCreateLabel(titleAction, _english, "Actions", false);
            GetOrCreateLabel(deleteRoleMessageDialog, _english, "Are you sure you want to delete roles?", false);
            GetOrCreateLabel(startState, _english, "Start", false);
            GetOrCreateLabel(arrivalState, _english, "Arrival", false);

            GetOrCreateLabel(titleNewTransition, _english, "New transition", false);
            GetOrCreateLabel(labelTransitionAutomatic, _english, "Activate automatic transition", false);
            GetOrCreateLabel(defaultTrigger, _english, "Default transition to execute", false);
            GetOrCreateLabel(labelStateChooseColor, _english, "Color of state", false);
            // The English text for labelDaysBeforeExpiration ends with a question mark, which the
            // French text does not.
            GetOrCreateLabel(labelDaysBeforeExpiration, _english, "Number of days before transition?", false);
            GetOrCreateLabel(isInitialState, _english, "Initial state of workflow", false);
            GetOrCreateLabel(isFinalState, _english, "Final state of workflow", false);
            GetOrCreateLabel(headerGridTransitionStateBegin, _english, "Starting state", false);
            GetOrCreateLabel(headerGridransitionStateEnd, _english, "Arrival state", false);
            // This closes the nineteen English calls. Every item created in this group now has one
            // label per language.
            GetOrCreateLabel(enabledWorkflow, _english, "Enabled", false);
        }

        /// <summary>
        /// Traduction pour les valeurs des vues de l'organizaiton workflow
        /// </summary>
        private void UIOrganizationWorkflow()
        {
            // Create the ui group
            TranslationGroupsRecord uiOrganisationWorkflowGroup = GetOrCreateGroup("UI.Organization.Workflow", "Ui organisation workflow", _keyedElementsType);

            // The four headerGrid items are held in locals named state, metadataType, metadataName
            // and transition. The key for metadataName is "headerGridMetadataInstance", not a name
            // key.
            TranslationItemsRecord state = GetOrCreateItem(uiOrganisationWorkflowGroup, "headerGridState", "header grid state");
            TranslationItemsRecord metadataType = GetOrCreateItem(uiOrganisationWorkflowGroup, "headerGridMetadataType", "header grid metadataType");
            TranslationItemsRecord metadataName = GetOrCreateItem(uiOrganisationWorkflowGroup, "headerGridMetadataInstance", "header grid metadata Instance");
            TranslationItemsRecord transition = GetOrCreateItem(uiOrganisationWorkflowGroup, "headerGridTransition", "header grid transition");
            // The change transition success and error items are labelled below with texts ending
            // in a colon, to introduce a list of metadata instances.
            TranslationItemsRecord changeTransitionInstanceSuccess = GetOrCreateItem(uiOrganisationWorkflowGroup, "changeTransitionInstanceSuccess", "change transition instance success");
            TranslationItemsRecord changeTransitionInstanceError = GetOrCreateItem(uiOrganisationWorkflowGroup, "changeTransitionInstanceError", "change transition instance error");
            TranslationItemsRecord transitionNoExist = GetOrCreateItem(uiOrganisationWorkflowGroup, "transitionNoExist", "transition no exist");
            TranslationItemsRecord noMetadataInstance = GetOrCreateItem(uiOrganisationWorkflowGroup, "noMetadataInstance", "no Metadata Instance");

            // There are eleven items in this group in all. The last three cover the change
            // transition button and the two filters, by type and by workflow.
            TranslationItemsRecord buttonChangeTransition = GetOrCreateItem(uiOrganisationWorkflowGroup, "buttonChangeTransition", "label buutton change transition");
            TranslationItemsRecord labelFilterType = GetOrCreateItem(uiOrganisationWorkflowGroup, "labelFilterType", "label filter type");
            TranslationItemsRecord labelFilterWorkflow = GetOrCreateItem(uiOrganisationWorkflowGroup, "labelFilterWorkflow", "label filter workflow");

            // French
            GetOrCreateLabel(state, _french, "État", false);
            // The French labels run grid headers first, then messages, button and filters: eleven
            // calls, one per item.
            GetOrCreateLabel(metadataType, _french, "Types de métadonnée", false);
            GetOrCreateLabel(metadataName, _french, "Nom", false);
            GetOrCreateLabel(transition, _french, "Transition", false);
            GetOrCreateLabel(noMetadataInstance, _french, "Aucune métadonnée disponible", false);

            // The success and error texts both end with "suivantes:", so whatever follows them
            // reads as the list of instances the transition was or was not run on.
            GetOrCreateLabel(changeTransitionInstanceSuccess, _french, "La transition a bien été exécutée pour les instances de métadonnées suivantes:", false);
            GetOrCreateLabel(changeTransitionInstanceError, _french, "La transition n'a pas pû être exécutée pour les instances de métadonnées suivantes:", false);
            GetOrCreateLabel(transitionNoExist, _french, "La transition demandée n'existe pas.", false);
            GetOrCreateLabel(buttonChangeTransition, _french, "Changer de transition", false);
            GetOrCreateLabel(labelFilterType, _french, "Filtrer par type", false);
            GetOrCreateLabel(labelFilterWorkflow, _french, "Filtrer par workflow", false);


            // Default
            GetOrCreateLabel(state, _english, "State", false);
            GetOrCreateLabel(metadataType, _english, "Metadata Type", false);
            // The English label of the metadata instance header is "Main label", while the French
            // one is "Nom". The two languages word this column differently.
            GetOrCreateLabel(metadataName, _english, "Main label", false);
            GetOrCreateLabel(transition, _english, "Transition", false);
            GetOrCreateLabel(noMetadataInstance, _english, "No Metadata Instance", false);

            // The English success text ends with a space after the colon. The English error text
            // and both French texts end right at the colon.
            GetOrCreateLabel(changeTransitionInstanceSuccess, _english, "Transition successfully completed for the following metadata instances: ", false);
            GetOrCreateLabel(changeTransitionInstanceError, _english, "the transition could not be run for the following metadata instances:", false);
            GetOrCreateLabel(transitionNoExist, _english, "The transition does not exist.", false);
            GetOrCreateLabel(buttonChangeTransition, _english, "Transition change", false);
            GetOrCreateLabel(labelFilterType, _english, "Filter by type", false);
            // This is the last label call in the class. The organization group ends with eleven
            // French and eleven English labels, one per item.
            GetOrCreateLabel(labelFilterWorkflow, _english, "Filter by workflow", false);
        }

        #endregion // Methods
    }
}
