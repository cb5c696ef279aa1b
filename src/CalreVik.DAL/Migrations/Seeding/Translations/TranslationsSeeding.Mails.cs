/*
 * Seeds translation data for the administration translation screens, several notification mails,
 * custom portal messages and test samples. Every method follows one path: GetOrCreateGroup returns
 * a group, GetOrCreateItem registers keys inside that group, and GetOrCreateLabel attaches one
 * text per item and language. Each call takes the value returned by the call before it, so within
 * a method a group has to exist before its items, and an item before its labels. All methods share
 * the inherited fields _french, _english, _keyedElementsType, _entityType and _domainsRepository.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using Microsoft.EntityFrameworkCore.Migrations;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    /// <summary>
    /// Seeding des traductions en fonction de l'ensemble d'entrée du builder
    /// </summary>
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        #region Translations for UI.Administration

        /// <summary>
        /// Registers three keys in a group shared by the translation export and import screens,
        /// then gives each key a French and an English text.
        /// </summary>
        private void UIAdministrationTranslationCommon()
        {
            // The group is created with the keyed-elements type, so its items are looked up by a
            // string key such as "FieldTranslationTypeUI" rather than by a numeric entity id.
            var translationGroup = GetOrCreateGroup(
                "UI.Administration.Translations.Common",
                "Translations common to translation export and translation import",
                this._keyedElementsType,
                true);

            // All three items carry the same "Non specified" description; only the key, the second
            // argument, tells them apart inside the group.
            var labelTranslationTypeChoice = GetOrCreateItem(translationGroup,
                "TranslationTypeChoice",
                "Non specified", true);

            var labelUITranslationType = GetOrCreateItem(translationGroup,
                "FieldTranslationTypeUI",
                "Non specified", true);

            var labelEntitiesTranslationType = GetOrCreateItem(translationGroup,
                "FieldTranslationTypeEntities",
                "Non specified", true);

            // French texts are attached before English ones; each call pairs an item returned
            // above with a language field, so the item variables must be created first.
            this.GetOrCreateLabel(labelTranslationTypeChoice, this._french,
                "Sélection du type de traduction");
            this.GetOrCreateLabel(labelEntitiesTranslationType, this._french,
                "Traductions d'entités");
            this.GetOrCreateLabel(labelUITranslationType, this._french,
                "Traductions d'interface");

            // English texts for the same three items; an item can end up with up to one label per
            // language from this method.
            this.GetOrCreateLabel(labelTranslationTypeChoice, this._english,
                "Selecting the type of translation");
            this.GetOrCreateLabel(labelEntitiesTranslationType, this._english,
                "Entity translations");
            this.GetOrCreateLabel(labelUITranslationType, this._english,
                "Interface translations");
        }

        #endregion

        #region Translations for Metadata tasks mails

        /// <summary>
        /// Builds the texts for the mail announcing an analysis report, plus labels for the report
        /// page: an "All" tab, titles and the refresh and access buttons.
        /// </summary>
        private void AnalysisReportMail()
        {
            // A separate group per mail lets the same key, such as "GreetingLabel", exist in
            // several mails with its own texts without clashing.
            var translationGroup = GetOrCreateGroup(
                "GenericAnalysisReportMailLabels",
                "generic analysis report mail label",
                this._keyedElementsType,
                true);

            // The key "GreetingLabel" is also registered in the task, deletion and account mail
            // groups; each call passes a different group object, so each registration belongs to
            // its own group.
            var greetingLabel = GetOrCreateItem(translationGroup,
                "GreetingLabel",
                "Greeting label", true);

            var resultAnalysisReportLabel = GetOrCreateItem(translationGroup,
                "resultAnalysisReportLabel",
                "Result of analysis report label",
                true);

            var analysisReportAvailability = GetOrCreateItem(translationGroup,
                "analysisReportAvailability",
                "Import start date label", true);

            var linkSentenceToAccessTheAnalysisReportResult =
                this.GetOrCreateItem(translationGroup,
                "linkSentenceToAccessTheAnalysisReportResult",
                    "Import end date label", true);

            var analysisReportAllResultTab = GetOrCreateItem(translationGroup,
                "searchAllResults",
                "All tab for the results of the analysis report", true);

            var analysisReport = GetOrCreateItem(translationGroup,
                "analysisReport",
                "Analysis report label",
                true);

            var preComputedAnalysisReport = GetOrCreateItem(translationGroup,
                "preComputedAnalysisReport",
                "Pre computed analysis report label", true);

            var refreshAnalysisReport = GetOrCreateItem(translationGroup,
                "refreshAnalysisReport",
                "Button label for refresh analysis report", true);

            var buttonAccess = GetOrCreateItem(translationGroup,
                "buttonAccess",
                "Button label for access to analysis report", true);

            // The greeting carries no trailing punctuation, so any comma or name is left to
            // whatever assembles the mail around it.
            this.GetOrCreateLabel(greetingLabel, this._french,
                "Bonjour");

            // The trailing space is stored with the text, so whatever is placed after it, such as
            // a metadata name, stays separated by one space.
            this.GetOrCreateLabel(resultAnalysisReportLabel, this._french,
                "Le résultat de rapport d'analyse pour la métadonnée ");

            // The seven-day period is fixed in the wording itself in both languages; changing the
            // retention duration elsewhere would not update these texts.
            this.GetOrCreateLabel(analysisReportAvailability,
                this._french,
                "est disponible pour le consulter pour une durée de 7 jours");

            this.GetOrCreateLabel(linkSentenceToAccessTheAnalysisReportResult,
                this._french,
                "Voici le lien pour accéder au rapport d'analyse ");

            this.GetOrCreateLabel(analysisReportAllResultTab,
                this._french,
                "Tous");

            this.GetOrCreateLabel(analysisReport,
                this._french,
                "Rapport d'analyse");

            // {0} is a .NET composite format placeholder; formatting it with a date string, for
            // example "12/03", gives "Rapport d'analyse du 12/03".
            this.GetOrCreateLabel(preComputedAnalysisReport,
                this._french,
                "Rapport d'analyse du {0}");

            this.GetOrCreateLabel(refreshAnalysisReport,
                this._french,
                "Rafraîchir");

            this.GetOrCreateLabel(buttonAccess,
                this._french,
                "Accéder");

            // English counterparts of the French texts above, attached to the same item variables.
            this.GetOrCreateLabel(greetingLabel, this._english,
                "Hello");

            this.GetOrCreateLabel(resultAnalysisReportLabel, this._english,
                "The result of the analysis report for the metadata ");

            this.GetOrCreateLabel(analysisReportAvailability,
                this._english,
                "is available to consult it for a period of 7 days ");

            this.GetOrCreateLabel(linkSentenceToAccessTheAnalysisReportResult,
                this._english,
                "Here is the link to acess the result in the web application");

            this.GetOrCreateLabel(analysisReportAllResultTab,
                this._english,
                "All");

            this.GetOrCreateLabel(analysisReport,
                this._english,
                "Analysis report");

            // Same single placeholder as the French text, so one argument serves both languages:
            // formatting with "12/03" yields "Analysis report of 12/03".
            this.GetOrCreateLabel(preComputedAnalysisReport,
                this._english,
                "Analysis report of {0}");

            this.GetOrCreateLabel(refreshAnalysisReport,
                this._english,
                "Refresh");

            this.GetOrCreateLabel(buttonAccess,
                this._english,
                "Access");
        }

        /// <summary>
        /// Seeds the mail sent when a metadata task is assigned, with one sentence for assignment
        /// to a role and one for assignment to the user.
        /// </summary>
        private void MetadataTaskAssignedToRoleMail()
        {
            var translationGroup = GetOrCreateGroup(
                "GenericMetadataTaskAssignedToRoleMailLabels",
                "generic task assiged to role mail labels",
                this._keyedElementsType,
                true);

            var greetingLabel = GetOrCreateItem(translationGroup,
                "GreetingLabel",
                "Greeting label", true);

            // The role and direct-user variants are two separate keys, so the sender picks one
            // sentence by choosing the key, not by formatting one text.
            var taskAssigned = GetOrCreateItem(translationGroup,
                "taskHasBeenAssignedToYourRole",
                "a task has ben assigned label", true);

            var taskAssignedToUser = GetOrCreateItem(translationGroup,
                "taskHasBeenAssignedToUser",
                "a task has ben assigned label directly to the user", true);

            this.GetOrCreateLabel(greetingLabel, this._french,
                "Bonjour");

            // The sentence ends with a colon and a space, so the metadata reference is expected to
            // follow directly on the same line.
            this.GetOrCreateLabel(taskAssigned,
                this._french,
                "Une tâche a été affectée à l'un de vos rôles pour la métadonnée suivante : ");

            this.GetOrCreateLabel(taskAssignedToUser,
                this._french,
                "Une tâche vous a été affectée pour la métadonnée suivante : ");

            this.GetOrCreateLabel(greetingLabel, this._english,
                "Hello");

            this.GetOrCreateLabel(taskAssigned,
                this._english,
                "A task has been assigned to one of your roles for the following metadata : ");
            this.GetOrCreateLabel(taskAssignedToUser,
                this._english,
                "A task has been assigned to you for the following metadata : ");
        }

        /// <summary>
        /// Seeds the mail sent when a task changes state; the sentence is split into fragments
        /// ("The task", "of the metadata", the message) so task and metadata names can be placed
        /// between them.
        /// </summary>
        private void MetadataTaskTransitionTriggeredMail()
        {
            var translationGroup = GetOrCreateGroup(
                "GenericMetadataTaskTransitionTriggeredMailLabels",
                "task transition state triggered mail labels",
                this._keyedElementsType,
                true);

            var greetingLabel = GetOrCreateItem(translationGroup,
                "GreetingLabel",
                "Greeting label", true);

            // The keys "theTaskLabel" and "ofTheMetadataLabel" are registered again in the
            // deleted-task group; because the group differs, each group keeps its own item.
            var theTaskLabel = GetOrCreateItem(translationGroup,
                "theTaskLabel",
                "task label word", true);

            var ofTheMetadataLabel = GetOrCreateItem(translationGroup,
                "ofTheMetadataLabel",
                "of the metadata sentence used in the task transition mail",
                true);

            var taskTransitionTriggeredMessage = GetOrCreateItem(translationGroup,
                "taskTransitionTriggeredMessageLabel",
                "a task has ben assigned label directly to the user", true);

            this.GetOrCreateLabel(greetingLabel, this._french,
                "Bonjour");

            // The trailing spaces on the French fragments separate each fragment from the value
            // inserted after it.
            this.GetOrCreateLabel(theTaskLabel, this._french,
                "La tâche ");
            this.GetOrCreateLabel(ofTheMetadataLabel, this._french,
                "de la métadonnée ");

            this.GetOrCreateLabel(taskTransitionTriggeredMessage,
                this._french,
                "a changé de son état à l'état ");

            this.GetOrCreateLabel(greetingLabel, this._english,
                "Hello");

            this.GetOrCreateLabel(theTaskLabel, this._english,
                "The task ");
            this.GetOrCreateLabel(ofTheMetadataLabel, this._english,
                "of the metadata");
            // The English fragments carry no trailing spaces, so spacing around inserted values in
            // English depends on how the pieces are joined.
            this.GetOrCreateLabel(taskTransitionTriggeredMessage,
                this._english,
                "has changed from its state to the state");
        }

        /// <summary>
        /// Seeds one group that holds the texts for both the account creation mail and the
        /// forgotten-password mail; which sentences are shown is decided by the keys the sender
        /// reads.
        /// </summary>
        private void AccountCreateOrForgetPasswordMail()
        {
            // Both mails share this single group, so one shared key such as "GreetingLabel" or
            // "ButtonLabel" serves both mails.
            var translationGroup = GetOrCreateGroup(
                "GenericAccountCreateOrForgetPasswordMailLabels",
                "account create or forget password mail labels",
                this._keyedElementsType,
                true);

            var greetingLabel = GetOrCreateItem(translationGroup,
                "GreetingLabel",
                "Greeting label", true);
            var buttonlabel = GetOrCreateItem(translationGroup,
                "ButtonLabel",
                "Button label", true);
            // Keys ending in 1, 2, 3 or 4 are independent items; the numbers carry no order
            // enforced here, only distinct keys.
            var AccountForgetPasswordLabel1 = GetOrCreateItem(translationGroup,
                "AccountForgetPasswordLabel1",
                "AccountForgetPasswordLabel1", true);
            var AccountForgetPasswordLabel2 = GetOrCreateItem(translationGroup,
                "AccountForgetPasswordLabel2",
                "AccountForgetPasswordLabel2", true);
            var AccountCreateLabel1 = GetOrCreateItem(translationGroup,
                "AccountCreateLabel1",
                "AccountCreateLabel1", true);
            var AccountCreateLabel2 = GetOrCreateItem(translationGroup,
                "AccountCreateLabel2",
                "AccountCreateLabel2", true);
            var accountCreateLabel3 = GetOrCreateItem(translationGroup,
                "AccountCreateLabel3",
                "AccountCreateLabel3", true);
            var accountCreateLabel4 = GetOrCreateItem(translationGroup,
                "AccountCreateLabel4",
                "AccountCreateLabel4", true);
            var loginLabel = GetOrCreateItem(translationGroup,
                "LoginLabel",
                "LoginLabel", true);
            var passwordLabel = GetOrCreateItem(translationGroup,
                "PasswordLabel",
                "PasswordLabel", true);
            // This warning text applies to both mails, since it sits in the shared group and names
            // no specific request.
            var warningOrigineDemande = GetOrCreateItem(translationGroup,
                "WarningOrigineDemandeLabel",
                "Warning about the origin of the request", true);
            // "buttonAccess" also exists in the analysis report group with the same texts; being
            // in a different group, it is a separate item that must be edited separately.
            var buttonAccess = GetOrCreateItem(translationGroup,
                "buttonAccess",
                "Button label for access to analysis report", true);

            this.GetOrCreateLabel(greetingLabel, this._french,
                "Bonjour");
            // French texts for every item registered above, in the same order the items were
            // created.
            this.GetOrCreateLabel(buttonlabel, this._french,
                "Réinitialiser");
            this.GetOrCreateLabel(AccountForgetPasswordLabel1,
                this._french,
                "Une demande de changement de mot de passe vient d'être effectuée pour votre compte CalreVik.");
            this.GetOrCreateLabel(AccountForgetPasswordLabel2,
                this._french,
                "Si vous êtes à l'origine de la demande, poursuivez celle-ci en cliquant sur le bouton réinitialiser");
            this.GetOrCreateLabel(AccountCreateLabel1,
                this._french,
                "Un compte CalreVik a été créé à votre intention par un administrateur CalreVik.");
            this.GetOrCreateLabel(AccountCreateLabel2,
                this._french,
                "Voici vos informations de connexion :");
            this.GetOrCreateLabel(accountCreateLabel3,
                this._french,
                "Voici vos informations de connexion à votre compte CalreVik dont vous avez demandé la création :");
            this.GetOrCreateLabel(accountCreateLabel4,
                this._french,
                "Veuillez noter qu'il est nécessaire qu'un administrateur active votre compte avant que vous ne puissiez vous connecter.");
            // Login and password labels end with ": " so the credential value can follow directly
            // on the same line.
            this.GetOrCreateLabel(loginLabel,
                this._french,
                "Identifiant : ");
            this.GetOrCreateLabel(passwordLabel,
                this._french,
                "Mot de passe : ");
            this.GetOrCreateLabel(warningOrigineDemande,
                this._french,
                "Si vous n'êtes pas à l'origine de la demande nous vous invitons à avertir un administrateur de la solution.");

            this.GetOrCreateLabel(buttonAccess,
                this._french,
                "Accéder");

            // English texts mirror the French block item for item; adding a key means adding a
            // label in both blocks for it to be shown in both languages.
            this.GetOrCreateLabel(greetingLabel, this._english,
                "Hello");
            this.GetOrCreateLabel(buttonlabel, this._english,
                "Reset");
            this.GetOrCreateLabel(AccountForgetPasswordLabel1,
                this._english,
                "A password change request has just been made for your CalreVik account.");
            this.GetOrCreateLabel(AccountForgetPasswordLabel2,
                this._english,
                "If you initiated the request, continue with it by clicking the reset button");
            this.GetOrCreateLabel(AccountCreateLabel1,
                this._english,
                "A CalreVik account has been created for you by a CalreVik administrator.");
            this.GetOrCreateLabel(AccountCreateLabel2,
                this._english,
                "Here are your login details:");
            this.GetOrCreateLabel(accountCreateLabel3,
                this._english,
                "Here is your login information for the CalreVik account you requested to be created:");
            this.GetOrCreateLabel(accountCreateLabel4,
                this._english,
                "Please note that an administrator needs to activate your account before you can log in.");
            this.GetOrCreateLabel(loginLabel,
                this._english,
                "Login: ");
            this.GetOrCreateLabel(passwordLabel,
                this._english,
                "Password: ");
            this.GetOrCreateLabel(warningOrigineDemande,
                this._english,
                "If you are not the originator of the request, we invite you to notify a solution administrator.");
            this.GetOrCreateLabel(buttonAccess,
                this._english,
                "Access");
        }

        /// <summary>
        /// Seeds the deleted-task mail with the same fragment pattern as the state-change mail:
        /// greeting, "The task", "of the metadata" and a closing message.
        /// </summary>
        private void MetadataTaskDeletedMail()
        {
            var translationGroup = GetOrCreateGroup(
                "GenericMetadataTaskDeletedMailLabels",
                "task deleted mail labels",
                this._keyedElementsType,
                true);

            var greetingLabel = GetOrCreateItem(translationGroup,
                "GreetingLabel",
                "Greeting label", true);

            // These fragment keys match those of the state-change group, so a mail builder can
            // read the same keys from either group.
            var theTaskLabel = GetOrCreateItem(translationGroup,
                "theTaskLabel",
                "task label word", true);

            var ofTheMetadataLabel = GetOrCreateItem(translationGroup,
                "ofTheMetadataLabel",
                "of the metadata sentence used in the task transition mail",
                true);

            var taskDeletedMessage = GetOrCreateItem(translationGroup,
                "taskDeletedMessageLabel",
                "a task has been deleted message label", true);

            this.GetOrCreateLabel(greetingLabel, this._french,
                "Bonjour");

            this.GetOrCreateLabel(theTaskLabel, this._french,
                "La tâche ");
            this.GetOrCreateLabel(ofTheMetadataLabel, this._french,
                "de la métadonnée ");

            // The closing fragment has no trailing space, so it is meant to end the sentence after
            // the inserted names.
            this.GetOrCreateLabel(taskDeletedMessage,
                this._french,
                "a été supprimée");

            this.GetOrCreateLabel(greetingLabel, this._english,
                "Hello");

            this.GetOrCreateLabel(theTaskLabel, this._english,
                "The task ");
            this.GetOrCreateLabel(ofTheMetadataLabel, this._english,
                "of the metadata");
            this.GetOrCreateLabel(taskDeletedMessage,
                this._english,
                "has been deleted");
        }

        #endregion
        #region Translations for custom portal
        /// <summary>
        /// Unlike the other seeding methods in this part, this one is public and can be invoked
        /// from outside the class.
        /// </summary>
        public void CustomPortal()
        {
            // Keyed group for messages shown after reordering metadata types in the custom portal.
            var translationGroup = GetOrCreateGroup("CustomPortal",
            "Custom portal messgaes and labels", this._keyedElementsType, true);
            // The fourth argument is left to its default here, unlike the calls above that pass
            // true explicitly.
            var SuccessDisplayOrder = GetOrCreateItem(translationGroup, 
                "portalDisplayOrderSuccessMessage", "Message label after success portal display reorder");
            var ErrorortalDisplayOrder = GetOrCreateItem(translationGroup, 
                "portalDisplayOrderErrorMessage", "Message label after success portal display reorder");
            // One success and one error message, each given a French and an English text.
            this.GetOrCreateLabel(SuccessDisplayOrder, this._french,
                "L'ordre des types de métadonnées dans le portail a été sauvegardé");
            this.GetOrCreateLabel(ErrorortalDisplayOrder, this._french,
                "Erreur lors de la mise en ordre des types de métadonnées du portail");

            this.GetOrCreateLabel(SuccessDisplayOrder, this._english,
                "Metadata type order in the portal successfully saved");
            this.GetOrCreateLabel(ErrorortalDisplayOrder, this._english,
                "Error while saving the order of the metadata types of the portal");
        }

        #endregion

        #region Translations for unit tests

        /// <summary>
        /// Generates some sample data to feed the translation test sample.
        ///
        /// - An item with English and French translations
        /// - An item with English translation only
        /// - An item with French translation only
        /// - An item with no translation
        /// </summary>
        private void GenerateTestData()
        {
            // Two keyed groups: one holding samples for the translation demo page, the other
            // holding items whose presence or absence of labels tests fallback cases.
            var translationGroup = this.GetOrCreateGroup("TranslationDemoSamples",
                "Non specified", this._keyedElementsType, true);
            var translationGroup2 = this.GetOrCreateGroup("UnitTestsSamples",
                "For unit tests", this._keyedElementsType, true);

            // The five script samples get only a French label below, with text in another script,
            // to check display of non-Latin characters.
            var arabic = this.GetOrCreateItem(translationGroup, "Arabic", "Phrase en arabe", true);
            var chinese = this.GetOrCreateItem(translationGroup, "Chinese", "Phrase en chinois", true);
            var hebrew = this.GetOrCreateItem(translationGroup, "Hebrew", "Phrase en hébreu", true);
            var japanese = this.GetOrCreateItem(translationGroup, "Japanese", "Phrase en japonais", true);
            var russian = this.GetOrCreateItem(translationGroup, "Russian", "Phrase en russe", true);

            var welcomeSample = this.GetOrCreateItem(translationGroup, "WelcomeSample", "Translation system demo page", true);

            // The \" escapes store literal double quotes, so the item tests that single and double
            // quotes survive storage and rendering.
            var SampleWithQuotes = this.GetOrCreateItem(translationGroup, "SampleWithQuotes", "A translation with 'quotes' and \"double quotes\" inside", true);

            // Labels below give this item both languages, while EnglishOnlyLabel gets only
            // English, to cover the one-language case.
            var EnglishAndFrenchLabel = this.GetOrCreateItem(translationGroup2, "EnglishAndFrenchLabel", "En anglais et en français", true);
            var EnglishOnlyLabel = this.GetOrCreateItem(translationGroup2, "EnglishOnlyLabel", "Label existing in english only", true);

            // No label is attached to ForUnitTests or to NotTranslatedItem further down, so both
            // exist as items without any text.
            var ForUnitTests = this.GetOrCreateItem(translationGroup2, "ForUnitTests", "En anglais et en français", true);

            var LabelEnFrancaisUniquement = this.GetOrCreateItem(translationGroup2, "LabelEnFrancaisUniquement", "Label existant en français uniquement", true);
            var NotTranslatedItem = this.GetOrCreateItem(translationGroup2, "NotTranslatedItem", "Item without any translation", true);

            // Only French labels for the script samples; looking them up in English finds no
            // English label.
            this.GetOrCreateLabel(arabic, this._french, "أنا جملة في شخصيات أجنبية");
            this.GetOrCreateLabel(chinese, this._french, "我是外國人的一句話");
            this.GetOrCreateLabel(hebrew, this._french, "אני משפט בדמויות זרות");
            this.GetOrCreateLabel(japanese, this._french, "私は外国人の文章である");
            this.GetOrCreateLabel(russian, this._french, "Я приговор в иностранных персонажах");

            this.GetOrCreateLabel(welcomeSample, this._french, "Bienvenue sur la page de démonstration du système de traduction");
            this.GetOrCreateLabel(welcomeSample, this._english, "Welcome on translation system demonstration page");

            // The same text is stored under both languages, so a lookup returns identical text
            // whichever language is asked.
            this.GetOrCreateLabel(SampleWithQuotes, this._english, "A translation with 'quotes' and \"double quotes\" inside");
            this.GetOrCreateLabel(SampleWithQuotes, this._french, "A translation with 'quotes' and \"double quotes\" inside");

            // LabelEnFrancaisUniquement receives only a French label, the counterpart of the
            // English-only item.
            this.GetOrCreateLabel(EnglishAndFrenchLabel, this._french, "EnglishAndFrenchLabel en français");
            this.GetOrCreateLabel(LabelEnFrancaisUniquement, this._french, "Label existant en français uniquement");

            this.GetOrCreateLabel(EnglishAndFrenchLabel, this._english, "EnglishAndFrenchLabel in english");
            this.GetOrCreateLabel(EnglishOnlyLabel, this._english, "Label existing in english only");

            // This group uses the entity type instead of the keyed type, so its items are
            // identified by numeric ids rather than string keys.
            var translationGroupInsensitiveDomain = this.GetOrCreateGroup("Entities.TestDomainInsensitive",
            "Test group for domain non sensitive", this._entityType, true);

            // The long overload registers items under ids 1 and 2 inside the entity group,
            // standing for entity rows rather than named keys.
            var InsensitiveDomainItem1 = this.GetOrCreateItem(translationGroupInsensitiveDomain, 1L, "Test item domain insensitive 1", true);
            var InsensitiveDomainItem2 = this.GetOrCreateItem(translationGroupInsensitiveDomain, 2L, "Test item domain insensitive 2", true);

            // Both ids receive French and English texts; the wording marks each language so a test
            // can see which one was returned.
            this.GetOrCreateLabel(InsensitiveDomainItem1, this._french, "Valeur français");
            this.GetOrCreateLabel(InsensitiveDomainItem2, this._french, "Valeur français (pas d'anglais)");

            this.GetOrCreateLabel(InsensitiveDomainItem1, this._english, "Valeur anglais");
            this.GetOrCreateLabel(InsensitiveDomainItem2, this._english, "Valeur anglais (pas de français)");

            // Looks up the first domain whose InternalName equals "Custom"; the result decides
            // whether domain labels are seeded.
            var customDomain = this._domainsRepository.GetFirst(d => d.InternalName == "Custom");
            // With no such domain, GetFirst returns null and the domain group, its item and labels
            // are all skipped.
            if (customDomain != null)
            {
                var translationGroupDomains = this.GetOrCreateGroup("Entities.Domains",
                    "Labels for domains", this._entityType, true);

                // The domain's own DomainId becomes the item id, so the label is tied to that
                // exact domain row.
                var DomainItem = this.GetOrCreateItem(translationGroupDomains, customDomain.DomainId, "Item for common domain", true);

                // The id is appended to the text: with DomainId 3 the labels read "Domaine de test
                // 3" and "Test domain 3".
                this.GetOrCreateLabel(DomainItem, this._french, "Domaine de test " + customDomain.DomainId);
                this.GetOrCreateLabel(DomainItem, this._english, "Test domain " + customDomain.DomainId);
            }
        }
        #endregion
    }
}
