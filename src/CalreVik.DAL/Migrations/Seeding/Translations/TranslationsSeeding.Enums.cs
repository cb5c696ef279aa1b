/*
 * Seeds French and English display texts for result codes, states and filter categories, one
 * method per group, as part of the partial TranslationsSeeding class built on
 * TranslationSeedingBase. Every method follows the same three steps. It calls GetOrCreateGroup
 * with a dotted key, a description and the _keyedElementsType field. It then calls GetOrCreateItem
 * once per code with the group record it got back. Last, it calls GetOrCreateLabel for each item,
 * first with _french and then with _english, passing false every time. The item records are kept
 * in locals so the label calls can name them, which is why items must be obtained before any label
 * call.
 */
using CalreVik.DAL.Model;
using System;

namespace CalreVik.DAL.Migrations.Seeding.Translations;

public partial class TranslationsSeeding: TranslationSeedingBase
{

    /// <summary>
    /// Private, so it is reached only through other code of this partial class. It seeds seven
    /// schedule-result items, and each gets one French and one English label, for fourteen label
    /// calls in all.
    /// </summary>
    private void EnumScheduleManagement()
    {

        // The returned group record is the parent handed to all seven GetOrCreateItem calls below.
        // Changing this key string changes which group every item in this method is created under.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.ScheduleManagementResult", "Messages associated to schedule status", _keyedElementsType);

        // The first string is the item's key inside the group and the second is prose about it.
        // The same seven keys are reused in the user comment group, but each call there passes its
        // own group record.
        TranslationItemsRecord itemEnumSchedule_addSuccess = GetOrCreateItem(group, "addSuccess", "add user comment succeeded");
        TranslationItemsRecord itemEnumSchedule_addError = GetOrCreateItem(group, "addError", "add user comment error");
        TranslationItemsRecord itemEnumSchedule_updateSuccess = GetOrCreateItem(group, "updateSuccess", "update user comment succeeded");
        TranslationItemsRecord itemEnumSchedule_updateError = GetOrCreateItem(group, "updateError", "update user comment error");
        TranslationItemsRecord itemEnumSchedule_deleteSuccess = GetOrCreateItem(group, "deleteSuccess", "delete user comment succeeded");
        TranslationItemsRecord itemEnumSchedule_deleteError = GetOrCreateItem(group, "deleteError", "delete user comment error");
        // The catch-all item of the group. Its French label below is the same generic sentence the
        // user comment group uses for its own error item.
        TranslationItemsRecord itemEnumSchedule_error = GetOrCreateItem(group, "error", "internal error in add/update/delete/validation user comment ");


        // FRENCH
        // Enum.ScheduleManagementResult
        GetOrCreateLabel(itemEnumSchedule_addSuccess, _french,   "la planification a été ajoutée avec succès", false);
        // Each label call names its item through the local record variable, so the pairing of text
        // to key rests on the variable, not on call order. The extra spaces after the commas only
        // align the columns.
        GetOrCreateLabel(itemEnumSchedule_addError, _french,     "la planification n'a pas pu être ajoutée", false);
        GetOrCreateLabel(itemEnumSchedule_updateSuccess, _french,"la planification a été mise à jour avec succès", false);
        GetOrCreateLabel(itemEnumSchedule_updateError, _french,  "la planification n'a pas pu être mise à jour", false);
        // Both delete texts are plural in French ("les planifications"), while the add and update
        // texts are singular; the English delete texts below are singular.
        GetOrCreateLabel(itemEnumSchedule_deleteSuccess, _french,"les planifications ont été supprimées avec succès", false);
        GetOrCreateLabel(itemEnumSchedule_deleteError, _french,  "les planifications n'ont pas pu être supprimées", false);
        GetOrCreateLabel(itemEnumSchedule_error, _french,       "une erreur s'est produite", false);

        // ENGLISH
        // Enum.ScheduleManagementResult
        GetOrCreateLabel(itemEnumSchedule_addSuccess, _english,   "The schedule has been added successfully", false);
        // The English block mirrors the French one call for call: the same seven variables in the
        // same order, with _english in place of _french.
        GetOrCreateLabel(itemEnumSchedule_addError, _english,     "The schedule could not be added", false);
        GetOrCreateLabel(itemEnumSchedule_updateSuccess, _english,"The schedule was successfully updated", false);
        GetOrCreateLabel(itemEnumSchedule_updateError, _english,  "The schedule could not be updated", false);
        GetOrCreateLabel(itemEnumSchedule_deleteSuccess, _english, "The schedule was successfully deleted", false);
        GetOrCreateLabel(itemEnumSchedule_deleteError, _english,   "The schedule could not be deleted", false);
        // This is the last of the method's fourteen label calls. Like every label call in this
        // file, it passes false as the fourth argument.
        GetOrCreateLabel(itemEnumSchedule_error, _english,        "An internal errors has produced", false);

    }

