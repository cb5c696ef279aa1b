/*
 * Seeds translation data for the user profile, the user contextual menu and several scheduler
 * screens, with French and English text for each key. Every method follows one order: it obtains a
 * group by its code and the shared _keyedElementsType, then creates the keyed items inside that
 * group, then attaches one French and one English label to each item. Each step consumes what the
 * step before returned: the group reference goes into GetOrCreateItem, and each item reference
 * goes into GetOrCreateLabel. The methods share only the inherited fields _keyedElementsType,
 * _french and _english, and never pass data to one another, so they can run in any order.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Seeds the keyed text items and their French and English labels for the user profile
        /// screen. Every call is get-or-create, so running the seeding again adds only what is
        /// missing and leaves existing rows in place.
        /// </summary>
        public void UIUserProfile()
        {
            // The first argument is the group's lookup code. The second looks like a description:
            // "Scheduler" is also passed by other groups, so it does not tell groups apart.
            var uiUserProfileGroup = GetOrCreateGroup("UIUserProfile", "Scheduler", _keyedElementsType);

            // Element keys
            var headerIdentity = GetOrCreateItem(uiUserProfileGroup, "headerIdentity", "header Identity");
            // The third argument is the item's description only. Items are found by the group and
            // the key in the second argument.
            var headerStartPage = GetOrCreateItem(uiUserProfileGroup, "headerStartPage", "Title for start page setting in user profile");
            // Items are declared in one order and labelled in another: changePasswordLabel is
            // labelled before changeUserPictureLabel below. This works because each label call
            // names its item through the local variable rather than relying on position. The only
            // ordering rule is that an item must exist before a label call uses it.
            var changeUserPictureLabel = GetOrCreateItem(uiUserProfileGroup, "changeUserPictureLabel", "change User Picture Label");
            var changePasswordLabel = GetOrCreateItem(uiUserProfileGroup, "changePasswordLabel", "change Password");
            var headerTimeZone = GetOrCreateItem(uiUserProfileGroup, "headerTimeZone", "header Identity");
            // The item's key says roles and domains. The items that actually feed this card are
            // domainSettingLabel and portalDomainsSettingLabel further down, and both sit in this
            // same group.
            var headerRolesAndDomainsDefault = GetOrCreateItem(uiUserProfileGroup, "headerRolesAndDomainsDefault", "header Roles And Domains default");
            var headerLanguageDefault = GetOrCreateItem(uiUserProfileGroup, "headerLanguageDefault", "header languages default");
            var currentPasswordLabel = GetOrCreateItem(uiUserProfileGroup, "currentPasswordLabel", "Current password label");
            var newPasswordLabel = GetOrCreateItem(uiUserProfileGroup, "newPasswordLabel", "New password label");
            // The stored key is "passwordConfirmationLabel", not the variable name. Lookups go by
            // the key string, so renaming the variable is harmless, but changing the key creates a
            // new item with no labels.
            var confirmePasswordLabel = GetOrCreateItem(uiUserProfileGroup, "passwordConfirmationLabel", "New password confirmation label");
            // This key starts with a capital letter, like "ErrorNewPasswordConfirmationMandatory"
            // just below, while the other keys in the group do not. Wherever the UI looks these
            // up, it must use the exact spelling and casing given here.
            var erreurNewPasswordMandatory = GetOrCreateItem(uiUserProfileGroup, "ErrorNewPasswordMandatory", "New password field can not be empty");
            // The key is "ErrorNewPasswordConfirmationMandatory", and the labels below say the
            // confirmation is required. The variable name has no effect on what is stored.
            var erreurNewPasswordNotMatching = GetOrCreateItem(uiUserProfileGroup, "ErrorNewPasswordConfirmationMandatory", "New password confirmation field can not be empty");
            // applyButtonLabel and clearButtonLabel belong to the picture change area. Their
            // descriptions say so, but the texts stored for them below are the generic
            // "Appliquer"/"Apply" and "Annuler"/"Cancel".
            var applyButtonLabel = GetOrCreateItem(uiUserProfileGroup, "applyButtonLabel", "The label of button to apply new user picture");
            // The stored text of clearButtonLabel is "Annuler"/"Cancel". A search of the labels
            // for the word "clear" therefore finds only this key, not its displayed text.
            var clearButtonLabel = GetOrCreateItem(uiUserProfileGroup, "clearButtonLabel", "The label of button to clear temporary selected user picture");
            var selectStartPageLabel = GetOrCreateItem(uiUserProfileGroup, "selectStartPageLabel", "Prompt to enter a default start page");
            // The key is spelled "noParameterDefineNotification". Lookups use this exact string,
            // so correcting the spelling here would seed a second item, and that new item would
            // have no labels.
            var noParameterDefineNotification = GetOrCreateItem(uiUserProfileGroup, "noParameterDefineNotification", "Notification message when no parameter is selected for start page");
            var domainSettingLabel = GetOrCreateItem(uiUserProfileGroup, "domainSettingLabel", "Label for default navigation domain setting on user profile");
            var portalDomainsSettingLabel = GetOrCreateItem(uiUserProfileGroup, "portalDomainsSettingLabel", "Label for default portal domains setting on user profile");
            // defaultRightsUpdateSuccess and defaultRightsUpdateError are a pair of messages for
            // one update action. Both need a French and an English label, and both get them in the
            // sections below.
            var defaultRightsUpdateSuccess = GetOrCreateItem(uiUserProfileGroup, "defaultRightsUpdateSuccess", "Notification message after updating success default user rights");
            var defaultRightsUpdateError = GetOrCreateItem(uiUserProfileGroup, "defaultRightsUpdateError", "Notification message after error during updating default user rights");
            // The browser extension card of the profile (_BrowserExtension) and its token confirmation pop-in.
            var headerExtension = GetOrCreateItem(uiUserProfileGroup, "headerExtension", "Title of the browser extension card in user profile");
            // The key "generateTokenExtensionLabel" also exists in the UIUserContextualMenu group
            // with different text ("Générer un jeton"). Items belong to their group, so these are
            // two separate items, and editing one text never changes the other.
            var generateTokenExtensionLabel = GetOrCreateItem(uiUserProfileGroup, "generateTokenExtensionLabel", "The label of the button to generate a token for the browser extension");
            var getExtensionLabel = GetOrCreateItem(uiUserProfileGroup, "getExtensionLabel", "The label of the button to get the browser extension");
            // headerConfirmGenerateToken and contentConfirmGenerateToken are also seeded in
            // UIUserContextualMenu under the same keys. There the content warns that the existing
            // token is revoked; this profile version only asks for confirmation.
            var headerConfirmGenerateToken = GetOrCreateItem(uiUserProfileGroup, "headerConfirmGenerateToken", "Popin header label to confirm the token generation");
            var contentConfirmGenerateToken = GetOrCreateItem(uiUserProfileGroup, "contentConfirmGenerateToken", "Popin content to confirm the token generation");

            // FR element labels
            this.GetOrCreateLabel(headerIdentity, _french, "Identité");
            // The French section starts here, after all 25 items of the group exist. Each item
            // gets exactly one French label, so an item added above needs one line here and one in
            // the English section.
            this.GetOrCreateLabel(headerStartPage, _french, "Page de démarrage par défaut");
            this.GetOrCreateLabel(headerTimeZone, _french, "Fuseau horaire");
            this.GetOrCreateLabel(headerRolesAndDomainsDefault, _french, "Rôles et domaines par défaut");
            this.GetOrCreateLabel(headerLanguageDefault, _french, "Langage par défaut");
            this.GetOrCreateLabel(changePasswordLabel, _french, "Modifier le mot de passe");
            this.GetOrCreateLabel(changeUserPictureLabel, _french, "Modifier la photo de profil");
            this.GetOrCreateLabel(currentPasswordLabel, _french, "Mot de passe actuel");
            this.GetOrCreateLabel(newPasswordLabel, _french, "Nouveau mot de passe");
            this.GetOrCreateLabel(confirmePasswordLabel, _french, "Confirmation du mot de passe");
            this.GetOrCreateLabel(erreurNewPasswordMandatory, _french, "Le nouveau mot de passe doit être renseigné");
            this.GetOrCreateLabel(erreurNewPasswordNotMatching, _french, "La confirmation de mot de passe doit être renseignée");
            this.GetOrCreateLabel(applyButtonLabel, _french, "Appliquer");
            this.GetOrCreateLabel(clearButtonLabel, _french, "Annuler");
            this.GetOrCreateLabel(selectStartPageLabel, _french, "Saisissez une page de démarrage par défaut");
            this.GetOrCreateLabel(noParameterDefineNotification, _french, "Aucun paramètre n'est sélectionné pour la page de démarrage");
            this.GetOrCreateLabel(domainSettingLabel, _french, "Domaine");
            this.GetOrCreateLabel(portalDomainsSettingLabel, _french, "Domaines du portail");
            this.GetOrCreateLabel(defaultRightsUpdateSuccess, _french, "Vos droits par défaut ont été mis à jour");
            this.GetOrCreateLabel(defaultRightsUpdateError, _french, "Une erreur est survenue lors de la mise jour de vos droits par défaut");
            this.GetOrCreateLabel(headerExtension, _french, "Extension du navigateur");
            this.GetOrCreateLabel(generateTokenExtensionLabel, _french, "Générer un jeton pour l'extension");
            this.GetOrCreateLabel(getExtensionLabel, _french, "Obtenir l'extension");
            this.GetOrCreateLabel(headerConfirmGenerateToken, _french, "Confirmation de la génération du jeton");
            // The French and English texts of this item both end in a question, and each language
            // is stored as its own label. Changing the wording therefore means editing both lines.
            this.GetOrCreateLabel(contentConfirmGenerateToken, _french, "Voulez-vous vraiment générer un nouveau jeton pour l'extension ?");

            // EN element labels
            this.GetOrCreateLabel(headerIdentity, _english, "Identity");
            // The English section labels the same 25 items as the French one and uses _english in
            // place of _french. An item missing from this section has a French label and no
            // English one.
            this.GetOrCreateLabel(headerStartPage, _english, "Default start page");
            this.GetOrCreateLabel(headerTimeZone, _english, "TimeZone");
            this.GetOrCreateLabel(headerRolesAndDomainsDefault, _english, "Default roles and domains ");
            this.GetOrCreateLabel(headerLanguageDefault, _english, "Default language ");
            this.GetOrCreateLabel(changePasswordLabel, _english, "Change password");
            this.GetOrCreateLabel(changeUserPictureLabel, _english, "Change profile picture");
            this.GetOrCreateLabel(currentPasswordLabel, _english, "Actual Password");
            this.GetOrCreateLabel(newPasswordLabel, _english, "New Password");
            this.GetOrCreateLabel(confirmePasswordLabel, _english, "Password confirmation");
            this.GetOrCreateLabel(erreurNewPasswordMandatory, _english, "New password field must be filled in");
            this.GetOrCreateLabel(erreurNewPasswordNotMatching, _english, "The password confirmation must be completed");
            this.GetOrCreateLabel(applyButtonLabel, _english, "Apply");
            this.GetOrCreateLabel(clearButtonLabel, _english, "Cancel");
            this.GetOrCreateLabel(selectStartPageLabel, _english, "Enter a default start page");
            this.GetOrCreateLabel(noParameterDefineNotification, _english, "No parameters selected for start page");
            this.GetOrCreateLabel(domainSettingLabel, _english, "Domain");
            this.GetOrCreateLabel(portalDomainsSettingLabel, _english, "Portal domains");
            this.GetOrCreateLabel(defaultRightsUpdateSuccess, _english, "Your default rights have been updated");
            this.GetOrCreateLabel(defaultRightsUpdateError, _english, "An error occurred while updating your default rights");
            this.GetOrCreateLabel(headerExtension, _english, "Browser extension");
            this.GetOrCreateLabel(generateTokenExtensionLabel, _english, "Generate a token for the extension");
            this.GetOrCreateLabel(getExtensionLabel, _english, "Get the extension");
            this.GetOrCreateLabel(headerConfirmGenerateToken, _english, "Token generation confirmation");
            this.GetOrCreateLabel(contentConfirmGenerateToken, _english, "Do you really want to generate a new token for the extension?");
        }

        /// <summary>
        /// Seeds the user contextual menu group. The local is named uiUserProfileGroup, but it
        /// holds the "UIUserContextualMenu" group, not the profile group, so its items are a
        /// separate set.
        /// </summary>
        public void UIUserContextualMenu()
        {
            // The group code "UIUserContextualMenu" is what separates these items from the profile
            // items. Keys such as "getExtensionLabel" occur in both groups without clashing.
            var uiUserProfileGroup = GetOrCreateGroup("UIUserContextualMenu", "UI User contextual menu", _keyedElementsType);

            // Element keys
            var labelMyProfile = GetOrCreateItem(uiUserProfileGroup, "labelMyProfile", "label for my profile contextual menu");
            var labelCurrentRights = GetOrCreateItem(uiUserProfileGroup, "labelCurrentRights", "label for current rights contextual menu");
            var labelLanguage = GetOrCreateItem(uiUserProfileGroup, "labelLanguage", "label for language contextual menu");
            var labelApiToken = GetOrCreateItem(uiUserProfileGroup, "labelApiToken", "label for mapi token contextual menu");
            var labelBrowserExtension = GetOrCreateItem(uiUserProfileGroup, "labelBrowserExtension", "label for browser extension contextual menu");
            var labelSignOut = GetOrCreateItem(uiUserProfileGroup, "labelSignOut", "label for disconnect contextual menu");
            // The key here is the same as the profile item of that name, but this item sits in a
            // different group. Its French text is "Générer un jeton" and its English text
            // "Generate a token", both shorter than the profile card's texts.
            var generateTokenExtensionLabel = GetOrCreateItem(uiUserProfileGroup, "generateTokenExtensionLabel", "label for generate browser extension token contextual menu");
            var getExtensionLabel = GetOrCreateItem(uiUserProfileGroup, "getExtensionLabel", "label for get extension contextual menu");
            var headerConfirmGenerateToken = GetOrCreateItem(uiUserProfileGroup, "headerConfirmGenerateToken", "Label for confirm generate token popin");
            var contentConfirmGenerateToken = GetOrCreateItem(uiUserProfileGroup, "contentConfirmGenerateToken", "Content for confirm generate token popin");
            // The three notification items that follow cover three separate outcomes of getting
            // the browser extension: an unsupported browser, a store URL that is not set, and an
            // error while fetching the store URL.
            var notSupportedBrowserForExtensionNotificationMessage = GetOrCreateItem(uiUserProfileGroup, "notSupportedBrowserForExtensionNotificationMessage", "Notification message for not supported browser for extension");
            var emptyStoreUrlForExtensionNotificationMessage = GetOrCreateItem(uiUserProfileGroup, "emptyStoreUrlForExtensionNotificationMessage", "Notification message for empty store url");
            var errorGetStoreUrlForExtensionNotificationMessage = GetOrCreateItem(uiUserProfileGroup, "errorGetStoreUrlForExtensionNotificationMessage", "Notification message for error while getting the store url");
            // applyCurrentUserRightsButtonLabel reads "Appliquer"/"Apply". That is the same text
            // as the profile group's applyButtonLabel, but the two are separate items and are
            // edited separately.
            var applyCurrentUserRightsButtonLabel = GetOrCreateItem(uiUserProfileGroup, "applyCurrentUserRightsButtonLabel", "Label for apply current user rights button");

            // FR element labels
            this.GetOrCreateLabel(labelMyProfile, _french, "Mon profil");
            // All 14 items of this group get one French label in this section and one English
            // label in the next, so every key the menu asks for has text in both languages.
            this.GetOrCreateLabel(labelCurrentRights, _french, "Droit en cours");
            this.GetOrCreateLabel(labelLanguage, _french, "Langue");
            this.GetOrCreateLabel(labelApiToken, _french, "Jeton API");
            this.GetOrCreateLabel(labelBrowserExtension, _french, "Extension de navigateur");
            // The key says SignOut, the French text reads "Se déconnecter" and the English text
            // "Disconnect". Only the key string is what callers look up.
            this.GetOrCreateLabel(labelSignOut, _french, "Se déconnecter");
            this.GetOrCreateLabel(generateTokenExtensionLabel, _french, "Générer un jeton");
            this.GetOrCreateLabel(getExtensionLabel, _french, "Obtenir l'extension");
            this.GetOrCreateLabel(headerConfirmGenerateToken, _french, "Confirmation de génération de jeton");
            // The confirmation text says a new token revokes the existing one. The English text
            // below says the same, so keep the two versions aligned.
            this.GetOrCreateLabel(contentConfirmGenerateToken, _french, "La génération d'un nouveau jeton revoquera le jeton déjà existant. Voulez-vous générer un nouveau jeton ?");
            this.GetOrCreateLabel(notSupportedBrowserForExtensionNotificationMessage, _french, "Navigateur non supporté par l'extension");
            this.GetOrCreateLabel(emptyStoreUrlForExtensionNotificationMessage, _french, "L'URL d'obtention de l'extension n'est pas définie. Veuillez vous contacter un administrateur");
            this.GetOrCreateLabel(errorGetStoreUrlForExtensionNotificationMessage, _french, "Une erreur est survenue pendant la récupération de l'URL de l'extension");
            this.GetOrCreateLabel(applyCurrentUserRightsButtonLabel, _french, "Appliquer");

            // EN element labels
            this.GetOrCreateLabel(labelMyProfile, _english, "My profile");
            // The English section follows the same item order as the French one. Each call names
            // its item, so reordering these lines changes nothing that is stored.
            this.GetOrCreateLabel(labelCurrentRights, _english, "Current rights");
            this.GetOrCreateLabel(labelLanguage, _english, "Language");
            this.GetOrCreateLabel(labelApiToken, _english, "API token");
            this.GetOrCreateLabel(labelBrowserExtension, _english, "Browser extension");
            this.GetOrCreateLabel(labelSignOut, _english, "Disconnect");
            this.GetOrCreateLabel(generateTokenExtensionLabel, _english, "Generate a token");
            this.GetOrCreateLabel(getExtensionLabel, _english, "Get extension");
            this.GetOrCreateLabel(headerConfirmGenerateToken, _english, "Token generation confirmation");
            this.GetOrCreateLabel(contentConfirmGenerateToken, _english, "Generating a new token will revoke the already existing token. Do you want to generate a new token?");
            this.GetOrCreateLabel(notSupportedBrowserForExtensionNotificationMessage, _english, "Unsupported browser for extension");
            this.GetOrCreateLabel(emptyStoreUrlForExtensionNotificationMessage, _english, "The store URL for the extension is not set. Please contact an administrator");
            this.GetOrCreateLabel(errorGetStoreUrlForExtensionNotificationMessage, _english, "An error occurred while retrieving the store URL for the extension");
            this.GetOrCreateLabel(applyCurrentUserRightsButtonLabel, _english, "Apply");
        }

        /// <summary>
        /// Seeds a single item in the "SchedulerParameter" group. The method is private, so it only
        /// runs when another method of this partial class calls it.
        /// </summary>
        private void UiScheudleParameterCommon()
        {
            // The group code "SchedulerParameter" differs from "SchedulerCommon" and
            // "SchedulerByTechnology". Its one item, "datasourceImportLabel", therefore cannot
            // collide with keys in those groups.
            var ScheduleGroup = GetOrCreateGroup("SchedulerParameter", "Scheduler Parameter", _keyedElementsType);

            // The variable holds an item, not a group. Its key is "datasourceImportLabel".
            var datasourceImportGroup = GetOrCreateItem(ScheduleGroup, "datasourceImportLabel", "datasource Import Label");

            // FR element labels
            this.GetOrCreateLabel(datasourceImportGroup, _french, "Import des sources de données publiées");

            // EN element labels
            this.GetOrCreateLabel(datasourceImportGroup, _english, "Import of published data sources");
        }

        /// <summary>
        /// Seeds the labels shared by the scheduler screens under the "SchedulerCommon" group code.
        /// </summary>
        private void UiScheudleCommon()
        {
            // "SchedulerCommon" and "SchedulerByTechnology" are passed the same description,
            // "Scheduler". Only the group codes keep their items apart.
            var ScheduleGroup = GetOrCreateGroup("SchedulerCommon", "Scheduler", _keyedElementsType);

            //Element keys
            var peridocityGroup = GetOrCreateItem(ScheduleGroup, "peridocityLabel", "peridocity label");
            // As in the method above, the locals ending in Group hold items. Each one is the item
            // for the key in its second argument, and is used only to attach labels below.
            var daysGroup = GetOrCreateItem(ScheduleGroup, "daysLabel", "day label");
            var hoursGroup = GetOrCreateItem(ScheduleGroup, "hoursLabel", "hours label");
            var agentGroup = GetOrCreateItem(ScheduleGroup, "agentLabel", "agent label");
            var connectionGroup = GetOrCreateItem(ScheduleGroup, "connectionLabel", "connection label");
            var aliasGroup = GetOrCreateItem(ScheduleGroup, "aliasLabel", "alias label");
            var descriptionGroup = GetOrCreateItem(ScheduleGroup, "descriptionLabel", "descriptionLabel label");
            var parametersGroup = GetOrCreateItem(ScheduleGroup, "parametersLabel", "parameters label");
            // The key is the singular "detailLabel", while the local is detailsGroup. The UI must
            // request "detailLabel".
            var detailsGroup = GetOrCreateItem(ScheduleGroup, "detailLabel", "detail label");
            var dateGroup = GetOrCreateItem(ScheduleGroup, "dateLabel", "date label");
            var durationGroup = GetOrCreateItem(ScheduleGroup, "durationLabel", "duration label");
            // This key starts with a capital letter, unlike its neighbours. If keys are compared
            // by case, the UI must use "NoConnectivityFound" exactly.
            var noConnectivityFoundLabel = GetOrCreateItem(ScheduleGroup, "NoConnectivityFound", "no connectivity found");
            // "noConnectionFound" and "NoConnectivityFound" are two different items. They differ
            // in both wording and casing, and each carries its own labels.
            var noConnectionFound = GetOrCreateItem(ScheduleGroup, "noConnectionFound", "no connection found");
            // The next four items cover the results of looking for a connection that matches a
            // schedule's settings: a match found (link button), none found with a create button,
            // none found with advice to contact an administrator, and a match that lacks the
            // current domain.
            var connectionWithSameSettingFound = GetOrCreateItem(ScheduleGroup, "connectionWithSameSettingFound", "connection With Same Setting Found");
            var createConnectionWithSameSetting = GetOrCreateItem(ScheduleGroup, "createConnectionWithSameSetting", "create connection With Same Setting");
            // The key here is "noConnectionWithSameSettingFound", in camel case, even though the
            // local's name is lower case. Only the key string matters for lookups.
            var noconnectionWithSameSettingFound = GetOrCreateItem(ScheduleGroup, "noConnectionWithSameSettingFound", "no connection With Same Setting Found");
            var connectionwithSameSettingFoundNotInDomain = GetOrCreateItem(ScheduleGroup, "connectionWithSameSettingFoundNotInDomain", "connection With Same SettingFound but Not In Domain");

            // FR element labels
            this.GetOrCreateLabel(peridocityGroup, _french, "Périodicité");
            // The French section gives each of the 17 items in this group exactly one French
            // label.
            this.GetOrCreateLabel(daysGroup, _french, "Jours");
            this.GetOrCreateLabel(hoursGroup, _french, "Heure");
            this.GetOrCreateLabel(agentGroup, _french, "Agent");
            this.GetOrCreateLabel(connectionGroup, _french, "Connexion");
            this.GetOrCreateLabel(aliasGroup, _french, "Alias");
            this.GetOrCreateLabel(descriptionGroup, _french, "Description");
            this.GetOrCreateLabel(parametersGroup, _french, "Paramètres");
            this.GetOrCreateLabel(detailsGroup, _french, "Détail");
            this.GetOrCreateLabel(dateGroup, _french, "Date");
            // The unit hh:mm:ss is part of the label itself. Keep it in line with the format the
            // duration column displays.
            this.GetOrCreateLabel(durationGroup, _french, "Durée(hh:mm:ss)");
            this.GetOrCreateLabel(noConnectivityFoundLabel, _french, "Aucune connectivité trouvée");
            this.GetOrCreateLabel(noConnectionFound, _french, "Aucune connexion trouvée");
            // This text and the next two belong to the connection matching outcomes listed above.
            // The first tells the user to attach the schedule, the second to create a connection,
            // and the third to contact an administrator.
            this.GetOrCreateLabel(connectionWithSameSettingFound, _french, "Une connexion avec les mêmes paramètres a été trouvée. Cliquer sur le bouton pour attacher la planification à la connexion");
            // createConnectionWithSameSetting and noconnectionWithSameSettingFound share their
            // first sentence and differ only in what the user is told to do. The screen shows one
            // or the other depending on which key it requests.
            this.GetOrCreateLabel(createConnectionWithSameSetting, _french, "Aucune connexion avec les paramètres de la planification n'a été trouvée. Cliquer sur le bouton pour créer une connexion avec ces paramètres");
            this.GetOrCreateLabel(noconnectionWithSameSettingFound, _french, "Aucune connexion avec les paramètres de la planification n'a été trouvée. Contacter un administrateur pour en créer une");
            // {0}, {1} and {2} are composite format placeholders filled in by whoever displays
            // this text. The English label below uses the same three indexes, and both languages
            // must keep them in step. A placeholder dropped from one language shows its value in
            // the other language only, and an index with no matching argument makes string.Format
            // throw.
            this.GetOrCreateLabel(connectionwithSameSettingFoundNotInDomain, _french, "Une connexion avec les mêmes paramètres a été trouvée mais elle ne contient pas le domaine en cours ({0} créateur {1}).{2} Contacter le créateur pour ajouter le domaine ou cliquer sur le bouton pour créer une connexion avec ces paramètres");


            // EN element labels
            this.GetOrCreateLabel(dateGroup, _english, "Date");
            // The English section starts with dateGroup and durationGroup, unlike the French
            // section. To confirm coverage, compare the two sections item by item; here, too, each
            // of the 17 items appears once.
            this.GetOrCreateLabel(durationGroup, _english, "Duration(hh:mm:ss)");
            this.GetOrCreateLabel(peridocityGroup, _english, "Peridocity");
            this.GetOrCreateLabel(daysGroup, _english, "Days");
            this.GetOrCreateLabel(hoursGroup, _english, "Hours");
            this.GetOrCreateLabel(agentGroup, _english, "Agent");
            this.GetOrCreateLabel(connectionGroup, _english, "Connection");
            this.GetOrCreateLabel(aliasGroup, _english, "Alias");
            this.GetOrCreateLabel(descriptionGroup, _english, "Description");
            this.GetOrCreateLabel(detailsGroup, _english, "Detail");
            this.GetOrCreateLabel(parametersGroup, _english, "Parameters");
            this.GetOrCreateLabel(noConnectivityFoundLabel, _english, "Connectivity not found");
            this.GetOrCreateLabel(noConnectionFound, _english, "Connection not found");
            this.GetOrCreateLabel(connectionWithSameSettingFound, _english, "A connection with the same settings was found. Click on the button to link the schedule to the connection");
            this.GetOrCreateLabel(createConnectionWithSameSetting, _english, "No connection with the schedule's settings was found. Click on the button to create a connection with this settings");
            this.GetOrCreateLabel(noconnectionWithSameSettingFound, _english, "No connection with the schedule's settings was found. Contact an administrator to create it");
            // Keeps the same {0}, {1} and {2} placeholders as the French label above. Reword
            // freely, but leave those indexes in place.
            this.GetOrCreateLabel(connectionwithSameSettingFoundNotInDomain, _english, "A connection with the same parameters was found but it does not contain the current domain ({0} creator {1}).{2} Contact the creator to add the domain or click the button to create a connection with these parameters");

        }


        /// <summary>
        /// Seeds the schedule list page under the "SchedulerByTechnology" group code.
        /// </summary>
        private void UiScheduleByTechnologyPage()
        {
            // The group code "SchedulerByTechnology" gives this page its own key space. Keys such
            // as "priorityLabel" exist only inside this group.
            var ScheduleGroup = GetOrCreateGroup("SchedulerByTechnology", "Scheduler", _keyedElementsType);

            //Element keys
            var changeTriggerGroup = GetOrCreateItem(ScheduleGroup, "buttonChangeTriggerSchedules", "button change trigger schedules");
            // The keys starting with "button" are the action buttons of the schedule list: change
            // trigger, launch, stop, disable, enable and order. Their French and English texts are
            // single words or short phrases.
            var launchSchedulesGroup = GetOrCreateItem(ScheduleGroup, "buttonLaunchSchedules", "button launch schedules");
            var stopSchedulesGroup = GetOrCreateItem(ScheduleGroup, "buttonStopSchedules", "button stop schedules");
            var disableSchedulesGroup = GetOrCreateItem(ScheduleGroup, "buttonDisableSchedules", "button disable schedules");
            var enableSchedulesGroup = GetOrCreateItem(ScheduleGroup, "buttonEnableSchedules", "button enable schedules");
            var orderSchedulesGroup = GetOrCreateItem(ScheduleGroup, "buttonOrderSchedules", "button order schedules");
            // stateLastLaunchLabel and dateLastLaunchLabel name the last run columns:
            // "Statut"/"Status" and "Dernière exécution"/"Last run".
            var stateLastLaunchGroup = GetOrCreateItem(ScheduleGroup, "stateLastLaunchLabel", "state last launch label");
            var dateLastLaunchGroup = GetOrCreateItem(ScheduleGroup, "dateLastLaunchLabel", "date last launch label");
            // headerDeleteDialogMultiple and labelDeleteDialogMultiple are the title and the body
            // of the dialog that confirms deleting several schedules at once.
            var headerDeleteDialogMultiple = GetOrCreateItem(ScheduleGroup, "headerDeleteDialogMultiple", "header Delete Dialog Multiple");
            var labelDeleteDialogMultiple = GetOrCreateItem(ScheduleGroup, "labelDeleteDialogMultiple", "label Delete Dialog Multiple");
            // The tooltip and the priorityLabel item below are separate items. The tooltip
            // explains the field that priorityLabel names.
            var priorityTooltipMessage = GetOrCreateItem(ScheduleGroup, "priorityTooltipMessage", "priority tooltip message");
            // The key is "priorityLabel"; the short variable name "label" carries no meaning of
            // its own.
            var label = GetOrCreateItem(ScheduleGroup, "priorityLabel", "priority label");
            // editFilterSchedule has no "button" or "Label" affix, unlike the other keys. Callers
            // must use "editFilterSchedule" exactly.
            var editFilterSchedule = GetOrCreateItem(ScheduleGroup, "editFilterSchedule", "edit filter schedule");

            // FR element labels
            this.GetOrCreateLabel(changeTriggerGroup, _french, "Changer la périodicité");
            // The French section gives each of the 13 items of this group one label.
            this.GetOrCreateLabel(launchSchedulesGroup, _french, "Exécuter");
            this.GetOrCreateLabel(stopSchedulesGroup, _french, "Arrêter");
            this.GetOrCreateLabel(disableSchedulesGroup, _french, "Désactiver");
            this.GetOrCreateLabel(enableSchedulesGroup, _french, "Activer");
            this.GetOrCreateLabel(orderSchedulesGroup, _french, "Ordonner");
            this.GetOrCreateLabel(stateLastLaunchGroup, _french, "Statut");
            this.GetOrCreateLabel(dateLastLaunchGroup, _french, "Dernière exécution");
            this.GetOrCreateLabel(headerDeleteDialogMultiple, _french, "Confirmation de suppression des planifications ?");
            this.GetOrCreateLabel(labelDeleteDialogMultiple, _french, "voulez-vous vraiment supprimer les planifications ?");
            // The tooltip states a default priority of 5 and a minimum of 1. The English text
            // below gives the same numbers, so change both together.
            this.GetOrCreateLabel(priorityTooltipMessage, _french, "La priorité est égale à 5 par défault et doit être supérieure ou égale à 1. Augmenter la priorité fera exécuter la planification en premier en cas de concurrence.");
            this.GetOrCreateLabel(label, _french, "Priorité");
            this.GetOrCreateLabel(editFilterSchedule, _french, "Modifier les filtres de la planification");

            // EN element labels
            this.GetOrCreateLabel(changeTriggerGroup, _english, "Changed trigger");
            // The English section covers the same 13 items, in the same order as the French
            // section.
            this.GetOrCreateLabel(launchSchedulesGroup, _english, "Launch");
            this.GetOrCreateLabel(stopSchedulesGroup, _english, "Stop");
            this.GetOrCreateLabel(disableSchedulesGroup, _english, "Disable");
            this.GetOrCreateLabel(enableSchedulesGroup, _english, "Enable");
            this.GetOrCreateLabel(orderSchedulesGroup, _english, "Order");
            this.GetOrCreateLabel(stateLastLaunchGroup, _english, "Status");
            this.GetOrCreateLabel(dateLastLaunchGroup, _english, "Last run");
            this.GetOrCreateLabel(headerDeleteDialogMultiple, _english, "Confirmation of deletion of schedules?");
            this.GetOrCreateLabel(labelDeleteDialogMultiple, _english, "Do you really want to delete schedules?");
            this.GetOrCreateLabel(priorityTooltipMessage, _english, "The priority is 5 by default and must be greater than or equal to 1. Increasing the priority will execute the schedule first in the case of concurrent executions.");
            this.GetOrCreateLabel(label, _english, "Priority");
            this.GetOrCreateLabel(editFilterSchedule, _english, "Edit schedule filters");
        }

        /// <summary>
        /// Seeds the schedule run history group. Several keys here, such as metadataLabel and
        /// statusLabel, also appear in ScheduleHistoryDetail. They are separate items because they
        /// belong to different groups.
        /// </summary>
        private void UiScheduleHistory()
        {
            // The group code and the description are both "ScheduleHistory". Lookups go by the
            // code, which must differ from "ScheduleHistoryDetail" to keep the shared keys apart.
            var ScheduleHistoryGroup = GetOrCreateGroup("ScheduleHistory", "ScheduleHistory", _keyedElementsType);

            //Element keys
            var statusLabel = GetOrCreateItem(ScheduleHistoryGroup, "statusLabel", "status label");
            // statusLabel, userLabel, metadataLabel and associationsLabel are plain field names.
            // Their texts are "Statut", "Utilisateur", "Métadonnées" and "Associations" in French.
            var userLabel = GetOrCreateItem(ScheduleHistoryGroup, "userLabel", "user label");
            var metadataLabel = GetOrCreateItem(ScheduleHistoryGroup, "metadataLabel", "metadata label");
            var associationsLabel = GetOrCreateItem(ScheduleHistoryGroup, "associationsLabel", "associations label");
            // The key is "archiveLabel"; the variable name fileLabel does not affect what is
            // stored.
            var fileLabel = GetOrCreateItem(ScheduleHistoryGroup, "archiveLabel", "archive label");

            // The key "GeneralLabel" starts with a capital letter. The detail group uses
            // "generalLabel", so the UI must ask for the casing that matches each group.
            var generalLabel = GetOrCreateItem(ScheduleHistoryGroup, "GeneralLabel", "general label");
            // The key is "IndexColumnMappingLabel", which differs from the variable name
            // ColumnIndexLabel.
            var ColumnIndexLabel = GetOrCreateItem(ScheduleHistoryGroup, "IndexColumnMappingLabel", "Index colummn mapping label");
            // The key is spelled "linkTerminaisonLabel". The UI must ask for this exact string, or
            // the text will not be found.
            var linkTerminaisonLabel = GetOrCreateItem(ScheduleHistoryGroup, "linkTerminaisonLabel", "link terminaison label");

            // FR element labels
            this.GetOrCreateLabel(statusLabel, _french, "Statut");
            // All 8 items of this group get one French label in this section and one English label
            // in the next.
            this.GetOrCreateLabel(userLabel, _french, "Utilisateur");
            this.GetOrCreateLabel(metadataLabel, _french, "Métadonnées");
            this.GetOrCreateLabel(associationsLabel, _french, "Associations");
            this.GetOrCreateLabel(fileLabel, _french, "Archive");

            this.GetOrCreateLabel(generalLabel, _french, "Général");
            // The item's key speaks of column mapping, but the stored text is only "Index de la
            // colonne"/"Column index".
            this.GetOrCreateLabel(ColumnIndexLabel, _french, "Index de la colonne");
            this.GetOrCreateLabel(linkTerminaisonLabel, _french, "Terminaison d'asssociation");

            // EN element labels
            this.GetOrCreateLabel(statusLabel, _english, "Status");
            // The English section covers the same 8 items, in the same order and with the same
            // blank line grouping as the French one.
            this.GetOrCreateLabel(userLabel, _english, "User");
            this.GetOrCreateLabel(metadataLabel, _english, "Metadata");
            this.GetOrCreateLabel(associationsLabel, _english, "Associations");
            this.GetOrCreateLabel(fileLabel, _english, "Archive");

            this.GetOrCreateLabel(generalLabel, _english, "General");
            this.GetOrCreateLabel(ColumnIndexLabel, _english, "Column index");
            this.GetOrCreateLabel(linkTerminaisonLabel, _english, "Termination of association");
        }

        /// <summary>
        /// Seeds the detail view of a single schedule run under the "ScheduleHistoryDetail" group
        /// code.
        /// </summary>
        private void UiScheduleHistoryDetail()
        {
            // The group code and the description are both "ScheduleHistoryDetail". The keys below
            // are scoped to this code.
            var ScheduleHistoryDetailGroup = GetOrCreateGroup("ScheduleHistoryDetail", "ScheduleHistoryDetail", _keyedElementsType);

            //Element keys
            var resultLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "resultLabel", "result label");
            var generalLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "generalLabel", "general label");
            var metadataLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "metadataLabel", "metadata label");
            var associationsLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "associationsLabel", "associations label");

            // statusLabel, informationLabel, typeLabel and nameLabel follow the general items.
            // Their texts include the generic "Type" and "Nom"/"Name".
            var statusLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "statusLabel", "status label");
            var informationLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "informationLabel", "information label");
            var typeLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "typeLabel", "type label");
            var nameLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "nameLabel", "name label");
            // firstMetadataLabel and secondMetadataLabel are stored as "Métadonnée A"/"Metadata A"
            // and "Métadonnée B"/"Metadata B". These are fixed texts, not placeholders.
            var firstMetadataLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "firstMetadataLabel", "first metadata label");
            var secondMetadataLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "secondMetadataLabel", "second metadata label");
            var dateLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "dateLabel", "date label");
            var plannerLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "plannerLabel", "planner label");
            // The key is "failDownloadResultFile", not the variable name.
            var failDownloadResultMessage = GetOrCreateItem(ScheduleHistoryDetailGroup, "failDownloadResultFile", "Error during download result file");
            // missingResultFile and failDownloadResultFile separate a result file that cannot be
            // found from an error raised while downloading it. Each has its own message in both
            // languages.
            var missingResultMessage = GetOrCreateItem(ScheduleHistoryDetailGroup, "missingResultFile", "Missing result file");
            // The key is "dataQualityLabel"; here the description is just the key repeated.
            var qualityLabel = GetOrCreateItem(ScheduleHistoryDetailGroup, "dataQualityLabel", "dataQualityLabel");

            // The key is spelled "gridCampaingColumnName", and the grid has to request that exact
            // string.
            var gridCampaignColumnName = GetOrCreateItem(ScheduleHistoryDetailGroup, "gridCampaingColumnName", "gridCampaingColumnName");
            // The grid column items use their own key as the description. Their keys, like
            // "gridControlColumnName", are what the grid has to request.
            var gridcontrolColumnName = GetOrCreateItem(ScheduleHistoryDetailGroup, "gridControlColumnName", "gridControlColumnName");
            var gridMetadataTypeColumnName = GetOrCreateItem(ScheduleHistoryDetailGroup, "gridMetadataTypeColumnName", "gridMetadataTypeColumnName");
            var gridMetadataLabelColumnName = GetOrCreateItem(ScheduleHistoryDetailGroup, "gridMetadataLabelColumnName", "gridMetadataLabelColumnName");
            var gridValueColumnName = GetOrCreateItem(ScheduleHistoryDetailGroup, "gridValueColumnName", "gridValueColumnName");
            var gridDateColumnName = GetOrCreateItem(ScheduleHistoryDetailGroup, "gridDateColumnName", "gridDateColumnName");

            // FR element labels
            this.GetOrCreateLabel(resultLabel, _french, "Résultat");
            // The French section gives each of the 21 items of this group one label. Its order
            // differs from the declarations above, which changes nothing.
            this.GetOrCreateLabel(generalLabel, _french, "Général");

            this.GetOrCreateLabel(statusLabel, _french, "Statut");
            this.GetOrCreateLabel(informationLabel, _french, "Information");
            this.GetOrCreateLabel(typeLabel, _french, "Type");
            this.GetOrCreateLabel(nameLabel, _french, "Nom");
            this.GetOrCreateLabel(firstMetadataLabel, _french, "Métadonnée A");
            this.GetOrCreateLabel(secondMetadataLabel, _french, "Métadonnée B");

            // metadataLabel and associationsLabel are labelled after the metadata A and B items,
            // even though they were declared earlier. Each call names its item, so this order is
            // harmless.
            this.GetOrCreateLabel(metadataLabel, _french, "Métadonnées");
            this.GetOrCreateLabel(associationsLabel, _french, "Associations");
            this.GetOrCreateLabel(dateLabel, _french, "Date");
            this.GetOrCreateLabel(plannerLabel, _french, "Planificateur");
            this.GetOrCreateLabel(failDownloadResultMessage, _french, "Une erreur est survenue pendant le téléchargement du ficher résultat de la planification");
            this.GetOrCreateLabel(missingResultMessage, _french, "Fichier résultat de la planification introuvable");
            this.GetOrCreateLabel(qualityLabel, _french, "Qualité de données");

            this.GetOrCreateLabel(gridCampaignColumnName, _french, "Campagne");
            this.GetOrCreateLabel(gridcontrolColumnName, _french, "Contrôle");
            // gridMetadataTypeColumnName and typeLabel both read "Type", and
            // gridMetadataLabelColumnName and nameLabel both read "Nom". They are still separate
            // items, so a change to one text does not carry over to the other.
            this.GetOrCreateLabel(gridMetadataTypeColumnName, _french, "Type");
            this.GetOrCreateLabel(gridMetadataLabelColumnName, _french, "Nom");
            this.GetOrCreateLabel(gridValueColumnName, _french, "Valeur");
            // gridDateColumnName and dateLabel both read "Date" in French and English. They are
            // still two items, and each must be edited on its own.
            this.GetOrCreateLabel(gridDateColumnName, _french, "Date");

            // EN element labels
            this.GetOrCreateLabel(resultLabel, _english, "Result");
            // The English section covers the same 21 items as the French one.
            this.GetOrCreateLabel(generalLabel, _english, "General");

            this.GetOrCreateLabel(statusLabel, _english, "Status");
            this.GetOrCreateLabel(informationLabel, _english, "Information");
            this.GetOrCreateLabel(typeLabel, _english, "Type");
            this.GetOrCreateLabel(nameLabel, _english, "Name");
            this.GetOrCreateLabel(firstMetadataLabel, _english, "Metadata A");
            this.GetOrCreateLabel(secondMetadataLabel, _english, "Metadata B");

            this.GetOrCreateLabel(metadataLabel, _english, "Metadata");
            this.GetOrCreateLabel(associationsLabel, _english, "Associations");
            this.GetOrCreateLabel(dateLabel, _english, "Date");
            this.GetOrCreateLabel(plannerLabel, _english, "Planner");
            this.GetOrCreateLabel(failDownloadResultMessage, _english, "An error occurred while downloading the shedule result file");
            this.GetOrCreateLabel(missingResultMessage, _english, "Schedule result file missing");
            this.GetOrCreateLabel(qualityLabel, _english, "Data quality");

            // The English texts of the grid columns are single words that mirror the French ones:
            // "Campaign", "Control", "Type", "Name", "Value" and "Date".
            this.GetOrCreateLabel(gridCampaignColumnName, _english, "Campaign");
            this.GetOrCreateLabel(gridcontrolColumnName, _english, "Control");
            this.GetOrCreateLabel(gridMetadataTypeColumnName, _english, "Type");
            this.GetOrCreateLabel(gridMetadataLabelColumnName, _english, "Name");
            this.GetOrCreateLabel(gridValueColumnName, _english, "Value");
            this.GetOrCreateLabel(gridDateColumnName, _english, "Date");
        }
    }
}
