/*
 * Seeds the French and English interface texts for several screens, with one private method per
 * screen area, each filling one translation group. Every method follows the same three-level path.
 * It calls GetOrCreateGroup with a group key, a description and _keyedElementsType, then passes
 * the returned group record to GetOrCreateItem for each text key, then passes each returned item
 * record with _french or _english to GetOrCreateLabel together with the text. Most methods keep
 * every item in its own variable and write a French block followed by an English block. Two
 * methods instead list key, description and both texts as tuples and loop over them, which keeps
 * each item and its two labels on one row. The language fields and _keyedElementsType are class
 * state shared by every method, and each item key is scoped by the group record it is passed with.
 */
using CalreVik.DAL.Model;
using Microsoft.Extensions.Logging;
using System;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    /// <summary>
    /// Seeding for translations with specific contexts
    /// </summary>
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// ui user space for user api token
        /// </summary>
        private void UIUserContextualApiToken()
        {
            // Each method first gets or creates its group, then its items inside that group, then
            // one label per item and language. Items need the group record, and labels need the
            // item record, so this order cannot be reversed.
            TranslationGroupsRecord userSpaceTranslationGroup = GetOrCreateGroup(
                "UIUserContextualApiToken",
                "Ui user space for user api token",
                _keyedElementsType);

            // Page headers
            TranslationItemsRecord itemHeaderPageUserSpaceTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                                       "headerPage",
                                                                       "header page");

            // Table/Grid columns header
            TranslationItemsRecord itemHeaderTitleGridTokenNameTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "headerTitleGridName",
                                                        "header Title Grid Token Name");
            // The key string passed here identifies the item within the group. The variable name
            // is local and only carries the returned record forward to the French and English
            // label calls further down.
            TranslationItemsRecord itemHeaderTitleGridTokenTypeTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "headerTitleGridType",
                                                        "header title grid Token Type");
            // This item sits in the same group as the other column headers. Its texts, "Date de
            // création" and "Creation time", are attached by passing this variable to
            // GetOrCreateLabel twice below.
            TranslationItemsRecord itemHeaderTitleGridTokenCreationTimeTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "headerTitleGridCreationTime",
                                                        "header title grid Token creation time");
            // This variable drops the word Token that its neighbours carry, but only the key
            // headerTitleGridExpirationTime is passed on. The two label calls below reach the item
            // through this exact variable name.
            TranslationItemsRecord itemHeaderTitleGridExpirationTimeTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "headerTitleGridExpirationTime",
                                                        "header title grid Token expiration time");
            // The key is headerTitleGridActive while the variable says IsActive. Both label calls
            // use the variable, so "Actif" and "Active" end up on the headerTitleGridActive item.
            TranslationItemsRecord itemHeaderTitleGridTokenIsActiveTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "headerTitleGridActive",
                                                        "header title grid Token active");

            // Components
            TranslationItemsRecord itemPlaceHolderToApiTokenNameTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "tokenNamePlaceHolder",
                                                        "placeHolder for new token name");

            // The same key appears in the UIPersonalSpaceUserApiToken table with a shorter
            // description. Each call passes its own group record, so the two keys belong to
            // different groups and carry their descriptions separately.
            TranslationItemsRecord itemGenerateApiTokenButtonTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "generateApiTokenButtonLabel",
                                                        "The label of the button to generate API token on the user profile");

            // Both languages give this item the same text, "Documentation", yet it still receives
            // two label calls, one with _french and one with _english.
            TranslationItemsRecord itemDocumentationButtonTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "swaggerDocButtonLabel",
                                                        "The label of the button to get the swagger documentation");

            // This is the revoke button text. The pop-in header and content items that follow form
            // its confirmation pair, and the two notification items at the end carry the outcome.
            TranslationItemsRecord itemRevokeButtonTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "revokeBtnLabel",
                                                        "The label of the button to revoke token");

            // Header and content of the confirmation pop-in are separate items, each with its own
            // label per language, so rewording the question leaves the header text as it is.
            TranslationItemsRecord itemRevokeHeaderTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "headerConfirmRevoke",
                                                        "Popin header label to confirm the revocation");

            // The content text uses optional plural forms, such as "le(s) jeton(s)", so one text
            // fits whether one token or several are selected.
            TranslationItemsRecord itemRevokeContentTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "contentConfirmRevokeToken",
                                                        "Popin content to confirm the revocation");

            // The variable name speaks of an encrypted label, but the key is
            // apiTokenDisplayPopinName and the texts attached below are "Jeton généré" and "Token
            // generated". Go by the key when looking for this text.
            TranslationItemsRecord itemTokenEncryptedLabelTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "apiTokenDisplayPopinName",
                                                        "Label of the popin token");

            TranslationItemsRecord itemExpirationDateTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "expirationDateLabel",
                                                        "The label for the expiration date field");
            // This item, the expiration label, the pop-in name and the close and copy buttons have
            // no row in the UIPersonalSpaceUserApiToken table. That is why this group gets 19
            // items while the table creates 14.
            TranslationItemsRecord itemTokenOnceDisplayedMessageTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "apiTokenOnlyOnceDisplayMessage",
                                                        "Message explaining that the API token will be visible only once");
            // The description ties this close button to the pop-in that shows the token once. Its
            // texts are "Fermer" and "Close".
            TranslationItemsRecord itemPopinButtonCloseTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "closeButtonLabel",
                                                        "The label for close on display only once API token");
            // This copy button belongs to the same pop-in as the close button and the
            // once-displayed message. Its texts are "Copier" and "Copy".
            TranslationItemsRecord itemPopinButtonCopyTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "copyTokenButtonLabel",
                                                        "Label of the button to copy token");

            // Notifications
            TranslationItemsRecord itemSuccessNotifTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "RevokeSuccess",
                                                        "Notification message for revoke on success");
            // Both notification keys start with a capital letter, unlike every other key in this
            // group, and are passed exactly as written. The same two keys appear with the same
            // texts in the UIPersonalSpaceUserApiToken table.
            TranslationItemsRecord itemErrorNotifTranslation = GetOrCreateItem(userSpaceTranslationGroup,
                                                        "RevokeError",
                                                        "Notification message for revoke on error");
            // Translations in French
            GetOrCreateLabel(itemHeaderPageUserSpaceTranslation,
                _french,
                "Mes jetons API");
            // Every call from here on reuses an item variable declared above, so the French block
            // covers all 19 items in creation order. An item left out of this block would get no
            // French text.
            GetOrCreateLabel(itemHeaderTitleGridTokenNameTranslation,
                _french,
                "Nom");
            // The French and English texts are both "Type", but each language still gets its own
            // label call.
            GetOrCreateLabel(itemHeaderTitleGridTokenTypeTranslation,
                _french,
                "Type");
            // The creation and expiration date headers take two distinct texts per language, "Date
            // de création" and "Date d'expiration", because they are two distinct items.
            GetOrCreateLabel(itemHeaderTitleGridTokenCreationTimeTranslation,
                _french,
                "Date de création");
            // The apostrophe sits inside a double-quoted C# string, so it needs no escaping and is
            // stored as typed.
            GetOrCreateLabel(itemHeaderTitleGridExpirationTimeTranslation,
                _french,
                "Date d'expiration");
            // This is the French text for the headerTitleGridActive item, reached through the
            // IsActive variable.
            GetOrCreateLabel(itemHeaderTitleGridTokenIsActiveTranslation,
                _french,
                "Actif");
            // The placeholder text "Nom du jeton" goes on the tokenNamePlaceHolder item, separate
            // from the "Nom" column header above.
            GetOrCreateLabel(itemPlaceHolderToApiTokenNameTranslation,
                _french,
                "Nom du jeton");
            // The button text spells out "jeton API", while the column header items use short
            // words.
            GetOrCreateLabel(itemGenerateApiTokenButtonTranslation,
                _french,
                "Générer un jeton API");
            GetOrCreateLabel(itemDocumentationButtonTranslation,
                _french,
                "Documentation");
            GetOrCreateLabel(itemRevokeButtonTranslation,
                _french,
                "Révoquer");
            // The pop-in header is a noun phrase, and the question itself goes on the separate
            // content item on the next call.
            GetOrCreateLabel(itemRevokeHeaderTranslation,
                _french,
                "Confirmation de la révocation");
            // The literal "(s)" markers are part of the stored text. They cover one or several
            // selected tokens with a single sentence.
            GetOrCreateLabel(itemRevokeContentTranslation,
                _french,
                "Voulez-vous vraiment révoquer le(s) jeton(s) selectionné(s)?");
            // This text goes on the item keyed apiTokenDisplayPopinName.
            GetOrCreateLabel(itemTokenEncryptedLabelTranslation,
                _french,
                "Jeton généré");
            // The trailing space is part of the label, so text appended after it stays separated
            // from "le". The English "Expires on " keeps the same trailing space.
            GetOrCreateLabel(itemExpirationDateTranslation,
                _french,
                "Expire le ");
            // This sentence goes with the pop-in that displays the generated token, warning that
            // the value will not be shown again.
            GetOrCreateLabel(itemTokenOnceDisplayedMessageTranslation,
                _french,
                "Le jeton ne sera plus visible par la suite, veillez à le conserver");
            // The close and copy button texts are single verbs, "Fermer" and "Copier", fitting
            // button labels.
            GetOrCreateLabel(itemPopinButtonCloseTranslation,
                _french,
                "Fermer");
            GetOrCreateLabel(itemPopinButtonCopyTranslation,
                _french,
                "Copier");
            // Both notification texts are plural, matching the confirmation question that speaks
            // of one or more selected tokens.
            GetOrCreateLabel(itemSuccessNotifTranslation,
                _french,
                "Jetons révoqués avec succès");
            // This text goes on the RevokeError key, the counterpart of RevokeSuccess just above.
            GetOrCreateLabel(itemErrorNotifTranslation,
                _french,
                "Une erreur s'est produite lors de la révocation des jetons");



            // Translations in English
            GetOrCreateLabel(itemHeaderPageUserSpaceTranslation,
                _english,
                "My Api tokens");
            // The English block walks the same 19 items in the same order as the French block.
            // After both blocks, each item has received exactly two label calls, one per language
            // field.
            GetOrCreateLabel(itemHeaderTitleGridTokenNameTranslation,
                _english,
                "Name");
            // Like its French counterpart, this text is the single word "Type".
            GetOrCreateLabel(itemHeaderTitleGridTokenTypeTranslation,
                _english,
                "Type");
            // The English grid headers say "time" where the French say "Date de".
            GetOrCreateLabel(itemHeaderTitleGridTokenCreationTimeTranslation,
                _english,
                "Creation time");
            GetOrCreateLabel(itemHeaderTitleGridExpirationTimeTranslation,
                _english,
                "Expiration time");
            // This is the English text for headerTitleGridActive, paired with "Actif" above.
            GetOrCreateLabel(itemHeaderTitleGridTokenIsActiveTranslation,
                _english,
                "Active");
            GetOrCreateLabel(itemPlaceHolderToApiTokenNameTranslation,
                _english,
                "Token name");
            // The English button text keeps the article, "Generate an API token", while the French
            // uses "Générer un jeton API".
            GetOrCreateLabel(itemGenerateApiTokenButtonTranslation,
                _english,
                "Generate an API token");
            GetOrCreateLabel(itemDocumentationButtonTranslation,
                _english,
                "Documentation");
            // The revoke button text, "Revoke", matches the French "Révoquer" given above for the
            // same item.
            GetOrCreateLabel(itemRevokeButtonTranslation,
                _english,
                "Revoke");
            GetOrCreateLabel(itemRevokeHeaderTranslation,
                _english,
                "Revocation confirmation");
            // Each language's question is stored exactly as written, including its spacing before
            // the question mark.
            GetOrCreateLabel(itemRevokeContentTranslation,
                _english,
                "Are you sure you want to revoke the token(s) selected ?");
            // This goes on apiTokenDisplayPopinName, the same item that received "Jeton généré".
            GetOrCreateLabel(itemTokenEncryptedLabelTranslation,
                _english,
                "Token generated");
            // The trailing space matches the French label, so whatever is appended after the label
            // reads correctly in either language.
            GetOrCreateLabel(itemExpirationDateTranslation,
                _english,
                "Expires on ");
            // This goes on the once-displayed message item, giving it the second of its two
            // labels.
            GetOrCreateLabel(itemTokenOnceDisplayedMessageTranslation,
                _english,
                "The token will no longer be visible, so be sure to keep it.");
            GetOrCreateLabel(itemPopinButtonCloseTranslation,
                _english,
                "Close");
            // "Copy" completes the copy button item, which received "Copier" in the French block.
            GetOrCreateLabel(itemPopinButtonCopyTranslation,
                _english,
                "Copy");
            // The success notification in English, paired with "Jetons révoqués avec succès".
            GetOrCreateLabel(itemSuccessNotifTranslation,
                _english,
                "Tokens revoked with success");
            // This is the last label of the method. Every item now has one text per language.
            GetOrCreateLabel(itemErrorNotifTranslation,
                _english,
                "An error occurred while revoking tokens");
        }

        /// <summary>
        /// ui personal space for user api token: the page's labels, the same texts as the contextual menu's
        /// </summary>
        private void UIPersonalSpaceUserApiToken()
        {
            // This group shares 14 keys and texts with UIUserContextualApiToken, but its group key
            // differs, so its items are attached to a different group record.
            TranslationGroupsRecord group = GetOrCreateGroup(
                "UIPersonalSpaceUserApiToken",
                "Ui personal space for user api token",
                _keyedElementsType);

            // Key, description, French, English.
            var items = new[]
            {
                ("headerPage", "header page", "Mes jetons API", "My Api tokens"),
                ("headerTitleGridName", "header Title Grid Token Name", "Nom", "Name"),
                ("headerTitleGridType", "header title grid Token Type", "Type", "Type"),
                ("headerTitleGridCreationTime", "header title grid Token creation time", "Date de création", "Creation time"),
                ("headerTitleGridExpirationTime", "header title grid Token expiration time", "Date d'expiration", "Expiration time"),
                ("headerTitleGridActive", "header title grid Token active", "Actif", "Active"),
                ("tokenNamePlaceHolder", "placeHolder for new token name", "Nom du jeton", "Token name"),
                ("generateApiTokenButtonLabel", "The label of the button to generate API token", "Générer un jeton API", "Generate an API token"),
                ("swaggerDocButtonLabel", "The label of the button to get the swagger documentation", "Documentation", "Documentation"),
                ("revokeBtnLabel", "The label of the button to revoke token", "Révoquer", "Revoke"),
                ("headerConfirmRevoke", "Popin header label to confirm the revocation", "Confirmation de la révocation", "Revocation confirmation"),
                ("contentConfirmRevokeToken", "Popin content to confirm the revocation", "Voulez-vous vraiment révoquer le(s) jeton(s) selectionné(s)?", "Are you sure you want to revoke the token(s) selected ?"),
                // The revocation answers with the label named after its result (ApiTokenManagementResultEnum).
                ("RevokeSuccess", "Notification message for revoke on success", "Jetons révoqués avec succès", "Tokens revoked with success"),
                ("RevokeError", "Notification message for revoke on error", "Une erreur s'est produite lors de la révocation des jetons", "An error occurred while revoking tokens"),
            };
            // Each row is a four-string tuple split into key, description, French text and English
            // text. The array element type is inferred from the rows, so a row with a missing or
            // extra string does not compile. For the row ("headerTitleGridType", "header title
            // grid Token Type", "Type", "Type"), the loop makes one item and then two labels, both
            // reading "Type".
            foreach (var (key, description, french, english) in items)
            {
                // Labels need the item record, so the item is created first inside each pass,
                // ahead of its two label calls.
                TranslationItemsRecord item = GetOrCreateItem(group, key, description);
                // French is written before English for every row, the same order the explicit
                // methods use with their two blocks.
                GetOrCreateLabel(item, _french, french);
                // A third language would need a fifth tuple element and a third call here; the
                // rows alone cannot carry it.
                GetOrCreateLabel(item, _english, english);
            }
        }

        /// <summary>
        /// Ui user space for user favorites
        /// </summary>
        private void UIPersonalSpaceUserFavorites()
        {
            // The item keys here, such as "headerPage", also appear in other groups. A key is only
            // passed together with its group record, so the same key in different groups gives
            // separate items.
            TranslationGroupsRecord userWorkSpaceTranslationGroup = GetOrCreateGroup(
                "UIPersonalSpaceUserFavorites",
                "UI user space for user favorites",
                _keyedElementsType);

            // Page with grid header
            TranslationItemsRecord itemHeaderPageWorkSpaceTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                                       "headerPage",
                                                                       "Page header title for user favorites in personal space");

            // Popin icons
            TranslationItemsRecord itemtMessageDialogWorkSpaceTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                                       "contentConfirmDeleteFavoritesMessageDialog",
                                                                       "Content confirm delete favorites message dialog");

            // Notification messages
            TranslationItemsRecord itemNotificationSuccessTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "deleteFavoritesSuccessMessage",
                                                        "Notification message on delete favorites successfully");

            // The error message is its own item beside the success item above, one item per
            // outcome, each with its own French and English text.
            TranslationItemsRecord itemNotificationErrorTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "deleteFavoritesErrorMessage",
                                                        "Notification message on delete favorites error");

            // Button label
            TranslationItemsRecord itemLabelforRemoveFromFavoritesButtonTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "removeFromFavoritesButtonLabel",
                                                        "Label of the button to remove from favorites");

            // Column header
            TranslationItemsRecord itemHeaderlastUpdateTimeTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "lastUpdateDateGridHeader",
                                                        "Header label for date of last update time of the favorite");

            // Search bar
            TranslationItemsRecord itemLabelSearchInFavorite = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "searchInFavoriteLabel",
                                                        "Place holder label for grid search bar on favorites personal pages");

            // Table/Grid columns header
            TranslationItemsRecord itemHeaderAddRemoveFavoriteTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "actionGridHeader",
                                                        "Header label for button action to add/remove metadata to favorites");
            // Translations in French
            GetOrCreateLabel(itemHeaderPageWorkSpaceTranslation,
                _french,
                "Favoris");
            // The variable keeps its spelling with the extra t. The label calls refer to it by
            // that name, and the key contentConfirmDeleteFavoritesMessageDialog identifies the
            // item.
            GetOrCreateLabel(itemtMessageDialogWorkSpaceTranslation,
                _french,
                "Voulez-vous supprimer ce(s) favori(s)");
            // This item is keyed deleteFavoritesSuccessMessage. The English block gives it "The
            // deletion has been completed".
            GetOrCreateLabel(itemNotificationSuccessTranslation,
                _french,
                "La suppression a été effectuée");
            // This is the error counterpart of the success notification above, on the key
            // deleteFavoritesErrorMessage.
            GetOrCreateLabel(itemNotificationErrorTranslation,
                _french,
                "Un erreur est survenue lors de la suppression");
            // This is the button text for removing favorites; the English block gives it "Remove
            // from favorites".
            GetOrCreateLabel(itemLabelforRemoveFromFavoritesButtonTranslation,
                _french,
                "Retirer des favoris");
            // The text for lastUpdateDateGridHeader speaks of the last modification, matching the
            // item's description.
            GetOrCreateLabel(itemHeaderlastUpdateTimeTranslation,
                _french,
                "Dernière modification");
            // The search bar placeholder reads as a phrase addressed to the user, "Rechercher dans
            // mes favoris".
            GetOrCreateLabel(itemLabelSearchInFavorite,
                _french,
                "Rechercher dans mes favoris");
            // The French and English texts are both "Action", but the item still receives two
            // label calls.
            GetOrCreateLabel(itemHeaderAddRemoveFavoriteTranslation,
                _french,
                "Action");

            // Translations in Eglais
            GetOrCreateLabel(itemHeaderPageWorkSpaceTranslation,
                _english,
                "Favorites");
            // The English block mirrors the French one, eight items in the same order, so each
            // favorites item gets one label per language.
            GetOrCreateLabel(itemtMessageDialogWorkSpaceTranslation,
                _english,
                "Do you want to delete the selected favorite(s)");
            // The English success text is a full sentence, like its French counterpart.
            GetOrCreateLabel(itemNotificationSuccessTranslation,
                _english,
                "The deletion has been completed");
            // The English error text goes on deleteFavoritesErrorMessage.
            GetOrCreateLabel(itemNotificationErrorTranslation,
                _english,
                "An error occurred during deletion");
            // This English text completes the removeFromFavoritesButtonLabel item.
            GetOrCreateLabel(itemLabelforRemoveFromFavoritesButtonTranslation,
                _english,
                "Remove from favorites");
            // "Last modified" is the English text for the last update column header.
            GetOrCreateLabel(itemHeaderlastUpdateTimeTranslation,
                _english,
                "Last modified");
            // This English placeholder completes the searchInFavoriteLabel item.
            GetOrCreateLabel(itemLabelSearchInFavorite,
                _english,
                "Search my favorites");
            // This is the last favorites label, "Action", matching the French text word for word.
            GetOrCreateLabel(itemHeaderAddRemoveFavoriteTranslation,
                _english,
                "Action");
        }

        /// <summary>
        /// ui organization for impact analysis management: the screen of the published impact analyses
        /// (Organization/ImpactAnalysisManagement), its grid and deletion pop-in, and the deletion results
        /// named after ImpactAnalysisInstanceResultEnum
        /// </summary>
        private void UIOrganizationImpactAnalysisManagement()
        {
            // Several of this group's keys repeat in UIPersonalSpaceUserImpactAnalysis with the
            // same texts: contentConfirmDeleteImpactAnalysisInstances, deleteSuccess, deleteError
            // and error. Each set is attached to its own group record, so editing one table does
            // not change the other.
            TranslationGroupsRecord group = GetOrCreateGroup(
                "UIOrganizationImpactAnalysisManagement",
                "UI organization for impact analysis management",
                _keyedElementsType);

            // Key, description, French, English.
            var items = new[]
            {
                ("headerPage", "Page header title for impact analysis management", "Analyses d'impact", "Impact Analyses"),
                ("headerTitleGridMetadataType", "Header for metadata type column", "Type de métadonnée", "Metadata type"),
                ("headerTitleGridMetadata", "Header for metadata column", "Métadonnée", "Metadata"),
                ("headerTitleGridDescription", "Header for description column", "Nom de l'analyse d'impact", "Name of the impact analysis"),
                ("headerTitleGridPublish", "Header for published column", "Publiée", "Published"),
                ("headerTitleGridUserCreation", "Header for creation user column", "Créée par", "Created by"),
                ("headerTitleGridTimeCreation", "Header for creation date column", "Date de création", "Creation date"),
                ("headerTitleGridUserUpdate", "Header for update user column", "Modifiée par", "Updated by"),
                ("headerTitleGridTimeUpdate", "Header for update date column", "Date de modification", "Update date"),
                ("headerTitleGridTimeVisualization", "Header for last visualization date column", "Dernière visualisation", "Last view"),
                ("headerTitleGridVisualizationCount", "Header for visualization count column", "Visualisations", "Number of views"),
                ("contentConfirmDeleteImpactAnalysisInstances", "Content of the message to confirm the deletion of the impact analysis instances", "Voulez-vous vraiment supprimer la ou les sauvegardes d'analyse d'impact ?", "Are you sure you want to delete the impact analysis backup(s)?"),
                ("deleteSuccess", "Delete success notification", "Les sauvegardes d'analyse d'impact ont bien été supprimées", "Impact analysis backups have been deleted"),
                ("deleteError", "Delete error notification", "Les sauvegardes d'analyse d'impact n'ont pas pu être supprimées", "Impact analysis backups could not be deleted"),
                ("error", "Error notification", "Une erreur est survenue pendant la suppression", "An error occurred while the deletion"),
            };
            // Fifteen rows give fifteen items and thirty label calls. For the row keyed
            // headerTitleGridVisualizationCount, the French text is "Visualisations" and the
            // English text is "Number of views".
            foreach (var (key, description, french, english) in items)
            {
                // The key comes from the first tuple element, so reordering a row's strings would
                // create an item under the wrong key.
                TranslationItemsRecord item = GetOrCreateItem(group, key, description);
                // The third tuple element is always the French text, as the comment above the
                // array sets out.
                GetOrCreateLabel(item, _french, french);
                // The fourth tuple element is the English text, written right after the French one
                // for the same item.
                GetOrCreateLabel(item, _english, english);
            }
        }

        /// <summary>
        /// ui user space for impact analysis
        /// </summary>
        private void UIPersonalSpaceUserImpactAnalysis()
        {
            // The group name passed here is the one the items below are attached to. Renaming it
            // changes which group the items are created under.
            TranslationGroupsRecord userWorkSpaceTranslationGroup = GetOrCreateGroup(
                "UIPersonalSpaceUserImpactAnalysis",
                "UI user space for user impact analysis",
                _keyedElementsType);

            // Page with grid header
            TranslationItemsRecord itemHeaderPageWorkSpaceTranslation =
            GetOrCreateItem(userWorkSpaceTranslationGroup,
                            "headerPage",
                            "Page header title for user impact analysis in work space");

            // Button labels
            TranslationItemsRecord itemLabelforButtonApplyFilterWorkSpaceTranslation =
            GetOrCreateItem(userWorkSpaceTranslationGroup,
                            "labelTooltipApplyUserFilter",
                            "tooltip label for the button to apply filter on impact analyses of acting user");

            // The filter and delete buttons each have a tooltip item. The filter tooltip reads
            // "Mes analyses d'impact" and "My impact analyses".
            TranslationItemsRecord itemLabelforButtonDeleteWorkSpaceTranslation =
            GetOrCreateItem(userWorkSpaceTranslationGroup,
                            "labelTooltipDelete",
                            "tooltip label delete button");

            // Table/Grid columns header
            TranslationItemsRecord itemHeaderSourceTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "headerMetadataNameColumn",
                                                        "Header for metadata name column");

            // The key headerDomainLabelColumn is what the two label calls reach through this
            // variable, giving "Domaine" and "Domain".
            TranslationItemsRecord itemHeaderDomainTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "headerDomainLabelColumn",
                                                        "Header fordomain label column");

            // The description column header reads as the impact analysis name, the same texts as
            // headerTitleGridDescription in the organization group.
            TranslationItemsRecord itemHeaderDescriptionTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "headerDescriptionColumn",
                                                        "Header for description column");

            // The published column takes the feminine form "Publiée", agreeing with "analyse
            // d'impact".
            TranslationItemsRecord itemHeaderPublishedTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "headerPublishedColumn",
                                                        "Header for published column");

            // Keys are plain strings, so this one is passed and must be looked up with exactly the
            // spelling headerAutorColumn.
            TranslationItemsRecord itemHeaderAutorTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "headerAutorColumn",
                                                        "Header for autor column");

            // This single date column takes the modification date texts, matching
            // headerTitleGridTimeUpdate in the organization group rather than its creation date
            // column.
            TranslationItemsRecord itemHeaderDateTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "headerDateColumn",
                                                        "Header for date column");

            // The visualization count header is labelled below with "Visualisations" in French.
            TranslationItemsRecord itemHeaderViewsTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "headerVisualizationCountColumn",
                                                        "Header for visualization count column");

            // Search bar
            TranslationItemsRecord itemLabelSearchInImpactAnalysesSaves = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "searchInImpactAnalysisLabel",
                                                        "Label in search bar");

            // Icon popin messages
            TranslationItemsRecord itemMessageDialogWorkSpaceTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                               "contentConfirmDeleteImpactAnalysisInstances",
                                               "Content of the message to confirm the deletion of the impact analysis instance");

            // Notifications
            TranslationItemsRecord itemDeleteSuccessTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "deleteSuccess",
                                                        "Delete success notification");

            // The keys deleteSuccess, deleteError and error repeat the organization group's keys
            // and texts word for word. They are tied to this group's record, so both methods must
            // be edited to keep the two screens alike.
            TranslationItemsRecord itemDeleteErrorTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "deleteError",
                                                        "Delete error notification");

            // This is a general error item besides deleteError. Its text also speaks of the
            // deletion: "Une erreur est survenue pendant la suppression".
            TranslationItemsRecord itemErrorTranslation = GetOrCreateItem(userWorkSpaceTranslationGroup,
                                                        "error",
                                                        "Error notification");

            // Translations in French
            GetOrCreateLabel(itemHeaderPageWorkSpaceTranslation,
                _french,
                "Analyses d'impact");
            // The tooltip text on the filter button names what the filter keeps: the acting user's
            // own analyses.
            GetOrCreateLabel(itemLabelforButtonApplyFilterWorkSpaceTranslation,
                _french,
                "Mes analyses d'impact");
            GetOrCreateLabel(itemLabelforButtonDeleteWorkSpaceTranslation,
                _french,
                "Supprimer");
            // The variable is called Source and the text is "Source", but the item key is
            // headerMetadataNameColumn.
            GetOrCreateLabel(itemHeaderSourceTranslation,
                _french,
                "Source");
            GetOrCreateLabel(itemHeaderDomainTranslation,
                _french,
                "Domaine");
            // This is the same text as the organization group's headerTitleGridDescription item,
            // stored again under this group.
            GetOrCreateLabel(itemHeaderDescriptionTranslation,
                _french,
                "Nom de l'analyse d'impact");
            GetOrCreateLabel(itemHeaderPublishedTranslation,
                _french,
                "Publiée");
            GetOrCreateLabel(itemHeaderAutorTranslation,
                _french,
                "Auteur");
            // This item gets the modification date text, in line with the date column description
            // above.
            GetOrCreateLabel(itemHeaderDateTranslation,
                _french,
                "Date de modification");
            GetOrCreateLabel(itemHeaderViewsTranslation,
                _french,
                "Visualisations");
            GetOrCreateLabel(itemLabelSearchInImpactAnalysesSaves,
                _french,
                "Rechercher dans les analyses d'impact");
            // The confirmation text covers one or several saved analyses with "la ou les
            // sauvegardes".
            GetOrCreateLabel(itemMessageDialogWorkSpaceTranslation,
                _french,
                "Voulez-vous vraiment supprimer la ou les sauvegardes d'analyse d'impact ?");
            // The success and error notifications differ only in their verb, so each outcome reads
            // clearly.
            GetOrCreateLabel(itemDeleteSuccessTranslation,
                _french,
                "Les sauvegardes d'analyse d'impact ont bien été supprimées");
            GetOrCreateLabel(itemDeleteErrorTranslation,
                _french,
                "Les sauvegardes d'analyse d'impact n'ont pas pu être supprimées");
            GetOrCreateLabel(itemErrorTranslation,
                _french,
                "Une erreur est survenue pendant la suppression");

            // Translations in English

            GetOrCreateLabel(itemHeaderPageWorkSpaceTranslation,
                _english,
                "Impact Analyses");
            // The English filter tooltip mirrors "Mes analyses d'impact".
            GetOrCreateLabel(itemLabelforButtonApplyFilterWorkSpaceTranslation,
                _english,
                "My impact analyses");
            GetOrCreateLabel(itemLabelforButtonDeleteWorkSpaceTranslation,
                _english,
                "Delete");
            // "Source" is identical in both languages for the metadata name column.
            GetOrCreateLabel(itemHeaderSourceTranslation,
                _english,
                "Source");
            GetOrCreateLabel(itemHeaderDomainTranslation,
                _english,
                "Domain");
            GetOrCreateLabel(itemHeaderDescriptionTranslation,
                _english,
                "Name of the impact analysis");
            GetOrCreateLabel(itemHeaderPublishedTranslation,
                _english,
                "Published");
            // This English text goes on the headerAutorColumn item, beside "Auteur" in French.
            GetOrCreateLabel(itemHeaderAutorTranslation,
                _english,
                "Autor");
            GetOrCreateLabel(itemHeaderDateTranslation,
                _english,
                "Update date");
            GetOrCreateLabel(itemHeaderViewsTranslation,
                _english,
                "Visualizations");
            GetOrCreateLabel(itemHeaderViewsTranslation,
                _english,
                "Number of views");
            // The English search placeholder completes the searchInImpactAnalysisLabel item.
            GetOrCreateLabel(itemLabelSearchInImpactAnalysesSaves,
                _english,
                "Search in impact analyses");
            // The English confirmation question matches the organization group's text for the same
            // key.
            GetOrCreateLabel(itemMessageDialogWorkSpaceTranslation,
                _english,
                "Are you sure you want to delete the impact analysis backup(s)?");
            GetOrCreateLabel(itemDeleteSuccessTranslation,
                _english,
                "Impact analysis backups have been deleted");
            GetOrCreateLabel(itemDeleteErrorTranslation,
                _english,
                "Impact analysis backups could not be deleted");
            // This is the last label of the method, English text for the general error item.
            GetOrCreateLabel(itemErrorTranslation,
                _english,
                "An error occurred while the deletion");
        }

        /// <summary>
        /// UI translations for AI Search administration
        /// </summary>
        private void UITechnicalAiSearchAdministration()
        {
            // All AI Search administration texts hang off this one group. Items are created first,
            // and then French and English labels are attached in the same order.
            TranslationGroupsRecord technicalTranslationGroup =
                GetOrCreateGroup("UITechnicalAiSearchAdministration",
                "UI translations for AI Search administration",
                _keyedElementsType);

            // header
            TranslationItemsRecord itemHeaderPageTranslation =
                GetOrCreateItem(technicalTranslationGroup, "headerPage",
                "Title for page header");

            // tab labels
            TranslationItemsRecord itemTitleTabSynonymTranslation =
                GetOrCreateItem(technicalTranslationGroup, "synonymsTitle",
                "Title for synonyms tab page");
            // The two tab items, synonymsTitle and indexerTitle, take single words in each
            // language.
            TranslationItemsRecord itemTitleTabIndexerTranslation =
                GetOrCreateItem(technicalTranslationGroup, "indexerTitle",
                "Title for indexer tab page");

            // notifications messages
            TranslationItemsRecord itemSuccessSynonymMapDeletionNotifTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "synonymMapDeletionSuccessNotificationMessage",
                "Notification message for success on synonym map deletion");
            // Success and error on synonym map deletion are separate items, and both texts carry a
            // {0} placeholder for the map.
            TranslationItemsRecord itemErrorSynonymMapDeletionNotifTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "synonymMapDeletionErrorNotificationMessage",
                "Notification message for error on synonym map deletion");

            // dialog message
            TranslationItemsRecord itemDeleteDialogHeaderTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "headerDeleteDialog",
                "Header delete dialog for synonyms map");
            // The header and the confirmation question of the delete dialog are two items, the way
            // the API token group splits its confirmation pop-in.
            TranslationItemsRecord itemConfirmMessageSynonymMapDeletionTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "confirmationMessageForSynonymMapDeletion",
                "Confirmation message for synonym map deletion");

            // indexer fields
            TranslationItemsRecord itemSourcedataCardTitleTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "datasourceCardTitle",
                "Title for data source card");
            // The indexer card title and the indexer tab title are separate items even though both
            // read "Indexeur" and "Indexer".
            TranslationItemsRecord itemIndexerCardTitleTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "indexerCardTitle",
                "Title for indexer card");
            // "Index" is the same in both languages, yet it is still given two label calls below.
            TranslationItemsRecord itemIndexCardTitleTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "indexCardTitle",
                "Title for index card");
            // The data source field label and the data source card title are distinct items. Their
            // French texts differ by the final s: "Source de donnée" against "Source de données".
            TranslationItemsRecord itemSourcedataLabelTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "datasourceLabel",
                "Label for data source of the indexer");
            // The target index field label sits under the indexer fields with the data source
            // label.
            TranslationItemsRecord itemIndexAimLabelTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "targetIndexLabel",
                "Label for the target index of the indexer");

            // buttons
            TranslationItemsRecord itemLaunchIndexerTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "runIndexerSuccessNotification",
                "Notification message for run indexer with success");
            // Despite the buttons heading, this item and the two around it hold notification
            // texts, and only runLabel is a button label.
            TranslationItemsRecord itemErrorRunIndexerTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "runIndexerErrorNotification",
                "Notification message for run indexer on error");
            // The already-running case has its own item, apart from the generic run error, so each
            // case gets its own message.
            TranslationItemsRecord itemErrorAlreadyRunningIndexerTranslation =
            GetOrCreateItem(technicalTranslationGroup,
                "indexerAlreadyRunningNotification",
                "Notification message for indexer already running");
            // runLabel carries "Executer" and "Run", the text of the run button.
            TranslationItemsRecord itemlaunchLabelTranslation =
                GetOrCreateItem(technicalTranslationGroup,
                "runLabel",
                "Label for run button");

            // french
            // header
            GetOrCreateLabel(
                itemHeaderPageTranslation,
                _french,
                "Administration AI Search");
            // tab labels
            GetOrCreateLabel(
                itemTitleTabSynonymTranslation,
                _french,
                "Synonymes");
            // The French tab title "Indexeur" matches the text of the indexerCardTitle item, but
            // the two are stored separately.
            GetOrCreateLabel(
                itemTitleTabIndexerTranslation,
                _french,
                "Indexeur");
            // notifications
            GetOrCreateLabel(
                itemSuccessSynonymMapDeletionNotifTranslation,
                _french,
                "La carte de synonymes {0} a été supprimée");
            // The {0} placeholder is kept in both languages. If it is filled with a map name such
            // as "products", the French text reads "... de la carte de synonymes products".
            GetOrCreateLabel(
                itemErrorSynonymMapDeletionNotifTranslation,
                _french,
                "Une erreur est survenue lors de la suppression de la carte de synonymes {0}");
            // dialog message
            GetOrCreateLabel(
                itemDeleteDialogHeaderTranslation,
                _french,
                "Confirmation de suppression des cartes de synonymes");
            // The French question is plural, "les cartes de synonymes sélectionnées", since
            // several maps can be selected.
            GetOrCreateLabel(
                itemConfirmMessageSynonymMapDeletionTranslation,
                _french,
                "Voulez vous supprimer les cartes de synonymes sélectionnées ?");
            // indexer fields
            GetOrCreateLabel(
                itemSourcedataCardTitleTranslation,
                _french,
                "Source de données");
            // This label goes on the card title item, not on the tab title item that received the
            // same word.
            GetOrCreateLabel(
                itemIndexerCardTitleTranslation,
                _french,
                "Indexeur");
            // The index card title is the single word "Index" in French.
            GetOrCreateLabel(
                itemIndexCardTitleTranslation,
                _french,
                "Index");
            // This is the singular field label for the indexer's data source.
            GetOrCreateLabel(
                itemSourcedataLabelTranslation,
                _french,
                "Source de donnée");
            // The target index label, "Index cible", goes on the targetIndexLabel item.
            GetOrCreateLabel(
                itemIndexAimLabelTranslation,
                _french,
                "Index cible");
            // button
            GetOrCreateLabel(
                itemLaunchIndexerTranslation,
                _french,
                "L'indexation des données est en cours, cette opération peut prendre plusieurs heures");
            // The success notification above warns that indexing may take hours, and this item
            // covers a failure at launch.
            GetOrCreateLabel(
                itemErrorRunIndexerTranslation,
                _french,
                "Une erreur est survenue lors du lancement de l'indexation de données");
            // This text is shown for the already-running case, separate from the launch error
            // above.
            GetOrCreateLabel(
                itemErrorAlreadyRunningIndexerTranslation,
                _french,
                "L'indexeur est déjà en cours d'éxécution");
            // This is the French run button text.
            GetOrCreateLabel(
                itemlaunchLabelTranslation,
                _french,
                "Executer");

            // english
            // header
            GetOrCreateLabel(
                itemHeaderPageTranslation,
                _english,
                "AI Search administration");
            // tab labels
            GetOrCreateLabel(
                itemTitleTabSynonymTranslation,
                _english,
                "Synonyms");
            // The English tab title for the indexer tab, "Indexer", is separate from the card
            // title item.
            GetOrCreateLabel(
                itemTitleTabIndexerTranslation,
                _english,
                "Indexer");
            // notifications
            GetOrCreateLabel(
                itemSuccessSynonymMapDeletionNotifTranslation,
                _english,
                "The {0} synonym map has been removed");
            // The English error keeps the single {0} placeholder, so one argument fills either
            // language.
            GetOrCreateLabel(
                itemErrorSynonymMapDeletionNotifTranslation,
                _english,
                "An error occurred while deleting the {0} synonym map");
            // dialog message
            GetOrCreateLabel(
                itemDeleteDialogHeaderTranslation,
                _english,
                "Confirmation of synonym card deletion");
            // The English confirmation asks about the selected maps in the plural, like the French
            // text.
            GetOrCreateLabel(
                itemConfirmMessageSynonymMapDeletionTranslation,
                _english,
                "Do you want to delete the selected synonym maps?");
            // indexer fields
            GetOrCreateLabel(
                itemSourcedataCardTitleTranslation,
                _english,
                "Data source");
            // The data source card title and field label both read "Data source" in English, while
            // their French texts differ.
            GetOrCreateLabel(
                itemIndexerCardTitleTranslation,
                _english,
                "Indexer");
            GetOrCreateLabel(
                itemIndexCardTitleTranslation,
                _english,
                "Index");
            // This is the English field label for the indexer's data source.
            GetOrCreateLabel(
                itemSourcedataLabelTranslation,
                _english,
                "Data source");
            // "Target index" completes the targetIndexLabel item.
            GetOrCreateLabel(
                itemIndexAimLabelTranslation,
                _english,
                "Target index");
            // button
            GetOrCreateLabel(
                itemLaunchIndexerTranslation,
                _english,
                "Data indexing is in progress, and may take several hours.");
            // This English text goes on runIndexerErrorNotification.
            GetOrCreateLabel(
                itemErrorRunIndexerTranslation,
                _english,
                "An error has occurred while indexing data");
            // This English text goes on indexerAlreadyRunningNotification.
            GetOrCreateLabel(
                itemErrorAlreadyRunningIndexerTranslation,
                _english,
                "The indexer is already running");
            // This is the last label of the method, "Run" on the runLabel item.
            GetOrCreateLabel(
                itemlaunchLabelTranslation,
                _english,
                "Run");
        }

        /// <summary>
        /// ui window for the Help complement feature
        /// </summary>
        private void UIHelpWindow()
        {
            // Only notification items exist in this group. Each of the four gets one French and
            // one English label below.
            TranslationGroupsRecord helpWindowTranslationGroup = GetOrCreateGroup(
                "UIHelpWindow",
                "UI window for help",
                _keyedElementsType);

            // Notification messages
            TranslationItemsRecord itemNotificationSuccessTranslation = GetOrCreateItem(helpWindowTranslationGroup,
                                                        "messageAddHelpComplementSuccess",
                                                        "Notification message when a help complement has been added");

            // Added and updated each get their own success item, so each case has its own wording.
            TranslationItemsRecord itemNotificationSuccessUpdateTranslation = GetOrCreateItem(helpWindowTranslationGroup,
                                                        "messageUpdateHelpComplementSuccess",
                                                        "Notification message when a help complement has been updated");

            // The already-exists item covers saving a help complement that is already present,
            // with a text saying no change was made.
            TranslationItemsRecord itemNotificationExistsTranslation = GetOrCreateItem(helpWindowTranslationGroup,
                                                        "messageHelpComplementAlreadyExists",
                                                        "Notification message when a help complement already exists");

            // The save error item has a single generic text per language.
            TranslationItemsRecord itemNotificationErrorTranslation = GetOrCreateItem(helpWindowTranslationGroup,
                                                        "messageHelpComplementError",
                                                        "Notification message when an error occurs during the save help complement");

            // Translations in French
            GetOrCreateLabel(itemNotificationSuccessTranslation,
                _french,
                "Le complément de l'aide a bien été ajouté");

            // The French update text differs from the add text only by "modifié" in place of
            // "ajouté".
            GetOrCreateLabel(itemNotificationSuccessUpdateTranslation,
                _french,
                "Le complément de l'aide a bien été modifié");

            // The French text for the already-exists item also says nothing was changed.
            GetOrCreateLabel(itemNotificationExistsTranslation,
                _french,
                "Ce complément d'aide existe déjà, aucun changement n'a été éfectué");

            // The French save error text goes on messageHelpComplementError.
            GetOrCreateLabel(itemNotificationErrorTranslation,
                _french,
                "Erreur lors de la sauvegarde du complément d'aide");


            // Translations in Eglais
            GetOrCreateLabel(itemNotificationSuccessTranslation,
                _english,
                "The help complement has been added successfuly");

            // The English update confirmation pairs with "Le complément de l'aide a bien été
            // modifié".
            GetOrCreateLabel(itemNotificationSuccessUpdateTranslation,
                _english,
                "The help complement has been updated successfuly");

            // This English text goes on messageHelpComplementAlreadyExists.
            GetOrCreateLabel(itemNotificationExistsTranslation,
                _english,
                "The help complement already exists, no changes has been placed");

            // This is the last help window label, in English, for the save error.
            GetOrCreateLabel(itemNotificationErrorTranslation,
                _english,
                "Error while trying to save the help complement");
        }

        /// <summary>
        /// Adds UI label for the export feature
        /// </summary>
        private void TranlationExport()
        {
            // One item, with the French and English default name for a sheet in the export.
            TranslationGroupsRecord labelTransGroup = GetOrCreateGroup(
                "Translations.Export",
                "Translation export feature messages",
                _keyedElementsType);

            // Button Label
            TranslationItemsRecord labelTransItemDefaultSheetName = GetOrCreateItem(labelTransGroup,
                "defaultSheetName",
                "default Sheet Name"
                );

            // The group key "Translations.Export" and the error group key
            // "Translations.Export.Errors" are two distinct strings passed to GetOrCreateGroup,
            // giving two separate groups.
            GetOrCreateLabel(labelTransItemDefaultSheetName,
                _french,
                "Feuille");

            // The English sheet name "Sheet" completes the single defaultSheetName item.
            GetOrCreateLabel(labelTransItemDefaultSheetName,
                _english,
                "Sheet"
            );
        }

        /// <summary>
        /// Translation exports configuration error messages
        /// </summary>
        private void TranslationExportError()
        {
            // The item descriptions here are all "Non specified". The key strings alone identify
            // each error message.
            TranslationGroupsRecord labelTransGroup = GetOrCreateGroup(
               "Translations.Export.Errors",
               "Translation export feature errors",
               _keyedElementsType);

            // Error messages
            TranslationItemsRecord itemMissingRequestedTranslation = GetOrCreateItem(labelTransGroup,
                "MissingRequestedTranslation",
                "Non specified");

            // This error item's texts carry one {0} placeholder, like MissingRequestedTranslation.
            TranslationItemsRecord itemNoTranslationAvailable = GetOrCreateItem(labelTransGroup,
                "NoTranslationAvailable",
                "Non specified");

            // LanguageMandatory is the one error in this group whose texts have no placeholder.
            TranslationItemsRecord itemLanguageMandatory = GetOrCreateItem(labelTransGroup,
                "LanguageMandatory",
                "Non specified");

            // The {0} placeholder is kept in both languages so the same format argument fills the
            // French and English messages. Any new translation must keep exactly one {0}.
            GetOrCreateLabel(itemMissingRequestedTranslation,
                _french,
                "Aucune traduction pour {0} dans la langue demandée. La langue par défaut de l'application a été utilisée à la place.");

            // Same {0} placeholder as its English counterpart. Dropping it from one language only
            // would leave that language without the missing item's name.
            GetOrCreateLabel(itemNoTranslationAvailable,
                _french,
                "Aucune traduction disponible pour {0} dans aucun langue");

            // The French text asks the user to specify the languages for the export and takes no
            // argument.
            GetOrCreateLabel(itemLanguageMandatory,
                _french,
                "Vous devez spécifier les langues à utiliser pour l'export");

            // The English text carries the same single {0} as its French counterpart. If it is
            // filled with "headerPage", it names that item in the message.
            GetOrCreateLabel(itemMissingRequestedTranslation,
                _english,
                "There are no translations for {0} in your requested language.The default language of the application was used instead.");

            // The English text for NoTranslationAvailable keeps one {0}, matching the French
            // sentence.
            GetOrCreateLabel(itemNoTranslationAvailable,
                _english,
                "No translations available for {0} in any language");

            // This is the English text for LanguageMandatory, with no format argument to supply.
            GetOrCreateLabel(itemLanguageMandatory,
                _english,
                "You must specify the languages \u200B\u200Bto use for export");
        }

        /// <summary>
        /// Label for ui used by the csv import
        /// </summary>
        private void ImportCsvToolTips()
        {
            // Items are declared in three blocks (tooltip texts, example labels, example values),
            // and each language then fills them in the same order. Keep that parallel order when
            // adding an item, so both languages get a label.
            TranslationGroupsRecord importTransGroup = GetOrCreateGroup(
                "Generic.Import",
                "generic import label",
                _keyedElementsType);
            /*
             * CSV Tooltips & examples
            */
            TranslationItemsRecord toolTipsTitleTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsTitle",
               "tooltips title");
            // The title example item holds the "Exemple" and "Example" heading, separate from the
            // "Valeurs acceptées" title above.
            TranslationItemsRecord toolTipsTitleExampleTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsTitleExample",
               "tooltips title example");
            // The file format tooltip's text names the required encoding and the Excel save option
            // to use.
            TranslationItemsRecord toolTipsFileFormatTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsFileFormat",
               "tooltips used for file format");
            // The boolean tooltip's text is "True/False" in both languages.
            TranslationItemsRecord toolTipsBooleanTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsBoolean",
               "tooltips used for boolean");
            // The date tooltip refers to the user's reference language, and its two example items
            // hold the French and English patterns.
            TranslationItemsRecord toolTipsDateOrDateTimeTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsDateOrDateTime",
               "tooltips used for date or datetime");
            // The autocomplete tooltip's text names the bracket and at-sign forms.
            TranslationItemsRecord toolTipsAutoCompleteTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsAutoComplete",
               "tooltips used for autocomplete");
            // The predefined list tooltip says values are separated by commas, and the next item
            // explains escaping a comma inside a value.
            TranslationItemsRecord toolTipsPredefinedListTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsPredefinedList",
               "tooltips used for predefined list");
            // The key ends in ForEscapingCommaInPredefinedList, and its example item below uses
            // the key toolTipsExampleForEscapingCommaInPredefinedList.
            TranslationItemsRecord toolTipsForEscapingCommaInPredefinedListTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsForEscapingCommaInPredefinedList",
               "label for tooltip to escape value list choice comma");

            // labels for examples
            TranslationItemsRecord toolTipsLabelForFileFormatTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsLabelForFileFormat",
               "label for tooltips file format");
            // The example label items name five kinds: file format, boolean, date, predefined list
            // and autocomplete.
            TranslationItemsRecord toolTipsLabelForBooleanTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsLabelForBoolean",
               "label for tooltips boolean");
            // The description holds a double space, which is stored as written, since it is only
            // the item's description.
            TranslationItemsRecord toolTipsLabelForDateOrDateTimeTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsLabelForDateOrDateTime",
               "label for tooltips  date or datetime");
            // This label item pairs with the predefined list tooltip and its example items.
            TranslationItemsRecord toolTipsLabelForPredefinedListTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsLabelForPredefinedList",
               "label for tooltips predefined list");
            // This label item pairs with the autocomplete tooltip and its example.
            TranslationItemsRecord toolTipsLabelForAutoCompleteTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsLabelForAutoComplete",
               "label for tooltips autocomplete");

            // values for examples
            TranslationItemsRecord toolTipsExampleFrenchDateTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsExampleFrenchDate",
               "example for tooltips date and datetime in french");
            // Both date example items get a French and an English label, so four labels describe
            // the two date patterns.
            TranslationItemsRecord toolTipsExampleEnglishDateTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsExampleEnglishDate",
               "example for tooltips date and datetime in english");
            // The predefined list example holds three comma-separated values per language,
            // "telephone,email,adresse" in French.
            TranslationItemsRecord toolTipsExamplePredefinedListTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsExamplePredefinedList",
               "example for tooltips predefined list");
            // The variable says ToEscapeValues while the key says ForEscapingComma; the key is
            // what the group holds.
            TranslationItemsRecord toolTipsExampleToEscapeValuesPredefinedListTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsExampleForEscapingCommaInPredefinedList",
               "example for tooltips to escape value list choice comma");
            // The description ends with a space, which is stored as part of the description
            // string.
            TranslationItemsRecord toolTipsExampleAutoCompleteTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsExampleAutoComplete",
               "example for tooltips auto complete ");

            // The description passed here is a full sentence rather than a short tag. It is still
            // only the item description, not a label.
            TranslationItemsRecord toolTipsForPredefinedListWithCommaSeparatorTransItem = GetOrCreateItem(importTransGroup,
                "toolTipsForPredefinedListWithCommaSeparator",
                "How to escape multiple values from a list of values when the file separator is the comma.");

            // french
            GetOrCreateLabel(toolTipsTitleTransItem,
                _french,
                "Valeurs acceptées");
            // "Exemple" goes on the title example item, while the accepted-values title went on
            // the item before.
            GetOrCreateLabel(toolTipsTitleExampleTransItem,
                _french,
                "Exemple");
            // The \" escapes put literal quotes around the Excel save format name in the stored
            // text.
            GetOrCreateLabel(toolTipsFileFormatTransItem,
                _french,
                "Le format du fichier doit être en UTF8-BOM. Utilisez la sauvegarde \"CSV UTF-8 (Comma delimited)(*.csv)\" d'Excel");
            // "True/False" is given in both languages unchanged, as literal values rather than
            // translated words.
            GetOrCreateLabel(toolTipsBooleanTransItem,
                _french,
                "True/False");
            // The date tooltip defers to the reference language, and the concrete patterns sit in
            // the two example items.
            GetOrCreateLabel(toolTipsDateOrDateTimeTransItem,
                _french,
                "La date doit être renseignée dans le format de votre langue de référence.");
            // The French tooltip lists the two autocomplete forms, and its example below shows
            // "[Adresse du client]" and "@jean dupont@".
            GetOrCreateLabel(toolTipsAutoCompleteTransItem,
                _french,
                "les textes utilisant le [ ] ou le @ @");
            // The French text states the comma rule that the escape tooltip and its example then
            // refine.
            GetOrCreateLabel(toolTipsPredefinedListTransItem,
                _french,
                "Liste des champs séparés par des virgules.");
            // The doubled backslash at the end stores a single backslash character, which names
            // the escape character that the example below uses.
            GetOrCreateLabel(toolTipsForEscapingCommaInPredefinedListTransItem,
                _french,
                "Lorsqu'une valeur de la liste prédéfinie possède une virgule, il faut l'échapper avec le caractère \\.");

            // french labels
            GetOrCreateLabel(toolTipsLabelForFileFormatTransItem,
                _french,
                "Format de fichier");
            // This French label goes on toolTipsLabelForBoolean.
            GetOrCreateLabel(toolTipsLabelForBooleanTransItem,
                _french,
                "Booléen");
            // The date label covers both forms, date and date with time, in one text.
            GetOrCreateLabel(toolTipsLabelForDateOrDateTimeTransItem,
                _french,
                "date/date et heure");
            // This French label goes on toolTipsLabelForPredefinedList.
            GetOrCreateLabel(toolTipsLabelForPredefinedListTransItem,
                _french,
                "Liste prédéfinie");
            // This French label goes on toolTipsLabelForAutoComplete.
            GetOrCreateLabel(toolTipsLabelForAutoCompleteTransItem,
                _french,
                "AutoComplète");

            // french values
            GetOrCreateLabel(toolTipsExampleFrenchDateTransItem,
                _french,
                "DD/MM/YYYY ou DD/MM/YYYY 8:30:00 en français");
            // The English date pattern is month first, so 03/04/2024 would be read as 4 March in
            // the French pattern and 3 April in this one.
            GetOrCreateLabel(toolTipsExampleEnglishDateTransItem,
                _french,
                "MM/DD/YYYY ou MM/DD/YYYY 8:30:00 en anglais");
            // The three values show the comma-separated form the predefined list tooltip
            // describes.
            GetOrCreateLabel(toolTipsExamplePredefinedListTransItem,
                _french,
                "telephone,email,adresse");
            // Here "\\," is stored as one backslash followed by a comma, which is the escaped form
            // the neighbouring tooltip describes. Keep the doubled backslash in source, or the
            // stored example loses its backslash.
            GetOrCreateLabel(toolTipsExampleToEscapeValuesPredefinedListTransItem,
                _french,
                "Booléen (0,1) devient Booléen (0\\,1)");
            // Both autocomplete forms appear in one example: a bracketed name and a name between
            // at signs.
            GetOrCreateLabel(toolTipsExampleAutoCompleteTransItem,
                _french,
                "[Adresse du client] ou @jean dupont@");
            // The inner \" escapes store real quotation marks, so the example shows the quoted
            // form the user has to type.
            GetOrCreateLabel(toolTipsForPredefinedListWithCommaSeparatorTransItem,
                _french,
                "Si le séparateur du fichier est la virgule, vous devez échapper les valeurs multiples des listes prédéfinies avec des guillemets. Exemple : Valeur1,Valeur2 devient \"Valeur1, Valeur2\"");

            // english
            GetOrCreateLabel(toolTipsTitleTransItem,
                _english,
                "Accepted Values");
            // "Example" completes the title example item.
            GetOrCreateLabel(toolTipsTitleExampleTransItem,
                _english,
                "Example");
            GetOrCreateLabel(toolTipsFileFormatTransItem,
                _english,
                "The file format must be in UTF8-BOM. Use the backup \"CSV UTF - 8(Comma delimited)(*.Csv)\" from Excel");
            // The boolean tooltip keeps the same "True/False" text in English.
            GetOrCreateLabel(toolTipsBooleanTransItem,
                _english,
                "True/False");
            // This English text goes on the date tooltip.
            GetOrCreateLabel(toolTipsDateOrDateTimeTransItem,
                _english,
                "The date must be entered in the format of your reference language.");
            // This English text goes on the autocomplete tooltip, naming the same two forms as the
            // French one.
            GetOrCreateLabel(toolTipsAutoCompleteTransItem,
                _english,
                "texts using the [ ] or @ @");
            // This English text goes on the predefined list tooltip.
            GetOrCreateLabel(toolTipsPredefinedListTransItem,
                _english,
                "field list separated by a comma");
            // As in French, the doubled backslash stores one backslash, naming the escape
            // character.
            GetOrCreateLabel(toolTipsForEscapingCommaInPredefinedListTransItem,
                _english,
                "When a value in the predefined list has a comma, it must be escaped with the caracter \\.");

           // english labels
            GetOrCreateLabel(toolTipsLabelForFileFormatTransItem,
                _english,
                "File format");
            // This English label goes on toolTipsLabelForBoolean.
            GetOrCreateLabel(toolTipsLabelForBooleanTransItem,
                _english,
                "Boolean");
            // This English label goes on toolTipsLabelForDateOrDateTime.
            GetOrCreateLabel(toolTipsLabelForDateOrDateTimeTransItem,
                _english,
                "date/date and hours");
            // This English label goes on toolTipsLabelForPredefinedList.
            GetOrCreateLabel(toolTipsLabelForPredefinedListTransItem,
                _english,
                "predefined list");
            // This English label goes on toolTipsLabelForAutoComplete.
            GetOrCreateLabel(toolTipsLabelForAutoCompleteTransItem,
                _english,
                "AutoComplete");

            // english values
            GetOrCreateLabel(toolTipsExampleFrenchDateTransItem,
                _english,
                "DD/MM/YYYY or DD/MM/YYYY 8:30:00 in french");
            // Both date example items get English texts too, so each pattern is described in each
            // language.
            GetOrCreateLabel(toolTipsExampleEnglishDateTransItem,
                _english,
                "MM/DD/YYYY or MM/DD/YYYY 8:30:00 in english");
            // The English example keeps three comma-separated values, here with a space after each
            // comma.
            GetOrCreateLabel(toolTipsExamplePredefinedListTransItem,
                _english,
                "phone, mail, address");
            // This English example stores the same escaped form as the French one: "Boolean (0,1)
            // becomes Boolean (0\,1)".
            GetOrCreateLabel(toolTipsExampleToEscapeValuesPredefinedListTransItem,
                _english,
                "Boolean (0,1) becomes Boolean (0\\,1)");
            // The backslash-doubled sequences are C# escapes, so the stored text holds a single
            // backslash before the comma, and the escaped quotes store literal double quotes
            // around the example values.
            GetOrCreateLabel(toolTipsExampleAutoCompleteTransItem,
                _english,
                "[Adress of client] ou @jean dupont@");
            // This English text is a full sentence with an example, like the description passed
            // when the item was created.
            GetOrCreateLabel(toolTipsForPredefinedListWithCommaSeparatorTransItem,
                _english,
                "If the separator of the file is the comma, you must escape multiple values of the predefined lists with quotation marks. Example : Value1,Value2 becomes \"Value1, Value2\"");
        }
    }
}