    /// <summary>
    /// Private. It seeds eight outcomes of activating, disabling and changing languages, each with
    /// one French and one English label, for sixteen label calls.
    /// </summary>
    private void EnumLanguageManagement()
    {

        // The key here is "EnumLanguageManagementResult", with no dot after Enum, unlike the other
        // group keys in this file. Every item below is created under whatever group this exact
        // string yields.
        TranslationGroupsRecord group = GetOrCreateGroup("EnumLanguageManagementResult", "Messages associated to language management status", _keyedElementsType);

        TranslationItemsRecord itemEnumLanguageManagement_activateSuccess = GetOrCreateItem(group, "activateSuccess", "Activate language succeeded");
        TranslationItemsRecord itemEnumLanguageManagement_activateError = GetOrCreateItem(group, "activateError", "Activate language error");
        TranslationItemsRecord itemEnumLanguageManagement_disableSuccess = GetOrCreateItem(group, "disableSuccess", "Disabled language succeeded");
        TranslationItemsRecord itemEnumLanguageManagement_disableError = GetOrCreateItem(group, "disableError", "Disabled language error'");
        // Three items cover refusals around the default language: disabling it, editing it, and
        // changing it while content exists. Only the last one has labels containing markup.
        TranslationItemsRecord itemEnumLanguageManagement_NotPossibleDisableDefaultLanguage = GetOrCreateItem(group, "NotPossibleDisableDefaultLanguage", "not possible disabled language is default");
        TranslationItemsRecord itemEnumLanguageManagement_NotPossibleEditDefaultLanguage = GetOrCreateItem(group, "NotPossibleEditDefaultLanguage", "not possible edit the default language");
        TranslationItemsRecord itemEnumLanguageManagement_NotPossibleChangeDefaultLanguageWithContent = GetOrCreateItem(group, "NotPossibleChangeDefaultLanguageWithContent", "not possible change default language with content");
        // The only success item in the group about changing the default language. Both of its
        // labels are short sentences without markup.
        TranslationItemsRecord itemEnumLanguageManagement_ChangeDefaultLanguageSuccess = GetOrCreateItem(group, "ChangeDefaultLanguageSuccess", "Change default language success");


        // FRENCH
        // Enum.EnumLanguageManagement
        GetOrCreateLabel(itemEnumLanguageManagement_activateSuccess, _french, "La langue vient d'être activée", false);
        // French labels follow the order in which the items were declared, one call per item, so
        // the eight items above map to eight French calls here.
        GetOrCreateLabel(itemEnumLanguageManagement_activateError, _french, "La langue n'a pas pu être activée", false);
        GetOrCreateLabel(itemEnumLanguageManagement_disableSuccess, _french, "La langue vient d'être désactivée", false);
        GetOrCreateLabel(itemEnumLanguageManagement_disableError, _french, "La langue n'a pas pu être désactivée", false);
        GetOrCreateLabel(itemEnumLanguageManagement_NotPossibleDisableDefaultLanguage, _french, "Impossible de désactiver la langue par defaut de l'application", false);
        GetOrCreateLabel(itemEnumLanguageManagement_NotPossibleEditDefaultLanguage, _french, "Impossible d'éditer la langue par defaut de l'application", false);
        // This text holds a literal <br> tag between its two sentences, so the stored label
        // carries markup that whatever displays it receives as is. The English counterpart below
        // has the same tag in the same place.
        GetOrCreateLabel(itemEnumLanguageManagement_NotPossibleChangeDefaultLanguageWithContent, _french, "Le changement de la langue par défaut ne peut pas être effectué dans l'application en raison du nombre de métadonnées présent.<br>Merci de vous rapprocher des équipes de CalreVik pour effectuer cette modification.", false);
        GetOrCreateLabel(itemEnumLanguageManagement_ChangeDefaultLanguageSuccess, _french, "La langue par défaut a été modifiée", false);

        // ENGLISH
        // Enum.EnumLanguageManagement
        GetOrCreateLabel(itemEnumLanguageManagement_activateSuccess, _english, "Language has just been activated", false);
        // The English block repeats the eight items in the same order, so each item ends with
        // exactly one label per language.
        GetOrCreateLabel(itemEnumLanguageManagement_activateError, _english, "Language could not be activated", false);
        GetOrCreateLabel(itemEnumLanguageManagement_disableSuccess, _english, "Language has just been deactivated", false);
        GetOrCreateLabel(itemEnumLanguageManagement_disableError, _english, "Language could not be disabled", false);
        GetOrCreateLabel(itemEnumLanguageManagement_NotPossibleDisableDefaultLanguage, _english, "Unable to deactivate the default application language", false);
        GetOrCreateLabel(itemEnumLanguageManagement_NotPossibleEditDefaultLanguage, _english, "Unable to change the default application language", false);
        // Keeps the same <br> split as the French text, so both languages break at the same point
        // between the refusal and the request to get in touch.
        GetOrCreateLabel(itemEnumLanguageManagement_NotPossibleChangeDefaultLanguageWithContent, _english, "Changing the default language cannot be done in the app due to the amount of metadata present.<br>Please contact the CalreVik teams to make this change.", false);
        GetOrCreateLabel(itemEnumLanguageManagement_ChangeDefaultLanguageSuccess, _english, "The default language has been changed", false);


    }


    /// <summary>
    /// Private. It seeds six licence outcomes, four about adding a key and two about deleting keys,
    /// each labelled in French and English for twelve label calls.
    /// </summary>
    private void EnumLicenceManagement()
    {

        // Group record shared by the six items below. The key follows the "Enum." prefix form used
        // by most groups in this file.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumLicenceManagementResult", "Messages associated to licence management status", _keyedElementsType);

        // The four add-related items: success, a failure while inserting, a rejected key and an
        // expired key. The blank line that follows only separates them from the two delete
        // outcomes.
        TranslationItemsRecord itemAddSuccessLicence = GetOrCreateItem(group, "addSuccess", "Add Licence key succeeded");
        TranslationItemsRecord itemAddErrorLicence = GetOrCreateItem(group, "addError", "internal error on inserting licence key");
        TranslationItemsRecord itemWrongKeyLicence = GetOrCreateItem(group, "wrongLicenceKey", "Wrong licence key");
        TranslationItemsRecord itemExpiredwKeyLicence = GetOrCreateItem(group, "licenceKeyExpired", "Licence key is expired");

        // The delete items have keys of their own (deleteLicenceSuccess, deleteLicenceError)
        // instead of the shorter deleteSuccess and deleteError used in other groups.
        TranslationItemsRecord itemDeleteLicenceSuccess = GetOrCreateItem(group, "deleteLicenceSuccess", "delete licence success");
        TranslationItemsRecord itemDeleteLicenceError = GetOrCreateItem(group, "deleteLicenceError", "delete licence error");


        // FRENCH
        // Enum.EnumLicenceManagementResult
        GetOrCreateLabel(itemAddSuccessLicence, _french, "Clé de licence ajoutée avec succès", false);
        // French labels, in the same order as the items. The add messages speak of a single key.
        GetOrCreateLabel(itemAddErrorLicence, _french, "Echec de l'ajout de la clé de licence", false);
        GetOrCreateLabel(itemWrongKeyLicence, _french, "La clé de licence n'est pas correcte", false);
        GetOrCreateLabel(itemExpiredwKeyLicence, _french, "La clé de licence est expirée", false);
        
        // The delete messages are plural ("Les clés"), and so are their English counterparts
        // below, unlike the single-key add messages.
        GetOrCreateLabel(itemDeleteLicenceSuccess, _french, "Les clés de licences ont été supprimées", false);
        GetOrCreateLabel(itemDeleteLicenceError, _french, "Les clés de licences n'ont pas pu être supprimées", false);

        // ENGLISH
        // Enum.EnumLicenceManagementResult
        GetOrCreateLabel(itemAddSuccessLicence, _english, "The licence key has been added successfully", false);
        // English labels for the same six items, one call each, in declaration order.
        GetOrCreateLabel(itemAddErrorLicence, _english, "The licence key could not be created", false);
        GetOrCreateLabel(itemWrongKeyLicence, _english, "Wrong licence key", false);
        // For wrongLicenceKey and licenceKeyExpired, the English label repeats the item's
        // description string word for word.
        GetOrCreateLabel(itemExpiredwKeyLicence, _english, "Licence key is expired", false);

        GetOrCreateLabel(itemDeleteLicenceSuccess, _english, "license keys have been deleted", false);
        GetOrCreateLabel(itemDeleteLicenceError, _english, "License keys could not be deleted", false);

    }


