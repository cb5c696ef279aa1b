/*
 * Builds the "Generic.Labels" translation group in three passes inside one method. It first gets
 * or creates the group and declares every item by key. It then gives each item its French wording
 * and finally its English wording. The local item variables are the only link between the passes,
 * so an item must be declared before its labels. Every item declared here receives at least one
 * French and one English call. _french, _english and _keyedElementsType come from the rest of
 * TranslationsSeeding and are only read here.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    /// <summary>
    /// Seeds the shared "Generic.Labels" translation group: each entry is a keyed item whose French
    /// and English wordings are attached further down through the variable returned here.
    /// </summary>
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        // Generic labels.
        private void GenericLabels()
        {
            // Create groups and items.
            var group = GetOrCreateGroup("Generic.Labels", "All common fields", _keyedElementsType, true);

            //Labels user creation
            var emailAddress = GetOrCreateItem(group, "EmailAddress", "Adresse email", true);
            // The second argument is the lookup key and the third only a description, so renaming
            // a key changes what callers must ask for, while the description can change freely.
            var fieldLogin = GetOrCreateItem(group, "FieldLogin", "User login", true);
            // passwordPlaceholder and confirmePasswordPlaceholder form a pair, labelled "Mot de
            // passe"/"Password" and "Confirmation du mot de passe"/"Password Confirmation".
            var passwordPlaceholder = GetOrCreateItem(group, "PasswordPlaceholder", "Mot de passe", true);
            // The variable name keeps the "Confirme" spelling while the key is
            // "ConfirmePasswordPlaceholder"; both must stay as written for the label calls below
            // to reach this item.
            var confirmePasswordPlaceholder = GetOrCreateItem(group, "ConfirmePasswordPlaceholder", "confirmation mot de passe", true);
            // Keys are case-sensitive strings, so "emailPlaceHolder" here and "EmailAddress" above
            // are two unrelated items despite their similar names.
            var emailPlaceHolder = GetOrCreateItem(group, "emailPlaceHolder", "Email placeHolder", true);
            // loginPlaceHolder is a separate key from FieldLogin, so each keeps its own wordings
            // and changing one leaves the other unchanged.
            var loginPlaceHolder = GetOrCreateItem(group, "loginPlaceHolder", "Login placeHolder", true);
            // The key "Language" starts with a capital letter, unlike the camelCase placeholder
            // keys around it, and must be requested with that case.
            var language = GetOrCreateItem(group, "Language", "Language", true);
            // For many items the description is simply a copy of the key; the visible wording
            // comes only from the French and English labels set later.
            var details = GetOrCreateItem(group, "labelDetails", "labelDetails", true);
            // labelName, labelDescription and labelAbbreviation are field captions, each paired
            // with a placeHolder key that holds the bare word without a colon.
            var detailName = GetOrCreateItem(group, "labelName", "labelName", true);
            var namePlaceHolder = GetOrCreateItem(group, "namePlaceHolder", "namePlaceHolder", true);
            // The key is "firstNamePlaceHolder" with a capital N, although the variable spells it
            // in lower case; only the key is looked up.
            var firstnamePlaceHolder = GetOrCreateItem(group, "firstNamePlaceHolder", "firstNamePlaceHolder", true);
            var detailDescription = GetOrCreateItem(group, "labelDescription", "labelDescription", true);
            var descriptionPlaceHolder = GetOrCreateItem(group, "descriptionPlaceHolder", "descriptionPlaceHolder", true);
            var detailAbbreviation = GetOrCreateItem(group, "labelAbbreviation", "labelAbbreviation", true);
            var abbreviationPlaceHolder = GetOrCreateItem(group, "abbreviationPlaceHolder", "abbreviationPlaceHolder", true);

            // Stored under the key "roles" but labelled "Rôles"/"Roles" below; a separate
            // "roleLabel" item holds the singular form.
            var roleGroup = GetOrCreateItem(group, "roles", "roles", true);

            //ElementsGeneralAdmin
            var itemWorkflow = GetOrCreateItem(group, "workflow", "workflow", true);
            // Plural and singular are separate keys, "domains" and "domain", so each form has to
            // be requested by its own key.
            var itemDomains = GetOrCreateItem(group, "domains", "domains", true);
            var itemDomain = GetOrCreateItem(group, "domain", "domain", true);
            // This item and "referenceDataLabel" further down carry the same wording in both
            // languages but are separate keys, so editing one leaves the other unchanged.
            var itemRefData = GetOrCreateItem(group, "referenceData", "Label for reference data feature", true);
            var itemInterface = GetOrCreateItem(group, "interface", "interface", true);
            // The keys are "userGroups" and "domainGroups"; the item variables carry an extra
            // prefix that plays no part in the lookup.
            var itemUserGroups = GetOrCreateItem(group, "userGroups", "userGroups", true);
            var itemDomainGroups = GetOrCreateItem(group, "domainGroups", "domainGroups", true);
            var itemUsers = GetOrCreateItem(group, "users", "users", true);

            // Declared away from the user-creation block, but its labels are set right after
            // "labelDetails" in both language sections.
            var itemDetailTitle = GetOrCreateItem(group, "detailTitle", "detailTitle", true);

            //Metadata Creation
            var itemMetadata = GetOrCreateItem(group, "metadata", "metadata", true);
            // singleMetadata and metadata differ in French ("Métadonnée" and "Métadonnées") but
            // both read "Metadata" in English, so only the key tells singular from plural there.
            var itemSingleMetadata = GetOrCreateItem(group, "singleMetadata", "The label for one metadata, as a grid column header", true);
            // "association" and the later "Associations" differ in case and number, and as
            // case-sensitive keys they are two unrelated items.
            var itemAssociation = GetOrCreateItem(group, "association", "association", true);
            // The key "sourceMetadata" is displayed as "Source", which is why the description
            // names its use as a task grid column header.
            var itemSource = GetOrCreateItem(group, "sourceMetadata", "The label for metadata on task grid column header", true);
            // selectionDropDown is the drop-down variant of selection; its wordings add three full
            // stops to the same word.
            var itemSelection = GetOrCreateItem(group, "selection", "selection", true);
            var itemSelectionDropDown = GetOrCreateItem(group, "selectionDropDown", "selectionDropDown", true);
            var itemOrder = GetOrCreateItem(group, "order", "order", true);
            var itemType = GetOrCreateItem(group, "type", "type", true);
            var itemValue = GetOrCreateItem(group, "value", "value", true);
            // The variable itemInit holds the key "resetButton".
            var itemInit = GetOrCreateItem(group, "resetButton", "resetButton", true);
            // The key "headerConfirmDelete" is held in itemconfirmationDelete.
            var itemconfirmationDelete = GetOrCreateItem(group, "headerConfirmDelete", "headerConfirmDelete", true);
            var itemprincipal = GetOrCreateItem(group, "principal", "principal", true);
            var itemIdentification = GetOrCreateItem(group, "identification", "identification", true);
            var itemLabel = GetOrCreateItem(group, "label", "label", true);
            // "visible" and "hidden" are separate keys, each given its own wording, not two states
            // of one item.
            var itemVisible = GetOrCreateItem(group, "visible", "visible", true);
            var itemDeletable = GetOrCreateItem(group, "deletable", "deletable", true);
            // workflowState is its own key, unrelated to the "workflow" item despite the shared
            // prefix.
            var itemWorkflowState = GetOrCreateItem(group, "workflowState", "workflowState", true);
            // listsOfValues names the lists themselves, while "Values" further down names the
            // entries of one list.
            var itemListsOfValues = GetOrCreateItem(group, "listsOfValues", "listsOfValues", true);
            // "Values" is capitalised while most keys in this group are camelCase; the key must be
            // matched exactly by whoever reads it.
            var itemValues = GetOrCreateItem(group, "Values", "Values", true);
            var itemByDefault = GetOrCreateItem(group, "byDefault", "byDefault", true);
            var itemFieldType = GetOrCreateItem(group, "fieldType", "fieldType", true);
            var itemSelectValue = GetOrCreateItem(group, "selectValue", "selectValue", true);
            var itemDisplayOrder = GetOrCreateItem(group, "displayOrder", "displayOrder", true);
            // metadataDomain is kept apart from "domain" because its wording names the metadata's
            // domain, "Domaine de la métadonnée"/"Domain of the metadata".
            var itemMetadataDomain = GetOrCreateItem(group, "metadataDomain", "metadataDomain", true);
            // searchedText is the noun for the typed text, while "search" holds the verb used on
            // the action.
            var itemSearchedText = GetOrCreateItem(group, "searchedText", "searchedText", true);
            var itemSearch = GetOrCreateItem(group, "search", "search", true);
            var itemApply = GetOrCreateItem(group, "apply", "apply label", true);

            // Here the description is the French text itself; the wordings actually shown are set
            // by the label calls for both languages.
            var itemunexistantDescription = GetOrCreateItem(group, "unexistantDescription", "Aucune description disponible", true);
            // metadataFullDetails is a distinct key from labelDetails even though both end up with
            // the English wording "Details".
            var itemmetadataFullDetails = GetOrCreateItem(group, "metadataFullDetails", "Button label for metadata full details", true);
            var itemActive = GetOrCreateItem(group, "active", "active", true);
            var itemHidden = GetOrCreateItem(group, "hidden", "Label for hidden", true);

            // "favorite" and "addToFavorites" are separate keys, one for the favourites label and
            // one for the action that adds to them.
            var itemFavorite = GetOrCreateItem(group, "favorite", "Label for favorite button", true);
            var itemAddToFavorite = GetOrCreateItem(group, "addToFavorites", "Label for add to favorite button", true);

            // The key keeps the spelling "Occured"; the English wording set below also uses that
            // spelling.
            var changesAreOccured = GetOrCreateItem(group, "changesAreOccured", "changesAreOccured", true);
            // "update" and "add" read as change-summary headings ("Modifications", "Ajouts"), not
            // as buttons; "addButton" and "addLabel" are the button and field variants.
            var itemUpdate = GetOrCreateItem(group, "update", "update", true);
            var itemAdd = GetOrCreateItem(group, "add", "add", true);
            // commentsAdded gets the same wordings as the "Comments" item
            // ("Commentaires"/"Comments") but is a separate key.
            var commentsAdded = GetOrCreateItem(group, "commentsAdded", "commentsAdded", true);

            // activatedRoles, selectedRoles and roles are three keys with three different
            // wordings; they share no text.
            var activatedRoles = GetOrCreateItem(group, "activatedRoles", "activated roles", true);

            // metadataTypeParent and referenceField form a pair, naming the parent's metadata type
            // and a field of that parent type.
            var metadataTypeParent = GetOrCreateItem(group, "metadataTypeParent", "Parent's metadata type", true);
            var referenceField = GetOrCreateItem(group, "referenceField", "referenceField", true);

            // The keys from informationLabel to mySelfLabel all end in "Label" and are requested
            // with that suffix.
            var informationLabel = GetOrCreateItem(group, "informationLabel", "informationLabel", true);
            var roleLabel = GetOrCreateItem(group, "roleLabel", "roleLabel", true);
            // The creation and update date and user keys form two date/author pairs, one for
            // creation and one for the last update.
            var creationDateLabel = GetOrCreateItem(group, "creationDateLabel", "creationDateLabel", true);
            var creationUserLabel = GetOrCreateItem(group, "creationUserLabel", "creationUserLabel", true);
            var updateDateLabel = GetOrCreateItem(group, "updateDateLabel", "updateDateLabel", true);
            var updateUserLabel = GetOrCreateItem(group, "updateUserLabel", "updateUserLabel", true);
            // addLabel is separate from "add", "addButton" and "addSchedule", although all four
            // are labelled "Ajouter" in French.
            var addLabel = GetOrCreateItem(group, "addLabel", "Add label", true);
            var mySelfLabel = GetOrCreateItem(group, "mySelfLabel", "mySelfLabel", true);

            // The three tag items below are distinct from the navigation or admin labels with
            // similar meanings and are keyed with a "Label" suffix.
            var kpi = GetOrCreateItem(group, "kpiLabel", "Label of the KPI tag", true);
            var personalData = GetOrCreateItem(group, "personalDataLabel", "Label of the personal data tag", true);
            var referenceData = GetOrCreateItem(group, "referenceDataLabel", "Label of the reference data tag", true);
            // headerMetadataMainLabel is a grid column header; it reuses the wordings "Nom"/"Name"
            // under its own key.
            var headerMetadataMainLabel = GetOrCreateItem(group, "headerMetadataMainLabel", "The name of the column header for the metadata main label", true);
            // Key and variable name differ: the key "groupingPlaceHolder" is held in headerGroupBy
            // and holds the grid's drag-to-group hint.
            var headerGroupBy = GetOrCreateItem(group, "groupingPlaceHolder", "The label displayed when no grouping selected on grid header", true);
            // The key starts with an upper-case "E" while the description is lower-case; only the
            // key identifies the item.
            var itemExports = GetOrCreateItem(group, "Export", "export", true);
            // noChoiceDone is shown as a prompt, "Choisir..."/"Choose...", not as a statement that
            // nothing was chosen.
            var itemNoChoice = GetOrCreateItem(group, "noChoiceDone", "No choice done", true);
            // The keys selectedRoles and selectedDate read as past tense, but their wordings are
            // prompts, "Sélectionner les rôles"/"Select roles".
            var itemSelectedRole = GetOrCreateItem(group, "selectedRoles", "selected roles", true);
            var itemSelectedDate = GetOrCreateItem(group, "selectedDate", "selected date", true);
            // The button keys from here to addSchedule all end in "Button", with a few exceptions
            // such as returnLastPage and addSchedule; each must be requested exactly as written.
            var itemCancelButton = GetOrCreateItem(group, "cancelButton", "cancelButton", true);
            var itemValidButton = GetOrCreateItem(group, "validButton", "validButton", true);
            // The description "Non specified" is not the displayed text; "Accueil"/"Home" are set
            // below.
            var itemHomeButton = GetOrCreateItem(group, "returnHomeButton", "Non specified", true);
            var itemSaveButton = GetOrCreateItem(group, "saveButton", "saveButton", true);
            var itemReturnLastPage = GetOrCreateItem(group, "returnLastPage", "return last page", true);
            var itemDeleteButton = GetOrCreateItem(group, "deleteButton", "delete Action Button", true);
            var itemClearButton = GetOrCreateItem(group, "clearButton", "The label of button to clear", true);
            // The key "hideButton" is held in itemHide, so the variable name drops the suffix that
            // the key carries.
            var itemHide = GetOrCreateItem(group, "hideButton", "hide Action Button", true);
            var itemConfirmButton = GetOrCreateItem(group, "confirmButton", "confirmButton", true);
            // addButton is the generic "Ajouter"/"Add" button; addSchedule and addConnection are
            // separate keys with the same French wording.
            var itemAddButton = GetOrCreateItem(group, "addButton", "addButton", true);
            var itemActivateButton = GetOrCreateItem(group, "activateButton", "activateButton", true);
            var itemPrintButton = GetOrCreateItem(group, "printButton", "printButton", true);
            var itemCloseButton = GetOrCreateItem(group, "closeButton", "closeButton", true);
            var itemRefreshButton = GetOrCreateItem(group, "refreshButton", "refreshButton", true);
            var itemEditButton = GetOrCreateItem(group, "editButton", "edit Button", true);
            var itemSortButton = GetOrCreateItem(group, "sortButton", "sort Button", true);
            // transferButton's wordings name two actions, transfer and delete, so changing the
            // action behind the button means changing both texts.
            var itemTransferButton = GetOrCreateItem(group, "transferButton", "transfer button", true);
            var itemAddSchedule = GetOrCreateItem(group, "addSchedule", "add Schedule", true);
            // The description repeats the transfer button's text, but the displayed wording is
            // "Executer"/"Run", set separately.
            var itemExecuteButton = GetOrCreateItem(group, "executeButton", "transfer button", true);
            var itemAllSelected = GetOrCreateItem(group, "allSelected", "select all element", true);
            // The description matches "allSelected", but the labels below give the opposite
            // action, "Tout désélectionner"/"Unselect all".
            var itemAllUnselected = GetOrCreateItem(group, "allUnselected", "select all element", true);
            // duplicateButton and downloadButton get their English wordings earlier in the English
            // block than their French position.
            var itemDuplicateButton = GetOrCreateItem(group, "duplicateButton", "duplicate button", true);
            var itemDownloadButton = GetOrCreateItem(group, "downloadButton", "download button", true);
            var itemScrollDownButton = GetOrCreateItem(group, "scrollDownButton", "scroll down button", true);

            // The key "filterMenuLabel" is held in filtersLabelMenu, with the words of the
            // variable name in a different order.
            var filtersLabelMenu = GetOrCreateItem(group, "filterMenuLabel", "Label for filter menu", true);
            // The key "previewLabel" is held in previewLabelButton, and "addConnection" below is
            // held in addConnectionButton.
            var previewLabelButton = GetOrCreateItem(group, "previewLabel", "Label for preview button", true);
            var addConnectionButton = GetOrCreateItem(group, "addConnection", "add Connection", true);
            var openExternalToolButton = GetOrCreateItem(group, "openExternalTool", "Open in external tool label", true);
            // The key is "moreActionsBtnLabel", abbreviated, while the variable spells out
            // moreActionsButtonLabel.
            var moreActionsButtonLabel = GetOrCreateItem(group, "moreActionsBtnLabel", "Label for more actions button", true);

            //Boolean
            var itemYes = GetOrCreateItem(group, "yes", "yes", true);
            // "yes"/"no" and the later "true"/"false" are two separate pairs of keys, labelled
            // "Oui"/"Non" and "Vrai"/"Faux".
            var itemNo = GetOrCreateItem(group, "no", "no", true);

            //Connection creation
            var itemAdress = GetOrCreateItem(group, "adress", "address", true);
            var itemPort = GetOrCreateItem(group, "port", "port", true);

            // The key "Document" starts with a capital letter and is labelled "Document" in both
            // languages.
            var labelDocument = GetOrCreateItem(group, "Document", "Document", true);

            //Searching options
            var itemAll = GetOrCreateItem(group, "all", "all option text", true);
            // "all" is lower case while "Filter" and the operator keys after it are capitalised;
            // case is part of every key.
            var itemFilter = GetOrCreateItem(group, "Filter", "Filter", true);
            // Contains and NotContains are single PascalCase words, unlike the phrase keys that
            // follow.
            var itemContains = GetOrCreateItem(group, "Contains", "Contains", true);
            var itemContainsNot = GetOrCreateItem(group, "NotContains", "NotContains", true);
            // This key and several after it contain spaces ("Is equal to", "Starts with"...), so
            // callers must pass the exact phrase, spaces included, as the key.
            var itemIsEqualTo = GetOrCreateItem(group, "Is equal to", "Is equal to", true);
            var itemIsNotEqualTo = GetOrCreateItem(group, "Is not equal to", "Is not equal to", true);
            // "Starts with" and "End with" are the exact key strings, and the second uses "End"
            // without an s.
            var itemStartsWith = GetOrCreateItem(group, "Starts with", "Starts with", true);
            var itemEndWith = GetOrCreateItem(group, "End with", "End with", true);
            // "NullOrEmpty" and "NotNullOrEmpty" are filter-operator keys; their labels describe
            // the condition ("Has no value"/"Has a value") rather than repeat the key.
            var itemIsNull = GetOrCreateItem(group, "NullOrEmpty", "NullOrEmpty", true);
            var itemHasValue = GetOrCreateItem(group, "NotNullOrEmpty", "NotNullOrEmpty", true);

            //Metadata details
            var itemAssociations = GetOrCreateItem(group, "Associations", "Associations", true);
            // The metadata detail keys from "Associations" to "Historical" are all capitalised.
            var itemFields = GetOrCreateItem(group, "Fields", "Fields", true);
            var itemField = GetOrCreateItem(group, "Field", "Field", true);
            var itemParent = GetOrCreateItem(group, "Parent", "Parent", true);
            var itemComments = GetOrCreateItem(group, "Comments", "Comments", true);
            var itemWarnings = GetOrCreateItem(group, "Warnings", "Warnings", true);
            // The key "Historical" is labelled "Historique" in French and "History" in English.
            var itemHistorical = GetOrCreateItem(group, "Historical", "Historical", true);

            //Workflow creation
            var itemMetadataType = GetOrCreateItem(group, "metadataType", "metadataType", true);
            // metadataType, trigger, states and transition are the workflow editor's keys;
            // metadataType is labelled just "Type", like the "type" item.
            var itemTrigger = GetOrCreateItem(group, "trigger", "trigger", true);
            var itemStates = GetOrCreateItem(group, "states", "states", true);
            var itemTransition = GetOrCreateItem(group, "transition", "transition", true);

            // DataQuality and ImpactAnalysis are PascalCase keys, while analysisReport next to
            // them is camelCase.
            var itemDataqualityNav = GetOrCreateItem(group, "DataQuality", "DataQuality", true);
            var itemImpactAnalysisNav = GetOrCreateItem(group, "ImpactAnalysis", "ImpactAnalysis", true);
            var itemAnalysisReportNav = GetOrCreateItem(group, "analysisReport", "analysis report button label", true);
            var itemAdvancedModule = GetOrCreateItem(group, "advancedModule", "advancedModule", true);
            // portalTitle is labelled "Portail"/"Portal".
            var itemPortalTitle = GetOrCreateItem(group, "portalTitle", "portalTitle", true);
            var itemtechnology = GetOrCreateItem(group, "technology", "technology", true);
            var itemTranslations = GetOrCreateItem(group, "translations", "translations", true);
            // workflowManagement is labelled "Gestion des workflows"/"Workflows management".
            var itemWorkflowManagement = GetOrCreateItem(group, "workflowManagement", "workflowManagement", true);

            var characteristics = GetOrCreateItem(group, "characteristics", "Label for characteristics", true);

            // Keys "true" and "false" are plain strings here, unrelated to the C# keywords; they
            // give the displayed wording of boolean values.
            var itemTrue = GetOrCreateItem(group, "true", "boolean true", true);
            // The "true" and "false" items get their French wordings in the order false, then
            // true, which has no effect because each call names its own item.
            var itemFalse = GetOrCreateItem(group, "false", "boolean false", true);

            // noMetadataToDisplay is the short no-result message; the guided-search item below is
            // the long one.
            var itemNoMetadataToDisplay = GetOrCreateItem(group, "noMetadataToDisplay", "noMetadataToDisplay", true);
            // The long guided-search message is stored as a single label; no placeholders are
            // embedded in either language.
            var itemnoMetadataToDisplayGuidedSearch = GetOrCreateItem(group, "noMetadataToDisplayGuidedSearch", "noMetadataToDisplayGuidedSearch", true);
            // The wording states a minimum of one word with 2 or more characters; it only
            // describes that rule and enforces nothing itself.
            var itemContentTooSmall = GetOrCreateItem(group, "contentTooSmall", "contentTooSmall", true);
            // The French and English labels end with a trailing space ("Liste des ", "List of ")
            // so that text appended after them stays separated; trimming them would join the
            // words.
            var itemListOfSentence = GetOrCreateItem(group, "listOfSentence", "listOfSentence", true);

            // trackingLabel is labelled "Suivi"/"Tracking".
            var trackingLabel = GetOrCreateItem(group, "trackingLabel", "trackingLabel", true);

            // Burger Menu
            var helpLabelPanel = GetOrCreateItem(group, "helpLabelPanel", "helpLabelPanel", true);
            // helpLabelPanel, helpTitle and help are three keys for the help panel's title, its
            // general heading and the plain word.
            var helpTitle = GetOrCreateItem(group, "helpTitle", "helpTitle", true);
            var help = GetOrCreateItem(group, "help", "help", true);
            // complement and complementHelp name the customised help, "Complément" and "Aide
            // personnalisée" in French.
            var complement = GetOrCreateItem(group, "complement", "complement", true);
            var complementHelp = GetOrCreateItem(group, "complementHelp", "complementHelp", true);

            // Search bar
            var itemHelpBtnPlaceHolder = GetOrCreateItem(group, "helpBtnPlaceHolderToolTip", "helpBtnPlaceHolderToolTip", true);
            // The tooltip keys end in "PlaceHolderToolTip" and are separate from the help and
            // search items with similar wordings.
            var itemAdvancedSearchBtnPlaceHolder = GetOrCreateItem(group, "advancedSearchBtnPlaceHolderToolTip", "advancedSearchBtnPlaceHolderToolTip", true);
            // The variable is upper-case unlike its neighbours, but the key is
            // "searchHistoryLabel".
            var SearchHistoryLabel = GetOrCreateItem(group, "searchHistoryLabel", "The introducing label for search history in search bar", true);
            // The key is spelled "profilBtnPlaceHolderToolTip" and must be requested with that
            // spelling.
            var itemProfilBtnPlaceHolder = GetOrCreateItem(group, "profilBtnPlaceHolderToolTip", "profilBtnPlaceHolderToolTip", true);

            // creationLabel holds the noun "Création"/"Creation", while modifyLabel holds the verb
            // "Modifier"/"Modify".
            var creationLabel = GetOrCreateItem(group, "creationLabel", "creationLabel", true);
            var modifyLabel = GetOrCreateItem(group, "modifyLabel", "modifyLabel", true);

            // "open" is a single plain key, distinct from openExternalTool.
            var open = GetOrCreateItem(group, "open", "Button label for open metadata from extension", true);

            //  Labels UserCreation.
            GetOrCreateLabel(emailAddress, _french, "Adresse email");
            // In French, FieldLogin reads "Identifiant" while loginPlaceHolder reads "Login", so
            // the caption and the placeholder show different words.
            GetOrCreateLabel(fieldLogin, _french, "Identifiant");
            GetOrCreateLabel(passwordPlaceholder, _french, "Mot de passe");
            // The confirmation placeholder spells out "Confirmation du mot de passe".
            GetOrCreateLabel(confirmePasswordPlaceholder, _french, "Confirmation du mot de passe");
            GetOrCreateLabel(emailPlaceHolder, _french, "Email");
            GetOrCreateLabel(loginPlaceHolder, _french, "Login");
            GetOrCreateLabel(language, _french, "Langue");
            // "labelDetails" is plural and "detailTitle" singular, "Détails" and "Détail".
            GetOrCreateLabel(details, _french, "Détails");
            GetOrCreateLabel(itemDetailTitle, _french, "Détail");
            // The French captions keep a space before the colon ("Nom :", "Description :"), and
            // the text is stored exactly so.
            GetOrCreateLabel(detailName, _french, "Nom :");
            GetOrCreateLabel(namePlaceHolder, _french, "Nom");
            GetOrCreateLabel(firstnamePlaceHolder, _french, "Prénom");
            GetOrCreateLabel(detailDescription, _french, "Description :");
            GetOrCreateLabel(descriptionPlaceHolder, _french, "Description");
            // The French wording is the same text as the item's description.
            GetOrCreateLabel(itemunexistantDescription, _french, "Aucune description disponible");
            // metadataFullDetails reads "Fiche complète" in French, which has no counterpart among
            // the other French labels.
            GetOrCreateLabel(itemmetadataFullDetails, _french, "Fiche complète");
            GetOrCreateLabel(previewLabelButton, _french, "Aperçu");
            GetOrCreateLabel(detailAbbreviation, _french, "Abréviation :");
            GetOrCreateLabel(abbreviationPlaceHolder, _french, "Abréviation");

            // cancelButton and validButton form the usual pair of dialog buttons.
            GetOrCreateLabel(itemCancelButton, _french, "Annuler");
            GetOrCreateLabel(itemValidButton, _french, "Valider");

            // This call repeats the email address wording already set at the top of the French
            // block.
            GetOrCreateLabel(emailAddress, _french, "Adresse email");
            // returnHomeButton reads "Accueil", and returnLastPage below reads "Retour".
            GetOrCreateLabel(itemHomeButton, _french, "Accueil");
            GetOrCreateLabel(itemSaveButton, _french, "Sauvegarder");
            GetOrCreateLabel(itemReturnLastPage, _french, "Retour");
            GetOrCreateLabel(itemDeleteButton, _french, "Supprimer");
            // clearButton reads "Vider", while resetButton reads "Réinitialiser"; the two are
            // separate actions.
            GetOrCreateLabel(itemClearButton, _french, "Vider");
            GetOrCreateLabel(itemHide, _french, "Masquer");
            GetOrCreateLabel(itemConfirmButton, _french, "Confirmer");
            GetOrCreateLabel(itemAddButton, _french, "Ajouter");
            GetOrCreateLabel(itemActivateButton, _french, "Activer");
            GetOrCreateLabel(itemPrintButton, _french, "Imprimer");
            GetOrCreateLabel(itemCloseButton, _french, "Fermer");
            // refreshButton reads "Recharger" in French and "Reload" in English.
            GetOrCreateLabel(itemRefreshButton, _french, "Recharger");
            // The French wording starts with an accented capital, "Éditer".
            GetOrCreateLabel(itemEditButton, _french, "Éditer");
            GetOrCreateLabel(itemScrollDownButton, _french, "Descendre");
            GetOrCreateLabel(filtersLabelMenu, _french, "Filtres");

            // informationLabel is plural in French, "Informations", and singular in English.
            GetOrCreateLabel(informationLabel, _french, "Informations");
            GetOrCreateLabel(roleLabel, _french, "Rôle");
            GetOrCreateLabel(creationDateLabel, _french, "Date de création");
            // The author labels are worded "Auteur de la création" and "Auteur de la dernière mise
            // à jour".
            GetOrCreateLabel(creationUserLabel, _french, "Auteur de la création");
            GetOrCreateLabel(updateDateLabel, _french, "Date de mise à jour");
            GetOrCreateLabel(updateUserLabel, _french, "Auteur de la dernière mise à jour");
            // addLabel reads "Ajouter", the same French word as the add button.
            GetOrCreateLabel(addLabel, _french, "Ajouter");
            GetOrCreateLabel(mySelfLabel, _french, "Moi");

            // addSchedule and addConnection both read "Ajouter" in French; only in English does
            // addConnection get its own wording.
            GetOrCreateLabel(itemAddSchedule, _french, "Ajouter");
            GetOrCreateLabel(addConnectionButton, _french, "Ajouter");
            GetOrCreateLabel(itemExecuteButton, _french, "Executer");
            GetOrCreateLabel(openExternalToolButton, _french, "Ouvrir dans l'outil");
            GetOrCreateLabel(moreActionsButtonLabel, _french, "Plus d'actions");

            // The select and unselect actions are opposite wordings on two keys.
            GetOrCreateLabel(itemAllSelected, _french, "Tout sélectionner");
            GetOrCreateLabel(itemAllUnselected, _french, "Tout désélectionner");

            GetOrCreateLabel(itemconfirmationDelete, _french, "Confirmation de suppression");
            GetOrCreateLabel(itemLabel, _french, "Label");
            GetOrCreateLabel(itemVisible, _french, "Visible");
            GetOrCreateLabel(itemDeletable, _french, "Supprimable");
            // "active" is the past participle "Activé", while activateButton holds the verb
            // "Activer".
            GetOrCreateLabel(itemActive, _french, "Activé");
            // "hidden" is stored in lower case, "invisible".
            GetOrCreateLabel(itemHidden, _french, "invisible");
            GetOrCreateLabel(itemYes, _french, "Oui");
            GetOrCreateLabel(itemNo, _french, "Non");

            // The address key reads "Adresse", and port reads "Port" in both languages.
            GetOrCreateLabel(itemAdress, _french, "Adresse");
            GetOrCreateLabel(itemPort, _french, "Port");

            GetOrCreateLabel(labelDocument, _french, "Document");

            // "all" reads "Tous" as a search option.
            GetOrCreateLabel(itemAll, _french, "Tous");
            // "Filter" holds the verb "Filtrer", while filterMenuLabel holds the noun "Filtres".
            GetOrCreateLabel(itemFilter, _french, "Filtrer");
            GetOrCreateLabel(itemContains, _french, "Contient");
            GetOrCreateLabel(itemContainsNot, _french, "Ne contient pas");
            GetOrCreateLabel(itemIsEqualTo, _french, "Est égal à");
            // The wording uses a typographic apostrophe while other French labels here use a
            // straight one; the two characters are different strings.
            GetOrCreateLabel(itemIsNotEqualTo, _french, "N’est pas égal à");
            GetOrCreateLabel(itemStartsWith, _french, "Commence par");
            GetOrCreateLabel(itemEndWith, _french, "Se termine par");
            // The two operators with no value and with a value read "N'a pas de valeur" and "A une
            // valeur".
            GetOrCreateLabel(itemIsNull, _french, "N'a pas de valeur");
            GetOrCreateLabel(itemHasValue, _french, "A une valeur");

            // noChoiceDone reads "Choisir..." with three full stops.
            GetOrCreateLabel(itemNoChoice, _french, "Choisir...");

            GetOrCreateLabel(itemTransition, _french, "Transitions");
            GetOrCreateLabel(itemStates, _french, "États");
            GetOrCreateLabel(itemTrigger, _french, "Déclencheurs");
            // metadataType and type both read "Type" in French.
            GetOrCreateLabel(itemMetadataType, _french, "Type");
            GetOrCreateLabel(itemWorkflow, _french, "Workflow");
            // "roles" reads "Rôles", while roleLabel reads the singular "Rôle".
            GetOrCreateLabel(roleGroup, _french, "Rôles");
            GetOrCreateLabel(itemDomains, _french, "Domaines");
            GetOrCreateLabel(itemDomain, _french, "Domaine");
            // itemRefData reads "Donnée de référence", the same as the reference data tag further
            // down.
            GetOrCreateLabel(itemRefData, _french, "Donnée de référence");
            GetOrCreateLabel(itemInterface, _french, "Interface");
            GetOrCreateLabel(itemUserGroups, _french, "Groupes d'utilisateurs");
            GetOrCreateLabel(itemDomainGroups, _french, "Groupes de domaines");
            GetOrCreateLabel(itemUsers, _french, "Utilisateurs");

            // metadata and singleMetadata differ only by the final s in French.
            GetOrCreateLabel(itemMetadata, _french, "Métadonnées");
            GetOrCreateLabel(itemSingleMetadata, _french, "Métadonnée");
            GetOrCreateLabel(itemAssociation, _french, "Association");
            GetOrCreateLabel(itemSource, _french, "Source");
            GetOrCreateLabel(itemSelection, _french, "Sélection");
            // The drop-down variant is "Sélection..." with three full stops.
            GetOrCreateLabel(itemSelectionDropDown, _french, "Sélection...");
            GetOrCreateLabel(itemOrder, _french, "Ordre");
            GetOrCreateLabel(itemType, _french, "Type");
            GetOrCreateLabel(itemValue, _french, "Valeur");
            // resetButton reads "Réinitialiser" in French.
            GetOrCreateLabel(itemInit, _french, "Réinitialiser");
            GetOrCreateLabel(itemprincipal, _french, "Principal");
            GetOrCreateLabel(itemIdentification, _french, "Identification");
            GetOrCreateLabel(itemWorkflowState, _french, "État du workflow");
            GetOrCreateLabel(itemListsOfValues, _french, "Listes de valeurs");
            // "Values" reads "Valeurs".
            GetOrCreateLabel(itemValues, _french, "Valeurs");
            GetOrCreateLabel(itemByDefault, _french, "Par défaut");
            GetOrCreateLabel(itemFieldType, _french, "Type de champ");
            GetOrCreateLabel(itemSelectValue, _french, "Sélectionner une valeur");
            GetOrCreateLabel(itemDisplayOrder, _french, "Ordre d'affichage");
            GetOrCreateLabel(itemMetadataDomain, _french, "Domaine de la métadonnée");
            GetOrCreateLabel(itemSearchedText, _french, "Texte recherché");
            // "search" holds the verb "Rechercher", and searchedText holds the noun phrase.
            GetOrCreateLabel(itemSearch, _french, "Rechercher");
            GetOrCreateLabel(itemApply, _french, "Appliquer");
            // The capitalised "Associations" key reads "Associations" in both languages.
            GetOrCreateLabel(itemAssociations, _french, "Associations");
            GetOrCreateLabel(itemFields, _french, "Champs");
            GetOrCreateLabel(itemField, _french, "Champ");
            GetOrCreateLabel(itemParent, _french, "Parent");
            GetOrCreateLabel(itemComments, _french, "Commentaires");
            GetOrCreateLabel(itemWarnings, _french, "Avertissements");
            // The key "Historical" reads "Historique" in French.
            GetOrCreateLabel(itemHistorical, _french, "Historique");
            // The navigation entries read "Qualité de données", "Analyse d'impact" and "Rapport
            // d'analyse".
            GetOrCreateLabel(itemDataqualityNav, _french, "Qualité de données");
            GetOrCreateLabel(itemImpactAnalysisNav, _french, "Analyse d'impact");
            GetOrCreateLabel(itemAnalysisReportNav, _french, "Rapport d'analyse");
            GetOrCreateLabel(itemAdvancedModule, _french, "Module avancé");
            // portalTitle reads "Portail".
            GetOrCreateLabel(itemPortalTitle, _french, "Portail");
            GetOrCreateLabel(itemtechnology, _french, "Technologie");
            GetOrCreateLabel(itemTranslations, _french, "Traductions");
            GetOrCreateLabel(itemWorkflowManagement, _french, "Gestion des workflows");
            GetOrCreateLabel(characteristics, _french, "Caractéristiques");

            // "favorite" reads the plural "Favoris".
            GetOrCreateLabel(itemFavorite, _french, "Favoris");
            GetOrCreateLabel(itemAddToFavorite, _french, "Ajouter aux favoris");

            GetOrCreateLabel(itemAdd, _french, "Ajouts");
            GetOrCreateLabel(itemUpdate, _french, "Modifications");
            // commentsAdded reads "Commentaires", the same as the "Comments" item.
            GetOrCreateLabel(commentsAdded, _french, "Commentaires");
            GetOrCreateLabel(activatedRoles, _french, "Rôles activés");
            GetOrCreateLabel(metadataTypeParent, _french, "Type de métadonnée parent");
            // referenceField reads "Champ du type parent".
            GetOrCreateLabel(referenceField, _french, "Champ du type parent");
            GetOrCreateLabel(changesAreOccured, _french, "Des modifications ont eu lieu");
            // The KPI tag reads "KPI" in both languages.
            GetOrCreateLabel(kpi, _french, "KPI");
            GetOrCreateLabel(personalData, _french, "Donnée personnelle");
            GetOrCreateLabel(referenceData, _french, "Donnée de référence");
            // headerMetadataMainLabel reads "Nom", the same as namePlaceHolder.
            GetOrCreateLabel(headerMetadataMainLabel, _french, "Nom");
            // A full sentence is stored as a grid hint; its English pair is "Drag a header to
            // group by column".
            GetOrCreateLabel(headerGroupBy, _french, "Faites glisser un en-tête pour grouper par colonne");

            // The "Export" key holds the verb "Exporter".
            GetOrCreateLabel(itemExports, _french, "Exporter");

            GetOrCreateLabel(itemFalse, _french, "Faux");
            GetOrCreateLabel(itemTrue, _french, "Vrai");
            // The two select prompts read "Sélectionner les rôles" and "Sélectionner une date".
            GetOrCreateLabel(itemSelectedRole, _french, "Sélectionner les rôles");
            GetOrCreateLabel(itemSelectedDate, _french, "Sélectionner une date");

            // sortButton reads "Ordonner".
            GetOrCreateLabel(itemSortButton, _french, "Ordonner");
            // transferButton reads "Transférer et supprimer".
            GetOrCreateLabel(itemTransferButton, _french, "Transférer et supprimer");
            GetOrCreateLabel(itemDuplicateButton, _french, "Dupliquer");
            GetOrCreateLabel(itemDownloadButton, _french, "Télécharger");
            // The guided-search message is one stored sentence pair that offers two ways forward,
            // showing suggestions or widening the search.
            GetOrCreateLabel(itemnoMetadataToDisplayGuidedSearch, _french, "Aucun résultat n'a été trouvé pour votre recherche. Vous pouvez afficher les suggestions ou élargir la recherche sur tous les champs descriptifs.");
            // The French message states the same two-character minimum as the English one.
            GetOrCreateLabel(itemContentTooSmall, _french, "Votre recherche doit contenir au moins un mot de 2 caractères ou plus");
            GetOrCreateLabel(itemNoMetadataToDisplay, _french, "Aucune métadonnée n'a été trouvée");
            // The trailing space is part of the stored value; see the item's declaration.
            GetOrCreateLabel(itemListOfSentence, _french, "Liste des ");
            GetOrCreateLabel(trackingLabel, _french, "Suivi");

            // The help panel's title embeds the application's name in both languages, so a change
            // of name touches both calls.
            GetOrCreateLabel(helpLabelPanel, _french, "Aide CalreVik");
            GetOrCreateLabel(helpTitle, _french, "Aide générale");
            GetOrCreateLabel(help, _french, "Aide");
            GetOrCreateLabel(complement, _french, "Complément");
            GetOrCreateLabel(complementHelp, _french, "Aide personnalisée");
            // The help tooltip reads "Aide", the same as the "help" item.
            GetOrCreateLabel(itemHelpBtnPlaceHolder, _french, "Aide");
            GetOrCreateLabel(itemAdvancedSearchBtnPlaceHolder, _french, "Recherche avancée");
            // The profile tooltip reads "Profil".
            GetOrCreateLabel(itemProfilBtnPlaceHolder, _french, "Profil");
            GetOrCreateLabel(SearchHistoryLabel, _french, "Historique de recherche");
            // creationLabel reads "Création" and modifyLabel reads "Modifier".
            GetOrCreateLabel(creationLabel, _french, "Création");
            GetOrCreateLabel(modifyLabel, _french, "Modifier");
            // The French wording is "Ouvrir l'application", while the item's description says it
            // opens metadata from an extension.
            GetOrCreateLabel(open, _french, "Ouvrir l'application");

            // English.

            //  Labels UserCreation.
            GetOrCreateLabel(emailAddress, _english, "Email address");
            // In English, FieldLogin and loginPlaceHolder both read "Login".
            GetOrCreateLabel(fieldLogin, _english, "Login");
            GetOrCreateLabel(passwordPlaceholder, _english, "Password");
            // The English confirmation wording is "Password Confirmation", with a capital C.
            GetOrCreateLabel(confirmePasswordPlaceholder, _english, "Password Confirmation");
            GetOrCreateLabel(emailPlaceHolder, _english, "Email");
            GetOrCreateLabel(loginPlaceHolder, _english, "Login");
            GetOrCreateLabel(language, _english, "Language");
            // labelDetails and detailTitle read "Details" and "Detail" in English.
            GetOrCreateLabel(details, _english, "Details");
            GetOrCreateLabel(itemDetailTitle, _english, "Detail");
            // The English captions have no space before the colon ("Name:", "Description:"),
            // except the abbreviation caption.
            GetOrCreateLabel(detailName, _english, "Name:");
            GetOrCreateLabel(namePlaceHolder, _english, "Name");
            GetOrCreateLabel(firstnamePlaceHolder, _english, "First name");
            GetOrCreateLabel(detailDescription, _english, "Description:");
            GetOrCreateLabel(descriptionPlaceHolder, _english, "Description");
            GetOrCreateLabel(itemunexistantDescription, _english, "Unavailable description");
            // metadataFullDetails reads "Details" in English, the same as labelDetails.
            GetOrCreateLabel(itemmetadataFullDetails, _english, "Details");
            GetOrCreateLabel(previewLabelButton, _english, "Preview");
            // The abbreviation caption is stored with a space before the colon, as in French.
            GetOrCreateLabel(detailAbbreviation, _english, "Abbreviation :");
            GetOrCreateLabel(abbreviationPlaceHolder, _english, "Abbreviation");

            GetOrCreateLabel(itemCancelButton, _english, "Cancel");
            // validButton reads "Validate".
            GetOrCreateLabel(itemValidButton, _english, "Validate");

            // returnHomeButton reads "Home".
            GetOrCreateLabel(itemHomeButton, _english, "Home");
            GetOrCreateLabel(itemSaveButton, _english, "Save");
            GetOrCreateLabel(itemReturnLastPage, _english, "Return");
            GetOrCreateLabel(itemDeleteButton, _english, "Delete");
            // clearButton reads "Clear".
            GetOrCreateLabel(itemClearButton, _english, "Clear");
            GetOrCreateLabel(itemHide, _english, "Hide");
            // The English wording is "Confirmation" while the French one is the verb "Confirmer".
            GetOrCreateLabel(itemConfirmButton, _english, "Confirmation");
            GetOrCreateLabel(itemAddButton, _english, "Add");
            GetOrCreateLabel(itemActivateButton, _english, "Activate");
            GetOrCreateLabel(itemPrintButton, _english, "Print");
            GetOrCreateLabel(itemCloseButton, _english, "Close");
            // refreshButton reads "Reload".
            GetOrCreateLabel(itemRefreshButton, _english, "Reload");
            GetOrCreateLabel(itemEditButton, _english, "Edit");
            // scrollDownButton reads "Go down".
            GetOrCreateLabel(itemScrollDownButton, _english, "Go down");
            GetOrCreateLabel(filtersLabelMenu, _english, "Filters");

            GetOrCreateLabel(addConnectionButton, _english, "Add");
            // addSchedule receives a single English call, so it keeps "Add".
            GetOrCreateLabel(itemAddSchedule, _english, "Add");
            // The same item receives "Add" two lines above and "Add connection" here; the last
            // call made is the one that determines the outcome for this item.
            GetOrCreateLabel(addConnectionButton, _english, "Add connection");
            // executeButton reads "Run".
            GetOrCreateLabel(itemExecuteButton, _english, "Run");
            // openExternalTool reads "Open in tool".
            GetOrCreateLabel(openExternalToolButton, _english, "Open in tool");
            GetOrCreateLabel(moreActionsButtonLabel, _english, "More actions");

            // allSelected and allUnselected read "Select all" and "Unselect all".
            GetOrCreateLabel(itemAllSelected, _english, "Select all");
            GetOrCreateLabel(itemAllUnselected, _english, "Unselect all");

            // duplicateButton and downloadButton read "Duplicate" and "Download".
            GetOrCreateLabel(itemDuplicateButton, _english, "Duplicate");
            GetOrCreateLabel(itemDownloadButton, _english, "Download");

            // informationLabel reads the singular "Information" in English.
            GetOrCreateLabel(informationLabel, _english, "Information");
            GetOrCreateLabel(roleLabel, _english, "Role");
            GetOrCreateLabel(creationDateLabel, _english, "Creation date");
            // The English author labels read "Author of the creation" and "Author of the last
            // update".
            GetOrCreateLabel(creationUserLabel, _english, "Author of the creation");
            GetOrCreateLabel(updateDateLabel, _english, "Update date");
            GetOrCreateLabel(updateUserLabel, _english, "Author of the last update");
            // addLabel reads "Add", the same as addButton.
            GetOrCreateLabel(addLabel, _english, "Add");
            GetOrCreateLabel(mySelfLabel, _english, "Me");

            // headerConfirmDelete reads "Deletion confirmation".
            GetOrCreateLabel(itemconfirmationDelete, _english, "Deletion confirmation");
            GetOrCreateLabel(itemLabel, _english, "Label");
            GetOrCreateLabel(itemVisible, _english, "Visible");
            GetOrCreateLabel(itemDeletable, _english, "Deletable");

            // "yes" and "no" read "Yes" and "No".
            GetOrCreateLabel(itemYes, _english, "Yes");
            GetOrCreateLabel(itemNo, _english, "No");

            // The address item reads "Address".
            GetOrCreateLabel(itemAdress, _english, "Address");
            GetOrCreateLabel(itemPort, _english, "Port");

            GetOrCreateLabel(labelDocument, _english, "Document");

            // "all" reads "All" in English.
            GetOrCreateLabel(itemAll, _english, "All");
            GetOrCreateLabel(itemFilter, _english, "Filter");
            GetOrCreateLabel(itemContains, _english, "Contains");
            GetOrCreateLabel(itemContainsNot, _english, "Does not contains");
            GetOrCreateLabel(itemIsEqualTo, _english, "Is equal to");
            GetOrCreateLabel(itemIsNotEqualTo, _english, "Is not equal to");
            GetOrCreateLabel(itemStartsWith, _english, "Starts with");
            GetOrCreateLabel(itemEndWith, _english, "End with");
            // The value operators read "Has no value" and "Has a value" in English.
            GetOrCreateLabel(itemIsNull, _english, "Has no value");
            GetOrCreateLabel(itemHasValue, _english, "Has a value");

            // noChoiceDone reads "Choose...".
            GetOrCreateLabel(itemNoChoice, _english, "Choose...");

            // "active" and "hidden" get their English wordings after the search labels, away from
            // their French position; order between items does not matter here, only that each item
            // is declared first.
            GetOrCreateLabel(itemActive, _english, "Activated");
            GetOrCreateLabel(itemHidden, _english, "hidden");

            GetOrCreateLabel(itemTransition, _english, "Transition");
            GetOrCreateLabel(itemStates, _english, "States");
            GetOrCreateLabel(itemTrigger, _english, "Triggers");
            // metadataType reads "Type" in English as well.
            GetOrCreateLabel(itemMetadataType, _english, "Type");
            GetOrCreateLabel(itemWorkflow, _english, "Workflow");
            // "roles" reads "Roles" in English.
            GetOrCreateLabel(roleGroup, _english, "Roles");
            GetOrCreateLabel(itemDomains, _english, "Domains");
            GetOrCreateLabel(itemDomain, _english, "Domain");
            GetOrCreateLabel(itemRefData, _english, "Reference data");
            GetOrCreateLabel(itemInterface, _english, "Interface");
            // The group items capitalise both words in English, "User Groups" and "Domain Groups".
            GetOrCreateLabel(itemUserGroups, _english, "User Groups");
            GetOrCreateLabel(itemDomainGroups, _english, "Domain Groups");
            GetOrCreateLabel(itemUsers, _english, "Users");

            // metadata and singleMetadata both read "Metadata" in English.
            GetOrCreateLabel(itemMetadata, _english, "Metadata");
            GetOrCreateLabel(itemSingleMetadata, _english, "Metadata");
            GetOrCreateLabel(itemAssociation, _english, "Association");
            GetOrCreateLabel(itemSource, _english, "Source");
            GetOrCreateLabel(itemSelection, _english, "Selection");
            GetOrCreateLabel(itemSelectionDropDown, _english, "Selection...");
            GetOrCreateLabel(itemOrder, _english, "Order");
            GetOrCreateLabel(itemType, _english, "Type");
            GetOrCreateLabel(itemValue, _english, "Value");
            // resetButton reads "Reset".
            GetOrCreateLabel(itemInit, _english, "Reset");
            GetOrCreateLabel(itemprincipal, _english, "Principal");
            GetOrCreateLabel(itemIdentification, _english, "Identification");
            GetOrCreateLabel(itemWorkflowState, _english, "Workflow state");
            GetOrCreateLabel(itemListsOfValues, _english, "Lists of values");
            GetOrCreateLabel(itemValues, _english, "Values");
            GetOrCreateLabel(itemByDefault, _english, "By default");
            GetOrCreateLabel(itemFieldType, _english, "Field type");
            GetOrCreateLabel(itemSelectValue, _english, "Select a value");
            GetOrCreateLabel(itemDisplayOrder, _english, "Display order");
            // metadataDomain reads "Domain of the metadata".
            GetOrCreateLabel(itemMetadataDomain, _english, "Domain of the metadata");
            GetOrCreateLabel(itemSearchedText, _english, "Searched text");
            GetOrCreateLabel(itemSearch, _english, "Search");
            GetOrCreateLabel(itemApply, _english, "Apply");
            GetOrCreateLabel(itemAssociations, _english, "Associations");
            GetOrCreateLabel(itemFields, _english, "Fields");
            GetOrCreateLabel(itemField, _english, "Field");
            GetOrCreateLabel(itemParent, _english, "Parent");
            GetOrCreateLabel(itemComments, _english, "Comments");
            GetOrCreateLabel(itemWarnings, _english, "Warnings");
            // The key "Historical" reads "History" in English.
            GetOrCreateLabel(itemHistorical, _english, "History");
            // The navigation entries read "Data quality", "Impact analysis" and "Analysis report".
            GetOrCreateLabel(itemDataqualityNav, _english, "Data quality");
            GetOrCreateLabel(itemImpactAnalysisNav, _english, "Impact analysis");
            GetOrCreateLabel(itemAnalysisReportNav, _english, "Analysis report");
            GetOrCreateLabel(itemAdvancedModule, _english, "Advanced module");
            GetOrCreateLabel(itemPortalTitle, _english, "Portal");
            GetOrCreateLabel(itemtechnology, _english, "Technology");
            GetOrCreateLabel(itemTranslations, _english, "Translations");
            // workflowManagement reads "Workflows management".
            GetOrCreateLabel(itemWorkflowManagement, _english, "Workflows management");
            GetOrCreateLabel(characteristics, _english, "Characteristics");

            // "favorite" reads "Favorites".
            GetOrCreateLabel(itemFavorite, _english, "Favorites");
            GetOrCreateLabel(itemAddToFavorite, _english, "Add to favorites");

            // "add" and "update" read "Add" and "Update" in English, singular, while the French
            // headings are the plurals "Ajouts" and "Modifications".
            GetOrCreateLabel(itemAdd, _english, "Add");
            GetOrCreateLabel(itemUpdate, _english, "Update");
            GetOrCreateLabel(commentsAdded, _english, "Comments");
            GetOrCreateLabel(activatedRoles, _english, "Activated Roles");
            GetOrCreateLabel(changesAreOccured, _english, "Changes have occured");
            GetOrCreateLabel(metadataTypeParent, _english, "Parent metadata type");
            GetOrCreateLabel(referenceField, _english, "Parent type field");
            // The KPI tag reads "KPI" in English as well.
            GetOrCreateLabel(kpi, _english, "KPI");
            GetOrCreateLabel(personalData, _english, "Personal data");
            GetOrCreateLabel(referenceData, _english, "Reference data");
            GetOrCreateLabel(headerMetadataMainLabel, _english, "Name");
            GetOrCreateLabel(headerGroupBy, _english, "Drag a header to group by column");

            // The "Export" key reads "Export".
            GetOrCreateLabel(itemExports, _english, "Export");

            // "false" and "true" read "False" and "True".
            GetOrCreateLabel(itemFalse, _english, "False");
            GetOrCreateLabel(itemTrue, _english, "True");
            GetOrCreateLabel(itemSelectedRole, _english, "Select roles");
            // selectedDate reads "Select Date" with a capital D.
            GetOrCreateLabel(itemSelectedDate, _english, "Select Date");

            // "sortButton" shows "Order" in English and "Ordonner" in French, the same word used
            // by the "order" item.
            GetOrCreateLabel(itemSortButton, _english, "Order");
            // transferButton reads "Transfer and delete".
            GetOrCreateLabel(itemTransferButton, _english, "Transfer and delete");
            // The English sentence continues in lower case after the full stop; the text is stored
            // exactly as written.
            GetOrCreateLabel(itemnoMetadataToDisplayGuidedSearch, _english, "No results were found for your search. display suggestions or broaden the search on all descriptive fields.");
            // The English message states the same two-character minimum as the French one.
            GetOrCreateLabel(itemContentTooSmall, _english, "Your search must contain at least one word of 2 characters or more");
            // noMetadataToDisplay reads "No metadata was found".
            GetOrCreateLabel(itemNoMetadataToDisplay, _english, "No metadata was found");
            // The trailing space is part of the stored value, as in the French label.
            GetOrCreateLabel(itemListOfSentence, _english, "List of ");
            // trackingLabel reads "Tracking".
            GetOrCreateLabel(trackingLabel, _english, "Tracking");

            // The English help panel title, like the French one, embeds the application's name.
            GetOrCreateLabel(helpLabelPanel, _english, "CalreVik help");
            // helpTitle reads "General help".
            GetOrCreateLabel(helpTitle, _english, "General help");
            GetOrCreateLabel(help, _english, "Help");
            GetOrCreateLabel(complement, _english, "Complement");
            // complementHelp reads "Personalized help".
            GetOrCreateLabel(complementHelp, _english, "Personalized help");
            // The help tooltip reads "Help", the same as the "help" item.
            GetOrCreateLabel(itemHelpBtnPlaceHolder, _english, "Help");
            GetOrCreateLabel(itemAdvancedSearchBtnPlaceHolder, _english, "Advanced search");
            // The English wording keeps the spelling "Profil", the same as the French one.
            GetOrCreateLabel(itemProfilBtnPlaceHolder, _english, "Profil");
            // searchHistoryLabel reads "Search history".
            GetOrCreateLabel(SearchHistoryLabel, _english, "Search history");
            // creationLabel and modifyLabel read "Creation" and "Modify".
            GetOrCreateLabel(creationLabel, _english, "Creation");
            GetOrCreateLabel(modifyLabel, _english, "Modify");
            // "open" reads "Open application".
            GetOrCreateLabel(open, _english, "Open application");
        }
    }
}
