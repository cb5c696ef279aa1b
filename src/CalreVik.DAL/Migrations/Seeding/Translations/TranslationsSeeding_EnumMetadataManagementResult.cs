/*
 * Seeds stored French and English translations for eight enum-backed groups: field, field
 * category, metadata type and API token management results, metadata instance grouping types, API
 * token types, export entity types and export contexts. Each method follows the same three stages.
 * GetOrCreateGroup returns a group record for a name, GetOrCreateItem returns one item record per
 * key under that group, and GetOrCreateLabel attaches text to an item for the _french or _english
 * field. The stages must run in that order within a method, because each call takes the record
 * returned by the stage before it. Every item seeded here gets one French and one English label,
 * and many labels carry {0} or {1} placeholders for values supplied where the text is shown.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations;

public partial class TranslationsSeeding
{
    /// <summary>
    /// Seeds the "Enum.FieldManagementResult" group with 20 item keys and gives each of them a
    /// French and an English label. The keys cover add, already-exists, update and delete outcomes,
    /// plus popin messages about predefined lists, field value refreshes and the composite key.
    /// Keys such as addSuccess, addError, alreadyExist, updateSuccess, updateError, deleteSuccess
    /// and deleteError reappear in other methods of this class. Each time they are created against
    /// a different group record, so the group is what separates them.
    /// </summary>
    public void EnumFieldManagementResult()
    {
        // The first string is the group name the items below are filed under, and the second is
        // free descriptive text. Every group created in these methods is passed _keyedElementsType
        // as its third argument.
        TranslationGroupsRecord keyElts = GetOrCreateGroup("Enum.FieldManagementResult",
            "field registration result messages", _keyedElementsType);

        // Add
        TranslationItemsRecord addSuccessItem = GetOrCreateItem(keyElts, "addSuccess", "add Success");
        // For several items here the descriptive third argument repeats the key exactly
        // (messageAddSuccess, recomputeCompositeKeyMessage, messageUpdateSuccess and others). For
        // those items the labels seeded further down are the only readable text.
        TranslationItemsRecord messageAddSuccess = GetOrCreateItem(keyElts, "messageAddSuccess", "messageAddSuccess");
        // Listed under Add, but both of its labels warn that the action may take a few moments
        // when the identification fields have been changed. They contain no placeholders.
        TranslationItemsRecord recomputeCompositeKeyMessage = GetOrCreateItem(keyElts, "recomputeCompositeKeyMessage", "recomputeCompositeKeyMessage");
        // Its labels take two placeholders, the field in {0} and the type in {1}. The
        // alreadyExist, updateSuccess, updateError, deleteSuccess and deleteError labels use the
        // same layout.
        TranslationItemsRecord addErrorItem = GetOrCreateItem(keyElts, "addError", "add Error");

        // Exist
        TranslationItemsRecord alreadyExistItem = GetOrCreateItem(keyElts, "alreadyExist", "already Exist");

        // Update
        TranslationItemsRecord updateSuccessItem = GetOrCreateItem(keyElts, "updateSuccess", "updateSuccess");
        // Paired with updateSuccess: that key's labels name the field and the type, while this one
        // seeds a short confirmation with no placeholders in either language.
        TranslationItemsRecord messageUpdateSuccess = GetOrCreateItem(keyElts, "messageUpdateSuccess", "messageUpdateSuccess");
        TranslationItemsRecord updateErrorItem = GetOrCreateItem(keyElts, "updateError", "update Error");

        // Delete
        TranslationItemsRecord deleteErrorItem = GetOrCreateItem(keyElts, "deleteError", "delete Error");
        // deleteSuccess and deleteError take {0} and {1}. The two messageDeleteField items that
        // follow take only {0}, the field name.
        TranslationItemsRecord deleteSuccessItem = GetOrCreateItem(keyElts, "deleteSuccess", "delete Success");
        TranslationItemsRecord messageDeleteFieldSuccess = GetOrCreateItem(keyElts, "messageDeleteFieldSuccess", "messageDeleteFieldSuccess");
        // The error counterpart of messageDeleteFieldSuccess. Its labels also take the field name
        // alone in {0}.
        TranslationItemsRecord messageDeleteFieldError = GetOrCreateItem(keyElts, "messageDeleteFieldError", "messageDeleteFieldError");

        // Message popin action
        TranslationItemsRecord messageAddFieldError = GetOrCreateItem(keyElts, "messageAddFieldError", "messageAddFieldError");
        // This run of items backs the popin messages. Their labels are plain sentences with no
        // placeholders, so callers pass no arguments for them.
        TranslationItemsRecord messageFieldAlreadyExists = GetOrCreateItem(keyElts, "messageFieldAlreadyExists", "messageFieldAlreadyExists");
        TranslationItemsRecord messageFieldUndeletable = GetOrCreateItem(keyElts, "messageFieldUndeletable", "messageFieldUndeletable");
        TranslationItemsRecord messageMissingSelectedPredefinedList = GetOrCreateItem(keyElts, "messageMissingSelectedPredefinedList", "message missing selected predefined list");
        TranslationItemsRecord messageNeedPredefinedListWithDefaultValue = GetOrCreateItem(keyElts, "messageNeedPredefinedListWithDefaultValue", "message need predefined list with defaultValue");
        TranslationItemsRecord messageUpdateFieldValueMetadataInstance = GetOrCreateItem(keyElts, "messageUpdateFieldValueMetadataInstance", "message update field vaue metadata instance");
        TranslationItemsRecord messageUpdateFieldValueAssociationInstance = GetOrCreateItem(keyElts, "messageUpdateFieldValueAssociationInstance", "message update field vaue association instance");
        // Unlike most keys here, its descriptive text is a full sentence. That text is not the
        // English label: the English wording is seeded separately with GetOrCreateLabel near the
        // end of the method.
        TranslationItemsRecord compositeKeyMandatory = GetOrCreateItem(keyElts, "compositeKeyMandatory", "At least one field must be part of the composite key");

        // Translation add
        GetOrCreateLabel(addSuccessItem, _french, "Le champ {0} a été ajouté");
        // French labels for all 20 items come first and English labels follow. Each
        // GetOrCreateLabel call pairs one item record with one language field, so an item left out
        // of a block gets no label from this method in that language.
        GetOrCreateLabel(messageAddSuccess, _french, "Succès lors de l'ajout du champ");
        GetOrCreateLabel(recomputeCompositeKeyMessage, _french, "Cette action peut prendre quelques instants si les champs d'identification ont été modifiés.");
        // Worked example with composite-format substitution: given "Code" and "Table", the English
        // counterpart "The field {0} could not be added to the type {1}" reads "The field Code
        // could not be added to the type Table". Swapping the arguments would put the type where
        // the field belongs.
        GetOrCreateLabel(addErrorItem, _french, "Le champ {0} n'a pas pu être ajouté pour le type {1}");

        // Translation exist
        GetOrCreateLabel(alreadyExistItem, _french, "Le champ {0} existe déjà pour le type {1}");

        // Translation update
        GetOrCreateLabel(updateSuccessItem, _french, "Le champ {0} a été mis à jour pour le type {1}");
        // A plain confirmation with no placeholders, seeded next to updateSuccess, which does take
        // the field and the type.
        GetOrCreateLabel(messageUpdateSuccess, _french, "Succès lors de la mise à jour du champ");
        GetOrCreateLabel(updateErrorItem, _french, "Le champ {0} n'a pas pu être mis à jour pour le type {1}");

        // Translation delete
        GetOrCreateLabel(deleteSuccessItem, _french, "Le champ {0} a été supprimé pour le type {1}");
        GetOrCreateLabel(deleteErrorItem, _french, "Le champ {0} n'a pas pu être supprimé pour le type {1}");
        // Takes only {0}. With "Code" it reads "Le champ Code a été correctement supprimé, les
        // valeurs qui lui étaient associées ont été historisées".
        GetOrCreateLabel(messageDeleteFieldSuccess, _french, "Le champ {0} a été correctement supprimé, les valeurs qui lui étaient associées ont été historisées");
        GetOrCreateLabel(messageDeleteFieldError, _french, "Erreur lors de la suppression du champ {0}");

        // Translation add error
        GetOrCreateLabel(messageAddFieldError, _french, "Erreur lors de l'ajout du nouveau champ");

        // Translation field already exists
        GetOrCreateLabel(messageFieldAlreadyExists, _french, "Le champ saisi existe déjà");

        // Translation field undeletable
        GetOrCreateLabel(messageFieldUndeletable, _french, "Il est impossible de supprimer des champs non supprimables");

        // Translation missing selected predefined list
        GetOrCreateLabel(messageMissingSelectedPredefinedList, _french, "Aucune liste de valeurs a été sélectionnée");

        // Translation need predefined list with default value
        GetOrCreateLabel(messageNeedPredefinedListWithDefaultValue, _french, "La liste pédéfini doit comporter une valeur par défaut pour un champ obligatoire");

        // Translation update field value metadata instance
        GetOrCreateLabel(messageUpdateFieldValueMetadataInstance, _french, "Cette action peut prendre quelques instants pour mettre à jour les valeurs de champs des instances de métadonnées");

        // Translation update field value association instance
        GetOrCreateLabel(messageUpdateFieldValueAssociationInstance, _french, "Cette action peut prendre quelques instants pour mettre à jour les valeurs de champs des associations de métadonnées");

        // Translation composite key mandatory
        GetOrCreateLabel(compositeKeyMandatory, _french, "Au moins un champ doit être défini comme clé d'identification");

        // Translation English add
        GetOrCreateLabel(addSuccessItem, _english, "The field {0} has been added");
        // The English block repeats the French keys and placeholder layout item by item. A change
        // to an item's placeholders needs both labels changed to keep the two languages aligned.
        GetOrCreateLabel(messageAddSuccess, _english, "Field added successfully");
        // The English counterpart of the French recompute warning above, again without
        // placeholders.
        GetOrCreateLabel(recomputeCompositeKeyMessage, _english, "This action may take a few moments if the identification fields have been changed.");

        // Translation add error
        GetOrCreateLabel(addErrorItem, _english, "The field {0} could not be added to the type {1}");

        // Translation field already exists
        GetOrCreateLabel(alreadyExistItem, _english, "The field {0} already exists for the type {1}");

        // Translation update
        GetOrCreateLabel(updateSuccessItem, _english, "The field {0} has been updated for the type {1}");
        GetOrCreateLabel(messageUpdateSuccess, _english, "Field updated successfully");
        GetOrCreateLabel(updateErrorItem, _english, "The field {0} could not be updated for the type {1}");

        // Translation delete
        GetOrCreateLabel(deleteSuccessItem, _english, "The field {0} has been deleted for the type {1}");
        GetOrCreateLabel(deleteErrorItem, _english, "The field {0} could not be deleted for the type {1}");
        // Takes only {0}, like its French counterpart, unlike deleteSuccess and deleteError just
        // above, which also take the type in {1}.
        GetOrCreateLabel(messageDeleteFieldSuccess, _english, "The field {0} has been correctly deleted, the values associated with it have been historized");
        GetOrCreateLabel(messageDeleteFieldError, _english, "Error while trying to delete the field {0}");

        // Translation add field error
        GetOrCreateLabel(messageAddFieldError, _english, "Error while trying to add the new field");

        // Translation field already exists
        GetOrCreateLabel(messageFieldAlreadyExists, _english, "The entered field already exists");

        // Translation field undeletable
        GetOrCreateLabel(messageFieldUndeletable, _english, "It is not allowed to delete non deletable fields");

        // Translation missing selected predefined list
        GetOrCreateLabel(messageMissingSelectedPredefinedList, _english, "No list of values \u200B\u200Bhas been selected");

        // Translation need predefined list with default value
        GetOrCreateLabel(messageNeedPredefinedListWithDefaultValue, _english, "The predefined list must include a default value for a mandatory field");

        // Translation update field value metadata instance
        GetOrCreateLabel(messageUpdateFieldValueMetadataInstance, _english, "This action may take a few moments to update the field values \u200B\u200Bof the metadata instances");

        // Translation update field value association instance
        GetOrCreateLabel(messageUpdateFieldValueAssociationInstance, _english, "This action may take a few moments to update the field values \u200B\u200Bof the association instances");

        // Translation composite key mandatory
        GetOrCreateLabel(compositeKeyMandatory, _english, "At least one field must be defined as an identification key");
    }

    /// <summary>
    /// Seeds the "Enum.FieldCategoryManagementResult" group with 14 item keys, each given one
    /// French and one English label. Unlike the field group, its messages take at most {0},
    /// generally the category name. It adds keys for non-updatable, non-deletable, multi-delete,
    /// generic error and reorder outcomes.
    /// </summary>
    public void EnumFieldCategoryManagementResult()
    {
        // Uses var for the records, but the calls match the other methods: the group record
        // returned here is passed to each GetOrCreateItem below.
        var keyElts = GetOrCreateGroup("Enum.FieldCategoryManagementResult",
            "field category registration result messages", _keyedElementsType);
        // Every item in this method carries a readable English description as its third argument
        // instead of repeating the key.
        var addSuccess = GetOrCreateItem(keyElts, "addSuccess", "Notification of field category additions");
        var addError = GetOrCreateItem(keyElts, "addError", "Error notification when adding a field category");
        var alreadyExist = GetOrCreateItem(keyElts, "alreadyExist", "Notification for an existing field category");
        var updateSuccess = GetOrCreateItem(keyElts, "updateSuccess", "Notification of field category update");
        var updateError = GetOrCreateItem(keyElts, "updateError", "Error notification when updating a field category");
        // Its labels read that the category cannot be edited, with the category in {0}.
        var nonUpdatable = GetOrCreateItem(keyElts, "nonUpdatable", "Error notification when field category is non updatable");
        var deleteError = GetOrCreateItem(keyElts, "deleteError", "Error notification when deleting a field category");
        // Paired with multipleDeleteSuccess. Both report on deleting several categories in one
        // action instead of one at a time.
        var multipleDeleteError = GetOrCreateItem(keyElts, "multipleDeleteError", "Error notification when deleting multiple field category");
        var nonDeletable = GetOrCreateItem(keyElts, "nonDeletable", "Error notification when field category is not deletable");
        var deleteSuccess = GetOrCreateItem(keyElts, "deleteSuccess", "Notification of field category deletion");
        var multipleDeleteSuccess =
            GetOrCreateItem(keyElts, "multipleDeleteSuccess", "Notification of multiple field category deletion");
        // A catch-all key. Its labels say only that an error occurred while processing the request
        // and take no placeholders.
        var error = GetOrCreateItem(keyElts, "error", "Error notification when acting on field categories");
        var reorderSuccess =
            GetOrCreateItem(keyElts, "reorderSuccess", "Notification of field category reorder");
        var reorderError =
            GetOrCreateItem(keyElts, "reorderError", "Error notification of field category reorder");
        // French labels, one per item, in an order that differs from the item declarations above.
        // Each label call names its item record directly, so the order of calls does not decide
        // which item gets which text.
        GetOrCreateLabel(addSuccess, _french, "La catégorie de champs {0} a été ajoutée");
        GetOrCreateLabel(addError, _french, "La catégorie de champs {0} n'a pas pu être ajoutée");
        GetOrCreateLabel(alreadyExist, _french, "La catégorie de champs {0} existe déjà");
        GetOrCreateLabel(updateSuccess, _french, "La catégorie de champs {0} a été mise à jour");
        GetOrCreateLabel(updateError, _french, "La catégorie de champs {0} n'a pas pu être mise à jour");
        GetOrCreateLabel(nonUpdatable, _french, "La catégorie de champs {0} n'est pas éditable");
        GetOrCreateLabel(deleteSuccess, _french, "La catégorie de champs {0} a été supprimée");
        // {0} stands for several categories at once. If given "A, B", the text reads "Les
        // catégories de champs A, B ont été supprimées".
        GetOrCreateLabel(multipleDeleteSuccess, _french, "Les catégories de champs {0} ont été supprimées");
        GetOrCreateLabel(deleteError, _french, "La catégorie de champs {0} n'a pas pu être supprimée");
        // This French text has no placeholder, so any argument passed for it does not appear in
        // the French message.
        GetOrCreateLabel(multipleDeleteError, _french, "Une erreur est survenue lors de la suppression des catégories de champs");
        GetOrCreateLabel(nonDeletable, _french, "La catégorie de champs {0} n'est pas supprimable");
        GetOrCreateLabel(error, _french, "Une erreur est survenue lors du traitement de la requête");
        GetOrCreateLabel(reorderSuccess, _french, "La catégorie de champs {0} a été réordonnée");
        GetOrCreateLabel(reorderError, _french, "La catégorie de champs {0} n'a pas pu être réordonnée");

        // Translation English
        GetOrCreateLabel(addSuccess, _english, "The field category {0} has been added");
        // The English labels cover the same 14 items. Most take the category name in {0}, as in
        // French.
        GetOrCreateLabel(addError, _english, "The field category {0} could not be added");
        GetOrCreateLabel(alreadyExist, _english, "The field category {0} already exists");
        GetOrCreateLabel(updateSuccess, _english, "The field category {0} has been updated");
        GetOrCreateLabel(updateError, _english, "The field category {0} could not be updated");
        GetOrCreateLabel(nonUpdatable, _english, "The field category {0} cannot be edited");
        GetOrCreateLabel(deleteSuccess, _english, "The field category {0} has been deleted");
        GetOrCreateLabel(multipleDeleteSuccess, _english, "The field categories {0} have been deleted");
        GetOrCreateLabel(deleteError, _english, "The field category {0} could not be deleted");
        // This English text takes {0}, while its French counterpart above has none, so the
        // argument shows only in English.
        GetOrCreateLabel(multipleDeleteError, _english, "An error occurred when deleting field categories {0}");
        GetOrCreateLabel(nonDeletable, _english, "The field category {0} cannot be deleted");
        GetOrCreateLabel(error, _english, "An error has occurred while processing the request");
        GetOrCreateLabel(reorderSuccess, _english, "The field category {0} has been reordered");
        GetOrCreateLabel(reorderError, _english, "The field category {0} cannot be reordered");
    }

    /// <summary>
    /// Seeds the "Enum.MetadataTypeManagementResult" group with 11 item keys for add, exists,
    /// update, delete, hide and make-visible outcomes, each with a French and an English label.
    /// Only alreadyExist takes a placeholder; the others are fixed sentences.
    /// </summary>
    public void EnumMetadataTypeManagementResult()
    {
        // The descriptive text is the same as in the field group, but the group name differs, and
        // the group name is what the items are filed under.
        TranslationGroupsRecord keyElts = GetOrCreateGroup("Enum.MetadataTypeManagementResult",
            "field registration result messages", _keyedElementsType);

        // Add
        TranslationItemsRecord addSuccessItem = GetOrCreateItem(keyElts, "addSuccess", "add Success");
        TranslationItemsRecord addErrorItem = GetOrCreateItem(keyElts, "addError", "add Error");

        // Exist
        TranslationItemsRecord alreadyExistItem = GetOrCreateItem(keyElts, "alreadyExist", "already Exist");

        // Update
        TranslationItemsRecord updateSuccessItem = GetOrCreateItem(keyElts, "updateSuccess", "updateSuccess");
        TranslationItemsRecord updateErrorItem = GetOrCreateItem(keyElts, "updateError", "update Error");

        // Delete
        TranslationItemsRecord deleteSuccessItem = GetOrCreateItem(keyElts, "deleteSuccess", "delete Success");
        TranslationItemsRecord deleteErrorItem = GetOrCreateItem(keyElts, "deleteError", "delete Error");

        // Hide
        TranslationItemsRecord hideSuccessItem = GetOrCreateItem(keyElts, "hideSuccess", "hide Success");
        // The hide pair mirrors the visible pair below. One key reports success and one reports
        // failure, and neither takes a placeholder.
        TranslationItemsRecord hideErrorItem = GetOrCreateItem(keyElts, "hideError", "hidde Error");

        // Show
        TranslationItemsRecord visibleSuccessItem = GetOrCreateItem(keyElts, "visibleSuccess", "Notification for make metadata type visible success");
        // These two items carry full descriptive texts, while the items above use short or
        // key-like descriptions.
        TranslationItemsRecord visibleErrorItem = GetOrCreateItem(keyElts, "visibleError", "Notification for make metadata type visible error");


        // Translation add
        GetOrCreateLabel(addSuccessItem, _french, "Le type de métadonnée a été ajouté");
        // Of the labels in this method, only alreadyExist's takes {0}, the metadata type name.
        // With "Table", its English form reads "The metadata type Table already exists".
        GetOrCreateLabel(addErrorItem, _french, "Le type de métadonnée n'a pas pu être ajouté");

        // Translation exist
        GetOrCreateLabel(alreadyExistItem, _french, "Le type de métadonnée {0} existe déjà");

        // Translation update
        GetOrCreateLabel(updateSuccessItem, _french, "Le type de métadonnée a été mis à jour");
        GetOrCreateLabel(updateErrorItem, _french, "Le type de métadonnée n'a pas pu être mis à jour");

        // Translation delete
        GetOrCreateLabel(deleteSuccessItem, _french, "Le type de métadonnée a été supprimé");
        GetOrCreateLabel(deleteErrorItem, _french, "Le type de métadonnée n'a pas pu être supprimé");

        // Translation hide
        GetOrCreateLabel(hideSuccessItem, _french, "Le type de métadonnée a été masqué");
        GetOrCreateLabel(hideErrorItem, _french, "Le type de métadonnée n'a pas pu être masqué");

        // Translation show
        GetOrCreateLabel(visibleSuccessItem, _french, "Le type de métadonnée est maintenant visible");
        // This French block ends the language's labels for all 11 items, before the English block
        // starts.
        GetOrCreateLabel(visibleErrorItem, _french, "Le type de métadonnée n'a pas pu être rendu visible");

        // Translation English add
        GetOrCreateLabel(addSuccessItem, _english, "The metadata type has been added");
        // The English labels follow the same item order as the French ones, and only alreadyExist
        // carries a placeholder.
        GetOrCreateLabel(addErrorItem, _english, "The metadata type could not be added");

        // Translation exist
        GetOrCreateLabel(alreadyExistItem, _english, "The metadata type {0} already exists");

        // Translation update
        GetOrCreateLabel(updateSuccessItem, _english, "The metadata type has been updated");
        GetOrCreateLabel(updateErrorItem, _english, "The metadata type could not be updated");

        // Translation delete
        GetOrCreateLabel(deleteSuccessItem, _english, "The metadata type has been deleted");
        GetOrCreateLabel(deleteErrorItem, _english, "The metadata type could not be deleted");

        // Translation hide
        GetOrCreateLabel(hideSuccessItem, _english, "The metadata type has been hidden:");
        GetOrCreateLabel(hideErrorItem, _english, "The metadata type could not be hidden");

        // Translation show
        GetOrCreateLabel(visibleSuccessItem, _english, "The type of metadata is now visible");
        GetOrCreateLabel(visibleErrorItem, _english, "The type of metadata could not be made visible");
    }

    /// <summary>
    /// Seeds the "Enum.ApiTokenManagementResult" group with 10 item keys for generating,
    /// already-existing, revoking and naming API tokens, each with a French and an English label.
    /// Several keys come in pairs: one text names the token in {0} and a generic variant has no
    /// placeholder.
    /// </summary>
    public void EnumApiTokenManagementResult()
    {
        TranslationGroupsRecord keyElts = GetOrCreateGroup("Enum.ApiTokenManagementResult",
            "API token management result messages", _keyedElementsType);

        // Add
        TranslationItemsRecord messageAddApiTokenSuccess = GetOrCreateItem(keyElts, "messageAddApiTokenSuccess", "Description message for generating API token success");
        // The Generic variants have no placeholder, unlike messageAddApiTokenSuccess and
        // messageAddApiTokenError, which take the token name in {0}.
        TranslationItemsRecord messageAddApiTokenSuccessGeneric = GetOrCreateItem(keyElts, "messageAddApiTokenSuccessGeneric", "Generic description message for generating API token success");
        TranslationItemsRecord messageAddApiTokenError = GetOrCreateItem(keyElts, "messageAddApiTokenError", "Description message for generating API token error");
        TranslationItemsRecord messageAddApiTokenErrorGeneric = GetOrCreateItem(keyElts, "messageAddApiTokenErrorGeneric", "Generic description message for generating API token error");
        // Its labels refer to a token created for an extension and take no placeholders.
        TranslationItemsRecord messageAddApiTokenExtensionError = GetOrCreateItem(keyElts, "messageAddApiTokenExtensionError", "Description message for generating API token for extension error");

        // Exist
        TranslationItemsRecord messageApiTokenAlreadyExist = GetOrCreateItem(keyElts, "messageApiTokenAlreadyExist", "Description message for generating API token with an already existing name");

        // Revoke
        TranslationItemsRecord messageRevokeApiTokenSuccess = GetOrCreateItem(keyElts, "messageRevokeApiTokenSuccess", "Description message for revoking API token success");
        TranslationItemsRecord messageRevokeApiTokenError = GetOrCreateItem(keyElts, "messageRevokeApiTokenError", "Description message for revoking API token error");

        // Name restrictions
        TranslationItemsRecord messageApiTokenNameInvalidLength = GetOrCreateItem(keyElts, "messageApiTokenNameInvalidLength", "Description message for invalid length of token name");
        // Its labels take {0}, the list of rejected characters, for display.
        TranslationItemsRecord messageApiTokenNameInvalidChar = GetOrCreateItem(keyElts, "messageApiTokenNameInvalidChar", "Description message for invalid char in token name");

        // Translation add
        GetOrCreateLabel(messageAddApiTokenSuccess, _french, "Le jeton API {0} a été généré");
        // The generic success text, "Le jeton a été généré", has no placeholder, so no token name
        // is shown.
        GetOrCreateLabel(messageAddApiTokenSuccessGeneric, _french, "Le jeton a été généré");
        GetOrCreateLabel(messageAddApiTokenError, _french, "Une erreur est survenue lors de la création du jeton API {0}");
        GetOrCreateLabel(messageAddApiTokenErrorGeneric, _french, "Une erreur est survenue lors de la création du jeton");
        // The \' escape is an ordinary apostrophe in C#. The stored text contains no backslash.
        GetOrCreateLabel(messageAddApiTokenExtensionError, _french, "Une erreur est survenue lors de la création du jeton pour l\'extension");

        // Translation exist
        GetOrCreateLabel(messageApiTokenAlreadyExist, _french, "Le jeton API {0} existe déjà");

        // Translation revoke
        GetOrCreateLabel(messageRevokeApiTokenSuccess, _french, "Le jeton API {0} a été révoqué");
        // Takes the token name in {0}.
        GetOrCreateLabel(messageRevokeApiTokenError, _french, "Une erreur est survenue lors de l'annulation du jeton API {0}");

        // Translation field name restrictions
        GetOrCreateLabel(messageApiTokenNameInvalidLength, _french, "Le nom du jeton API doit contenir entre {0} et {1} caractères");
        // With "#, %" passed for {0}, the text ends with "Liste des caractères invalides : #, %".
        GetOrCreateLabel(messageApiTokenNameInvalidChar, _french, "Le nom du jeton API contient des caractères non valides - Liste des caractères invalides : {0}");

        // Translation English add
        GetOrCreateLabel(messageAddApiTokenSuccess, _english, "API token {0} has been generated");
        // English labels in the same order as the French ones. Unlike the French texts, the error
        // messages end with a period.
        GetOrCreateLabel(messageAddApiTokenSuccessGeneric, _english, "Token has been generated");
        GetOrCreateLabel(messageAddApiTokenError, _english, "An error occurred while creating the API token {0}.");
        GetOrCreateLabel(messageAddApiTokenErrorGeneric, _english, "An error occurred while creating the token.");
        GetOrCreateLabel(messageAddApiTokenExtensionError, _english, "An error occurred while creating the extension token.");

        // Translation field already exists
        GetOrCreateLabel(messageApiTokenAlreadyExist, _english, "API token {0} already exists");

        // Translation revoke
        GetOrCreateLabel(messageRevokeApiTokenSuccess, _english, "API token {0} has been revoked");
        GetOrCreateLabel(messageRevokeApiTokenError, _english, "An error occurred when cancelling the API token {0}.");

        // Translation field name restrictions
        GetOrCreateLabel(messageApiTokenNameInvalidLength, _english, "The name of the API token must contain between {0} and {1} characters");
        // The English counterpart of the invalid-character message, again listing the characters
        // through {0}.
        GetOrCreateLabel(messageApiTokenNameInvalidChar, _english, "API token name contains invalid characters - List of invalid characters : {0}");
    }

    /// <summary>
    /// Private, so only code inside TranslationsSeeding can call it. It seeds seven grouping-type
    /// names, each with a short French and English label.
    /// </summary>
    private void EnumMetadataInstanceGroupingTypes()
    {
        // The group name repeats the prefix as "Enum.EnumMetadataInstanceGroupingTypes", and it is
        // stored exactly as written.
        TranslationGroupsRecord keyElts = GetOrCreateGroup("Enum.EnumMetadataInstanceGroupingTypes",
            "Name of grouping types for metadata instances", _keyedElementsType);

        // Every key in this group starts with "groupBy", and each description names the filter
        // grouping it labels.
        TranslationItemsRecord metadataTypesNameItem = GetOrCreateItem(keyElts, "groupByMetadataTypesName", "Name for filter group by metadata type");
        TranslationItemsRecord alphabeticalNameItem = GetOrCreateItem(keyElts, "groupByAlphabeticalName", "Name for filter group by first letter of main label");
        TranslationItemsRecord creationTimeInToolItem = GetOrCreateItem(keyElts, "groupByCreationDateInTool", "Name for filter group by creation date in tool");
        TranslationItemsRecord updateTimeInToolItem = GetOrCreateItem(keyElts, "groupByUpdateDateInTool","Name for filter group by update time in tool");
        TranslationItemsRecord numberOfVisualizationItem = GetOrCreateItem(keyElts, "groupByNumberOfVisualization","Name for filter group by number of visualization");
        TranslationItemsRecord rankingItem = GetOrCreateItem(keyElts, "groupByRanking", "Name for filter group by ranking");
        // Described as grouping by relevance of the search. Its labels are "Pertinence" and
        // "Relevance".
        TranslationItemsRecord relevanceNameItem = GetOrCreateItem(keyElts, "groupByRelevanceName", "Name for filter group by relevance of the research");


        // Translation french
        GetOrCreateLabel(metadataTypesNameItem, _french, "Type de métadonnée");
        // French labels are single words or short noun phrases with no placeholders.
        GetOrCreateLabel(alphabeticalNameItem, _french, "Alphabétique");
        GetOrCreateLabel(creationTimeInToolItem, _french, "Date de création");
        GetOrCreateLabel(updateTimeInToolItem, _french, "Date de mise à jour");
        GetOrCreateLabel(numberOfVisualizationItem, _french, "Nombre de visualisation");
        GetOrCreateLabel(rankingItem, _french, "Classification");
        GetOrCreateLabel(relevanceNameItem, _french, "Pertinence");

        // Translation English
        GetOrCreateLabel(metadataTypesNameItem, _english, "Metadata type");
        // English labels, one per item, in the same order as the French ones.
        GetOrCreateLabel(alphabeticalNameItem, _english, "Alphabetical");
        GetOrCreateLabel(creationTimeInToolItem, _english, "Creation date");
        GetOrCreateLabel(updateTimeInToolItem, _english, "Update date");
        GetOrCreateLabel(numberOfVisualizationItem, _english, "Number of views");
        GetOrCreateLabel(rankingItem, _english, "Ranking");
        GetOrCreateLabel(relevanceNameItem, _english, "Relevance");
    }

    /// <summary>
    /// Private, and seeds three API token type names (read, write, admin), each with a French and
    /// an English label.
    /// </summary>
    private void EnumApiTokenType()
    {
        // Like the grouping types, the group name repeats the prefix: "Enum.EnumApiTokenTypes".
        TranslationGroupsRecord keyElts = GetOrCreateGroup("Enum.EnumApiTokenTypes", "Api token type name", _keyedElementsType);

        TranslationItemsRecord read = GetOrCreateItem(keyElts, "read", "Label for read type token");
        TranslationItemsRecord write = GetOrCreateItem(keyElts, "write", "Label for write type token");
        TranslationItemsRecord admin = GetOrCreateItem(keyElts, "admin", "Label for admin type token");

        // Translation french
        GetOrCreateLabel(read, _french, "Lecture");
        GetOrCreateLabel(write, _french, "Ecriture");
        // "Admin" is stored for both languages as two separate label calls, one per language
        // field.
        GetOrCreateLabel(admin, _french, "Admin");

        // Translation English
        GetOrCreateLabel(read, _english, "Read");
        GetOrCreateLabel(write, _english, "Write");
        GetOrCreateLabel(admin, _english, "Admin");
    }

    /// <summary>
    /// Private, and seeds three export entity type names, each with a French and an English label.
    /// </summary>
    private void EnumExportEntityType()
    {
        // Its keys are PascalCase (MetadataList, AssociationList, OssieModel), unlike the
        // camelCase keys of the result groups above.
        TranslationGroupsRecord keyElts = GetOrCreateGroup("Enum.ExportEntityTypes", "Export entity type name", _keyedElementsType);

        TranslationItemsRecord metadataList = GetOrCreateItem(keyElts, "MetadataList", "label for metadata list entities exported");
        TranslationItemsRecord assocList = GetOrCreateItem(keyElts, "AssociationList", "label for association list entities exported label");
        // "OSSIE" is kept as written in both labels, "Modèle OSSIE" and "OSSIE Model".
        TranslationItemsRecord ossieModel = GetOrCreateItem(keyElts, "OssieModel", "label for OSSIE model entities exported eabel");

        // Translation french
        GetOrCreateLabel(metadataList, _french, "Liste de métadonnées");
        // The \' escape yields a plain apostrophe in the stored French text.
        GetOrCreateLabel(assocList, _french, "Liste d\'associations");
        GetOrCreateLabel(ossieModel, _french, "Modèle OSSIE");

        // Translation English
        GetOrCreateLabel(metadataList, _english, "Metadata list");
        GetOrCreateLabel(assocList, _english, "Association list");
        GetOrCreateLabel(ossieModel, _english, "OSSIE Model");
    }

    /// <summary>
    /// Private, and seeds 12 export context names, each with a French and an English label. Several
    /// labels do not mirror their key word for word.
    /// </summary>
    private void EnumExportContext()
    {
        // The group name has a single "Enum." prefix, unlike the grouping-type and token-type
        // groups.
        TranslationGroupsRecord keyElts = GetOrCreateGroup("Enum.ExportContext", "Export context name", _keyedElementsType);
    
        // The keys here are PascalCase as well, and each description repeats the key in lower
        // case.
        TranslationItemsRecord simpleSearch = GetOrCreateItem(keyElts, "SimpleSearch", "label for simplesearch context");
        TranslationItemsRecord advancedSearch = GetOrCreateItem(keyElts, "AdvancedSearch", "label for advancedsearch context");
        TranslationItemsRecord analysisReport = GetOrCreateItem(keyElts, "AnalysisReport", "label for analysisreport context");
        TranslationItemsRecord impactAnalysis = GetOrCreateItem(keyElts, "ImpactAnalysis", "label for impactanalysis context");
        TranslationItemsRecord advancedModuleGrid = GetOrCreateItem(keyElts, "AdvancedModuleGrid", "label for advancedmodule context");
        // The key mentions a dashboard statistics grid, but the labels seeded for it are "Portail"
        // and "Portal".
        TranslationItemsRecord dashboardStatisticsGrid = GetOrCreateItem(keyElts, "DashboardStatisticsGrid", "label for dashboardstatisticsgrid context");
        TranslationItemsRecord tagGrid = GetOrCreateItem(keyElts, "TagGrid", "label for tag context");
        TranslationItemsRecord advancedModuleSheet = GetOrCreateItem(keyElts, "AdvancedModuleSheet", "label for advanced module sheet context");
        TranslationItemsRecord portalSheet = GetOrCreateItem(keyElts, "PortalSheet", "label for portal sheet context");
        TranslationItemsRecord dataMarketplaceSearch = GetOrCreateItem(keyElts, "DataMarketplaceSearch", "label for data marketplace search context");
        TranslationItemsRecord dataMarketplaceFilter = GetOrCreateItem(keyElts, "DataMarketplaceFilter", "label for data marketplace filter context");
        // The labels for this key are "API" in both languages.
        TranslationItemsRecord api = GetOrCreateItem(keyElts, "Api", "label for API export context");


        // Translation french
        GetOrCreateLabel(simpleSearch, _french, "Recherche simple");
        // French labels for all 12 contexts, in the same order as the item declarations.
        GetOrCreateLabel(advancedSearch, _french, "Recherche avancée");
        GetOrCreateLabel(analysisReport, _french, "Rapport d\'analyse");
        GetOrCreateLabel(impactAnalysis, _french, "Analyse d\'impact");
        GetOrCreateLabel(advancedModuleGrid, _french, "Grille du module avancé");
        // The displayed text is "Portail", not a translation of the key's words.
        GetOrCreateLabel(dashboardStatisticsGrid, _french, "Portail");
        GetOrCreateLabel(tagGrid, _french, "Tag");
        GetOrCreateLabel(advancedModuleSheet, _french, "Fiche module avancé");
        GetOrCreateLabel(portalSheet, _french, "Fiche portail");
        GetOrCreateLabel(dataMarketplaceSearch, _french, "Recherche sur la Data Marketplace");
        GetOrCreateLabel(dataMarketplaceFilter, _french, "Filtre sur la Data Marketplace");
        GetOrCreateLabel(api, _french, "API");

        // Translation English
        GetOrCreateLabel(simpleSearch, _english, "Simple search");
        // English labels for the same 12 contexts. "Tag" and "API" read the same as in French.
        GetOrCreateLabel(advancedSearch, _english, "Advanced search");
        GetOrCreateLabel(analysisReport, _english, "Analysis report");
        GetOrCreateLabel(impactAnalysis, _english, "Impact analysis");
        GetOrCreateLabel(advancedModuleGrid, _english, "Advanced module grid");
        GetOrCreateLabel(dashboardStatisticsGrid, _english, "Portal");
        GetOrCreateLabel(tagGrid, _english, "Tag");
        GetOrCreateLabel(advancedModuleSheet, _english, "Advanced module sheet");
        GetOrCreateLabel(portalSheet, _english, "Portal sheet");
        GetOrCreateLabel(dataMarketplaceSearch, _english, "Data Marketplace search");
        // The English wording puts "Filter" first, while the search label above reads "Data
        // Marketplace search".
        GetOrCreateLabel(dataMarketplaceFilter, _english, "Filter on the Data Marketplace");
        GetOrCreateLabel(api, _english, "API");
    }
}