    /// <summary>
    /// Public, unlike the three methods above. It seeds nine user comment outcomes: the seven keys
    /// also used by the schedule group plus restoreSuccess and restoreError, for eighteen label
    /// calls.
    /// </summary>
    public void EnumUserCommentResult()
    {

        // The group record for all nine items. It differs from the schedule group's key, which
        // keeps the shared item keys under separate parents.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumUserCommentManagementResult", "Messages associated to user comment status", _keyedElementsType);

        TranslationItemsRecord itemEnumUserComment_addSuccess = GetOrCreateItem(group, "addSuccess", "add user comment succeeded");
        TranslationItemsRecord itemEnumUserComment_addError = GetOrCreateItem(group, "addError", "add user comment error");
        TranslationItemsRecord itemEnumUserComment_updateSuccess = GetOrCreateItem(group, "updateSuccess", "update user comment succeeded");
        TranslationItemsRecord itemEnumUserComment_updateError = GetOrCreateItem(group, "updateError", "update user comment error");
        TranslationItemsRecord itemEnumUserComment_deleteSuccess = GetOrCreateItem(group, "deleteSuccess", "delete user comment succeeded");
        TranslationItemsRecord itemEnumUserComment_deleteError = GetOrCreateItem(group, "deleteError", "delete user comment error");
        TranslationItemsRecord itemEnumUserComment_error = GetOrCreateItem(group, "error", "internal error in add/update/delete/validation user comment ");
        // The two restore items are the only ones in this group whose descriptions read as full
        // sentences instead of short key phrases.
        TranslationItemsRecord itemEnumUserComment_restoreSuccess = GetOrCreateItem(group, "restoreSuccess", "Result message for restoring user comments with success");
        TranslationItemsRecord itemEnumUserComment_restoreError = GetOrCreateItem(group, "restoreError", "Result message for restoring user comment on failure");

        // FRENCH
        // Enum.EnumUserComment
        GetOrCreateLabel(itemEnumUserComment_addSuccess, _french, "le commentaire a été ajouté avec succès", false);
        // French labels, one per item, in the order the items were declared.
        GetOrCreateLabel(itemEnumUserComment_addError, _french, "le commentaire n'a pas pu être ajouté", false);
        GetOrCreateLabel(itemEnumUserComment_updateSuccess, _french, "le commentaire a été mis à jour avec succès", false);
        GetOrCreateLabel(itemEnumUserComment_updateError, _french, "le commentaire n'a pas pu être mis à jour", false);
        GetOrCreateLabel(itemEnumUserComment_deleteSuccess, _french, "le commentaire a été supprimé avec succès", false);
        GetOrCreateLabel(itemEnumUserComment_deleteError, _french, "le commentaire n'a pas pu être supprimé", false);
        // The same French sentence as the schedule group's error item. The two groups' generic
        // errors read alike in French.
        GetOrCreateLabel(itemEnumUserComment_error, _french, "une erreur s'est produite", false);
        // The restore texts speak of comments in the plural, while the add, update and delete
        // texts speak of a single comment.
        GetOrCreateLabel(itemEnumUserComment_restoreSuccess, _french, "Les commentaires ont été restaurés", false);
        GetOrCreateLabel(itemEnumUserComment_restoreError, _french, "Une erreur est survenue lors de la restauration des commentaires", false);

        // ENGLISH
        // Enum.EnumUserComment
        GetOrCreateLabel(itemEnumUserComment_addSuccess, _english, "The comment has been added successfully", false);
        // English labels for the nine items, keeping the French block's order.
        GetOrCreateLabel(itemEnumUserComment_addError, _english,"The comment could not be added", false);
        GetOrCreateLabel(itemEnumUserComment_updateSuccess, _english, "The comment was successfully updated", false);
        GetOrCreateLabel(itemEnumUserComment_updateError, _english, "The comment could not be updated", false);
        GetOrCreateLabel(itemEnumUserComment_deleteSuccess, _english, "The comment was successfully deleted", false);
        GetOrCreateLabel(itemEnumUserComment_deleteError, _english, "The comment could not be deleted", false);
        GetOrCreateLabel(itemEnumUserComment_error,_english, "An internal error has produced", false);
        GetOrCreateLabel(itemEnumUserComment_restoreSuccess, _english, "Comments have been restored", false);
        // This is the final label call of the method. Each of the nine items now has exactly one
        // French and one English text.
        GetOrCreateLabel(itemEnumUserComment_restoreError, _english, "An error occurred while restoring comments", false);
    }


