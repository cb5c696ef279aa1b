/*
 * Fills the administration-area user-interface texts in French and English for six pages:
 * association definitions, metadata type ordering, portal customization, usage statistics, lists
 * of values and tags. Each method takes the same three-step path. It obtains a group record from a
 * group name, a description and _keyedElementsType. It then obtains one item per text key inside
 * that group. Finally it attaches a French and an English label to each item. The returned group
 * and item variables are the only link between the steps, so a group must be obtained before its
 * items and an item before its labels.
 */
namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Builds the UI.Administration.AssociationDefinitionAction group with 32 keys, each given
        /// one French and one English text, so the method makes 32 item calls and 64 label calls.
        /// With no access modifier, C# makes the method private, so it runs only when another
        /// member of TranslationsSeeding calls it.
        /// </summary>
        void UIAdministrationAssociationDefinitionAction()
        {
            // Every item below is obtained against this groupRecord, so the group name, its
            // description and _keyedElementsType apply to all 32 keys of this method.
            var groupRecord = GetOrCreateGroup("UI.Administration.AssociationDefinitionAction", "UI single association page detail in the administration area", _keyedElementsType);

            // The second argument is the key and the third a description. In this method they are
            // the same string for most items; UIAdministrationMetadataTypesOrderList shows the
            // form where the description is free text.
            var newAssociation = GetOrCreateItem(groupRecord, "newAssociation", "newAssociation");
            var nameAssociation = GetOrCreateItem(groupRecord, "nameAssociation", "nameAssociation");
            var descriptionAssociation = GetOrCreateItem(groupRecord, "descriptionAssociation", "descriptionAssociation");
            var messageAddAssoDefSuccess = GetOrCreateItem(groupRecord, "messageAddAssoDefSuccess", "messageAddAssoDefSuccess");
            var messageUpdateAssoDefSuccess = GetOrCreateItem(groupRecord, "messageUpdateAssoDefSuccess", "messageUpdateAssoDefSuccess");
            var messageErrorAssoDefSave = GetOrCreateItem(groupRecord, "messageErrorAssoDefSave", "messageErrorAssoDefSave");
            var headerDeleteDialog = GetOrCreateItem(groupRecord, "headerDeleteDialog", "headerDeleteDialog");
            var labelDeleteDialog = GetOrCreateItem(groupRecord, "labelDeleteDialog", "messageErrorAssoDefSave");
            var titleWindowAssociationElementDef = GetOrCreateItem(groupRecord, "titleWindowAssociationElementDef", "titleWindowAssociationElementDef");
            var dropDownListLinkTypesLabel = GetOrCreateItem(groupRecord, "dropDownListLinkTypesLabel", "dropDownListLinkTypesLabel");
            var dropDownListFirstMetadataTypeLabel = GetOrCreateItem(groupRecord, "dropDownListFirstMetadataTypeLabel", "dropDownListFirstMetadataTypeLabel");
            var dropDownListSecondMetadataTypeLabel = GetOrCreateItem(groupRecord, "dropDownListSecondMetadataTypeLabel", "dropDownListSecondMetadataTypeLabel");
            var validationMessageLinkTypeDropDownList = GetOrCreateItem(groupRecord, "validationMessageLinkTypeDropDownList", "validationMessageLinkTypeDropDownList");
            var validationMessageMetadataTypeDropDownList = GetOrCreateItem(groupRecord, "validationMessageMetadataTypeDropDownList", "validationMessageMetadataTypeDropDownList");
            var validationMessageMandatoryField = GetOrCreateItem(groupRecord, "validationMessageMandatoryField", "validationMessageMandatoryField");
            // Delete and hide each get their own no-selection key, even though both receive
            // identical texts below, so either message can be reworded without touching the other.
            var noSelectedAssociationToDelete = GetOrCreateItem(groupRecord, "noSelectedAssociationToDelete", "noSelectedAssociationToDelete");
            var noSelectedAssociationToHide = GetOrCreateItem(groupRecord, "noSelectedAssociationToHide", "noSelectedAssociationToHide");
            var associationTypeTitle = GetOrCreateItem(groupRecord, "associationTypeTitle", "associationTypeTitle");
            var associationUnDeleteTooltipSuccessMessage = GetOrCreateItem(groupRecord, "associationUnDeleteTooltipSuccessMessage", "associationUnDeleteTooltipSuccessMessage");
            var associationRegroupInImpactAnalysisCheckboxLabel = GetOrCreateItem(groupRecord, "associationRegroupInImpactAnalysisCheckboxLabel", "associationRegroupInImpactAnalysisCheckboxLabel");
            var associationFieldDisplayIntoImpactAnalysisSwitchLabel = GetOrCreateItem(groupRecord, "associationFieldDisplayIntoImpactAnalysisSwitchLabel", "associationFieldDisplayIntoImpactAnalysisSwitchLabel");
            var deleteAssociationSuccessMessage = GetOrCreateItem(groupRecord, "deleteAssociationSuccessMessage", "deleteAssociationSuccessMessage");
            var undeletableAssociationErrorMessage = GetOrCreateItem(groupRecord, "undeletableAssociationErrorMessage", "undeletableAssociationErrorMessage");
            var deleteAssociationErrorMessage = GetOrCreateItem(groupRecord, "deleteAssociationErrorMessage", "deleteAssociationErrorMessage");
            var deleteMultipleAssociationsSuccessMessage = GetOrCreateItem(groupRecord, "deleteMultipleAssociationsSuccessMessage", "deleteMultipleAssociationsSuccessMessage");
            var deletesMultipleAssociationsErrorMessage = GetOrCreateItem(groupRecord, "deletesMultipleAssociationsErrorMessage", "deletesMultipleAssociationsErrorMessage");
            var hideMultipleAssociationsErrorMessage = GetOrCreateItem(groupRecord, "hideMultipleAssociationsErrorMessage", "hideMultipleAssociationsErrorMessage");
            var hideMultipleAssociationsSuccessMessage = GetOrCreateItem(groupRecord, "hideMultipleAssociationsSuccessMessage", "hideMultipleAssociationsSuccessMessage");
            var hideAssociationErrorMessage = GetOrCreateItem(groupRecord, "hideAssociationErrorMessage", "hideAssociationErrorMessage");
            var hideAssociationSuccessMessage = GetOrCreateItem(groupRecord, "hideAssociationSuccessMessage", "hideAssociationSuccessMessage");
            // The two un-delete pop-in keys are declared last, but both language blocks label them
            // before associationTypeTitle. Each label call names its item variable, so pairing is
            // by variable, not by position.
            var unDeleteAssociationPopInMessage = GetOrCreateItem(groupRecord, "unDeleteAssociationPopInMessage", "unDeleteAssociationPopInMessage");
            var unDeleteAssociationPopInTitle = GetOrCreateItem(groupRecord, "unDeleteAssociationPopInTitle", "unDeleteAssociationPopInTitle");

            // French block. There is one call per item variable, each passing _french and the
            // text. Adding a key takes a GetOrCreateItem call above plus one label call in this
            // block and one in the English block; otherwise that language gets no text for the key
            // from this method.
            GetOrCreateLabel(newAssociation, _french, "Nouvelle association");
            GetOrCreateLabel(nameAssociation, _french, "Nom association");
            GetOrCreateLabel(descriptionAssociation, _french, "Description association");
            GetOrCreateLabel(messageAddAssoDefSuccess, _french, "Association ajoutée");
            GetOrCreateLabel(messageUpdateAssoDefSuccess, _french, "Association mise à jour");
            GetOrCreateLabel(messageErrorAssoDefSave, _french, "Erreur lors de la sauvegarde de l'association");
            GetOrCreateLabel(headerDeleteDialog, _french, "Confirmation de suppression d'une association");
            GetOrCreateLabel(labelDeleteDialog, _french, "Êtes-vous sûr de vouloir supprimer cette association ?");
            GetOrCreateLabel(titleWindowAssociationElementDef, _french, "Association de métadonnées");
            GetOrCreateLabel(dropDownListLinkTypesLabel, _french, "Veuillez choisir un type d'association");
            GetOrCreateLabel(dropDownListFirstMetadataTypeLabel, _french, "Veuillez choisir un type de métadonnée");
            GetOrCreateLabel(dropDownListSecondMetadataTypeLabel, _french, "Veuillez choisir un autre type de métadonnée");
            GetOrCreateLabel(validationMessageLinkTypeDropDownList, _french, "Le choix du type d'association est requis");
            GetOrCreateLabel(validationMessageMetadataTypeDropDownList, _french, "Veuillez sélectionner un type de métadonnée dans la liste");
            GetOrCreateLabel(validationMessageMandatoryField, _french, "Ce champ est requis");
            // This text is identical to the one for noSelectedAssociationToHide on the next line;
            // the keys stay separate.
            GetOrCreateLabel(noSelectedAssociationToDelete, _french, "Aucune association n'est sélectionnée");
            GetOrCreateLabel(noSelectedAssociationToHide, _french, "Aucune association n'est sélectionnée");
            // The pop-in message and title form a pair: the title names the situation and the
            // message asks whether to overwrite the existing association.
            GetOrCreateLabel(unDeleteAssociationPopInMessage, _french, "Une association avec les mêmes types de métadonnée existe déjà, souhaitez-vous l'écraser ?");
            GetOrCreateLabel(unDeleteAssociationPopInTitle, _french, "Association déjà existante");
            GetOrCreateLabel(associationTypeTitle, _french, "Type d'association");
            GetOrCreateLabel(associationUnDeleteTooltipSuccessMessage, _french, "Une association supprimée avec les mêmes types de données a été détectée, celle ci a été restaurée");
            GetOrCreateLabel(associationRegroupInImpactAnalysisCheckboxLabel, _french, "Regrouper dans l'analyse d'impact");
            GetOrCreateLabel(associationFieldDisplayIntoImpactAnalysisSwitchLabel, _french, "Afficher le champ dans l'analyse d'impact");
            // The trailing colon and space belong to the stored text and are kept exactly as
            // written. The same holds for the other success and non-deletable texts that end this
            // way.
            GetOrCreateLabel(deleteAssociationSuccessMessage, _french, "Cette association a bien été supprimée : ");
            GetOrCreateLabel(undeletableAssociationErrorMessage, _french, "Les associations suivantes ne peuvent pas être supprimées : ");
            GetOrCreateLabel(deleteAssociationErrorMessage, _french, "Erreur lors de la suppression de l'association");
            GetOrCreateLabel(deleteMultipleAssociationsSuccessMessage, _french, "Les associations suivantes ont bien été supprimées : ");
            GetOrCreateLabel(deletesMultipleAssociationsErrorMessage, _french, "Erreur lors de la suppression des associations sélectionnées");
            GetOrCreateLabel(hideMultipleAssociationsErrorMessage, _french, "Erreur lors du masquage des associations sélectionnées");
            GetOrCreateLabel(hideMultipleAssociationsSuccessMessage, _french, "Les associations suivantes ont bien été masquées : ");
            GetOrCreateLabel(hideAssociationErrorMessage, _french, "Erreur lors du masquage de l'association");
            GetOrCreateLabel(hideAssociationSuccessMessage, _french, "Cette association a bien été masquée : ");

            // English block, giving the same 32 item variables their English texts. It follows the
            // same order as the French block, including the early placement of the un-delete
            // pop-in pair.
            GetOrCreateLabel(newAssociation, _english, "New association");
            GetOrCreateLabel(nameAssociation, _english, "Association name");
            GetOrCreateLabel(descriptionAssociation, _english, "Association description");
            GetOrCreateLabel(messageAddAssoDefSuccess, _english, "Association added successfully");
            GetOrCreateLabel(messageUpdateAssoDefSuccess, _english, "Association updated");
            GetOrCreateLabel(messageErrorAssoDefSave, _english, "Error while saving the association");
            GetOrCreateLabel(headerDeleteDialog, _english, "Confirmation of deletion of an association");
            GetOrCreateLabel(labelDeleteDialog, _english, "Are you sure you want to delete this association?");
            GetOrCreateLabel(titleWindowAssociationElementDef, _english, "Metadata Association");
            GetOrCreateLabel(dropDownListLinkTypesLabel, _english, "Please choose a type of association");
            GetOrCreateLabel(dropDownListFirstMetadataTypeLabel, _english, "Please choose a type of metadata");
            GetOrCreateLabel(dropDownListSecondMetadataTypeLabel, _english, "Please choose another type of metadata");
            GetOrCreateLabel(validationMessageLinkTypeDropDownList, _english, "The choice of the type of association is required");
            GetOrCreateLabel(validationMessageMetadataTypeDropDownList, _english, "Please select a type of metadata from the list");
            GetOrCreateLabel(validationMessageMandatoryField, _english, "This field is required");
            GetOrCreateLabel(noSelectedAssociationToDelete, _english, "No association is selected");
            GetOrCreateLabel(noSelectedAssociationToHide, _english, "No association is selected");
            // The English message and title mirror the French pop-in pair; both languages must be
            // changed together to keep the meaning aligned.
            GetOrCreateLabel(unDeleteAssociationPopInMessage, _english, "An association with the same metadata types already exists, would you like to overwrite it?");
            GetOrCreateLabel(unDeleteAssociationPopInTitle, _english, "Association already existing");
            GetOrCreateLabel(associationTypeTitle, _english, "Association type");
            GetOrCreateLabel(associationUnDeleteTooltipSuccessMessage, _english, "A deleted association with the same metadata types has been detected, this one has been restored");
            GetOrCreateLabel(associationRegroupInImpactAnalysisCheckboxLabel, _english, "Regroup in impact analysis");
            GetOrCreateLabel(associationFieldDisplayIntoImpactAnalysisSwitchLabel, _english, "Display field in impact analysis");
            GetOrCreateLabel(deleteAssociationSuccessMessage, _english, "This association has been removed successfully: ");
            GetOrCreateLabel(undeletableAssociationErrorMessage, _english, "The deletion of these associations is not possible: ");
            GetOrCreateLabel(deleteAssociationErrorMessage, _english, "Error while trying to delete this association: ");
            GetOrCreateLabel(deleteMultipleAssociationsSuccessMessage, _english, "The following associations have been deleted: ");
            GetOrCreateLabel(deletesMultipleAssociationsErrorMessage, _english, "Error while trying to delete the selected associations");
            GetOrCreateLabel(hideMultipleAssociationsErrorMessage, _english, "Error while trying to hide the selected associations");
            GetOrCreateLabel(hideMultipleAssociationsSuccessMessage, _english, "The following associations have been hidden: ");
            GetOrCreateLabel(hideAssociationErrorMessage, _english, "Error while trying to hide this association: ");
            GetOrCreateLabel(hideAssociationSuccessMessage, _english, "This association has been hidden successfully: ");
        }
        /// <summary>
        /// Builds the UI.Administration.MetadataTypeOrderList group with four keys: page title,
        /// category drop-down title, and a success and an error message for saving the display
        /// order. Each key is labelled once in French and once in English. Like the method above,
        /// it has no access modifier and is private.
        /// </summary>
        void UIAdministrationMetadataTypesOrderList()
        {
            // The group string uses MetadataTypeOrderList with a singular Type, while the method
            // name uses the plural. The group is identified by the string, not by the method name.
            var groupRecord = GetOrCreateGroup("UI.Administration.MetadataTypeOrderList", "UI page in the administration area to order displaying of metadata types ", _keyedElementsType);

            // Here the description argument is readable text distinct from the key. Only the key,
            // titleMetadataTypeOrderList, is the name under which the text is filed.
            var titleMetadataTypeOrderList = GetOrCreateItem(groupRecord, "titleMetadataTypeOrderList", "The title of the page");
            var titleDropDownMetadataCategory = GetOrCreateItem(groupRecord, "titleDropDownMetadataCategory", "The title of the metadata category drop down list in grid toolbar loaded as template");
            var displayOrderSuccessMessage = GetOrCreateItem(groupRecord, "displayOrderSuccessMessage", "Message label after success display reorder");
            var displayOrderErrorMessage = GetOrCreateItem(groupRecord, "displayOrderErrorMessage", "Message label after success display reorder");

            // Four French texts, one per item variable declared above, in declaration order.
            GetOrCreateLabel(titleMetadataTypeOrderList, _french, "Ordonner l'affichage des types de métadonnées");
            GetOrCreateLabel(titleDropDownMetadataCategory, _french, "Afficher les types de métadonnées par catégorie : ");
            // The save-order success and error texts both refer to the advanced module, in French
            // and in English.
            GetOrCreateLabel(displayOrderSuccessMessage, _french, "L'ordre des types de métadonnées dans le module avancé a été sauvegardé");
            GetOrCreateLabel(displayOrderErrorMessage, _french, "Erreur lors de la mise en ordre des types de métadonnées dans le module avancé ");

            // Four English texts mirroring the French ones above, passed with _english.
            GetOrCreateLabel(titleMetadataTypeOrderList, _english, "Order the display of metadata types");
            GetOrCreateLabel(titleDropDownMetadataCategory, _english, "Show metadata types by category: ");
            GetOrCreateLabel(displayOrderSuccessMessage, _english, "Metadata type order in the advanced module successfully saved");
            GetOrCreateLabel(displayOrderErrorMessage, _english, "Error while saving the order of the metadata types of the advanced module");
        }

        /// <summary>
        /// Builds the UI.Administration.CustomPortal group with a single key, the page title,
        /// labelled once in each language. Like the other methods without a modifier, it is
        /// private.
        /// </summary>
        void UIAdministrationCustomPortal()
        {
            // One group and one item give this page its single translatable string.
            var groupRecord = GetOrCreateGroup("UI.Administration.CustomPortal", "UI page in the administration area to customize the portal ", _keyedElementsType);

            var titleCustomPortalPage = GetOrCreateItem(groupRecord, "titleCustomPortalPage", "The title of the page");

            // The French and English labels attach to the same item variable. Each language is one
            // GetOrCreateLabel call on titleCustomPortalPage.
            GetOrCreateLabel(titleCustomPortalPage, _french, "Personnalisation du portail");
            GetOrCreateLabel(titleCustomPortalPage, _english, "Portal personalization");
        }

        /// <summary>
        /// Builds the UI.Administration.UsageStatistics group with 18 keys, each with a French and
        /// an English text. The keys cover the page title, three graph titles (users, duration,
        /// sessions) and nine graph tooltips. They also cover the periodicity and user-filter
        /// captions, the all-users entry, and two captions for showing API and extension values.
        /// </summary>
        void UIAdministrationUsageStatistics()
        {
            var groupRecord = GetOrCreateGroup("UI.Administration.UsageStatistics", "UI page in the administration area to usage statistics ", _keyedElementsType);

            // The three graph titles (users, duration, sessions) each have a matching set of
            // tooltips below.
            var titlePage = GetOrCreateItem(groupRecord, "titlePage", "The title of the page");
            var titleGraphUser = GetOrCreateItem(groupRecord, "titleGraphUser", "The title of the graph for users connexion");
            var titleGraphDuration = GetOrCreateItem(groupRecord, "titleGraphDuration", "The title of the graph for duration");
            var titleGraphSession = GetOrCreateItem(groupRecord, "titleGraphSession", "The title of the graph for session");
            // The tooltips come in threes for each graph: a base key, an Api key and an Extension
            // key, giving nine tooltip keys for the users, duration and session graphs.
            var tooltipGraphUser = GetOrCreateItem(groupRecord, "tooltipGraphUser", "The tooltip of the graph for user");
            var tooltipGraphUserApi = GetOrCreateItem(groupRecord, "tooltipGraphUserApi", "The tooltip of the graph for api");
            var tooltipGraphUserExtension = GetOrCreateItem(groupRecord, "tooltipGraphUserExtension", "The tooltip of the graph for extension");
            var tooltipGraphDuration = GetOrCreateItem(groupRecord, "tooltipGraphDuration", "The tooltip of the graph for duration");
            var tooltipGraphDurationApi = GetOrCreateItem(groupRecord, "tooltipGraphDurationApi", "The tooltip of the graph for duration for api");
            var tooltipGraphDurationExtension = GetOrCreateItem(groupRecord, "tooltipGraphDurationExtension", "The tooltip of the graph for duration for extension");
            var tooltipGraphSession = GetOrCreateItem(groupRecord, "tooltipGraphSession", "The tooltip of the graph for session");
            var tooltipGraphSessionApi = GetOrCreateItem(groupRecord, "tooltipGraphSessionApi", "The tooltip of the graph for api session");
            var tooltipGraphSessionExtension = GetOrCreateItem(groupRecord, "tooltipGraphSessionExtension", "The tooltip of the graph for extension session");
            // From here to the end of the declarations, the description argument repeats the key
            // instead of being free text.
            var displayModeLabel = GetOrCreateItem(groupRecord, "displayModeLabel", "displayModeLabel");
            var usersSelectionLabel = GetOrCreateItem(groupRecord, "usersSelectionLabel", "usersSelectionLabel");
            var allUsersItemLabel = GetOrCreateItem(groupRecord, "allUsersItemLabel", "allUsersItemLabel");
            // The two cb keys hold the captions whose texts below offer to show API and extension
            // usage statistics.
            var cbShowApiValues = GetOrCreateItem(groupRecord, "cbShowApiValues", "cbShowApiValues");
            var cbShowExtensionValues = GetOrCreateItem(groupRecord, "cbShowExtensionValues", "cbShowExtensionValues");
            

            // French block, with 18 calls. The tooltip calls are grouped by variant (three base,
            // then three API, then three extension) rather than by graph as the declarations are.
            // Pairing comes from the item variable, not from position.
            GetOrCreateLabel(titlePage, _french, "Statistiques d'utilisation");
            GetOrCreateLabel(titleGraphUser, _french, "Nombre d’utilisateurs uniques :");
            GetOrCreateLabel(titleGraphDuration, _french, "Temps de connexion global :");
            GetOrCreateLabel(titleGraphSession, _french, "Nombre de sessions :");
            GetOrCreateLabel(tooltipGraphUser, _french, "Nombre d’utilisateur");
            GetOrCreateLabel(tooltipGraphDuration, _french, "Temps de connexion");
            GetOrCreateLabel(tooltipGraphSession, _french, "Nombre de session");
            GetOrCreateLabel(tooltipGraphUserApi, _french, "Nombre d’utilisateur par API");
            GetOrCreateLabel(tooltipGraphDurationApi, _french, "Temps de connexion API");
            GetOrCreateLabel(tooltipGraphSessionApi, _french, "Nombre de session API");
            GetOrCreateLabel(tooltipGraphUserExtension, _french, "Nombre d’utilisateur par extension");
            GetOrCreateLabel(tooltipGraphDurationExtension, _french, "Temps de connexion par extension");
            GetOrCreateLabel(tooltipGraphSessionExtension, _french, "Nombre de session par extension");
            GetOrCreateLabel(displayModeLabel, _french, "Périodicité :");
            GetOrCreateLabel(usersSelectionLabel, _french, "Utilisateurs :");
            // allUsersItemLabel holds the entry that stands for every user in the user selection;
            // its text is parenthesized in both languages.
            GetOrCreateLabel(allUsersItemLabel, _french, "(Tous)");
            GetOrCreateLabel(cbShowApiValues, _french, "Afficher les statistiques d'utilisation de l'API");
            GetOrCreateLabel(cbShowExtensionValues, _french, "Afficher les statistiques d'utilisation de l'extension");
            
            // English block, also 18 calls in the same order as the French block, each passing
            // _english.
            GetOrCreateLabel(titlePage, _english, "Usage statistics");
            GetOrCreateLabel(titleGraphUser, _english, "Number of unique users :");
            GetOrCreateLabel(titleGraphDuration, _english, "Overall connection time :");
            GetOrCreateLabel(titleGraphSession, _english, "Number of sessions :");
            GetOrCreateLabel(tooltipGraphUser, _english, "Number of users");
            GetOrCreateLabel(tooltipGraphDuration, _english, "Connection time");
            GetOrCreateLabel(tooltipGraphSession, _english, "Number of sessions");
            GetOrCreateLabel(tooltipGraphUserApi, _english, "Number of users for API");
            GetOrCreateLabel(tooltipGraphDurationApi, _english, "API Connection time");
            GetOrCreateLabel(tooltipGraphSessionApi, _english, "Number of API sessions");
            GetOrCreateLabel(tooltipGraphUserExtension, _english, "Number of users for extension");
            GetOrCreateLabel(tooltipGraphDurationExtension, _english, "Extension Connection time");
            GetOrCreateLabel(tooltipGraphSessionExtension, _english, "Number of extension sessions");
            GetOrCreateLabel(displayModeLabel, _english, "Periodicity :");
            GetOrCreateLabel(usersSelectionLabel, _english, "Users :");
            GetOrCreateLabel(allUsersItemLabel, _english, "(All)");
            GetOrCreateLabel(cbShowApiValues, _english, "View API usage statistics");
            GetOrCreateLabel(cbShowExtensionValues, _english, "View extension usage statistics");
        }
        
        /// <summary>
        /// Builds the UI.Administration.ListsOfValuesList group with five keys, each labelled in
        /// French and English. The explicit private modifier gives the same access the earlier
        /// methods get by omitting one.
        /// </summary>
        private void UIAdministrationListsOfValuesList()
        {
            var groupRecord = GetOrCreateGroup("UI.Administration.ListsOfValuesList", "UI page in the administration area to display all lists of values", _keyedElementsType);

            // Only this key has a free-text description; the other four pass their key again as
            // the description.
            var deleteListsOfValuesMessageDialog = GetOrCreateItem(groupRecord, "deleteListsOfValuesMessageDialog", "The title of the confirmation dialog when deleting from the grid");
            var noSelectedValueListToDelete = GetOrCreateItem(groupRecord, "noSelectedValueListToDelete", "noSelectedValueListToDelete");
            var deleteValueListsSuccessMessage = GetOrCreateItem(groupRecord, "deleteValueListsSuccessMessage", "deleteValueListsSuccessMessage");
            var deleteValueListsNonDeletableMessage = GetOrCreateItem(groupRecord, "deleteValueListsNonDeletableMessage", "deleteValueListsNonDeletableMessage");
            // metadataTypeOrAssociationDefinition holds a caption naming either a type or an
            // association definition, per its texts below.
            var metadataTypeOrAssociationDefinition = GetOrCreateItem(groupRecord, "metadataTypeOrAssociationDefinition", "metadataTypeOrAssociationDefinition");

            // French texts for the five keys, in declaration order. They cover the delete
            // confirmation question, the no-selection warning, the success prefix, the refusal for
            // value lists linked to a field, and the type-or-definition caption.
            GetOrCreateLabel(deleteListsOfValuesMessageDialog, _french, "Voulez-vous vraiment supprimer la ou les liste(s) de valeurs sélectionnées ?");
            GetOrCreateLabel(noSelectedValueListToDelete, _french, "Aucune liste de valeurs n'est sélectionnée, veuillez en sélectionner au moins une et confirmer");
            GetOrCreateLabel(deleteValueListsSuccessMessage, _french, "Les listes de valeurs suivantes ont bien été supprimées : ");
            // This text states the rule that a value list linked to a field cannot be deleted. The
            // rule itself is not applied in this method; only its message is stored.
            GetOrCreateLabel(deleteValueListsNonDeletableMessage, _french, "Il n'est pas possible de supprimer une liste de valeur liée à un champ");
            GetOrCreateLabel(metadataTypeOrAssociationDefinition, _french, "Type ou Définition d'association");

            // English texts for the same five keys, passed with _english in the same order as the
            // French block.
            GetOrCreateLabel(deleteListsOfValuesMessageDialog, _english, "Are you sure you want to delete the selected list(s) of values?");
            GetOrCreateLabel(noSelectedValueListToDelete, _english, "No value list has been selected, please select one or more list of values");
            GetOrCreateLabel(deleteValueListsSuccessMessage, _english, "The following list(s) of value(s) have been successfully deleted");
            GetOrCreateLabel(deleteValueListsNonDeletableMessage, _english, "It is not allowed to delete a value list related to fields");
            GetOrCreateLabel(metadataTypeOrAssociationDefinition, _english, "Type or association definition");
        }

        /// <summary>
        /// Builds the UI.Administration.TagsList group with 23 keys, each labelled in French and
        /// English. The keys cover grid column headers, confirmation dialogs for hiding a tag and
        /// for detaching it from metadata, add, update and error notifications, the
        /// restricted-access notice, the detach flow, and the tag name size limit.
        /// </summary>
        private void UIAdministrationTags()
        {
            var groupRecord = GetOrCreateGroup("UI.Administration.TagsList", "UI page in the administration area to display all tags", _keyedElementsType);

            // The header keys name grid columns, per their descriptions: icon, attached-metadata
            // count and color here, then priority, and later main label and metadata type.
            var headerIcon = GetOrCreateItem(groupRecord, "headerIcon", "The name of the column header for the icons");
            var headerAttachedMetadata = GetOrCreateItem(groupRecord, "headerAttachedMetadata", "The name of the column header for the number of attached metadata");
            var headerColor = GetOrCreateItem(groupRecord, "headerColor", "The name of the column header for the tag color");
            var headerPriority = GetOrCreateItem(groupRecord, "headerPriority", "The name of the column header for the tag priority");
            // There are two confirmation dialogs, each with a header key and a message key: the
            // first pair is for hiding a tag, the second for detaching it from metadata.
            var headerConfirmationHide = GetOrCreateItem(groupRecord, "headerConfirmationHide", "Title of the change confirmation popin");
            var messageConfirmationHide = GetOrCreateItem(groupRecord, "messageConfirmationHide", "Change confirmation message");
            var headerConfirmationDelete = GetOrCreateItem(groupRecord, "headerConfirmationDelete", "Title of the delete confirmation popin");
            var messageConfirmationDelete = GetOrCreateItem(groupRecord, "messageConfirmationDelete", "Delete confirmation message");
            var tagsLabel = GetOrCreateItem(groupRecord, "tagsLabel", "Tags title");
            // This notification is for an action requested with no tag selected; its texts below
            // say no tag has been selected.
            var noTagSelectedNotification = GetOrCreateItem(groupRecord, "noTagSelectedNotification", "Notification message when no tag is selected to perform an action");
            var messageAddTagSuccess = GetOrCreateItem(groupRecord, "messageAddTagSuccess", "Notification message for adding a tag");
            var messageUpdateTagSuccess = GetOrCreateItem(groupRecord, "messageUpdateTagSuccess", "messageUpdateFieldDomainPropertySuccess");
            var messageAddOrUpdateTagError = GetOrCreateItem(groupRecord, "messageAddOrUpdateTagError", "Notification message for the error of the creation or update of a tag");
            var headerMainLabel = GetOrCreateItem(groupRecord, "headerMainLabel", "The name of the column header for the metadata main label");
            var headerMetadataType = GetOrCreateItem(groupRecord, "headerMetadataType", "The name of the column header for the metadata type");
            // restrictedAccess holds the notice that the user lacks rights to some of a tag's
            // metadata, per its description and texts.
            var restrictedAccess = GetOrCreateItem(groupRecord, "restrictedAccess", "Notification message when the user does not have access rights for all the tag metadata");
            // deleteTagAssignmentsMessage, deleteTagAssignmentsError and
            // deleteTagAssignmentsSuccess form the detach flow: the question, then its failure and
            // success outcomes.
            var deleteTagAssignmentsMessage = GetOrCreateItem(groupRecord, "deleteTagAssignmentsMessage", "Notification message when deleting tag assignments");
            var deleteTagAssignmentsError = GetOrCreateItem(groupRecord, "deleteTagAssignmentsError", "Notification message on deleting tag assignments error");
            var deleteTagAssignmentsSuccess = GetOrCreateItem(groupRecord, "deleteTagAssignmentsSuccess", "Notification message on deleting tag assignments success");
            // The 20-character limit appears only as text in the tooltip and error labels below,
            // and nothing in this method enforces it. Changing the limit means editing both texts
            // in both languages so they keep matching.
            var tagLabelLimitSizeTooltip = GetOrCreateItem(groupRecord, "tagLabelLimitSizeTooltip", "Tooltip on the maximum size of a tag");
            var nameLabel = GetOrCreateItem(groupRecord, "nameLabel", "the name of the label of the tag");
            var tagLabelLimitSizeErrorMessage = GetOrCreateItem(groupRecord, "tagLabelLimitSizeErrorMessage", "Error message when the maximum tag label size is exceeded");
            // deleteAssignmentsButton captions the button that detaches a tag; its texts are
            // Détacher and Unassign.
            var deleteAssignmentsButton = GetOrCreateItem(groupRecord, "deleteAssignmentsButton", "Label of the tag deallocation button");

            // French block, with 23 calls in the same order as the item declarations, each passing
            // _french.
            GetOrCreateLabel(headerIcon, _french, "Icône");
            GetOrCreateLabel(headerAttachedMetadata, _french, "Nombre de métadonnées");
            GetOrCreateLabel(headerColor, _french, "Couleur");
            GetOrCreateLabel(headerPriority, _french, "Priorité");
            GetOrCreateLabel(headerConfirmationHide, _french, "Confirmation de modification");
            GetOrCreateLabel(messageConfirmationHide, _french, "Voulez vous vraiment masquer ce tag ?");
            GetOrCreateLabel(headerConfirmationDelete, _french, "Confirmation de détachement");
            GetOrCreateLabel(messageConfirmationDelete, _french, "Voulez-vous vraiment détacher le tag de ce(s) métadonnée(s) ?");
            GetOrCreateLabel(tagsLabel, _french, "Tags");
            GetOrCreateLabel(noTagSelectedNotification, _french, "Aucun tag n'a été sélectionné");
            GetOrCreateLabel(messageAddTagSuccess, _french, "Le tag a été ajouté");
            GetOrCreateLabel(messageUpdateTagSuccess, _french, "Le tag a été mis à jour");
            GetOrCreateLabel(messageAddOrUpdateTagError, _french, "Erreur lors de la création ou de la mise à jour du tag");
            GetOrCreateLabel(headerMainLabel, _french, "Nom de la métadonnée");
            GetOrCreateLabel(headerMetadataType, _french, "Type de métadonnée");
            GetOrCreateLabel(restrictedAccess, _french, "Vous n'avez pas les droits suffisants pour accéder à l'ensemble des métadonnées du tag");
            GetOrCreateLabel(deleteTagAssignmentsMessage, _french, "Voulez vous vraiment détacher le tag de ces métadonnées");
            GetOrCreateLabel(deleteTagAssignmentsError, _french, "Une erreur est survenue lors de la désassignassion du tag");
            GetOrCreateLabel(deleteTagAssignmentsSuccess, _french, "Les métadonnées ont été désassignées avec succès");
            // The tooltip and the error message both state the number 20 and must be kept in step
            // with each other.
            GetOrCreateLabel(tagLabelLimitSizeTooltip, _french, "20 caractères maximum");
            GetOrCreateLabel(nameLabel, _french, "Nom");
            GetOrCreateLabel(tagLabelLimitSizeErrorMessage, _french, "Le nom du tag ne peut pas excéder 20 caractères");
            GetOrCreateLabel(deleteAssignmentsButton, _french, "Détacher");

            // English block, with 23 calls mirroring the French block in order, each passing
            // _english to the same item variable.
            GetOrCreateLabel(headerIcon, _english, "Icon");
            GetOrCreateLabel(headerAttachedMetadata, _english, "Number of metadata");
            GetOrCreateLabel(headerColor, _english, "Color");
            GetOrCreateLabel(headerPriority, _english, "Prioriy");
            GetOrCreateLabel(headerConfirmationHide, _english, "Confirmation of change");
            GetOrCreateLabel(messageConfirmationHide, _english, "Do you really want to hide this tag?");
            GetOrCreateLabel(headerConfirmationDelete, _english, "Unassignment confirmation");
            GetOrCreateLabel(messageConfirmationDelete, _english, "Do you really want to untag this metadata?");
            GetOrCreateLabel(tagsLabel, _english, "Tags");
            GetOrCreateLabel(noTagSelectedNotification, _english, "No tag has been selected");
            GetOrCreateLabel(messageAddTagSuccess, _english, "The tag has been added");
            GetOrCreateLabel(messageUpdateTagSuccess, _english, "The tag has been updated");
            GetOrCreateLabel(messageAddOrUpdateTagError, _english, "Error when creating or updating the tag");
            GetOrCreateLabel(headerMainLabel, _english, "Metadata label");
            GetOrCreateLabel(headerMetadataType, _english, "Metadata type");
            GetOrCreateLabel(restrictedAccess, _english, "You do not have sufficient rights to access all the tag's metadata");
            GetOrCreateLabel(deleteTagAssignmentsMessage, _english, "Do you really want to detach the tag from this metadata");
            GetOrCreateLabel(deleteTagAssignmentsError, _english, "An error occurred while unassigning the tag");
            GetOrCreateLabel(deleteTagAssignmentsSuccess, _english, "Metadata has been successfully unassigned from the tag");
            // The English tooltip and error message repeat the 20-character figure from the French
            // texts; all four strings carry the limit.
            GetOrCreateLabel(tagLabelLimitSizeTooltip, _english, "20 characters maximum");
            GetOrCreateLabel(nameLabel, _english, "Name");
            GetOrCreateLabel(tagLabelLimitSizeErrorMessage, _english, "The tag name cannot exceed 20 characters");
            GetOrCreateLabel(deleteAssignmentsButton, _english, "Unassign");
        }
    }
}
