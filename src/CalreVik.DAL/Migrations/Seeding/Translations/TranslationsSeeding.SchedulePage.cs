/*
 * Registers translatable UI text for several screens. Each private method gets a group from
 * GetOrCreateGroup and creates items in it with GetOrCreateItem, passing the group plus a key and
 * a description. It then attaches labels to each item with GetOrCreateLabel, giving each item at
 * least one French label and one English label. All seven methods pass the shared
 * _keyedElementsType field when creating their group and read the _french and _english fields, so
 * those fields must hold their values before any method runs. Within a method the items are
 * created before any label call, because every label call takes an item local from the first
 * block.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding
        : TranslationSeedingBase
    {
        /// <summary>
        /// Builds the schedule form's texts. It creates ten items in the group keyed "Scheduler",
        /// then attaches one French and one English label to each. The #region blocks only group
        /// the calls for reading; they are preprocessor directives and change nothing at run time.
        /// </summary>
        private void UiSchedulePage()
        {
            #region Schedule Page

            // The first argument is the group key and the second its description; here both are
            // "Scheduler". The returned group is held in a local and passed to every
            // GetOrCreateItem call below, so this call has to come first.
            var sourceWithoutSourceRegistryGroup =
                GetOrCreateGroup("Scheduler", "Scheduler", _keyedElementsType);

            // Each GetOrCreateItem call takes the group, a key string and a description. The
            // returned item is kept in a local so that the French and English sections can attach
            // labels to it.
            var addTitleForm =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "addTitleSchedule", "add title schedule");

            var editTitleForm =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "editTitleSchedule", "edit title schedule");

            var connectionLabel = GetOrCreateItem(sourceWithoutSourceRegistryGroup,
                "connectionLabel", "connection Label");

            // The local is named technologyLabel while the key passed is "connectivityLabel". The
            // label calls below go through the local, so renaming the variable leaves the key
            // string unchanged.
            var technologyLabel =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "connectivityLabel", "connectivity label");

            var summaryLabel =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "summaryLabel", "summary Label");

            // This key and the next two carry a Connection wording although they are created in
            // the Scheduler group. They are created with these exact strings, suffix included.
            var informationTitleForm =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "informationTitleConnection",
                    "information Title Connection");

            var triggerTitleForm =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "triggerTitleConnection",
                    "trigger Title Connection");

            var discoverTitleForm =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "discoverConnection",
                    "discover Connection");

            // For includeFilter and excludeFilter, the key and the description are the same
            // string.
            var includeInformation =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "includeFilter", "includeFilter");

            var excludeInformation =
                GetOrCreateItem(sourceWithoutSourceRegistryGroup, "excludeFilter", "excludeFilter");
            #endregion


            #region French

            // Labels are set only after all ten items exist. French comes first, then English.
            // Within each language the order differs from creation order; for example,
            // technologyLabel is labelled before connectionLabel.
            GetOrCreateLabel(addTitleForm, _french, "Planification d'un import");

            GetOrCreateLabel(editTitleForm, _french, "Edition d'un import");

            GetOrCreateLabel(technologyLabel, _french, "Technologie");

            GetOrCreateLabel(connectionLabel, _french, "Connexion");

            GetOrCreateLabel(informationTitleForm, _french, "Information");

            GetOrCreateLabel(triggerTitleForm, _french, "Périodicité");

            GetOrCreateLabel(discoverTitleForm, _french, "Exploration");

            GetOrCreateLabel(summaryLabel, _french, "Récapitulatif");

            // The include/exclude labels are lowercase in both languages, while the other labels
            // in this method start with a capital letter.
            GetOrCreateLabel(includeInformation, _french, "inclu");

            GetOrCreateLabel(excludeInformation, _french, "exclu");

            #endregion

            #region English

            // The English block mirrors the French one item for item. Adding an item to this
            // method therefore means adding a label call in both blocks.
            GetOrCreateLabel(addTitleForm, _english, "Add schedule");

            GetOrCreateLabel(editTitleForm, _english, "Edit schedule");

            GetOrCreateLabel(technologyLabel, _english, "Technology");

            GetOrCreateLabel(connectionLabel, _english, "Connection");

            GetOrCreateLabel(informationTitleForm, _english, "Information");

            GetOrCreateLabel(triggerTitleForm, _english, "Trigger");

            GetOrCreateLabel(discoverTitleForm, _english, "Discover");
            
            GetOrCreateLabel(summaryLabel, _english, "Summary");

            GetOrCreateLabel(includeInformation, _english, "include");

            GetOrCreateLabel(excludeInformation, _english, "exclude");

            #endregion
        }

        /// <summary>
        /// Builds the language administration texts. It creates eleven items in the
        /// "UIAdministrationLanguage" group: export, import, availability and language labels, four
        /// deletion-dialog texts, the default-language label, the new-language title and the flags
        /// label.
        /// </summary>
        private void UIAdministrationLanguage()
        {
            #region UI Administration Language

            // Unlike the Scheduler group, the key and the description differ here. Every item in
            // this method is attached to this one local.
            var uiLanguageAdmin = GetOrCreateGroup("UIAdministrationLanguage", "UI Language", _keyedElementsType);

            var labelExport = GetOrCreateItem(uiLanguageAdmin, "labelExport", "label export");

            var labelImport = GetOrCreateItem(uiLanguageAdmin, "labelImport", "label import");

            var labelAvailable = GetOrCreateItem(uiLanguageAdmin, "labelAvailable", "label available");

            var labelLanguage = GetOrCreateItem(uiLanguageAdmin, "labelLanguage", "label language");

            // The deletion dialog texts come in pairs, a header key and a label key, each in a
            // multiple and a single version, which gives four items. The two multiple-dialog keys
            // appear again in the license group, where they are passed with a different group
            // handle.
            var headerLanguageDeletionMultiple =
                GetOrCreateItem(uiLanguageAdmin, "headerDeleteDialogMultiple", "header delete dialog multiple");

            var labelLanguageDeletionMultiple =
                GetOrCreateItem(uiLanguageAdmin, "labelDeleteDialogMultiple", "label delete dialog multiple");

            var headerLanguageDeletion = GetOrCreateItem(uiLanguageAdmin,
                "headerDeleteDialog", "header delete dialog");

            var labelLanguageDeletion =
                GetOrCreateItem(uiLanguageAdmin, "labelDeleteDialog", "label delete dialog");

            // The key spells "labelDefaultlanguage" with a lowercase l, matching the local's name,
            // while the description orders the words differently.
            var labelDefaultlanguage =
                GetOrCreateItem(uiLanguageAdmin, "labelDefaultlanguage", "label language default");

            var titleNewLanguage =
                GetOrCreateItem(uiLanguageAdmin, "titleNewLanguage", "title new language");

            var labelFlags =
                GetOrCreateItem(uiLanguageAdmin, "labelFlags", "labelFlags");

            #endregion


            #region French

            GetOrCreateLabel(labelExport, _french, "Export");

            GetOrCreateLabel(labelImport, _french, "Import");

            GetOrCreateLabel(labelAvailable, _french, "Disponible");

            GetOrCreateLabel(labelLanguage, _french, "Langues");

            // The French dialog headers and questions put a space before the question mark. The
            // English ones below have no space.
            GetOrCreateLabel(headerLanguageDeletionMultiple, _french, "Confirmation de suppression des langues ?");

            GetOrCreateLabel(labelLanguageDeletionMultiple, _french,
                "Voulez-vous vraiment supprimer les langues ?");

            GetOrCreateLabel(headerLanguageDeletion, _french, "Confirmation de suppression d'une langue ?");

            GetOrCreateLabel(labelLanguageDeletion, _french, "Voulez-vous vraiment supprimer la langue ?");

            GetOrCreateLabel(labelDefaultlanguage, _french, "Langue par défaut");
            
            GetOrCreateLabel(titleNewLanguage, _french, "Nouvelle langue");

            GetOrCreateLabel(labelFlags, _french, "Drapeaux");
            #endregion

            #region English

            // Export and Import use the same text in both languages.
            GetOrCreateLabel(labelExport, _english, "Export");

            GetOrCreateLabel(labelImport, _english, "Import");

            GetOrCreateLabel(labelAvailable, _english, "Available");

            GetOrCreateLabel(labelLanguage, _english, "Languages");

            GetOrCreateLabel(headerLanguageDeletionMultiple, _english,
                "Confirmation of languages deletion?");

            GetOrCreateLabel(labelLanguageDeletionMultiple, _english,
                "Are you sure you want to delete languages?");

            GetOrCreateLabel(headerLanguageDeletion, _english, "Confirmation of language deletion?");

            GetOrCreateLabel(labelLanguageDeletion, _english,
                "Are you sure you want to delete language?");

            GetOrCreateLabel(labelDefaultlanguage, _english, "Default language");

            GetOrCreateLabel(titleNewLanguage, _english, "New Language");

            GetOrCreateLabel(labelFlags, _english, "Flags");


            #endregion
        }

        /// <summary>
        /// Builds notification and error texts for switching Windows authentication on and off and
        /// for Windows sign-in failures. It creates eight items in one group and gives each a
        /// French and an English label.
        /// </summary>
        private void UIAdministrationExternalConnections()
        {
            #region UI Administration External Connections

            // The group key is dotted. Apart from "UI.Historical.MetadataInstance" further down,
            // the other group keys in this file are single words.
            var uiAdminExternalConnection =
                GetOrCreateGroup("UI.Administration.ExternalConnections",
                    "Ui administration external connections managements", _keyedElementsType);

            // Activation and deactivation each have a success item and an error item, four in all.
            // The deactivation items are passed the same descriptions as the activation ones, so
            // only their keys tell them apart.
            var windowsAuthenticationActivationNotification = GetOrCreateItem(uiAdminExternalConnection, 
                "windowsAuthenticationActivationNotification", "Windows authentication activation notification");

            var windowsAuthenticationDeactivationNotification = GetOrCreateItem(uiAdminExternalConnection, 
                "windowsAuthenticationDeactivationNotification", "Windows authentication activation notification");

            var windowsAuthenticationActivationErrorNotification = GetOrCreateItem(uiAdminExternalConnection, 
                "windowsAuthenticationActivationErrorNotification", "Windows authentication activation error notification");
            var windowsAuthenticationDeactivationErrorNotification = GetOrCreateItem(uiAdminExternalConnection, 
                "windowsAuthenticationDeactivationErrorNotification", "Windows authentication activation error notification");
            
            // From here on, the descriptions are full English sentences that are close to the
            // English labels set later.
            var windowsAccountNotExistingError = GetOrCreateItem(uiAdminExternalConnection, 
                "windowsAccountNotExisting", "The Windows account does not exist or is not activated in CalreVik");

            var windowsAuthenticationError = GetOrCreateItem(uiAdminExternalConnection, 
                "windowsAuthenticationError", "An error occurred during Windows authentication");
            
            
            // The key adds an Error suffix ("windowsDomainUnauthorizedError") that the local name
            // lacks.
            var windowsDomainUnauthorized = GetOrCreateItem(uiAdminExternalConnection, 
                "windowsDomainUnauthorizedError", "The domain is not part of the Windows domains set up.");

            var notParameterizedDomain = GetOrCreateItem(uiAdminExternalConnection, 
                "notParameterizedDomain","No domains have been set up.");
            
            
            #endregion
            
            #region French

            GetOrCreateLabel(windowsAuthenticationActivationNotification, _french, 
                "L'authentification windows a été activée"); 
            
            GetOrCreateLabel(windowsAuthenticationDeactivationNotification, _french,
                "L'authentification windows a été désactivée");

            GetOrCreateLabel(windowsAuthenticationActivationErrorNotification, _french, 
                "Une erreur est survenue lors de l'activation de l'authentification Windows"); 

            GetOrCreateLabel(windowsAuthenticationDeactivationErrorNotification, _french, 
                "Une erreur est survenue lors de la désactivation de l'authentification Windows"); 

            GetOrCreateLabel(windowsAccountNotExistingError, _french, 
                "Le compte Windows n'existe pas ou n'est pas activé dans CalreVik. Veuillez contacter un administrateur.");

            GetOrCreateLabel(windowsAuthenticationError, _french, 
                "Une erreur est survenue lors de l'authentification Windows. Si le problème persiste contactez un administrateur.");

            // {0} is a composite-format placeholder for the domain name and appears in both the
            // French and English texts. For example, formatting the English text with "CORP"
            // yields "The CORP domain is not part of the Windows domains set up. Please contact an
            // administrator." Keep the placeholder in both languages so that both show the domain.
            GetOrCreateLabel(windowsDomainUnauthorized, _french, 
                "Le domaine {0} ne fait pas partie des domaines Windows paramétrés. Veuillez contacter un administrateur.");

            // The message for when no domain is set sends the user to the Windows Authentication
            // part of the administration module, in French here and in English below.
            GetOrCreateLabel(notParameterizedDomain, _french,
                "Aucun domaine n'a été paramétré. Veuillez renseigner le(s) nom(s) de domaine(s) Windows dans la partie Authentification Windows du module d'administration");
            
            #endregion
            
            #region English

            GetOrCreateLabel(windowsAuthenticationActivationNotification, _english, 
                "Windows authentication has been enabled"); 
            
            GetOrCreateLabel(windowsAuthenticationDeactivationNotification, _english,
                "Windows authentication has been disabled");

            GetOrCreateLabel(windowsAuthenticationActivationErrorNotification, _english, 
                "An error occurred while activating Windows authentication"); 

            GetOrCreateLabel(windowsAuthenticationDeactivationErrorNotification, _english, 
                "An error occurred when disabling Windows authentication"); 

            GetOrCreateLabel(windowsAccountNotExistingError, _english, 
                "The Windows account does not exist or is not activated in CalreVik. Please contact an administrator.");

            GetOrCreateLabel(windowsAuthenticationError, _english, 
                "An error occurred during Windows authentication. If the problem persists, contact an administrator.");

            GetOrCreateLabel(windowsDomainUnauthorized, _english, 
                "The {0} domain is not part of the Windows domains set up. Please contact an administrator.");
            
            GetOrCreateLabel(notParameterizedDomain, _english,
                "No domains have been set up. Please enter the Windows domain name(s) in the Windows Authentication part of the administration module.");
            
            #endregion
        }

        /// <summary>
        /// Builds the license administration texts. It creates nine items in the
        /// "UIAdministrationLicense" group: grid and page titles, the key-entry form label,
        /// company, module, expiration date and information labels, and the multiple-deletion
        /// dialog header and question.
        /// </summary>
        private void UIAdministrationLicense()
        {
            #region UI License

            // This group follows the same pattern as the language group: a single-word key and a
            // short "UI ..." description.
            var uiAdminLicense = GetOrCreateGroup("UIAdministrationLicense", "UI License", _keyedElementsType);

            var licenseTitleGrid = GetOrCreateItem(uiAdminLicense, "licenseTitleGrid", "license title grid");

            var licenseTitle = GetOrCreateItem(uiAdminLicense, "licenseTitle", "license title");

            var labelForm = GetOrCreateItem(uiAdminLicense, "labelForm", "Label for form");
            
            // This local and the three after it start with an underscore, but they are ordinary
            // locals scoped to this method, not fields. The keys passed carry no underscore.
            var _societyType = GetOrCreateItem(uiAdminLicense, "societyLabel", "Society label");

            var _licenseModule = GetOrCreateItem(uiAdminLicense, "licenseModuleLabel", "License module label");

            // This key starts with a capital letter ("ExpirationDateLabel"), while the other keys
            // in the group start lowercase.
            var _expirationDate = GetOrCreateItem(uiAdminLicense, "ExpirationDateLabel", "Expiration date");

            var _information = GetOrCreateItem(uiAdminLicense, "informationLicenseLabel", "information license label");

            // These two keys also exist in the UIAdministrationLanguage group. Here they are
            // created under uiAdminLicense, and the labels below go through these locals, so the
            // license wording goes with this group's items.
            var headerDeleteDialogMultiple =
                GetOrCreateItem(uiAdminLicense, "headerDeleteDialogMultiple", "header delete dialog multiple");

            var labelDeleteDialogMultiple =
                GetOrCreateItem(uiAdminLicense, "labelDeleteDialogMultiple", "label delete dialog multiple");

            #endregion

            #region French

            GetOrCreateLabel(licenseTitleGrid, _french, " Mes Licences");

            GetOrCreateLabel(licenseTitle, _french, "Licences");

            GetOrCreateLabel(labelForm, _french, "Saisir la clé");

            
            GetOrCreateLabel(_societyType, _french, "Société");

            GetOrCreateLabel(_licenseModule, _french, "Module");

            GetOrCreateLabel(_expirationDate, _french, "Date de fin d'utilisation");

            GetOrCreateLabel(_information, _french, "Informations");

            GetOrCreateLabel(headerDeleteDialogMultiple, _french, "Confirmation de suppression des licences ?");

            GetOrCreateLabel(labelDeleteDialogMultiple, _french,
                "Voulez-vous vraiment supprimer les licences ?");

            #endregion

            #region English

            GetOrCreateLabel(licenseTitleGrid, _english, "My licenses");

            GetOrCreateLabel(licenseTitle, _english, "Licenses");

            GetOrCreateLabel(labelForm, _english, "Grab the key");

            
            GetOrCreateLabel(_societyType, _english, "company");

            GetOrCreateLabel(_licenseModule, _english, "Module");

            GetOrCreateLabel(_expirationDate, _english, "Expiration date");
            
            GetOrCreateLabel(_information, _english, "Informations");
            
            GetOrCreateLabel(headerDeleteDialogMultiple, _english, "Confirmation of deletion of licenses?");

            GetOrCreateLabel(labelDeleteDialogMultiple, _english,
                "Are you sure you want to delete the licenses?");

            #endregion
        }

        /// <summary>
        /// Builds the connectivity agent page texts. It creates thirty items in the
        /// "ScheduleAgents" group: the page title, deletion dialogs, buttons, form field labels,
        /// success and error messages, state messages, deletion-blocked pop-in texts and count
        /// labels. Each item then gets French and English labels.
        /// </summary>
        private void UiScheduleAgentListAndAction()
        {
            #region UI ScheduleAgent List

            var uiScheduleAgent = GetOrCreateGroup("ScheduleAgents", "ScheduleAgent", _keyedElementsType);

            // Most items in this group pass "schedule Agents" or "schedule agent" as their
            // description, so the key string is what distinguishes them.
            var titlePageAgent = GetOrCreateItem(uiScheduleAgent, "scheduleAgents", "schedule Agents");

            var headerDeleteDialog =
                GetOrCreateItem(uiScheduleAgent, "headerConfirmDeleteScheduleAgent", "schedule Agents");

            // Deletion confirmation uses one shared header key and two content keys: one for
            // several agents (contentConfirmDeleteScheduleAgent) and one for a single agent
            // (contentConfirmDeleteSingleScheduleAgent).
            var labelDeleteDialog = GetOrCreateItem(uiScheduleAgent, "contentConfirmDeleteScheduleAgent",
                "schedule Agents");

            var labelDeleteDialogSingleAgent =
                GetOrCreateItem(uiScheduleAgent, "contentConfirmDeleteSingleScheduleAgent", "schedule Agents");

            // The underscore-prefixed locals here are ordinary method locals like the rest.
            var _testButton = GetOrCreateItem(uiScheduleAgent, "testButton", "schedule Agents");

            var _donwloadSettingsFile =
                GetOrCreateItem(uiScheduleAgent, "downloadSettingsFileButton", "schedule Agents");

            var titleNewScheduleAgent = GetOrCreateItem(uiScheduleAgent, "titleNewScheduleAgent", "schedule Agents");

            var labelAdress = GetOrCreateItem(uiScheduleAgent, "labelAdress", "schedule Agents");

            var labelState = GetOrCreateItem(uiScheduleAgent, "labelState", "schedule Agents");

            // The local labelPort holds the item created with key "labelForPort".
            var labelPort = GetOrCreateItem(uiScheduleAgent, "labelForPort", "schedule Agents");

            // Delete outcomes get separate keys: single-agent success, a delete error,
            // multiple-agent success and error, and a warning for when nothing is selected.
            var successDeleteSingleAgent =
                GetOrCreateItem(uiScheduleAgent, "deleteSingleSuccessMessage", "schedule Agents");

            var errorDeleteAgent = GetOrCreateItem(uiScheduleAgent, "deleteErrorMessage", "schedule Agents");

            var successDeleteMultipleAgents =
                GetOrCreateItem(uiScheduleAgent, "deleteMultipleScheduleAgentSuccessMessage", "schedule Agents");

            var errorDeleteMultipleAgents =
                GetOrCreateItem(uiScheduleAgent, "deleteMultipleScheduleAgentErrorMessage", "schedule Agents");

            var noSelectedAgentsToDelete =
                GetOrCreateItem(uiScheduleAgent, "noSelectedScheduleAgentsToDelete", "schedule Agents");

            // The local successSaveNewContracting holds the item created with key
            // "addScheduleAgentSuccessMessage". The label calls below refer to the local.
            var successSaveNewContracting =
                GetOrCreateItem(uiScheduleAgent, "addScheduleAgentSuccessMessage", "schedule Agents");

            var sucessUpdateScheduleAgent =
                GetOrCreateItem(uiScheduleAgent, "updateScheduleAgentSuccessMessage", "schedule Agents");
            var alreadyExistScheduleAgent =
                GetOrCreateItem(uiScheduleAgent, "alreadyExistsScheduleAgentMessage", "schedule Agents");

            var errorSaveScheduleAgent =
                GetOrCreateItem(uiScheduleAgent, "errorSaveScheduleAgentMessage", "schedule Agents");

            // downAgentMessage and runningAgentMessage hold the two agent state texts, out of
            // service and operational.
            var downAgent = GetOrCreateItem(uiScheduleAgent, "downAgentMessage", "schedule Agents");

            var running = GetOrCreateItem(uiScheduleAgent, "runningAgentMessage", "schedule Agents");

            // Per its labels, this item covers the case where the website domain name, needed to
            // generate the agent certificate, is missing.
            var domainNameNotSpecified = GetOrCreateItem(uiScheduleAgent, "domainNameNotSpecified", "schedule agent");

            var scheduleAgentNotFound = GetOrCreateItem(uiScheduleAgent, "scheduleAgentNotFound", "schedule agent");

            var errorGenerateInstallationArchive = GetOrCreateItem(uiScheduleAgent, "errorGeneratingInstallationArchive",
                "schedule agent");

            // An agent that cannot be deleted because it is in use is covered by four items: a
            // message key, a pop-in header, pop-in content and advice to contact an administrator.
            var cantDeleteScheduleAgentIsUsed = GetOrCreateItem(uiScheduleAgent, "deleteScheduleAgentFailedMessage",
                "message for deletion failed cause schedule is used");

            var scheduleAgentUsedDeletionHeader = GetOrCreateItem(uiScheduleAgent, "headerPopInErrorDelete",
                "header of popin for error deletion");

            var scheduleAgentUsedDeletionContent = GetOrCreateItem(uiScheduleAgent, "scheduleAgentUsedDeletionPopInContent",
                "content for popin for schedule agent used deletion");

            var scheduleAgentUsedDeletionAdviceContactAdminContent = GetOrCreateItem(uiScheduleAgent, "scheduleAgentUsedDeletionContactAdminContent",
                "message to contact admin for popin for schedule agent used deletion");
            
            // Both count labels carry a {0} placeholder for a number. Formatting the English text
            // with 3 gives "3 schedule(s)", and with 1 gives "1 schedule(s)", because the (s)
            // suffix is fixed text and not chosen by the count.
            var scheduleCountLabel = GetOrCreateItem(uiScheduleAgent, "scheduleCountLabel",
                "schedule count label");
            
            var connectorCountLabel = GetOrCreateItem(uiScheduleAgent, "connectorCountLabel",
                "connector count label" );
        

            #endregion

            #region French

            // The French labels follow the same order in which the thirty items were created
            // above.
            GetOrCreateLabel(titlePageAgent, _french, "Agents de connectivités");

            GetOrCreateLabel(headerDeleteDialog, _french, "Confirmation de suppression");

            GetOrCreateLabel(labelDeleteDialog, _french,
                "Êtes-vous sûr de vouloir supprimer le ou les agents de connectivités sélectionné(s) ?");

            GetOrCreateLabel(labelDeleteDialogSingleAgent, _french,
                "Êtes-vous sûr de vouloir supprimer cet agent de connectivité ?");

            GetOrCreateLabel(_testButton, _french, "Tester");

            GetOrCreateLabel(_donwloadSettingsFile, _french, "Télécharger l'archive d'installation");

            GetOrCreateLabel(titleNewScheduleAgent, _french, "Nouvel agent de connectivités");

            // The French field labels end in " :" with a space before the colon. The English ones
            // below end in ": " with a trailing space.
            GetOrCreateLabel(labelAdress, _french, "Adresse :");

            GetOrCreateLabel(labelState, _french, "État :");

            GetOrCreateLabel(labelPort, _french, "Port :");

            GetOrCreateLabel(successDeleteSingleAgent, _french,
                "Succès lors de la supression de l'agent de connectivité");

            GetOrCreateLabel(errorDeleteAgent, _french,
                "Erreur lors de la suppression de l'agent de connectivité");

            GetOrCreateLabel(successDeleteMultipleAgents, _french,
                "Succès lors de la suppression du ou des agents de connectivités sélectionné(s)");

            GetOrCreateLabel(errorDeleteMultipleAgents, _french,
                "Erreur lors de la suppression du ou des agents de connectivités sélectionné(s)");

            GetOrCreateLabel(noSelectedAgentsToDelete, _french, "Veuillez sélectionnez au moins un agent");

            GetOrCreateLabel(successSaveNewContracting, _french, "Agent de connectivité ajouté avec succès");

            GetOrCreateLabel(sucessUpdateScheduleAgent, _french, "Agent de connectivité mis à jour avec succès");

            GetOrCreateLabel(alreadyExistScheduleAgent, _french, "Cet agent de connectivité existe déjà");

            GetOrCreateLabel(errorSaveScheduleAgent, _french, "Erreur lors de l'enregistrement de l'agent de connectivité");

            GetOrCreateLabel(downAgent, _french, "L'agent de connectivité est hors-service");

            GetOrCreateLabel(running, _french, "L'agent de connectivité est opérationnel");

            GetOrCreateLabel(domainNameNotSpecified, _french, "Le nom du domaine du site web est nécessaire pour la génération du certificat de l'agent de connectivité");

            GetOrCreateLabel(scheduleAgentNotFound, _french, "Agent de connectivité introuvable en base de données");

            GetOrCreateLabel(errorGenerateInstallationArchive, _french, "Erreur lors de la génération de l'archive d'installation de l'agent, veuillez contacter votre administrateur");

            GetOrCreateLabel(cantDeleteScheduleAgentIsUsed, _french, "Les agents de connectivités sélectionnés ne peuvent pas être supprimés car ils sont utilisés");

            GetOrCreateLabel(scheduleAgentUsedDeletionHeader, _french, "Echec de la suppression");

            GetOrCreateLabel(scheduleAgentUsedDeletionContent, _french, "Un ou des agents sont encore utilisés");

            GetOrCreateLabel(scheduleAgentUsedDeletionAdviceContactAdminContent, _french, "Supprimez les éléments associés avant de supprimer ces agents ou contacter un administrateur.");

            GetOrCreateLabel(scheduleCountLabel, _french, "{0} planification(s)");

            GetOrCreateLabel(connectorCountLabel, _french, "{0} connecteur(s)");
            #endregion


            #region English

            // The English labels follow the same item order as the French block.
            GetOrCreateLabel(titlePageAgent, _english, "Connectivity agents");

            GetOrCreateLabel(headerDeleteDialog, _english, "Delete confirmation");

            GetOrCreateLabel(labelDeleteDialog, _english,
                "Are you sure you want to delete permanently the selected connectivity agent(s)");

            GetOrCreateLabel(labelDeleteDialogSingleAgent, _english,
                "Are you sure you want to delete permanently this connectivity agent");

            GetOrCreateLabel(_testButton, _english, "Test");

            GetOrCreateLabel(_donwloadSettingsFile, _english, "Download installation compressed file");

            GetOrCreateLabel(titleNewScheduleAgent, _english, "New connectivity agent");

            GetOrCreateLabel(labelAdress, _english, "Adress: ");

            GetOrCreateLabel(labelState, _english, "State: ");

            GetOrCreateLabel(labelPort, _english, "Port: ");

            GetOrCreateLabel(successDeleteSingleAgent, _english, "Success while deleting the connectivity agent");

            GetOrCreateLabel(errorDeleteAgent, _english, "Error while deleting the connectivity agent");

            GetOrCreateLabel(successDeleteMultipleAgents, _english,
                "Success while deleting the selected connectivity agent(s)");

            GetOrCreateLabel(errorDeleteMultipleAgents, _english,
                "Error while deleting the selected connectivity agent(s)");

            GetOrCreateLabel(errorDeleteMultipleAgents, _english,
                "Error while deleting the selected connectivity agent(s)");

            GetOrCreateLabel(noSelectedAgentsToDelete, _english, "Please select one or more connecivity agent to delete");

            GetOrCreateLabel(successSaveNewContracting, _english, "Connectivity agent added successfully");

            GetOrCreateLabel(sucessUpdateScheduleAgent, _english, "Connectivity agent updated successfully");

            GetOrCreateLabel(alreadyExistScheduleAgent, _english, "Connectivity agent already exists");

            GetOrCreateLabel(errorSaveScheduleAgent, _english, "Error while saving the connectivity agent");

            GetOrCreateLabel(downAgent, _english, "The connectivity agent is down");

            GetOrCreateLabel(running, _english, "The connectivity agent is operational");

            GetOrCreateLabel(domainNameNotSpecified, _english, "The domain name of the website is required for the generation of the connectivity agent certificate");

            GetOrCreateLabel(scheduleAgentNotFound, _english, "Connectivity agent not found in the database");

            GetOrCreateLabel(errorGenerateInstallationArchive, _english, "Error generating agent installation archive, please contact your administrator");
            
            GetOrCreateLabel(cantDeleteScheduleAgentIsUsed, _english, "The selected connectivity agents cannot be deleted because they are in use");

            GetOrCreateLabel(scheduleAgentUsedDeletionHeader, _english, "Echec de la suppression");

            GetOrCreateLabel(scheduleAgentUsedDeletionContent, _english, "One or more agents are still used");

            GetOrCreateLabel(scheduleAgentUsedDeletionAdviceContactAdminContent, _english, "Remove associated items before removing these agents or contact an administrator.");

            GetOrCreateLabel(scheduleCountLabel, _english, "{0} schedule(s)");

            GetOrCreateLabel(connectorCountLabel, _english, "{0} connector(s)");
            #endregion
        }

        /// <summary>
        /// Builds the success notifications for schedule actions: disable, enable, run, abort and
        /// priority change. It creates five items in the "ScheduleExecution" group, and every label
        /// ends in a {0} placeholder.
        /// </summary>
        private void UiScheduleExecutionNotifications()
        {
            #region UI Planification éxecution

            // The local is named UiErrorNotifications, but each item it holds has a success key.
            // Only the key "ScheduleExecution" and its description are passed to the call.
            var UiErrorNotifications = GetOrCreateGroup("ScheduleExecution", "ScheduleExecution", _keyedElementsType);

            var scheduleDisableSuccessText =
                GetOrCreateItem(UiErrorNotifications, "scheduleDisableSuccessMessage", "schedule disable success Message");
            var scheduleEnableSuccessText =
                GetOrCreateItem(UiErrorNotifications, "scheduleEnableSuccessMessage", "schedule enable success Message");
            var scheduleRunSuccessText =
                GetOrCreateItem(UiErrorNotifications, "scheduleRunSuccessMessage", "schedule run success Message");
            var scheduleAbortSuccessText =
                GetOrCreateItem(UiErrorNotifications, "scheduleAbortSuccessMessage", "schedule abort success Message");
            var schedulePrioritySuccessText =
                GetOrCreateItem(UiErrorNotifications, "schedulePrioritySuccessMessage", "schedule priority update success Message");
 

            #endregion

            #region French UI

            // {0} receives whatever text the caller formats in; for example, "Daily import" gives
            // "Les planifications suivantes ont bien été désactivées : Daily import". The priority
            // label is set before the abort label here and in the English block, the reverse of
            // creation order.
            GetOrCreateLabel(scheduleDisableSuccessText, _french,
                "Les planifications suivantes ont bien été désactivées : {0}");

            GetOrCreateLabel(scheduleEnableSuccessText, _french,
                "Les planifications suivantes ont bien été activées : {0}");

            GetOrCreateLabel(scheduleRunSuccessText, _french,
                "Les planifications suivantes ont bien été démarrées : {0}");

            GetOrCreateLabel(schedulePrioritySuccessText, _french,
                "La priorité a bien été changée pour les planifications : {0}");
            
            GetOrCreateLabel(scheduleAbortSuccessText, _french,
                "Les planifications suivantes ont bien été arrêtées : {0}");

            #endregion

            #region English UI

            // The English texts also place {0} at the end after a colon, so the same argument fits
            // both languages.
            GetOrCreateLabel(scheduleDisableSuccessText, _english,
                "The following schedules have been successfully disabled: {0}");

            GetOrCreateLabel(scheduleEnableSuccessText, _english,
                "The following schedules have been successfully enabled: {0}");

            GetOrCreateLabel(scheduleRunSuccessText, _english,
                "The following schedules have been successfully started: {0}");

            GetOrCreateLabel(schedulePrioritySuccessText, _english,
                "The priority has been successfully changed for schedules: {0}");

            GetOrCreateLabel(scheduleAbortSuccessText, _english,
                "The following schedules have been successfully aborted: {0}");

            #endregion
        }
        
        /// <summary>
        /// Builds custom texts for the Telerik Kendo components. It creates three items in the
        /// "CustomKendoTranslate" group: pager display, items per page, and a message for a value
        /// that must be a number.
        /// </summary>
        private void CustomKendoTranslate()
        {
            #region Custom Translate Components / Telerik
            var customKendoTranslate =
                GetOrCreateGroup("CustomKendoTranslate", "custom translate components telerik", _keyedElementsType);
            
            var pageDisplay = GetOrCreateItem(customKendoTranslate, "pageDisplay", "page display");
            
            // The local pageAvailable holds the item created with key "pageItemsPerPage".
            var pageAvailable = GetOrCreateItem(customKendoTranslate, "pageItemsPerPage", "page items per page");
            
            var validatorNumber = GetOrCreateItem(customKendoTranslate, "validatorNumber", "validator number");
            
            #endregion
            
            #region French
            // The pager text has three positional placeholders. Filled with 11, 20 and 57, the
            // English version reads "Items 11-20 out of 57". Keep all three indices, in this
            // order, in both languages.
            GetOrCreateLabel(pageDisplay, _french, "Éléments {0}-{1} sur {2}");
            
            GetOrCreateLabel(pageAvailable, _french, "Éléments par page");
            
            GetOrCreateLabel(validatorNumber, _french, "la valeur saisie doit être un nombre");
            #endregion
            
            #region English
            GetOrCreateLabel(pageDisplay, _english, "Items {0}-{1} out of {2}");
            
            GetOrCreateLabel(pageAvailable, _english, "Items per page");
            
            GetOrCreateLabel(validatorNumber, _english, "the value entered must be a number");
            
            #endregion
        }

        /// <summary>
        /// Builds the texts of the historical metadata instance view. It creates four items under a
        /// dotted group key: begin and end date filter labels, an empty-history message and a
        /// filter label.
        /// </summary>
        private void UIMetadataHistorical()
        {
            #region UI Metadata Historical
            var uiMetadataHistorical = GetOrCreateGroup("UI.Historical.MetadataInstance", "ui historical metadata instance", _keyedElementsType);

            // The locals and keys here use different wording: startDateFilterLabel holds
            // "dateFilterBeginLabel", and endDateFilterLabel holds "dateFilterEndLabel".
            var startDateFilterLabel = GetOrCreateItem(uiMetadataHistorical, "dateFilterBeginLabel", "date filter begin label");

            var endDateFilterLabel = GetOrCreateItem(uiMetadataHistorical, "dateFilterEndLabel", "date filter end label");
            
            // noItems uses the same string for key and description. Its labels read as the message
            // shown when there is no history.
            var noItems = GetOrCreateItem(uiMetadataHistorical, "noItems", "noItems");

            var filterLabel = GetOrCreateItem(uiMetadataHistorical, "filterLabel", "filter Label");
            
            #endregion

            #region French
            GetOrCreateLabel(startDateFilterLabel, _french, "Date de début");

            GetOrCreateLabel(endDateFilterLabel, _french, "Date de fin");
            
            GetOrCreateLabel(noItems, _french, "Aucun historique");

            GetOrCreateLabel(filterLabel, _french, "Filtre");
            
            #endregion
            
            #region English
            // The English labels close the method. Like every method in this file it returns
            // nothing, and the results of its GetOrCreateLabel calls are discarded.
            GetOrCreateLabel(startDateFilterLabel, _english, "Begin date");

            GetOrCreateLabel(endDateFilterLabel, _english, "End date");
            
            GetOrCreateLabel(noItems, _english, "No history");

            GetOrCreateLabel(filterLabel, _english, "Filter");

            #endregion
        }
    }

}