    /// <summary>
    /// Public. It seeds seven authentication outcomes with fourteen label calls. The French and
    /// English blocks here have no language comments, only a blank line between them.
    /// </summary>
    public void EnumAuthenticationResult()
    {

        // The group key for every authentication item below. The description names user
        // authentication status.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.AuthenticationResult","Messages associated to user authentication status", _keyedElementsType);

        // "Success" is also used as a key in the picture and file attachment groups. Each of those
        // calls passes its own group record.
        TranslationItemsRecord item_AuthenticationResult_Success = GetOrCreateItem(group, "Success", "Authentication succeeded");
        TranslationItemsRecord item_AuthenticationResult_Error_AccountDisabled = GetOrCreateItem(group,"AccountDisabled", "The account is disabled");
        TranslationItemsRecord item_AuthenticationResult_Error_AccountDeleted = GetOrCreateItem(group, "AccountDeleted", "The account is deleted");
        TranslationItemsRecord item_AuthenticationResult_Error_UnknowLogin = GetOrCreateItem(group, "UnknownLogin", "The login does not exist");
        TranslationItemsRecord item_AuthenticationResult_Error_WrongPassword = GetOrCreateItem(group, "WrongPassword", "The password does not match");
        TranslationItemsRecord item_AuthenticationResult_Error_noRight = GetOrCreateItem(group, "NoRights", "The account exists but the user has no right");

        // wrongCredentials is a broader outcome than UnknownLogin and WrongPassword. Its labels do
        // not say which part of the credentials failed.
        TranslationItemsRecord item_AuthenticationResult_errorName = GetOrCreateItem(group, "wrongCredentials", "The credentials are wronf to authenticate the user");

        // The first seven label calls are French, one per item and in declaration order. The next
        // seven are English.
        GetOrCreateLabel(item_AuthenticationResult_Success, _french, "Authentification réussie", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_AccountDisabled, _french, "Le compte est désactivé", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_AccountDeleted, _french, "Le compte est supprimé", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_UnknowLogin, _french, "Compte inconnu", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_WrongPassword, _french, "Mot de passe incorrect", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_noRight, _french, "Ce compte existe mais il ne possède aucun droit dans l'application", false);
        GetOrCreateLabel(item_AuthenticationResult_errorName, _french, "Les informations d'identification sont erronées", false);

        // Six of the seven English labels repeat the matching item's description string exactly.
        // Only wrongCredentials gets a text different from its description.
        GetOrCreateLabel(item_AuthenticationResult_Success, _english, "Authentication succeeded", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_AccountDisabled, _english, "The account is disabled", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_AccountDeleted, _english, "The account is deleted", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_UnknowLogin, _english, "The login does not exist", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_WrongPassword, _english, "The password does not match", false);
        GetOrCreateLabel(item_AuthenticationResult_Error_noRight, _english, "The account exists but the user has no right", false);
        // Shorter than the item's description; this is the English text stored for the general
        // credential failure.
        GetOrCreateLabel(item_AuthenticationResult_errorName, _english, "The credentials are wrong", false);

    }

