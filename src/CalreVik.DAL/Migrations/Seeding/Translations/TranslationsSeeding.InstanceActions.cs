/*
 * Seeds the localized user-interface texts for five message groups: metadata instance actions,
 * association instance actions, translation updates, elapsed-time formatting and the comments
 * view. Every method follows the same three-step order. It first obtains a group handle from
 * GetOrCreateGroup, with a name, a description and _keyedElementsType. It then passes that handle
 * to GetOrCreateItem once per key, and finally calls GetOrCreateLabel on each item handle, once
 * with _french and once with _english. The item handles are local variables, so a key added
 * without a GetOrCreateLabel call for each language gets fewer than two labels.
 */
namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Registers the result and dialog texts for metadata instances. The group is fetched first
        /// because every GetOrCreateItem call needs its handle, and every label call needs an item
        /// handle, so the three blocks cannot be reordered.
        /// </summary>
        public void UIAdvancedModuleMetadataAction()
        {
            // The first argument is the group name that callers look texts up by; the second is
            // only a description. Changing the name string gives the texts a different group, not
            // a renamed one.
            var group = GetOrCreateGroup("UI.AdvancedModule.MetadataInstanceAction", "metadata instance registration result messages", _keyedElementsType);

            // The second argument is the key stored under the group and the third is a
            // description. The key string, not the local variable name, is what reaches
            // GetOrCreateItem, so renaming a variable is harmless while editing a key string is
            // not.
            var addSuccess = GetOrCreateItem(group, "addSuccess", "add success");
            var addError = GetOrCreateItem(group, "addError", "add error");
            var alreadyExist = GetOrCreateItem(group, "alreadyExist", "already exist");
            var updateSuccess = GetOrCreateItem(group, "updateSuccess", "update success");
            var updateError = GetOrCreateItem(group, "updateError", "update error");
            var deleteSuccess = GetOrCreateItem(group, "deleteSuccess", "delete success");
            var deleteError = GetOrCreateItem(group, "deleteError", "delete error");
            var restoreSuccess = GetOrCreateItem(group, "restoreSuccess", "Result message for restore metadata success");
            var restoreError = GetOrCreateItem(group, "restoreError", "Result message for restore metadata error");
            // restoreGlobalError gets the same French and English text as restoreError below, so a
            // caller that picks either key shows the same message.
            var restoreGlobalError = GetOrCreateItem(group, "restoreGlobalError", "Result message for restore metadata global error");
            // transferSuccess and notTransferableListError carry a {0} placeholder in both
            // languages. For example, a domain name "Sales" fills transferSuccess as "Domain
            // metadata has been transferred to the Sales domain".
            var transferSuccess = GetOrCreateItem(group, "transferSuccess", "transfer success");
            var transferError = GetOrCreateItem(group, "transferError", "transfer error");
            var notTransferableListError = GetOrCreateItem(group, "notTransferableListError", "list of transfer error");
            var deleteListSuccess = GetOrCreateItem(group, "deleteListSuccess", "delete metadata list success");
            var deleteListError = GetOrCreateItem(group, "deleteListError", "delete metadat list error");
            var noMetadataToTransfer = GetOrCreateItem(group, "noMetadataToTransfer", "no metadata to transfer");
            var noMetadataToDelete = GetOrCreateItem(group, "noMetadataToDelete", "no metadata to delete");
            var errorFieldIsRequired = GetOrCreateItem(group, "errorFieldIsRequired", "error field is required");
            var contentConfirmDeleteMetadataInstance = GetOrCreateItem(group, "contentConfirmDeleteMetadataInstance", "content confirm delete metadata instance");
            // The plural confirmation key gets a distinct French text, "la ou les métadonnée(s)",
            // while its English text matches the singular key word for word.
            var contentConfirmDeleteMetadataInstances = GetOrCreateItem(group, "contentConfirmDeleteMetadataInstances", "content dialg confirm delete metadata instance(s)");
            // These two labels read as the choices of a delete confirmation: removing only the
            // instance or the instance together with its descendants.
            var confirmDeleteOnlyMetadata = GetOrCreateItem(group, "confirmDeleteOnlyMetadata", "Label for delete only metadata instance");
            var confirmDeleteMetadataAndDescendants = GetOrCreateItem(group, "confirmDeleteMetadataAndDescendants", "Label for delete metadata instance with descendant");
            var contentConfirmDeleteAssos = GetOrCreateItem(group, "contentConfirmDeleteAssociation", "content dialg confirm delete association instance(s)");
            var contentConfirmDeleteAssosPlurial = GetOrCreateItem(group, "contentConfirmDeleteAssociations", "content dialg confirm delete association instance(s)");

            // Several local names here differ from their keys: noAvailableParentField is stored as
            // "noAvailableField", noAvailableParent as "noParentFound" and the item two lines
            // below as "error". Code reading these texts must use the key strings.
            var noAvailableParentField = GetOrCreateItem(group, "noAvailableField", "Message no parent field available");
            var noAvailableParent = GetOrCreateItem(group, "noParentFound", "Message no metadata type parent found");
            // Stored as a single word ("par" and "by"), so a caller has to put the surrounding
            // text and spacing around it.
            var metadataInstanceCreateOrUpdateBy = GetOrCreateItem(group, "metadataInstanceCreateOrUpdateBy", "metadata instance create or updateBy");
            // The key is the bare word "error", unique only within this group's handle.
            var errorCreateOrUpdateMetadataInstance = GetOrCreateItem(group, "error", "metadata instance create or update in error");
            var valuesListsSearchNotFoundMessage = GetOrCreateItem(group, "valuesListsSearchNotFoundMessage", "Values lists search not found message");
            var valuesListsSearchAddMessage = GetOrCreateItem(group, "valuesListsSearchAddMessage", "Values lists search add message");
            var valuesListsSearchAddButtonLabel = GetOrCreateItem(group, "valuesListsSearchAddButtonLabel", "Values lists search add button label");
            // The checkbox and name labels below serve duplication. nameDuplicateLabel uses {0}
            // for the source name: "Report" becomes "Report - copie" in French and "Report - copy"
            // in English.
            var cbDuplicateAssociationLabel = GetOrCreateItem(group, "cbDuplicateAssociationLabel", "Checkbox label to duplicate association from origin");
            var nameDuplicateLabel = GetOrCreateItem(group, "nameDuplicateLabel", "Name metadata duplicate");

            // The French block labels every item created above, in the same order, using the
            // handles returned by GetOrCreateItem.
            GetOrCreateLabel(addSuccess, _french, "La métadonnée suivante a été ajoutée");
            GetOrCreateLabel(addError, _french, "La métadonnée n'a pas pu être ajoutée");
            GetOrCreateLabel(alreadyExist, _french, "La métadonnée suivante existe déjà");
            GetOrCreateLabel(updateSuccess, _french, "La métadonnée suivante a été mise à jour");
            GetOrCreateLabel(updateError, _french, "La métadonnée suivante n'a pas pu être mise à jour");
            GetOrCreateLabel(deleteSuccess, _french, "La métadonnée suivante a été supprimée");
            GetOrCreateLabel(deleteError, _french, "La métadonnée suivante n'a pas pu être supprimée");
            GetOrCreateLabel(restoreSuccess, _french, "Les métadonnées sont en cours de restauration");
            GetOrCreateLabel(restoreError, _french, "Une erreur est survenue lors de la restauration des métadonnées");
            GetOrCreateLabel(restoreGlobalError, _french, "Une erreur est survenue lors de la restauration des métadonnées");
            // {0} is a composite-format slot; the English text for this key has the same single
            // slot, so one argument fills either language.
            GetOrCreateLabel(transferSuccess, _french, "Les métadonnées du domaine ont été transférées dans le domaine {0}");
            GetOrCreateLabel(transferError, _french, "Une erreur est survenue lors du transfert des métadonnées du domaine");
            GetOrCreateLabel(notTransferableListError, _french, "Les métadonnées suivantes ne sont pas transférables : {0}");
            GetOrCreateLabel(deleteListSuccess, _french, "Les métadonnées du domaine ont été supprimées");
            GetOrCreateLabel(deleteListError, _french, "Une erreur est survenue lors de la suppression des métadonnées du domaine");
            GetOrCreateLabel(noMetadataToTransfer, _french, "Aucune métadonnée à transférer");
            GetOrCreateLabel(noMetadataToDelete, _french, "Aucune métadonnée à supprimer");
            // The field name goes in {0}. For "Title" this gives "Le champ Title est obligatoire",
            // and the English label gives "The field Title is mandatory".
            GetOrCreateLabel(errorFieldIsRequired, _french, "Le champ {0} est obligatoire");
            GetOrCreateLabel(contentConfirmDeleteMetadataInstance, _french, "Voulez-vous vraiment supprimer la métadonnée ?");
            GetOrCreateLabel(contentConfirmDeleteMetadataInstances, _french, "Voulez-vous vraiment supprimer la ou les métadonnée(s) ?");
            GetOrCreateLabel(confirmDeleteOnlyMetadata, _french, "Métadonnée uniquement");
            GetOrCreateLabel(confirmDeleteMetadataAndDescendants, _french, "Métadonnée et ses descendants");
            GetOrCreateLabel(contentConfirmDeleteAssos, _french, "Voulez-vous vraiment supprimer la association ?");
            GetOrCreateLabel(contentConfirmDeleteAssosPlurial, _french, "Voulez-vous vraiment supprimer la ou les association(s) ?");
            GetOrCreateLabel(noAvailableParentField, _french, "Aucun champ parent disponible");
            GetOrCreateLabel(noAvailableParent, _french, "Aucun type de métadonnée parent trouvé");
            GetOrCreateLabel(metadataInstanceCreateOrUpdateBy, _french, "par");
            GetOrCreateLabel(errorCreateOrUpdateMetadataInstance, _french, "La création ou la mise à jour de la métadonnée ne peut pas être effectuée en raison d'une erreur");
            // {0} receives the searched value. For "Blue" this gives "Valeur Blue non trouvée."
            // The next two labels follow it as the prompt and the button text.
            GetOrCreateLabel(valuesListsSearchNotFoundMessage, _french, "Valeur {0} non trouvée.");
            GetOrCreateLabel(valuesListsSearchAddMessage, _french, "Voulez-vous l'ajouter dans la liste ?");
            GetOrCreateLabel(valuesListsSearchAddButtonLabel, _french, "Ajouter la valeur");
            GetOrCreateLabel(cbDuplicateAssociationLabel, _french, "Dupliquer les associations");
            GetOrCreateLabel(nameDuplicateLabel, _french, "{0} - copie");

            // The English block labels the same handles as the French block, so each key here ends
            // with one French and one English label.
            GetOrCreateLabel(addSuccess, _english, "The metadata has been added");
            GetOrCreateLabel(addError, _english, "The metadata could not be added");
            GetOrCreateLabel(alreadyExist, _english, "The metadata already exists");
            // The English texts from updateSuccess to deleteError end with ": ", while their
            // French counterparts and the English add texts do not, so any text a caller appends
            // follows the colon directly only in English.
            GetOrCreateLabel(updateSuccess, _english, "The metadata has been updated: ");
            GetOrCreateLabel(updateError, _english, "The metadata could not be updated: ");
            GetOrCreateLabel(deleteSuccess, _english, "The metadata has been deleted: ");
            GetOrCreateLabel(deleteError, _english, "The metadata could not be deleted: ");
            GetOrCreateLabel(restoreSuccess, _english, "Metadata being restored");
            GetOrCreateLabel(restoreError, _english, "An error occurred while restoring metadata");
            GetOrCreateLabel(restoreGlobalError, _english, "An error occurred while restoring metadata");
            GetOrCreateLabel(transferSuccess, _english, "Domain metadata has been transferred to the {0} domain");
            GetOrCreateLabel(transferError, _english, "An error occurred while transferring domain metadata");
            GetOrCreateLabel(notTransferableListError, _english, "The following metadata is not transferable: {0}");
            GetOrCreateLabel(deleteListSuccess, _english, "Domain metadata has been deleted");
            GetOrCreateLabel(deleteListError, _english, "An error occurred when deleting metadata from the domain");
            GetOrCreateLabel(noMetadataToTransfer, _english, "No metadata to transfer");
            GetOrCreateLabel(noMetadataToDelete, _english, "No metadata to delete");
            GetOrCreateLabel(errorFieldIsRequired, _english, "The field {0} is mandatory");
            GetOrCreateLabel(contentConfirmDeleteMetadataInstance, _english, "Are you sure you want to delete the metadata ?");
            GetOrCreateLabel(contentConfirmDeleteMetadataInstances, _english, "Are you sure you want to delete the metadata ?");
            GetOrCreateLabel(confirmDeleteOnlyMetadata, _english, "Metadata only");
            GetOrCreateLabel(confirmDeleteMetadataAndDescendants, _english, "Metadata and its descendants");
            GetOrCreateLabel(contentConfirmDeleteAssos, _english, "Are you sure you want to delete the association ?");
            GetOrCreateLabel(contentConfirmDeleteAssosPlurial, _english, "Are you sure you want to delete the association(s) ?");
            GetOrCreateLabel(noAvailableParentField, _english, "No parent field available");
            GetOrCreateLabel(noAvailableParent, _english, "No parent metadata type found");
            // "by" pairs with the French "par" for the same key; both are bare words.
            GetOrCreateLabel(metadataInstanceCreateOrUpdateBy, _english, "by");
            GetOrCreateLabel(errorCreateOrUpdateMetadataInstance, _english, "Creating or updating metadata can not be done due to an error");
            GetOrCreateLabel(valuesListsSearchNotFoundMessage, _english, "Value {0} not found.");
            GetOrCreateLabel(valuesListsSearchAddMessage, _english, "Would you like to add it to the list?");
            GetOrCreateLabel(valuesListsSearchAddButtonLabel, _english, "Add the value");
            GetOrCreateLabel(cbDuplicateAssociationLabel, _english, "Duplicate association");
            // Last English label of the group; the method ends here with all 34 keys given both
            // languages.
            GetOrCreateLabel(nameDuplicateLabel, _english, "{0} - copy");

        }

        /// <summary>
        /// Registers the association instance messages. It uses the same group, then item, then
        /// label order as the metadata method, with its own group name, so keys such as
        /// "addSuccess" are requested again under this group's handle.
        /// </summary>
        public void UIAdvancedModuleAssociationInstanceAction()
        {
            // This group name is what lookups for association messages use; its description is
            // informational.
            var group = GetOrCreateGroup("UI.AdvancedModule.AssociationInstanceAction", "Association instance registration result messages", _keyedElementsType);
            var noAssociation = GetOrCreateItem(group, "noAssociation", "No association");
            var addSuccess = GetOrCreateItem(group, "addSuccess", "add success");
            var addError = GetOrCreateItem(group, "addError", "add error");
            // The key is "addErrorMultipleParent"; its labels explain that the add failed because
            // a parent already exists.
            var addErrorMultipleParent = GetOrCreateItem(group, "addErrorMultipleParent", "A unique parent can be added");
            var alreadyExist = GetOrCreateItem(group, "alreadyExist", "already exist");
            var updateSuccess = GetOrCreateItem(group, "updateSuccess", "update success");
            var updateError = GetOrCreateItem(group, "updateError", "update error");
            var deleteSuccess = GetOrCreateItem(group, "deleteSuccess", "delete success");
            var deleteError = GetOrCreateItem(group, "deleteError", "delete error");
            var restoreSuccess = GetOrCreateItem(group, "restoreSuccess", "Message for restore associations of metadata with success");
            var restoreError = GetOrCreateItem(group, "restoreError", "Message for error on restore associations of metadata with success");
            // createError is used for the "at least one metadata must be selected" text, while
            // noSelectedMetadata and multipleSelectionError cover the empty and too-many selection
            // messages separately.
            var createError = GetOrCreateItem(group, "createError", "No metadata instance selected in association instance creation");
            var multipleSelectionError = GetOrCreateItem(group, "multipleSelectionError", "Only one instance of metadata can be associated");
            var noSelectedMetadata = GetOrCreateItem(group, "noSelectedMetadata", "No metadata selected in the grid");
            var addMandatoryFieldsError = GetOrCreateItem(group, "addMandatoryFieldsError", "Cannot create new association with mandatory fields without setting field values");
            var metadataTypeRightError = GetOrCreateItem(group, "metadataTypeRightError", "User cannot create new association because he doesn't have right on metadata type");
            var addSuccessfully = GetOrCreateItem(group, "addSuccessfully", "add successfully");
            var updateSuccessfully = GetOrCreateItem(group, "updateSuccessfully", "update successfully");
            var errorCreate = GetOrCreateItem(group, "errorCreate", "error create");
            var errorUpdate = GetOrCreateItem(group, "errorUpdate", "error update");
            // Two keys differ from their local names: noRightAssociationDeleted is stored as
            // "errorAssociationDeleted", and noAssociationBetweenMetadata as
            // "noAssociableBetweenMetadata".
            var noRightAssociationDeleted = GetOrCreateItem(group, "errorAssociationDeleted", "the Association definition is deleted");
            var domainGroupAccessError = GetOrCreateItem(group, "domainGroupAccessError", "Added in error, because the two metadata are not part of the same domain group.");
            var noAssociableMetadata = GetOrCreateItem(group, "noAssociableMetadata", "There are no available metadata to associate");
            var noAssociationBetweenMetadata = GetOrCreateItem(group, "noAssociableBetweenMetadata", "There are no available association between metadata");



            // The French block does not follow the item order exactly, with domainGroupAccessError
            // placed before errorUpdate. Each call names its item handle, so the pairing depends
            // on the variable and not on its position.
            GetOrCreateLabel(noAssociation, _french, "Aucune association");
            // Most association messages take three arguments: {0} the association type, {1} and
            // {2} the two metadata. For example, "Parent", "A" and "B" give "L'association de type
            // Parent entre A et B a été ajoutée".
            GetOrCreateLabel(addSuccess, _french, "L'association de type {0} entre {1} et {2} a été ajoutée");
            GetOrCreateLabel(addError, _french, "L'association de type {0} entre {1} et {2} n'a pas pu être ajoutée");
            // The English text for this key keeps the same three slots, so one argument list fills
            // either language.
            GetOrCreateLabel(addErrorMultipleParent, _french, "L'association de type {0} entre {1} et {2} n'a pas pu être ajoutée car un parent existe déjà");
            GetOrCreateLabel(alreadyExist, _french, "L'association de type {0} entre {1} et {2} existe déjà");
            GetOrCreateLabel(updateSuccess, _french, "L'association de type {0} entre {1} et {2} a été mise à jour");
            GetOrCreateLabel(updateError, _french, "L'association de type {0} entre {1} et {2} n'a pas pu être mise à jour");
            GetOrCreateLabel(deleteSuccess, _french, "L'association de type {0} entre {1} et {2} a été supprimée");
            GetOrCreateLabel(deleteError, _french, "L'association de type {0} entre {1} et {2} n'a pas pu être supprimée");
            GetOrCreateLabel(restoreSuccess, _french, "Les associations ont été restaurées");
            GetOrCreateLabel(restoreError, _french, "Une erreur est survenue lors de la restauration des associations");
            GetOrCreateLabel(createError, _french, "Au moins une métadonnée doit être sélectionnée");
            GetOrCreateLabel(multipleSelectionError, _french, "Une seule instance de métadonnée peut être associée");
            GetOrCreateLabel(noSelectedMetadata, _french, "Aucune métadonnée sélectionnée");
            // Uses the same three slots; the text says the association was not created because of
            // mandatory fields without a default value.
            GetOrCreateLabel(addMandatoryFieldsError, _french, "L'association de type {0} entre {1} et {2} n'a pas pu être créée car elle contient des champs obligatoires qui n'ont pas de valeur par défaut");
            GetOrCreateLabel(metadataTypeRightError, _french, "L'association de type {0} entre {1} et {2} n'a pas pu être ajoutée. Les droits sur les types de métadonnée sont manquants");
            GetOrCreateLabel(addSuccessfully, _french, "L'association a été ajoutée avec ses valeurs de champs");
            GetOrCreateLabel(updateSuccessfully, _french, "L'association et ses valeurs de champs ont été mises à jour");
            GetOrCreateLabel(errorCreate, _french, "Erreur lors de la création de l'association et de ses valeurs de champs");
            GetOrCreateLabel(domainGroupAccessError, _french, "L'association de type {0} entre {1} et {2} n'a pas pu être ajoutée car les deux métadonnées ne font pas partie d'un même groupe de domaine.");
            GetOrCreateLabel(errorUpdate, _french, "Erreur lors de la mise à jour de l'association et de ses valeurs de champs");
            GetOrCreateLabel(noRightAssociationDeleted, _french, "Erreur lors de la création de l'association, la definition d'association a été supprimée");
            GetOrCreateLabel(noAssociableMetadata, _french, "Aucune métadonnée n'est disponible pour associer à cette métadonnée.");
            GetOrCreateLabel(noAssociationBetweenMetadata, _french, "L'association entre les métadonnées n'est pas possible");

            // The English labels reuse the French block's handles; the slot numbers match key by
            // key, so swapping languages never needs different arguments.
            GetOrCreateLabel(noAssociation, _english, "No association");
            // With "Parent", "A" and "B" this yields "The association of type Parent between A and
            // B has been added".
            GetOrCreateLabel(addSuccess, _english, "The association of type {0} between {1} and {2} has been added");
            GetOrCreateLabel(addError, _english, "The association of type {0} between {1} and {2} could not be added");
            GetOrCreateLabel(addErrorMultipleParent, _english, "The association of type {0} between {1} and {2} could not be added because a parent already exists");
            GetOrCreateLabel(alreadyExist, _english, "The association of type {0} between {1} and {2} already exists");
            GetOrCreateLabel(updateSuccess, _english, "The association of type {0} between {1} and {2} has been updated");
            GetOrCreateLabel(updateError, _english, "The association of type {0} between {1} and {2} could not be updated");
            GetOrCreateLabel(deleteSuccess, _english, "The association of type {0} between {1} and {2} has been deleted");
            GetOrCreateLabel(deleteError, _english, "The association of type {0} between {1} and {2} could not be deleted");
            GetOrCreateLabel(restoreSuccess, _english, "The associations have been restored");
            GetOrCreateLabel(restoreError, _english, "An error occurred during the restoration of the associations");
            GetOrCreateLabel(createError, _english, "At least one metadata must be selected");
            GetOrCreateLabel(multipleSelectionError, _english, "Only one instance of metadata can be associated");
            GetOrCreateLabel(noSelectedMetadata, _english, "No metadata selected");
            GetOrCreateLabel(addMandatoryFieldsError, _english, "The association of type {0} between {1} and {2} could not be created because it contains mandatory fields without default value");
            GetOrCreateLabel(metadataTypeRightError, _english, "The association of type {0} between {1} and {2} could not be added. Rights on metadata types are missing");
            GetOrCreateLabel(addSuccessfully, _english, "The associations have been added correctly with field values");
            GetOrCreateLabel(updateSuccessfully, _english, "The associations have been updated correctly with field values");
            // The English errorCreate and errorUpdate texts do not mention field values, although
            // the French texts for the same keys do.
            GetOrCreateLabel(errorCreate, _english, "Error while trying to create the given association");
            GetOrCreateLabel(domainGroupAccessError, _english, "The association of type {0} between {1} and {2} could not be added because the two metadata are not part of the same domain group.");
            GetOrCreateLabel(errorUpdate, _english, "Error while trying to update the given association");
            GetOrCreateLabel(noRightAssociationDeleted, _english, "Error while trying to create association, the definition association was deleted");
            GetOrCreateLabel(noAssociableMetadata, _english, "There are no available metadata to associate with this metadata.");
            GetOrCreateLabel(noAssociationBetweenMetadata, _english, "Association between metadata is not possible");
        }

        /// <summary>
        /// Registers the three result messages for translation edits under a group named without
        /// the "UI." prefix used by the other groups.
        /// </summary>
        public void UITranslationAction()
        {
            // Lookups must use "Translations.Action" exactly as written here.
            var group = GetOrCreateGroup("Translations.Action", "Translation registration result messages", _keyedElementsType);

            // The local names textSuccess and textError map to the keys "updateSuccess" and
            // "updateError".
            var textSuccess = GetOrCreateItem(group, "updateSuccess", "Result for update translation success");
            var textError = GetOrCreateItem(group, "updateError", "Result for update translation error");
            // The key TranslationResultEnum.AlreadyExist reads, with the same text as updateError.
            var textAlreadyExist = GetOrCreateItem(group, "alreadyExist", "Result for update translation when it already exists");

            // French labels for the three keys. The two error keys share one text, so showing
            // either gives the same message.
            GetOrCreateLabel(textSuccess, _french, "La traduction a été modifiée");
            GetOrCreateLabel(textError, _french, "La traduction existe déjà pour cette langue pour cette entité");
            GetOrCreateLabel(textAlreadyExist, _french, "La traduction existe déjà pour cette langue pour cette entité");

            // English labels, one per key, using the same handles as the French block above.
            GetOrCreateLabel(textSuccess, _english, "The translation has been modified");
            GetOrCreateLabel(textError, _english, "The translation already exists for this language for this entity");
            GetOrCreateLabel(textAlreadyExist, _english, "The translation already exists for this language for this entity");
        }

        /// <summary>
        /// Private, so only code inside TranslationsSeeding can run it. It seeds unit texts for
        /// elapsed time, each with a {0} slot for the count.
        /// </summary>
        private void UIFormatDateTimeElapsed()
        {
            // The description "comments partial view " is also used by the comments group below.
            // The group name, not the description, keeps the two groups apart.
            var group = GetOrCreateGroup("UIFormatDateTimeElapsed", "comments partial view ", _keyedElementsType);

            var years = GetOrCreateItem(group, "years", "number of years after publish comment");
            var months = GetOrCreateItem(group, "months", "number of months after publish comment");
            var days = GetOrCreateItem(group, "days", "number of days after publish comment");
            var hours = GetOrCreateItem(group, "hours", "number of hours after publish comment");
            var minutes = GetOrCreateItem(group, "minutes", "number of minutes after publish comment");

            // The French texts start with the number. For 3, years gives "3 ans" and hours gives
            // "3 heures".
            GetOrCreateLabel(years, _french, "{0} ans");
            GetOrCreateLabel(months, _french, "{0} mois");
            GetOrCreateLabel(days, _french, "{0} jours");
            GetOrCreateLabel(hours, _french, "{0} heures");
            GetOrCreateLabel(minutes, _french, "{0} minutes");

            // Each English text starts with a space, unlike the French ones. For 3, years gives "
            // 3 years", so a caller joining it to other text gets the space only in English.
            GetOrCreateLabel(years, _english, " {0} years");
            GetOrCreateLabel(months, _english, " {0} months");
            GetOrCreateLabel(days, _english, " {0} days");
            GetOrCreateLabel(hours, _english, " {0} hours");
            GetOrCreateLabel(minutes, _english, " {0} minutes");
        }

        /// <summary>
        /// Private like the elapsed-time method. It seeds the comment thread labels and the
        /// validation and delete confirmation texts.
        /// </summary>
        private void UIAdvancedModuleCommentsMetadataAction()
        {
            // The group name "UI.AdvancedModule.CommentsMetadataAction" is what separates these
            // items from the elapsed-time group that shares its description.
            var group = GetOrCreateGroup("UI.AdvancedModule.CommentsMetadataAction", "comments partial view ", _keyedElementsType);

            var replyMessage = GetOrCreateItem(group, "reply", "reply");
            var viewMoreMessage = GetOrCreateItem(group, "viewMore", "view More");
            var responseMessage = GetOrCreateItem(group, "response", "response");
            var responsesMessage = GetOrCreateItem(group, "responses", "responses");
            var commentMessage = GetOrCreateItem(group, "comment", "comment");
            var noComments = GetOrCreateItem(group, "noComments", "noComments");
            var newComment = GetOrCreateItem(group, "newComment", "newComment");
            // The key strings here ("confirmationPopinValidationTitle",
            // "contentConfirmValidationUserComments", "contentConfirmDeleteUserComments") are
            // longer than the local names; lookups use the keys.
            var validationTitle = GetOrCreateItem(group, "confirmationPopinValidationTitle", "confirmation popin validation title");
            var validationContent = GetOrCreateItem(group, "contentConfirmValidationUserComments", "confirmation popin content validation message");
            var deleteContent = GetOrCreateItem(group, "contentConfirmDeleteUserComments", "confirmation popin content delete user comments ");

            // Plain labels without placeholders, so they are shown as stored. Singular and plural
            // forms ("Réponse", "Réponses") are separate keys chosen by the caller.
            GetOrCreateLabel(replyMessage, _french, "Répondre");
            GetOrCreateLabel(viewMoreMessage, _french, "Voir plus");
            GetOrCreateLabel(responseMessage, _french, "Réponse");
            GetOrCreateLabel(responsesMessage, _french, "Réponses");
            GetOrCreateLabel(commentMessage, _french, "Commenter");
            GetOrCreateLabel(noComments, _french, "Aucun commentaire");
            GetOrCreateLabel(newComment, _french, "Nouveau commentaire");
            GetOrCreateLabel(validationTitle, _french, "Confirmation de validation des commentaires");
            GetOrCreateLabel(validationContent, _french, "Voulez-vous vraiment valider les commentaires ?");
            GetOrCreateLabel(deleteContent, _french, "Voulez-vous vraiment supprimer les commentaires ?");

            // English counterparts for the same ten handles. "response" and "responses" are
            // labelled "Answer" and "Answers", so the key wording differs from the English display
            // text.
            GetOrCreateLabel(replyMessage, _english, "Reply");
            GetOrCreateLabel(viewMoreMessage, _english, "View more");
            GetOrCreateLabel(responseMessage, _english, "Answer");
            GetOrCreateLabel(responsesMessage, _english, "Answers");
            GetOrCreateLabel(commentMessage, _english, "Comment");
            GetOrCreateLabel(noComments, _english, "No Comments");
            GetOrCreateLabel(newComment, _english, "New comment");
            GetOrCreateLabel(validationTitle, _english, "Confirmation of validation of comments");
            GetOrCreateLabel(validationContent, _english, "Do you really want to validate the comments?");
            GetOrCreateLabel(deleteContent, _english, "Are you sure you want to delete comments?");
        }
    }
}
