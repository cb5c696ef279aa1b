/*
 * Seeds the French and English interface texts for the administration pages that handle
 * application settings, the SMTP test, domains, domain groups and interface customization. Every
 * method follows the same path. GetOrCreateGroup is called once with a dotted group name, a
 * description and the inherited _keyedElementsType. GetOrCreateItem is called with that group
 * value, a key and a description for each text. GetOrCreateLabel then attaches one text per item,
 * first for _french and then for _english. Inside each method all items are obtained before any
 * label, because every label call needs the value its item call returned, and no method uses a
 * value produced by another.
 */
namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {

        #region UIAdministrative region
        /// <summary>
        /// Builds the UI.Administration.ApplicationSettings group with 27 items, each given exactly
        /// one French and one English label. The items cover the settings page's general messages,
        /// the SMTP test button and its login check, the header labels, and a URL detection section
        /// with its list, its add pop-in and its notifications. The French block sets labels in a
        /// different order from the item declarations, while the English block follows the French
        /// order. Adding a text therefore means one GetOrCreateItem call here and one label call in
        /// each language block.
        /// </summary>
        private void UIAdministrationApplicationSettings()
        {
            // The group name is the first argument.
            // UI.Administration.ApplicationSettingsValidation further down uses the very same
            // description, so the two groups differ only by this name string.
            var applicationSettingsGroup = GetOrCreateGroup("UI.Administration.ApplicationSettings", "UI page ApplicationSettings in Administration", _keyedElementsType);
            // Both languages give this item two positional placeholders, {0} for the rejected
            // value and {1} for what it was meant for. If the texts are filled with string.Format
            // and the values "abc" and "Port", the English one reads The value "abc" is not valid
            // for Port. Any edit must keep both indices in both languages.
            var invalidSettingValue = GetOrCreateItem(applicationSettingsGroup, "invalidSettingValue", "Invalid value for a setting");
            // updateDone and createDone hold no placeholders. Their texts read as lead-ins to a
            // list of settings, so nothing is formatted into them. The French updateDone ends with
            // a colon and a space.
            var updateDone = GetOrCreateItem(applicationSettingsGroup, "updateDone", "Update done");
            var saveError = GetOrCreateItem(applicationSettingsGroup, "saveError", "Message for application setting save error.");
            // This is the text for a save that changed nothing, because the new values equal the
            // stored ones. It is kept apart from saveError and internalError, which report
            // failures.
            var noValueModified = GetOrCreateItem(applicationSettingsGroup, "noValueModified", "No records modified");
            // The local is named updatingErrors, but the key is "errorsFound". Any lookup or
            // search by key has to use "errorsFound".
            var updatingErrors = GetOrCreateItem(applicationSettingsGroup, "errorsFound", "Errors found in supplied values");
            // In both languages this text tells the user to contact an administrator. saveError
            // has no such instruction, so the two are not interchangeable.
            var internalError = GetOrCreateItem(applicationSettingsGroup, "internalError", "Technical error during save");
            // Both updatingSettings and createDone use "Non specified" as their description. Only
            // the labels show what they are for: "Updating settings" and "The following setting(s)
            // have been created".
            var updatingSettings = GetOrCreateItem(applicationSettingsGroup, "updatingSettings", "Non specified");
            // This is the label of the button that starts the SMTP test. The results of that test
            // are worded in UI.Administration.ApplicationSettingsValidation below, not in this
            // group.
            var testSmtpServer = GetOrCreateItem(applicationSettingsGroup, "testSmtpServer", "Button to test SMTP server settings");
            // Unlike its neighbours, this key starts with a capital letter, and the local copies
            // it. The English label repeats the description text word for word.
            var EmptySmtpLoginOrPassword = GetOrCreateItem(applicationSettingsGroup, "EmptySmtpLoginOrPassword", "If authentication is enabled, SMTP login and password must be set");
            var createDone = GetOrCreateItem(applicationSettingsGroup, "createDone", "Non specified");
            // Note the key spelling on the next line, "headerLabelParamters". It is kept as
            // written, since the label calls and any consumer refer to the item by that exact
            // string.
            var headerLabelActions = GetOrCreateItem(applicationSettingsGroup, "headerLabelActions", "header label action");
            var headerLabelParamters = GetOrCreateItem(applicationSettingsGroup, "headerLabelParamters", "header label parameters");
            var noParametersAvailable = GetOrCreateItem(applicationSettingsGroup, "noParametersAvailable", "Message no parameters available");
            // headerLabelGeneral and headerLabelUrlDetection are the two section headers. The
            // items from messageNoUrlFound down to contentConfirmDeleteUrlDetection all belong to
            // the URL detection section.
            var headerLabelGeneral = GetOrCreateItem(applicationSettingsGroup, "headerLabelGeneral", "header label general");
            var headerLabelUrlDetection = GetOrCreateItem(applicationSettingsGroup, "headerLabelUrlDetection", "header label url detection");
            // This is the text shown when no URL detection exists: "Aucune url définie" in French
            // and "No URL set" in English.
            var messageNoUrlFound = GetOrCreateItem(applicationSettingsGroup, "messageNoUrlFound", "message for no url detection found");
            var buttonLabelAddUrlDetection = GetOrCreateItem(applicationSettingsGroup, "buttonLabelAddUrlDetection", "button label for add new url detection");
            // The pop-in items cover its header and the labels of its two inputs, name
            // (popInNameLabelUrlDetection) and URL base (popInUrlBaseLabelUrlDetection). The
            // empty-input message further down names exactly these two fields.
            var popInHeaderLabelUrlDetection = GetOrCreateItem(applicationSettingsGroup, "popInHeaderLabelUrlDetection", "popIn header label for add new url detection");
            var popInNameLabelUrlDetection = GetOrCreateItem(applicationSettingsGroup, "popInNameLabelUrlDetection", "name label for add new url detection");
            var popInUrlBaseLabelUrlDetection = GetOrCreateItem(applicationSettingsGroup, "popInUrlBaseLabelUrlDetection", "url base label for add new url detection");
            // Save and delete each get their own success and error items. Four keys cover the two
            // outcomes of the two operations, so a new operation would need its own pair.
            var successNotificationUrlDetection = GetOrCreateItem(applicationSettingsGroup, "successNotificationUrlDetection", "success notification message for saving url detection");
            var successDeleteNotificationUrlDetection = GetOrCreateItem(applicationSettingsGroup, "successDeleteNotificationUrlDetection", "success notification message for removing url detection");
            var errorNotificationUrlDetection = GetOrCreateItem(applicationSettingsGroup, "errorNotificationUrlDetection", "error notification message for saving url detection");
            var errorDeleteNotificationUrlDetection = GetOrCreateItem(applicationSettingsGroup, "errorDeleteNotificationUrlDetection", "error notification message for removing url detection");
            // The duplicate message in both languages names the URL base as the value that
            // collides, not the name.
            var alreadyExistNotificationUrlDetection = GetOrCreateItem(applicationSettingsGroup, "alreadyExistNotificationUrlDetection", "already exists notification message for saving url detection");
            // The text asks the user to fill in both the name and the URL base, matching the two
            // pop-in inputs.
            var nameOrUrlEmptyNotificationUrlDetection = GetOrCreateItem(applicationSettingsGroup, "nameOrUrlEmptyNotificationUrlDetection", "name or url empty notification message for saving url detection");
            // Both label blocks set this text under the separator "confirm url detection delete"
            // rather than under its key name. Search for the key, not the separator, when editing
            // it.
            var contentConfirmDeleteUrlDetection = GetOrCreateItem(applicationSettingsGroup, "contentConfirmDeleteUrlDetection", "content for confirm url detection dialog ");

            // ###############################
            // headerLabelActions
            // ###############################
            GetOrCreateLabel(headerLabelActions, _french, "Actions");
            // ###############################
            // headerLabelParamters
            // ###############################
            GetOrCreateLabel(headerLabelParamters, _french, "Paramétrages");
            // ###############################
            // invalidSettingValue
            // ###############################
            GetOrCreateLabel(invalidSettingValue, _french, "La valeur \"{0}\" n'est pas valide pour {1}");
            // ###############################
            // updateDone
            // ###############################
            GetOrCreateLabel(updateDone, _french, "Les paramètres suivants ont été mis à jour : ");
            // ###############################
            // noValueModified
            // ###############################
            GetOrCreateLabel(noValueModified, _french, "Les valeurs saisies sont identiques aux valeurs existantes, aucune mise à jour ne sera appliquée.");
            // ###############################
            // saveError
            // ###############################
            GetOrCreateLabel(saveError, _french, "Une erreur s'est produite lors de la sauvegarde des paramètres");
            // ###############################
            // updatingErrors
            // ###############################
            GetOrCreateLabel(updatingErrors, _french, "Il y avait une ou plusieurs erreurs dans les nouvelles valeurs");
            // ###############################
            // internalError
            // ###############################
            GetOrCreateLabel(internalError, _french, "Une erreur interne est survenue lors du traitement, merci de contacter votre administrateur.");

            // ###############################
            // updatingSettings
            // ###############################
            GetOrCreateLabel(updatingSettings, _french, "Mise à jour des paramètres");
            // ###############################
            // testSmtpServer
            // ###############################
            GetOrCreateLabel(testSmtpServer, _french, "Tester les paramètres SMTP");
            // ###############################
            // EmptySmtpLoginOrPassword
            // ###############################
            GetOrCreateLabel(EmptySmtpLoginOrPassword, _french, "Lorsque l'authentification est activée, l'identifiant et le mot de passe pour le SMTP doivent être spécifiés");
            // ###############################
            // createDone
            // ###############################
            GetOrCreateLabel(createDone, _french, "Les paramètres suivants ont été créés :");
            // ###############################
            // noParametersAvailable
            // ###############################
            GetOrCreateLabel(noParametersAvailable, _french, "Aucun paramètre disponible");
            // ###############################
            // headerLabelGeneral
            // ###############################
            GetOrCreateLabel(headerLabelGeneral, _french, "Général");
            // ###############################
            // headerLabelUrlDetection
            // ###############################
            GetOrCreateLabel(headerLabelUrlDetection, _french, "Détection d'url");
            // ###############################
            // messageNoUrlFound
            // ###############################
            GetOrCreateLabel(messageNoUrlFound, _french, "Aucune url définie");
            // ###############################
            // buttonLabelAddUrlDetection
            // ###############################
            GetOrCreateLabel(buttonLabelAddUrlDetection, _french, "Nouvelle détection");
            // ###############################
            // popInHeaderLabelUrlDetection
            // ###############################
            GetOrCreateLabel(popInHeaderLabelUrlDetection, _french, "Ajout d'une détection d'url");
            // ###############################
            // popInNameLabelUrlDetection
            // ###############################
            GetOrCreateLabel(popInNameLabelUrlDetection, _french, "Nom");
            // ###############################
            // popInUrlBaseLabelUrlDetection
            // ###############################
            GetOrCreateLabel(popInUrlBaseLabelUrlDetection, _french, "Base de l'url");
            // ###############################
            // successNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(successNotificationUrlDetection, _french, "La détection d'url a été sauvegardée avec succès");
            // ###############################
            // successDeleteNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(successDeleteNotificationUrlDetection, _french, "La détection d'url a été supprimée avec succès");
            // ###############################
            // errorNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(errorNotificationUrlDetection, _french, "Une erreur est survenue pendant la sauvegarde de la détection d'url");
            // ###############################
            // errorDeleteNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(errorDeleteNotificationUrlDetection, _french, "Une erreur est survenue pendant la suppression de la détection d'url");
            // ###############################
            // alreadyExistNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(alreadyExistNotificationUrlDetection, _french, "Une détection existe déjà avec la même base d'url");
            // ###############################
            // nameOrUrlEmptyNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(nameOrUrlEmptyNotificationUrlDetection, _french, "Assurez-vous de remplir le nom et la base de l'URL");
            // ###############################
            // confirm url detection delete
            // ###############################
            GetOrCreateLabel(contentConfirmDeleteUrlDetection, _french, "Voulez-vous supprimer cette détection d'url ?");


            // ###############################
            // headerLabelActions
            // ###############################
            GetOrCreateLabel(headerLabelActions, _english, "Actions");
            // ###############################
            // headerLabelParamters
            // ###############################
            GetOrCreateLabel(headerLabelParamters, _english, "Parameters");
            // ###############################
            // invalidSettingValue
            // ###############################
            GetOrCreateLabel(invalidSettingValue, _english, "The value \"{0}\" is not valid for {1}");
            // ###############################
            // updateDone
            // ###############################
            GetOrCreateLabel(updateDone, _english, "The following setting(s) have been updated");
            // ###############################
            // noValueModified
            // ###############################
            GetOrCreateLabel(noValueModified, _english, "The new values are identical with existing values, there were no settings modified");
            // ###############################
            // saveError
            // ###############################
            GetOrCreateLabel(saveError, _english, "An error occurred while saving the settings");
            // ###############################
            // updatingErrors
            // ###############################
            GetOrCreateLabel(updatingErrors, _english, "There were one or more errors in new values.");
            // ###############################
            // internalError
            // ###############################
            GetOrCreateLabel(internalError, _english, "An internal error occured while updating settings, please contact your administrator");
            // ###############################
            // updatingSettings
            // ###############################
            GetOrCreateLabel(updatingSettings, _english, "Updating settings");

            // ###############################
            // testSmtpServer
            // ###############################
            GetOrCreateLabel(testSmtpServer, _english, "Test SMTP server settings");
            // ###############################
            // EmptySmtpLoginOrPassword
            // ###############################
            GetOrCreateLabel(EmptySmtpLoginOrPassword, _english, "If authentication is enabled, SMTP login and password must be set");
            // ###############################
            // createDone
            // ###############################
            GetOrCreateLabel(createDone, _english, "The following setting(s) have been created");
            // ###############################
            // noParametersAvailable
            // ###############################
            GetOrCreateLabel(noParametersAvailable, _english, "No parameters available");
            // ###############################
            // headerLabelGeneral
            // ###############################
            GetOrCreateLabel(headerLabelGeneral, _english, "General");
            // ###############################
            // headerLabelUrlDetection
            // ###############################
            GetOrCreateLabel(headerLabelUrlDetection, _english, "URL detection");
            // ###############################
            // messageNoUrlFound
            // ###############################
            GetOrCreateLabel(messageNoUrlFound, _english, "No URL set");
            // ###############################
            // buttonLabelAddUrlDetection
            // ###############################
            GetOrCreateLabel(buttonLabelAddUrlDetection, _english, "New detection");
            // ###############################
            // popInHeaderLabelUrlDetection
            // ###############################
            GetOrCreateLabel(popInHeaderLabelUrlDetection, _english, "Added URL detection");
            // ###############################
            // popInNameLabelUrlDetection
            // ###############################
            GetOrCreateLabel(popInNameLabelUrlDetection, _english, "Name");
            // ###############################
            // popInUrlBaseLabelUrlDetection
            // ###############################
            GetOrCreateLabel(popInUrlBaseLabelUrlDetection, _english, "URL base");
            // ###############################
            // successNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(successNotificationUrlDetection, _english, "URL detection was successfully saved");
            // ###############################
            // successDeleteNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(successDeleteNotificationUrlDetection, _english, "URL detection was successfully deleted");
            // ###############################
            // errorNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(errorNotificationUrlDetection, _english, "An error occurred while saving the URL detection");
            // ###############################
            // errorDeleteNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(errorDeleteNotificationUrlDetection, _english, "An error occurred while removing the URL detection");
            // ###############################
            // alreadyExistNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(alreadyExistNotificationUrlDetection, _english, "A detection already exists with the same URL base");
            // ###############################
            // nameOrUrlEmptyNotificationUrlDetection
            // ###############################
            GetOrCreateLabel(nameOrUrlEmptyNotificationUrlDetection, _english, "Make sure to fill in the name and URL base");
            // ###############################
            // confirm url detection delete
            // ###############################
            GetOrCreateLabel(contentConfirmDeleteUrlDetection, _english, "Do you want to remove this URL detection?");
        }

        /// <summary>
        /// Builds UI.Administration.ApplicationSettingsValidation, five items for reporting an SMTP
        /// test: success, failure, the active-settings lead-in, the result lead-in and a one-line
        /// settings summary. Each item gets one French and then one English label.
        /// </summary>
        private void UIAdministrationApplicationSettingsValidation()
        {
            // The description matches the one used for UI.Administration.ApplicationSettings. Only
            // the group name separates the two groups.
            var applicationSettingsValidationGroup = GetOrCreateGroup("UI.Administration.ApplicationSettingsValidation", "UI page ApplicationSettings in Administration", _keyedElementsType);
            var smtpTestSuccess = GetOrCreateItem(applicationSettingsValidationGroup, "smtpTestSuccess", "Smtp works correctly");
            var smtpTestFailed = GetOrCreateItem(applicationSettingsValidationGroup, "smtpTestFailed", "Smtp doesn't work");
            var activeSmtpSettings = GetOrCreateItem(applicationSettingsValidationGroup, "activeSmtpSettings", "Active smtp settings");
            var smtpTestResult = GetOrCreateItem(applicationSettingsValidationGroup, "smtpTestResult", "Smtp test result settings");
            // The summary text takes four positional placeholders in a fixed order: server {0},
            // port {1}, security options {2}, authentication {3}. Both languages use the same
            // order.
            var smtpSettingsSummary = GetOrCreateItem(applicationSettingsValidationGroup, "smtpSettingsSummary", "Label for summary of smtp settings");

            // Success and failure are separate keys, so the text shown follows whichever key the
            // test result selects.
            GetOrCreateLabel(smtpTestSuccess, _french, "Le serveur SMTP fonctionne correctement avec les paramètres fournis");
            GetOrCreateLabel(smtpTestFailed, _french, "Une erreur est survenue lors du test de connexion avec le serveur SMTP");
            // Formatted with string.Format and the values "mail", 25, "None", false, the French
            // summary reads: Serveur : "mail", port : 25, options de sécurité : "None",
            // authentification : False. The server and security values sit inside quotes; port and
            // authentication do not.
            GetOrCreateLabel(smtpSettingsSummary, _french, "Serveur : \"{0}\", port : {1}, options de sécurité : \"{2}\", authentification : {3}");
            // activeSmtpSettings and smtpTestResult end with a colon and a space in both
            // languages. Whatever is placed after them starts one space away.
            GetOrCreateLabel(activeSmtpSettings, _french, "Paramètres actifs : ");
            GetOrCreateLabel(smtpTestResult, _french, "Résultats du test : ");

            // The English texts are set in the same item order as the French ones above.
            GetOrCreateLabel(smtpTestSuccess, _english, "SMTP server correctly works with specified settings.");
            GetOrCreateLabel(smtpTestFailed, _english, "An error occured while accessing SMTP server : {0}. See the application logs for more details.");
            // The English summary keeps the French placeholder order {0} to {3}. Reordering the
            // indices in one language only would swap the values shown in that language.
            GetOrCreateLabel(smtpSettingsSummary, _english, "Server : \"{0}\", port : {1}, security options : \"{2}\", authentication : {3}");
            GetOrCreateLabel(activeSmtpSettings, _english, "Active settings : ");
            GetOrCreateLabel(smtpTestResult, _english, "Test results : ");
        }

        /// <summary>
        /// Builds UI.Administration.DomainGroupsList with two items, the list title and the Domains
        /// column header. Each gets a French and an English label.
        /// </summary>
        private void UIAdministrationDomainGroupList()
        {
            // The group and both items carry "Non specified" as their description. The group name
            // is plural, DomainGroupsList, while the method name is not.
            var DomainGroupsListGroup = GetOrCreateGroup("UI.Administration.DomainGroupsList", "Non specified", _keyedElementsType);
            var titleLabel = GetOrCreateItem(DomainGroupsListGroup, "DomainGroupsListTitle", "Non specified");
            // This key, "DomainGroupHeaderDomains", is distinct from "navigationAnchorDomains" in
            // UI.Administration.DomainGroupAction, even though both are labelled "Domaines" and
            // "Domains".
            var headerLabel = GetOrCreateItem(DomainGroupsListGroup, "DomainGroupHeaderDomains", "Non specified");

            //************ UIAdministrationDomainGroupList ******************//
            //title
            GetOrCreateLabel(titleLabel, _french, "Liste des groupes de domaines");
            //Header
            GetOrCreateLabel(headerLabel, _french, "Domaines");

            //title
            GetOrCreateLabel(titleLabel, _english, "List of domain groups");
            //Header
            GetOrCreateLabel(headerLabel, _english, "Domains");
        }

        /// <summary>
        /// Builds the domain list texts: a title, a user-count column header, a domain-group column
        /// header and a domain count. Each of the four items gets one French and one English label.
        /// </summary>
        private void UIAdministrationDomainList()
        {
            // The group is named UI.Administration.Domain, not DomainList, and every item's
            // description is "Non specified".
            var DomainListGroup = GetOrCreateGroup("UI.Administration.Domain", "Non specified", _keyedElementsType);
            var titleLabel = GetOrCreateItem(DomainListGroup, "DomainListTitle", "Non specified");
            // The keys here start with a capital letter. HeaderDomainGroupeOfDomain is kept with
            // its spelling exactly as shown.
            var userCountLabel = GetOrCreateItem(DomainListGroup, "HeaderDomainNumberOfUsers", "Non specified");
            var domainGroups = GetOrCreateItem(DomainListGroup, "HeaderDomainGroupeOfDomain", "Non specified");
            // The local is pagerLabel, but the key is "NumberOfExistingDomains". The label text is
            // just "Nombre de domaines" or "Number of domains", with no placeholder for the count.
            var pagerLabel = GetOrCreateItem(DomainListGroup, "NumberOfExistingDomains", "Non specified");

            //******************** UIAdministrationDomainList **********************//
            GetOrCreateLabel(titleLabel, _french, "Liste des domaines");
            // The French labels follow the item order: title, user count, domain group, domain
            // count.
            GetOrCreateLabel(userCountLabel, _french, "Nombre d'utilisateurs");
            GetOrCreateLabel(domainGroups, _french, "Groupe de domaines");
            GetOrCreateLabel(pagerLabel, _french, "Nombre de domaines");

            // The English labels use the same four items in the same order as the French ones.
            GetOrCreateLabel(titleLabel, _english, "List of domains");
            GetOrCreateLabel(userCountLabel, _english, "Number of users");
            GetOrCreateLabel(domainGroups, _english, "Domain group");
            GetOrCreateLabel(pagerLabel, _english, "Number of domains");
        }

        /// <summary>
        /// Builds UI.Administration.DomainAction with 12 items for the domain create/edit page.
        /// These cover placeholders, add/update/duplicate notifications, a "new" title,
        /// user-group/role association and adding the domain to domain groups. For every item the
        /// description string equals the key.
        /// </summary>
        private void UIAdministrationDomainAction()
        {
            // The locals end in "Id", but each simply holds what GetOrCreateItem returned, and
            // that value is only passed on to GetOrCreateLabel.
            var DomainsActionGroup = GetOrCreateGroup("UI.Administration.DomainAction", "Domains CRUD Page", _keyedElementsType);
            var placeHolderNameId = GetOrCreateItem(DomainsActionGroup, "placeHolderDomainName", "placeHolderDomainName");
            var placeHolderDescriptionId = GetOrCreateItem(DomainsActionGroup, "placeHolderDomainDescription", "placeHolderDomainDescription");
            // There are three notification items: add, update and already-exists. No item in this
            // group covers deletion.
            var messageAddDomainSuccessId = GetOrCreateItem(DomainsActionGroup, "messageAddDomainSuccess", "messageAddDomainSuccess");
            var messageUpdateDomainSuccessId = GetOrCreateItem(DomainsActionGroup, "messageUpdateDomainSuccess", "messageUpdateDomainSuccess");
            var messageDomainAlreadyExistsId = GetOrCreateItem(DomainsActionGroup, "messageDomainAlreadyExists", "messageDomainAlreadyExists");

            // Only a "new domain" title exists in this group.
            var titleNewId = GetOrCreateItem(DomainsActionGroup, "titleNewDomain", "titleNewDomain");

            //*******************  UIAdministrationDomainAction ***********************//

            var labelLabelAssoId = GetOrCreateItem(DomainsActionGroup, "labelAssoUserGroupRole", "labelAssoUserGroupRole");
            // labelSelectDomainGroup, labelAddDomainInDomainGroups, headerAddDomainIntoDomainGroup
            // and loadingDomainGroups together word the flow of adding this domain to one or more
            // domain groups.
            var labelSelectDomainGroupId = GetOrCreateItem(DomainsActionGroup, "labelSelectDomainGroup", "labelSelectDomainGroup");
            // Its texts carry one placeholder {0} in both languages, sitting where the domain's
            // name would go in the sentence.
            var labelAddDomainInDomainGroupsId = GetOrCreateItem(DomainsActionGroup, "labelAddDomainInDomainGroups", "labelAddDomainInDomainGroups");
            var headerAddDomainIntoDomainGroupId = GetOrCreateItem(DomainsActionGroup, "headerAddDomainIntoDomainGroup", "headerAddDomainIntoDomainGroup");
            // The loading text says only groups the user can reach ("accessibles", "accessible")
            // are being loaded. This is wording only; nothing here filters anything.
            var loadingDomainGroupsId = GetOrCreateItem(DomainsActionGroup, "loadingDomainGroups", "loadingDomainGroups");
            // This column header reads "Utilisateur/Groupe d'utilisateurs" and "User/Group of
            // users", pairing with labelAssoUserGroupRole's association text.
            var headerUserOrUserGroup = GetOrCreateItem(DomainsActionGroup, "headerUserOrUserGroup", "headerUserOrUserGroup");

            //****** String translation ******//
            // #############
            // Placeholders
            // #############
            GetOrCreateLabel(placeHolderNameId, _french, "Nom du domaine");
            // Placeholders are set first, then notifications, then titles, then the association
            // and domain-group texts. The English block repeats the same order.
            GetOrCreateLabel(placeHolderDescriptionId, _french, "Description du domaine");
            // #############
            // notification
            // #############
            GetOrCreateLabel(messageAddDomainSuccessId, _french, "Domaine ajouté");
            // The French add and update notifications are short ("Domaine ajouté", "Domaine mis à
            // jour"). The English add text adds "successfully", but the English update text does
            // not.
            GetOrCreateLabel(messageUpdateDomainSuccessId, _french, "Domaine mis à jour");
            // This is the duplicate-domain notification. It names no domain and takes no
            // placeholder.
            GetOrCreateLabel(messageDomainAlreadyExistsId, _french, "Ce domaine existe déjà");
            // #############
            // titles
            // #############
            GetOrCreateLabel(titleNewId, _french, "Nouveau domaine");

            // The French text speaks of user groups with roles "pour ce domaine", meaning the
            // domain currently on the page.
            GetOrCreateLabel(labelLabelAssoId, _french, "Associer des groupes d'utilisateurs avec des rôles pour ce domaine");
            // The "(s)" in "groupe(s)" lets one text cover both one and many selections, so no
            // plural key is needed.
            GetOrCreateLabel(labelSelectDomainGroupId, _french, "Sélectionner un ou plusieurs groupe(s) de domaines");
            // Formatted with string.Format and the value "Finance", this French text reads
            // "Ajouter Finance dans des groupes de domaines".
            GetOrCreateLabel(labelAddDomainInDomainGroupsId, _french, "Ajouter {0} dans des groupes de domaines");
            GetOrCreateLabel(headerAddDomainIntoDomainGroupId, _french, "Ajout d'un domaine dans des groupes de domaines");
            // The trailing ellipsis is part of the stored text in both languages.
            GetOrCreateLabel(loadingDomainGroupsId, _french, "Chargement des groupes de domaines accessibles...");

            // Set last in the French block, after the domain-group texts, and likewise last in the
            // English block.
            GetOrCreateLabel(headerUserOrUserGroup, _french, "Utilisateur/Groupe d'utilisateurs");

            // #############
            // Placeholders
            // #############
            GetOrCreateLabel(placeHolderNameId, _english, "Domain name");
            // The English placeholders mirror the French "Nom du domaine" and "Description du
            // domaine".
            GetOrCreateLabel(placeHolderDescriptionId, _english, "Domain description");
            // #############
            // notification
            // #############
            GetOrCreateLabel(messageAddDomainSuccessId, _english, "Domain added successfully");
            // The English update text is "Domain updated", without the "successfully" used by the
            // add text on the line above.
            GetOrCreateLabel(messageUpdateDomainSuccessId, _english, "Domain updated");
            // This English duplicate text also carries no placeholder.
            GetOrCreateLabel(messageDomainAlreadyExistsId, _english, "This domain already exists");
            // #############
            // titles
            // #############
            GetOrCreateLabel(titleNewId, _english, "New domain");

            // The English association text keeps the reference to "this domain".
            GetOrCreateLabel(labelLabelAssoId, _english, "Associate user groups with roles for this domain");
            // The English text uses "group(s)" to cover one or many, as the French one does.
            GetOrCreateLabel(labelSelectDomainGroupId, _english, "Select one or more domain group(s)");
            // The English text keeps the single {0} placeholder. Formatted with "Finance", it
            // reads "Add Finance in domain groups".
            GetOrCreateLabel(labelAddDomainInDomainGroupsId, _english, "Add {0} in domain groups");
            // This is the header for the add-to-domain-groups step, which pairs with
            // labelAddDomainInDomainGroups.
            GetOrCreateLabel(headerAddDomainIntoDomainGroupId, _english, "Adding domain into domain groups");
            // The English loading text also ends with an ellipsis.
            GetOrCreateLabel(loadingDomainGroupsId, _english, "Loading accessible groups of domains...");

            // The English header matches the French "Utilisateur/Groupe d'utilisateurs".
            GetOrCreateLabel(headerUserOrUserGroup, _english, "User/Group of users");
        }
        /// <summary>
        /// Builds UI.Administration.CustomInterface with 20 items for the interface customization
        /// page. These cover block titles, three colour labels, logo and environment label help,
        /// logo restore, home and Data Marketplace welcome texts, and two display checkboxes. Each
        /// item gets one French and one English label. Only welcomeMessageContent,
        /// displayEnvironmentLabelCheckboxLabel and displayVersionNumberCheckboxLabel get a fourth
        /// argument, true, in both languages. Every other label goes through the three-argument
        /// form.
        /// </summary>
        private void UIAdministrationCustomInterface()
        {
            // The description is the lowercase phrase "interface customization". Most items use
            // their key as the description, but the marketplace items use sentences.
            var interfaceCustomizationGroup = GetOrCreateGroup("UI.Administration.CustomInterface", "interface customization", _keyedElementsType);
            var themeTitleId = GetOrCreateItem(interfaceCustomizationGroup, "themeTitle", "themeTitle");
            var logoTitleId = GetOrCreateItem(interfaceCustomizationGroup, "logoTitle", "logoTitle");
            // The local is labelTitleId and the key is "labelTitle". Its text is the title of the
            // environment label block ("Libellé" or "Label"), not a generic label.
            var labelTitleId = GetOrCreateItem(interfaceCustomizationGroup, "labelTitle", "labelTitle");
            var welcomeMessageTitleId = GetOrCreateItem(interfaceCustomizationGroup, "welcomeMessageTitle", "welcomeMessageTitle");
            var marketplaceMessageTitleId = GetOrCreateItem(interfaceCustomizationGroup, "marketplaceMessageTitle", "The marketplace message title for customization");
            // The local drops the "Id" suffix used by its neighbours. The key is
            // "logoRestoreButtonLabel".
            var logoRestoreButtonLabel = GetOrCreateItem(interfaceCustomizationGroup, "logoRestoreButtonLabel", "logoRestoreButtonLabel");

            // The three colour keys all end in "Label": mainColorLabel, secondaryColorLabel and
            // fontColorLabel.
            var mainColorId = GetOrCreateItem(interfaceCustomizationGroup, "mainColorLabel", "mainColorLabel");
            var secondaryColorId = GetOrCreateItem(interfaceCustomizationGroup, "secondaryColorLabel", "secondaryColorLabel");
            var fontColorId = GetOrCreateItem(interfaceCustomizationGroup, "fontColorLabel", "fontColorLabel");
            // The text states that uploads must be 16:9 or 9:16. It is only wording; nothing here
            // checks an image.
            var logoDescriptionId = GetOrCreateItem(interfaceCustomizationGroup, "logoDescription", "logoDescription");
            var labelDescriptionId = GetOrCreateItem(interfaceCustomizationGroup, "labelDescription", "labelDescription");
            // The local labelSecondDescriptionId maps to the key "secondLabelDescription", with
            // the word order reversed.
            var labelSecondDescriptionId = GetOrCreateItem(interfaceCustomizationGroup, "secondLabelDescription", "secondLabelDescription");
            // The locals welcomeMessageLabelId and pictureLabelId map to the keys
            // "welcomeMessageLabelDescription" and "welcomePictureLabelDescription".
            var welcomeMessageLabelId = GetOrCreateItem(interfaceCustomizationGroup, "welcomeMessageLabelDescription", "welcomeMessageLabelDescription");
            var pictureLabelId = GetOrCreateItem(interfaceCustomizationGroup, "welcomePictureLabelDescription", "welcomePictureLabelDescription");
            // The local is defaultTitleHomePageId, but the key is "welcomeMessageDefaultHeader".
            // Its texts take one placeholder {0}.
            var defaultTitleHomePageId = GetOrCreateItem(interfaceCustomizationGroup, "welcomeMessageDefaultHeader", "welcomeMessageDefaultHeader");
            // The home welcome content is stored as HTML, two <p> paragraphs per language. Edits
            // must keep the tags balanced.
            var welcomeMessageContentId = GetOrCreateItem(interfaceCustomizationGroup, "welcomeMessageContent", "welcomeMessageContent");
            // These two marketplace items are the Data Marketplace header and content, separate
            // from the home welcome header and content keys.
            var defaultMarketplaceWelcomeMessageDefaultHeader = GetOrCreateItem(interfaceCustomizationGroup, "marketplaceWelcomeMessageDefaultHeader", "The header for welcome message on the data marktplace page");
            var marketplaceWelcomeMessageContentId = GetOrCreateItem(interfaceCustomizationGroup, "marketplaceWelcomeMessageContent", "The welcome message content on the data marktplace page");
            // The two checkbox items word the toggles for showing the environment label and the
            // version number.
            var displayEnvironmentLabelCheckboxLabelId = GetOrCreateItem(interfaceCustomizationGroup, "displayEnvironmentLabelCheckboxLabel", "displayEnvironmentLabelCheckboxLabel");
            var displayVersionNumberCheckboxLabelId = GetOrCreateItem(interfaceCustomizationGroup, "displayVersionNumberCheckboxLabel", "displayVersionNumberCheckboxLabel");

            // ###############################
            // *** Labels for blocks ***
            // ###############################
            GetOrCreateLabel(themeTitleId, _french, "Thème");
            // "Logo" is identical in both languages, but it is still set once for _french and once
            // for _english.
            GetOrCreateLabel(logoTitleId, _french, "Logo");
            GetOrCreateLabel(labelTitleId, _french, "Libellé");

            GetOrCreateLabel(welcomeMessageTitleId, _french, "Message de bienvenue");
            GetOrCreateLabel(marketplaceMessageTitleId, _french, "Message de la Data Marketplace");

            // These are the labels for the main, secondary and font colour inputs.
            GetOrCreateLabel(mainColorId, _french, "Couleur principale");
            GetOrCreateLabel(secondaryColorId, _french, "Couleur secondaire");
            GetOrCreateLabel(fontColorId, _french, "Couleur de la police");

            // The French ratio is written as 16/9 or 9/16; the English text on the matching line
            // writes 16:9 or 9:16.
            GetOrCreateLabel(logoDescriptionId, _french, "L'image envoyée doit avoir une taille au format 16/9 ou 9/16");
            // The French example values "Développement, recette" only illustrate what the label
            // might say; nothing here sets the label itself.
            GetOrCreateLabel(labelDescriptionId, _french, "Il est possible de définir un libellé pour nommer l'application (Développement, recette,...), il sera affiché en bas du menu gauche");
            GetOrCreateLabel(labelSecondDescriptionId, _french, "Renseigner le libellé à afficher");

            // This is the label of the logo restore button.
            GetOrCreateLabel(logoRestoreButtonLabel, _french, "Restaurer le logo");

            // These French field labels end with a space and a colon.
            GetOrCreateLabel(welcomeMessageLabelId, _french, "Message de bienvenue :");
            GetOrCreateLabel(pictureLabelId, _french, "Image de bienvenue :");

            // Formatted with string.Format and the value "team", this text reads "Bienvenue team".
            GetOrCreateLabel(defaultTitleHomePageId, _french, "Bienvenue {0}");
            // This is one of the three label calls that pass true. The HTML here holds two
            // paragraphs, the second pointing to the search bar and the help section.
            GetOrCreateLabel(welcomeMessageContentId, _french, "<p>CalreVik vous permet d’accéder à toutes les informations métier, faciles à retrouver et à comprendre. </p><p> Utilisez la barre de recherche ci-dessous pour accéder aux informations métiers. Une rubrique d’aide pourra également vous accompagner dans vos recherches !</p>", true);

            // The header is "Data Marketplace" in both languages.
            GetOrCreateLabel(defaultMarketplaceWelcomeMessageDefaultHeader, _french, "Data Marketplace");
            // This content is also a <p> paragraph, but unlike the home welcome content it is set
            // through the three-argument form, without true.
            GetOrCreateLabel(marketplaceWelcomeMessageContentId, _french, "<p>La Data Marketplace de CalreVik centralise l’ensemble de votre patrimoine Data : documents, analyses et Data Products, accessibles facilement en un seul et même espace.</p>");
            // Both checkbox labels pass true, as the home welcome content does.
            GetOrCreateLabel(displayEnvironmentLabelCheckboxLabelId, _french, "Afficher le libellé", true);
            GetOrCreateLabel(displayVersionNumberCheckboxLabelId, _french, "Afficher le numéro de version", true);

            // ###############################
            // *** Labels for blocks ***
            // ###############################
            GetOrCreateLabel(themeTitleId, _english, "Theme");
            // The English block mirrors the French one item for item, in the same order.
            GetOrCreateLabel(logoTitleId, _english, "Logo");
            GetOrCreateLabel(labelTitleId, _english, "Label");

            GetOrCreateLabel(welcomeMessageTitleId, _english, "Welcome message");
            GetOrCreateLabel(marketplaceMessageTitleId, _english, "Data Marketplace message");

            // These are the English labels for the three colour inputs.
            GetOrCreateLabel(mainColorId, _english, "Main color");
            GetOrCreateLabel(secondaryColorId, _english, "Secondary color");
            GetOrCreateLabel(fontColorId, _english, "Font color");

            // The English ratio text uses the colon notation, 16:9 or 9:16.
            GetOrCreateLabel(logoDescriptionId, _english, "The uploaded image must have a format corresponding to 16:9 or 9:16");
            // The English example values are "Development, staging".
            GetOrCreateLabel(labelDescriptionId, _english, "It is possible to define a label to name the application (Development, staging...), it will be displayed at the bottom of the left menu");
            GetOrCreateLabel(labelSecondDescriptionId, _english, "Enter the label to display");

            GetOrCreateLabel(logoRestoreButtonLabel, _english, "Restore the logo");

            // The English field labels keep the space before the colon, as the French ones do.
            GetOrCreateLabel(welcomeMessageLabelId, _english, "Welcome message :");
            GetOrCreateLabel(pictureLabelId, _english, "Welcome picture :");

            // Formatted with the value "team", this English text reads "Welcome team".
            GetOrCreateLabel(defaultTitleHomePageId, _english, "Welcome {0}");
            // The English HTML content keeps the same two-paragraph structure and the same true
            // argument as the French one.
            GetOrCreateLabel(welcomeMessageContentId, _english, "<p>CalreVik gives you access to all business information, easy to find and understand. </p><p> Use the search bar below to access business information. A help section can also assist you in your research!</p>", true);

            GetOrCreateLabel(defaultMarketplaceWelcomeMessageDefaultHeader, _english, "Data Marketplace");
            // This English marketplace content is also set without the fourth argument.
            GetOrCreateLabel(marketplaceWelcomeMessageContentId, _english, "<p>The CalreVik Data Marketplace centralizes all your data assets: documents, analyses and data products, all easily accessible in a single space.</p>");
            // The English checkbox labels also pass true.
            GetOrCreateLabel(displayEnvironmentLabelCheckboxLabelId, _english, "Show label", true);
            GetOrCreateLabel(displayVersionNumberCheckboxLabelId, _english, "Show version number", true);
        }
        /// <summary>
        /// Builds UI.Administration.DomainGroupAction with 16 items for the domain group
        /// create/edit/delete page. These cover placeholders, a delete confirmation dialog,
        /// add/update/duplicate notifications, single and multiple delete results, and the flow of
        /// adding domains to a group. Each item gets one French and one English label.
        /// </summary>
        private void UIAdministrationDomainGroupAction()
        {
            var DomainGroupsActionGroup = GetOrCreateGroup("UI.Administration.DomainGroupAction", "Group of Domains CRUD Page", _keyedElementsType);
            var placeHolderNameId = GetOrCreateItem(DomainGroupsActionGroup, "placeHolderDomainGroupName", "placeHolderDomainGroupName");
            var placeHolderDescriptionId = GetOrCreateItem(DomainGroupsActionGroup, "placeHolderDomainGroupDescription", "placeHolderDomainGroupDescription");
            // The dialog text and header word deletion of one or several groups in a single text,
            // using "du ou des groupe(s)" and "this/those group(s)".
            var labelDeleteDialogId = GetOrCreateItem(DomainGroupsActionGroup, "labelDeleteDialog", "labelDeleteDialog");
            // The local is headerUrlDeleteDialogId, but the key is "headerDeleteDialog".
            var headerUrlDeleteDialogId = GetOrCreateItem(DomainGroupsActionGroup, "headerDeleteDialog", "headerDeleteDialog");
            // The local is headerAnchorDomains, but the key is "navigationAnchorDomains".
            var headerAnchorDomains = GetOrCreateItem(DomainGroupsActionGroup, "navigationAnchorDomains", "navigationAnchorDomains");
            var labelSelectDomainMultiSelectId = GetOrCreateItem(DomainGroupsActionGroup, "labelSelectDomainMultiSelect", "labelSelectDomainMultiSelect");
            // The locals here mention projects and data objects, while the keys are
            // contentAddDomainsWindow, titleAddDomains and titleAddDomainsPopin. Go by the keys
            // when looking these texts up.
            var contentAddProjectsWindowId = GetOrCreateItem(DomainGroupsActionGroup, "contentAddDomainsWindow", "contentAddDomainsWindow");
            var titleAddDataObjectsSelectionWindow = GetOrCreateItem(DomainGroupsActionGroup, "titleAddDomains", "titleAddDomains");
            var titleAddIntoProjectId = GetOrCreateItem(DomainGroupsActionGroup, "titleAddDomainsPopin", "titleAddDomainsPopin");
            // This is the single-deletion success text, key "deleteDomainGroupSuccessMessage". It
            // ends with a colon and a space before the group name that follows.
            var deleteIdSucessMessage = GetOrCreateItem(DomainGroupsActionGroup, "deleteDomainGroupSuccessMessage", "deleteDomainGroupSuccessMessage");
            var messageAddDomainGroupSuccessId = GetOrCreateItem(DomainGroupsActionGroup, "messageAddDomainGroupSuccess", "messageAddDomainGroupSuccess");
            var messageUpdateDomainGroupSuccessId = GetOrCreateItem(DomainGroupsActionGroup, "messageUpdateDomainGroupSuccess", "messageUpdateDomainGroupSuccess");
            var messageDomainGroupAlreadyExistsId = GetOrCreateItem(DomainGroupsActionGroup, "messageDomainGroupAlreadyExists", "messageDomainGroupAlreadyExists");
            // This key is singular, yet its texts in both languages speak of several domain
            // groups, "groupes de domaines suivants".
            var deleteIdErrorMessage = GetOrCreateItem(DomainGroupsActionGroup, "deleteDomainGroupErrorMessage", "deleteDomainGroupErrorMessage");
            // Stored under the key DomainGroupManagementResultEnum.DeleteErrorMultiple reads.
            var deleteIdsErrorMessage = GetOrCreateItem(DomainGroupsActionGroup, "deletesDomainGroupsErrorMessage", "deleteDomainGroupsErrorMessage");
            // This is the list success text, key "deleteDomainGroupsListSuccessMessage". Unlike
            // the two error keys, its wording differs from the single-deletion success text.
            var deleteIdsSucessMessage = GetOrCreateItem(DomainGroupsActionGroup, "deleteDomainGroupsListSuccessMessage", "deleteDomainGroupsListSuccessMessage");


            // *************  UIAdministrationDomainGroupAction  ******************//
            GetOrCreateLabel(placeHolderNameId, _french, "Nom du groupe de domaine");
            // Placeholders, the delete dialog, notifications and delete results come first, then
            // the add-domains texts. The English block keeps the same order.
            GetOrCreateLabel(placeHolderDescriptionId, _french, "Description du groupe de domaine");
            // This is the body of the confirmation dialog, asked as a question in both languages.
            GetOrCreateLabel(labelDeleteDialogId, _french, "Voulez-vous vraiment effectuer la suppression du ou des groupe(s) de domaines ?");
            // This is the header of the same confirmation dialog.
            GetOrCreateLabel(headerUrlDeleteDialogId, _french, "Confirmation de suppression d'un ou plusieurs groupe(s) de domaines");
            // The add, update and duplicate texts mirror the ones in
            // UI.Administration.DomainAction, but with "groupe de domaine" wording.
            GetOrCreateLabel(messageAddDomainGroupSuccessId, _french, "Groupe de domaine ajouté");
            // The French update text mentions no success word, unlike the English add text.
            GetOrCreateLabel(messageUpdateDomainGroupSuccessId, _french, "Groupe de domaine mis à jour");
            // The duplicate text for groups carries no placeholder.
            GetOrCreateLabel(messageDomainGroupAlreadyExistsId, _french, "Ce groupe de domaine existe déjà");
            // The text ends with a colon and a space, ready for the deleted group's name to
            // follow.
            GetOrCreateLabel(deleteIdSucessMessage, _french, "Le groupe de domaines suivant a bien été supprimé : ");
            // deleteDomainGroupErrorMessage and deletesDomainGroupsErrorMessage carry identical
            // texts in both languages. They are still two keys, so editing one does not update the
            // other.
            GetOrCreateLabel(deleteIdErrorMessage, _french, "Erreur lors de la suppression des groupes de domaines suivants : ");
            // This French text equals the one set for deleteIdErrorMessage on the line above.
            GetOrCreateLabel(deleteIdsErrorMessage, _french, "Erreur lors de la suppression des groupes de domaines suivants : ");
            // The French list success text also ends with a colon and a space before the list.
            GetOrCreateLabel(deleteIdsSucessMessage, _french, "Succès lors de la suppression des groupes de domaines suivants : ");

            // This French text "Domaines" is the same as the DomainGroupsList header but is stored
            // under a different key and group.
            GetOrCreateLabel(headerAnchorDomains, _french, "Domaines");
            // The multi-select prompt allows one or more domains.
            GetOrCreateLabel(labelSelectDomainMultiSelectId, _french, "Veuillez sélectionner un ou plusieurs domaines");
            // This French text "Chargement des domaines" is the content of the add-domains window
            // while domains load.
            GetOrCreateLabel(contentAddProjectsWindowId, _french, "Chargement des domaines");
            // Formatted with the value "Sales", this French text reads "Ajouter des domaines dans
            // le groupe de domaines Sales".
            GetOrCreateLabel(titleAddDataObjectsSelectionWindow, _french, "Ajouter des domaines dans le groupe de domaines {0}");
            // This is the pop-in title, without a placeholder, unlike titleAddDomains.
            GetOrCreateLabel(titleAddIntoProjectId, _french, "Ajout de domaines dans un groupe de domaines");

            // The English texts follow the same item order as the French ones.
            GetOrCreateLabel(placeHolderNameId, _english, "Name of the group of domains");
            GetOrCreateLabel(placeHolderDescriptionId, _english, "Description of the group of domains");
            // The English dialog text ends with a space after the question mark.
            GetOrCreateLabel(labelDeleteDialogId, _english, "Do you really want to delete this/those group(s) of domains? ");
            // This is the English header of the confirmation dialog.
            GetOrCreateLabel(headerUrlDeleteDialogId, _english, "Confirm deletion of group(s) of domains");
            // The English add text includes "successfully".
            GetOrCreateLabel(messageAddDomainGroupSuccessId, _english, "Group of domains added successfully");
            // The English update text is "Group of domains updated".
            GetOrCreateLabel(messageUpdateDomainGroupSuccessId, _english, "Group of domains updated");
            // The English duplicate text also carries no placeholder.
            GetOrCreateLabel(messageDomainGroupAlreadyExistsId, _english, "This group of domains already exists");
            // The English single-deletion text ends with a colon and a space.
            GetOrCreateLabel(deleteIdSucessMessage, _english, "The following domain group has been deleted: ");
            // The English error text is plural, like the French one.
            GetOrCreateLabel(deleteIdErrorMessage, _english, "Error when deleting the following domain groups: ");
            // This English text equals the one on the line above.
            GetOrCreateLabel(deleteIdsErrorMessage, _english, "Error when deleting the following domain groups: ");
            // The English list success text ends with a colon and a space.
            GetOrCreateLabel(deleteIdsSucessMessage, _english, "Successful deletion of the following domain groups: ");

            // The English anchor text is "Domains".
            GetOrCreateLabel(headerAnchorDomains, _english, "Domains");
            // The English prompt uses "domain(s)" to cover one or many.
            GetOrCreateLabel(labelSelectDomainMultiSelectId, _english, "Please select one or more domain(s)");
            // The English window content is "Loading domains".
            GetOrCreateLabel(contentAddProjectsWindowId, _english, "Loading domains");
            // The English title keeps the single {0} placeholder. Formatted with "Sales", it reads
            // "Add domains to the domain group Sales".
            GetOrCreateLabel(titleAddDataObjectsSelectionWindow, _english, "Add domains to the domain group {0}");
            // The English pop-in title takes no placeholder.
            GetOrCreateLabel(titleAddIntoProjectId, _english, "Adding domains to a domain group");
        }
        #endregion

    }
}