    /// <summary>
    /// Public. It seeds six picture upload outcomes. Every item description is "Non specified", so
    /// the labels are the only readable text for each code.
    /// </summary>
    public void EnumPictureUpdateResult()
    {

        TranslationGroupsRecord group = GetOrCreateGroup("Enum.PictureUpdateResult","Picture upload result messages", _keyedElementsType);

        // Keys are written in PascalCase; NotAPicture and InvalidResolution appear only in this
        // group, not in the file attachment group below.
        TranslationItemsRecord item_PictureNotAPicture = GetOrCreateItem(group, "NotAPicture","Non specified");
        TranslationItemsRecord item_PictureInvalidSize = GetOrCreateItem(group, "InvalidSize","Non specified");
        TranslationItemsRecord item_PictureInvalidExtension = GetOrCreateItem(group, "InvalidExtension","Non specified");
        TranslationItemsRecord item_PictureInvalidResolution = GetOrCreateItem(group, "InvalidResolution","Non specified");
        TranslationItemsRecord item_PictureInternalError = GetOrCreateItem(group, "InternalError","Non specified");
        TranslationItemsRecord item_PictureSuccess = GetOrCreateItem(group, "Success","Non specified");

        // French labels for the picture outcomes, starting with the case where the upload cannot
        // be read as an image.
        GetOrCreateLabel(item_PictureNotAPicture, _french, "Le fichier transmis ne semble pas être une image valide.", false);
        GetOrCreateLabel(item_PictureInvalidSize, _french, "Le fichier est trop grand ou trop petit.", false);
        GetOrCreateLabel(item_PictureInvalidExtension, _french, "L'extension du fichier n'est pas valide.", false);
        GetOrCreateLabel(item_PictureInvalidSize, _french, "Le fichier est trop grand ou trop petit.", false);
        // One message covers two cases: a resolution unfit for the intended use, or a wrong
        // width-to-height ratio.
        GetOrCreateLabel(item_PictureInvalidResolution, _french, "La résolution de l'image ne permet pas de l'exploiter pour l'usage voulu ou son rapport largeur/hauteur est incorrect.", false);
        // The internal-error text tells the user to contact an administrator if the error
        // persists; the English text matches it.
        GetOrCreateLabel(item_PictureInternalError, _french, "Une erreur interne est survenue durant le traitement de l'image. Si l'erreur persiste, contactez votre administrateur.", false);
        GetOrCreateLabel(item_PictureSuccess, _french, "L'image a été mise à jour avec succès", false);

        // English labels, one call for each of the six items.
        GetOrCreateLabel(item_PictureNotAPicture, _english, "The file uploaded can't be read as a valid picture", false);
        GetOrCreateLabel(item_PictureInvalidSize, _english, "The file is either too small or too big", false);
        GetOrCreateLabel(item_PictureInvalidExtension, _english, "This file extension is not allowed", false);
        GetOrCreateLabel(item_PictureInvalidResolution, _english, "The resolution of the picture does not meet the requirements for the intended purpose or its width/height ratio is not suitable", false);
        GetOrCreateLabel(item_PictureInternalError, _english, "An internal error has occured during the processing of the file. If the error persists, contact your administrator", false);
        GetOrCreateLabel(item_PictureSuccess, _english, "The file has been successfully updated", false);

    }
    /// <summary>
    /// Public. It seeds three period labels (day, week, month) for usage statistics graphs, for six
    /// label calls; these items name choices rather than results.
    /// </summary>
    public void EnumDisplayModeUsageStatistics()
    {

        // Group record for the three display-mode items; its key follows the "Enum." prefix form.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.DisplayModeUsageStatistics","Labels of diaplay mode for usage statistics graphs", _keyedElementsType);

        // Keys are lowercase, and each description states which graph period the item names.
        TranslationItemsRecord item_DisplayModeUsageStatistics_Day = GetOrCreateItem(group, "day", "Day enum for display mode for usage statistics graphs");
        TranslationItemsRecord item_DisplayModeUsageStatistics_Week = GetOrCreateItem(group, "week", "Week enum for display mode for usage statistics graphs");
        TranslationItemsRecord item_DisplayModeUsageStatistics_Month = GetOrCreateItem(group, "month", "Month enum for display mode for usage statistics graphs");

        // Each French label is a single word.
        GetOrCreateLabel(item_DisplayModeUsageStatistics_Day, _french, "Jour", false);
        GetOrCreateLabel(item_DisplayModeUsageStatistics_Week, _french, "Semaine", false);
        GetOrCreateLabel(item_DisplayModeUsageStatistics_Month, _french, "Mois", false);

        // The English labels are single words as well, matching the French ones one to one.
        GetOrCreateLabel(item_DisplayModeUsageStatistics_Day, _english, "Day", false);
        GetOrCreateLabel(item_DisplayModeUsageStatistics_Week, _english, "Week", false);
        GetOrCreateLabel(item_DisplayModeUsageStatistics_Month, _english, "Month", false);

    }
    /// <summary>
    /// Public. It seeds five file upload outcomes. Four keys match the picture group
    /// (InvalidExtension, InvalidSize, InternalError, Success) and NoChange is new; NotAPicture and
    /// InvalidResolution are absent.
    /// </summary>
    public void EnumFileAttachmentUpdateResult()
    {

        TranslationGroupsRecord group = GetOrCreateGroup("Enum.FileAttachmentUpdateResult","File upload result messages", _keyedElementsType);

        TranslationItemsRecord item_FileAttachmentInvalidExtension = GetOrCreateItem(group, "InvalidExtension","Non specified");
        // The local is named TooBig but the key is InvalidSize. The labels below speak only of a
        // file that is too big, not of one that is too small as in the picture group.
        TranslationItemsRecord item_FileAttachmentTooBig = GetOrCreateItem(group, "InvalidSize","Non specified");
        TranslationItemsRecord item_FileAttachmentInternalError = GetOrCreateItem(group, "InternalError","Non specified");
        // NoChange is the only outcome here with no counterpart in the picture group.
        TranslationItemsRecord item_FileAttachmentNoChange = GetOrCreateItem(group, "NoChange","Non specified");
        TranslationItemsRecord item_FileAttachmentSuccess = GetOrCreateItem(group, "Success","Non specified");

        // French labels in the order the items were declared.
        GetOrCreateLabel(item_FileAttachmentInvalidExtension, _french, "L'extension du fichier n'est pas valide.", false);
        GetOrCreateLabel(item_FileAttachmentTooBig, _french, "Le fichier est trop gros", false);
        GetOrCreateLabel(item_FileAttachmentInternalError, _french, "Une erreur interne est survenue durant le traitement de l'image. Si l'erreur persiste, contactez votre administrateur.", false);
        // Text for the NoChange outcome, saying that no change was detected in the file.
        GetOrCreateLabel(item_FileAttachmentNoChange, _french, "Aucun changement détecté dans le fichier.", false);
        GetOrCreateLabel(item_FileAttachmentSuccess, _french, "Le fichier a été mis à jour avec succès", false);

        // English labels for the same five items, one call each.
        GetOrCreateLabel(item_FileAttachmentInvalidExtension, _english, "This file extension is not allowed", false);
        GetOrCreateLabel(item_FileAttachmentTooBig, _english, "The file is too big", false);
        GetOrCreateLabel(item_FileAttachmentInternalError, _english, "An internal error has occured during the processing of the file. If the error persists, contact your administrator", false);
        GetOrCreateLabel(item_FileAttachmentNoChange, _english, "No changes detected in the file.", false);
        GetOrCreateLabel(item_FileAttachmentSuccess, _english, "The file have been successfully updated", false);

    }


    /// <summary>
    /// Public. It seeds five filter category labels, for ten label calls.
    /// </summary>
    public void EnumFilterMenuElementEnum()
    {

        // Group record for the filter categories; its description names tag categories for filter
        // elements.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.FilterMenuElementEnum","Tag category for filter element",_keyedElementsType);

        // Keys are lowercase, and each description names the filter the label is for.
        TranslationItemsRecord item_FilterMenuElementEnum_MetadataTypeFilterLabel = GetOrCreateItem(group, "metadataType","The metadata type filter label");
        TranslationItemsRecord item_FilterMenuElementEnum_DomainFilterLabel = GetOrCreateItem(group, "domain","The domain filter label");
        TranslationItemsRecord item_FilterMenuElementEnum_TagFilterLabel = GetOrCreateItem(group, "tag","The tag filter label");
        TranslationItemsRecord item_FilterMenuElementEnum_RankingFilterLabel = GetOrCreateItem(group, "ranking","The ranking filter label");
        TranslationItemsRecord item_FilterMenuElementEnum_technologyFilterLabel = GetOrCreateItem(group, "technology","The technology filter label");

        // "Type" and "Tag" are spelled the same in both languages; only domain, ranking and
        // technology change between French and English.
        GetOrCreateLabel(item_FilterMenuElementEnum_MetadataTypeFilterLabel, _french, "Type", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_DomainFilterLabel, _french, "Domaine", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_TagFilterLabel, _french, "Tag", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_RankingFilterLabel, _french, "Classification", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_technologyFilterLabel, _french, "Technologie", false);

        // English labels, one per filter category, in the same order as the French ones.
        GetOrCreateLabel(item_FilterMenuElementEnum_MetadataTypeFilterLabel, _english, "Type", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_DomainFilterLabel, _english, "Domain", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_TagFilterLabel, _english, "Tag", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_RankingFilterLabel, _english, "Ranking", false);
        GetOrCreateLabel(item_FilterMenuElementEnum_technologyFilterLabel, _english, "Technology", false);

    }

    /// <summary>
    /// Public. It seeds three user account states, for six label calls.
    /// </summary>
    public void EnumUserAccountStates()
    {

        // Group record for the account states; the description says it lists the user account
        // states.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.UserAccountStates","All User's account states", _keyedElementsType);

        // The three state keys are lowercase, and all three descriptions are "Non specified".
        TranslationItemsRecord item_UserAccountStatesAwaitingValidation = GetOrCreateItem(group, "awaitingValidation","Non specified");
        TranslationItemsRecord item_UserAccountStatesEnabled = GetOrCreateItem(group, "enabled","Non specified");
        TranslationItemsRecord item_UserAccountStatesDeleted = GetOrCreateItem(group, "deleted","Non specified");

        // French state labels.
        GetOrCreateLabel(item_UserAccountStatesAwaitingValidation, _french, "En attente de validation", false);
        GetOrCreateLabel(item_UserAccountStatesEnabled, _french, "Activé", false);
        GetOrCreateLabel(item_UserAccountStatesDeleted, _french, "Supprimé", false);

        // English state labels, in the same order as the French ones.
        GetOrCreateLabel(item_UserAccountStatesAwaitingValidation, _english, "Waiting for validation", false);
        GetOrCreateLabel(item_UserAccountStatesEnabled, _english, "Activated", false);
        GetOrCreateLabel(item_UserAccountStatesDeleted, _english, "Deleted", false);
    }

    /// <summary>
    /// Seeds the messages for deleting roles by domain, in the group that
    /// UserRoleManagementResultEnum's descriptions read ("Enum.EnumUserRoleManagementResult").
    /// </summary>
    public void EnumUserRoleManagementResult()
    {

        // Two items only: a success for deleting a list and a failure for a caught error. Each
        // item's description repeats its key.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumUserRoleManagementResult","UserRoles service result messages", _keyedElementsType);

        // The success item; its labels speak of roles deleted by domain.
        TranslationItemsRecord item_UserRoles_deleteUserRolesListSuccess = GetOrCreateItem(group, "deleteUserRolesListSuccess", "deleteUserRolesListSuccess");
        TranslationItemsRecord item_UserRoles_deleteUserRolesErrorCatch = GetOrCreateItem(group, "deleteUserRolesErrorCatch", "deleteUserRolesErrorCatch");

        // French labels for the two items, success first.
        GetOrCreateLabel(item_UserRoles_deleteUserRolesListSuccess,_french,"Suppression réussie des rôles par domaines",false);
        GetOrCreateLabel(item_UserRoles_deleteUserRolesErrorCatch, _french, "Erreur lors de la suppression des rôles par domaines", false);


        // English labels for the same two items, in the same order.
        GetOrCreateLabel(item_UserRoles_deleteUserRolesListSuccess, _english, "Deleted successfully Roles by domains", false);
        GetOrCreateLabel(item_UserRoles_deleteUserRolesErrorCatch, _english, "Error while trying to delete Roles by domains", false);
    }

    /// <summary>
    /// Public. It seeds two outcomes for deleting user group roles by domain, with four label
    /// calls.
    /// </summary>
    public void EnumUserGroupRoleManagementResult()
    {

        // Group record for the two user group role items. The description names the UserGroupRoles
        // service.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumUserGroupRoleManagementResult","UserGroupRoles service result messages", _keyedElementsType);

        // Stored under the keys UserGroupRoleManagementResultEnum's descriptions read.
        TranslationItemsRecord item_UserGroupRoles_deleteUserGroupRolesListSuccess = GetOrCreateItem(group, "deleteUserGroupRoleListSuccess", "deleteUserGroupRolesListSuccess");
        // As with the success item, the key (deleteUserGroupRoleErrorCatch) and its description
        // (deleteUserGroupRolesErrorCatch) differ by one letter. Only the first argument is the
        // key.
        TranslationItemsRecord item_UserGroupRoles_deleteUserGroupRolesErrorCatch = GetOrCreateItem(group, "deleteUserGroupRoleErrorCatch", "deleteUserGroupRolesErrorCatch");

        // The French texts add "pour le groupe d'utilisateurs" to the wording used by the user
        // role messages.
        GetOrCreateLabel(item_UserGroupRoles_deleteUserGroupRolesListSuccess, _french, "Suppression réussie des rôles par domaines pour le groupe d'utilisateurs", false);
        GetOrCreateLabel(item_UserGroupRoles_deleteUserGroupRolesErrorCatch, _french, "Erreur lors de la suppression des rôles par domaines pour le groupe d'utilisateurs", false);


        // The English texts add "for the user group" in the same way.
        GetOrCreateLabel(item_UserGroupRoles_deleteUserGroupRolesListSuccess, _english, "Deleted successfully Roles by domains for the user group", false);
        GetOrCreateLabel(item_UserGroupRoles_deleteUserGroupRolesErrorCatch, _english, "Error while trying to delete Roles by domains for the user group", false);
    }

    /// <summary>
    /// Public. It seeds two outcomes for removing a user from user groups, with four label calls.
    /// </summary>
    public void EnumUserInUserGroupManagementResult()
    {

        // Group record for the user-in-user-group items. The method below passes this same key.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumUserInUserGroupManagementResult","UserInUserGroup service result messages", _keyedElementsType);

        // Each item's description repeats its key.
        TranslationItemsRecord item_UserInUserGroup_deleteUserInUserGroupListSuccess = GetOrCreateItem(group, "deleteUserInUserGroupListSuccess", "deleteUserInUserGroupListSuccess");
        TranslationItemsRecord item_UserInUserGroup_deleteUserInUserGroupErrorCatch = GetOrCreateItem(group, "deleteUserInUserGroupErrorCatch", "deleteUserInUserGroupErrorCatch");

        // French labels for the success and caught-error outcomes.
        GetOrCreateLabel(item_UserInUserGroup_deleteUserInUserGroupListSuccess, _french, "Suppression réussie de l'association entre l'utilisateur et ses groupes d'utilisateurs", false);
        GetOrCreateLabel(item_UserInUserGroup_deleteUserInUserGroupErrorCatch, _french, "Erreur lors de la suppression des associations de l'utilisateur et de ses groupes d'utilisateurs", false);


        // English labels for the same two outcomes.
        GetOrCreateLabel(item_UserInUserGroup_deleteUserInUserGroupListSuccess, _english, "Successfully removed associations between user and its groups of users", false);
        GetOrCreateLabel(item_UserInUserGroup_deleteUserInUserGroupErrorCatch, _english, "Error while trying to delete associations between user and its groups of users", false);
    }

    /// <summary>
    /// Public. It seeds two outcomes for removing a user group from other user groups, with four
    /// label calls.
    /// </summary>
    public void EnumUserGroupInUserGroupManagementResult()
    {

        // Passes the same key and description as EnumUserInUserGroupManagementResult, so both
        // methods place their items under the group that string yields. Their item keys do not
        // overlap.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumUserInUserGroupManagementResult","UserInUserGroup service result messages", _keyedElementsType);

        // Keys name the group-in-group case. They are distinct from the two user-in-group keys
        // that share this group.
        TranslationItemsRecord item_UserGroupInUserGroup_deleteUserGroupInUserGroupListSuccess = GetOrCreateItem(group, "deleteUserGroupInUserGroupListSuccess", "deleteUserGroupInUserGroupListSuccess");
        TranslationItemsRecord item_UserGroupInUserGroup_deleteUserGroupInUserGroupErrorCatch = GetOrCreateItem(group, "deleteUserGroupInUserGroupErrorCatch", "deleteUserGroupInUserGroupErrorCatch");

        // French labels, speaking of the user group and its groups.
        GetOrCreateLabel(item_UserGroupInUserGroup_deleteUserGroupInUserGroupListSuccess, _french, "Suppression réussie des associations entre le groupe d'utilisateurs et ses groupes d'utilisateurs", false);
        GetOrCreateLabel(item_UserGroupInUserGroup_deleteUserGroupInUserGroupErrorCatch, _french, "Erreur lors de la suppression des associations du groupe d'utilisateurs et de ses groupes d'utilisateurs", false);


        // English labels for the same two items.
        GetOrCreateLabel(item_UserGroupInUserGroup_deleteUserGroupInUserGroupListSuccess, _english, "Successfully removed associations between user group and its groups of users", false);
        GetOrCreateLabel(item_UserGroupInUserGroup_deleteUserGroupInUserGroupErrorCatch, _english, "Error while trying to delete associations between user group and its groups of users", false);
    }

    /// <summary>
    /// Public. It seeds sixteen user-related outcomes, for thirty-two label calls, the largest set
    /// in this file.
    /// </summary>
    public void EnumUserManagementResult()
    {

        // The key names registration, but the items also cover account state, deletions, language
        // updates and password changes.
        TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumUserRegistrationResult","User registration result messages", _keyedElementsType);

        // Login, email and password checks, then the outcomes for adding and updating a user and
        // changing its account state.
        TranslationItemsRecord item_User_InvalidLoginMustBeEmailOrADUserName  = GetOrCreateItem(group, "InvalidLoginMustBeEmailOrADUserName", "Non specified");
        TranslationItemsRecord item_User_BadformedEmail  = GetOrCreateItem(group, "BadformedEmail", "Non specified");
        TranslationItemsRecord item_User_PasswordDoesNotMeetSecurityRules  = GetOrCreateItem(group, "PasswordDoesNotMeetSecurityRules", "Non specified");
        TranslationItemsRecord item_User_loginAlreadyExists  = GetOrCreateItem(group, "loginAlreadyExists", "Non specified");
        TranslationItemsRecord item_User_insertUserSuccess  = GetOrCreateItem(group, "insertUserSuccess", "Non specified");
        TranslationItemsRecord item_User_updateUserSuccess  = GetOrCreateItem(group, "updateUserSuccess", "Non specified");
        TranslationItemsRecord item_User_updateUserAccountStateSuccess  = GetOrCreateItem(group, "updateUserAccountStateSuccess", "Non specified");
        // The local's name ends in ThanDeletedUser, but the key is the shorter
        // noOtherUsersWithSameSecurityFeatures; the key is the first argument.
        TranslationItemsRecord item_User_noOtherUsersWithSameSecurityFeaturesThanDeletedUser  = GetOrCreateItem(group, "noOtherUsersWithSameSecurityFeatures", "Non specified");
        TranslationItemsRecord item_User_deleteAdminAccountError = GetOrCreateItem(group, "deleteAdminAccountError", "Non specified");
        TranslationItemsRecord item_User_deleteOwnAccountError  = GetOrCreateItem(group, "deleteOwnAccountError", "Non specified");
        
        // Language and password items; the blank line above only groups them. They are declared
        // error-then-success, but labelled success-then-error below. Pairing goes by variable, so
        // the order difference does not change which text goes with which item.
        TranslationItemsRecord item_User_errorUpdateDefaultLanguage  = GetOrCreateItem(group, "errorUpdateLangage", "Non specified");
        TranslationItemsRecord item_User_successUpdateDefaultLanguage  = GetOrCreateItem(group, "successUpdateLanguage", "Non specified");
        // Only the four password items have real descriptions; the other twelve say "Non
        // specified".
        TranslationItemsRecord item_User_passwordUpdateCatchError  = GetOrCreateItem(group, "errorPasswordUpdate", "Error message during user password update");
        TranslationItemsRecord item_User_passwordUpdateSuccess  = GetOrCreateItem(group, "successPasswordUpdate", "User password update succesfully message");
        // Not the authentication group's WrongPassword item: it is a different group and the key
        // is lowercase here.
        TranslationItemsRecord item_User_passwordUpdateWrongPassword  = GetOrCreateItem(group, "wrongPassword", "Error message if the password is invalid when modified");
        TranslationItemsRecord item_User_passwordUpdateInvalidConfirmation  = GetOrCreateItem(group, "invalidPasswordConfirmation", "Error message if password confirmation is invalid when changing password");


        // French block, one call for each of the sixteen items.
        GetOrCreateLabel(item_User_InvalidLoginMustBeEmailOrADUserName,_french,"Le login doit correspondre au format de l'Active Directory. (Il peut être une adresse mail)",false);
        GetOrCreateLabel(item_User_BadformedEmail,_french,"Le format de l'e-mail saisi est incorrect",false);
        GetOrCreateLabel(item_User_PasswordDoesNotMeetSecurityRules,_french,"Le mot de passe saisi ne respecte pas les règles de sécurité",false);
        GetOrCreateLabel(item_User_loginAlreadyExists,_french,"Le login saisi existe déjà",false);
        GetOrCreateLabel(item_User_insertUserSuccess,_french,"l'utilisateur a été ajouté",false);
        GetOrCreateLabel(item_User_updateUserSuccess,_french,"l'utilisateur a été modifié",false);
        GetOrCreateLabel(item_User_updateUserAccountStateSuccess,_french,"Modification de l'état du compte utilisateur réussie",false);
        GetOrCreateLabel(item_User_noOtherUsersWithSameSecurityFeaturesThanDeletedUser,_french,"Aucun utilisateur ne dispose des mêmes droits que l'utilisateur en cours de suppression",false);
        GetOrCreateLabel(item_User_deleteAdminAccountError,_french,"Impossible de supprimer le compte de l'administrateur",false);
        GetOrCreateLabel(item_User_deleteOwnAccountError,_french,"Impossible de supprimer votre propre compte utilisateur",false);
        // The two language labels come here in success-then-error order, the reverse of their
        // declaration order.
        GetOrCreateLabel(item_User_successUpdateDefaultLanguage,_french,"La langue par défaut a été mise à jour avec succès",false);
        GetOrCreateLabel(item_User_errorUpdateDefaultLanguage,_french,"La langue par défaut n'a pas pu étre mise à jour",false);
        GetOrCreateLabel(item_User_passwordUpdateCatchError,_french,"Une erreur est survenue lors de la modification du mot de passe",false);
        GetOrCreateLabel(item_User_passwordUpdateSuccess,_french,"Le mot de passe a été mis à jour",false);
        // French text for a wrong password entered while changing it.
        GetOrCreateLabel(item_User_passwordUpdateWrongPassword,_french,"Le mot passe saisi est incorrect",false);
        GetOrCreateLabel(item_User_passwordUpdateInvalidConfirmation,_french,"La confirmation du mot de passe ne correspond pas au mot de passe",false);

        // English block, in the same order as the French calls.
        GetOrCreateLabel(item_User_InvalidLoginMustBeEmailOrADUserName,_english,"The login must check the Active Directory format. (It can be an email address)",false);
        GetOrCreateLabel(item_User_BadformedEmail,_english,"The email is not in valid format",false);
        GetOrCreateLabel(item_User_PasswordDoesNotMeetSecurityRules,_english,"The password does not meet security rules",false);
        // English text for a login that already exists.
        GetOrCreateLabel(item_User_loginAlreadyExists,_english,"The entered login  already exists",false);
        GetOrCreateLabel(item_User_insertUserSuccess,_english,"The User has been added successfully",false);
        GetOrCreateLabel(item_User_updateUserSuccess,_english,"The User has been updated successfully",false);
        GetOrCreateLabel(item_User_updateUserAccountStateSuccess,_english,"Change of the user account state is complete",false);
        GetOrCreateLabel(item_User_noOtherUsersWithSameSecurityFeaturesThanDeletedUser,_english,"No user has the same rights as the user being deleted",false);
        GetOrCreateLabel(item_User_deleteAdminAccountError,_english,"Unable to delete the administrator's account",false);
        GetOrCreateLabel(item_User_deleteOwnAccountError,_english,"Unable to delete your own user account",false);
        GetOrCreateLabel(item_User_successUpdateDefaultLanguage,_english,"The default language has been updated successfully",false);
        GetOrCreateLabel(item_User_errorUpdateDefaultLanguage,_english,"Default language could not be updated",false);
        GetOrCreateLabel(item_User_passwordUpdateCatchError,_english,"An error has occurred while changing the password",false);
        GetOrCreateLabel(item_User_passwordUpdateSuccess,_english,"The password has been updated",false);
        GetOrCreateLabel(item_User_passwordUpdateWrongPassword,_english,"Incorrect password",false);
        // Last label call of the method, leaving each of the sixteen items with one French and one
        // English text.
        GetOrCreateLabel(item_User_passwordUpdateInvalidConfirmation,_english,"The password confirmation does not match the password",false);
    }
}
