/*
 * Seeds the translation entries for the administration page that creates and edits metadata types
 * and their fields. GetOrCreateGroup is called once, and its result is passed to fifty-eight
 * GetOrCreateItem calls. Each of those fifty-eight item variables then gets one French and one
 * English label through GetOrCreateLabel. The chain fixes the order: the group must exist before
 * any item, and an item must be held in a local before its labels can be attached. The languages
 * and the group type come from the shared fields _french, _english and _keyedElementsType, as in
 * the field categories method.
 */
using System;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding
    {
        /// <summary>
        /// Holds each item only in a local variable. Every label for these items must therefore be
        /// added inside this method, below the declaration of its item.
        /// </summary>
        private void UIAdministrationMetadataTypeAction()
        {
            // This dotted group name sits under the same UI.Administration prefix as the field
            // categories group. The trailing true matches every item call, while every label call
            // below passes false.
            var groupUIAdministrationMetadataTypeAction = GetOrCreateGroup("UI.Administration.MetadataTypeAction", "UI page metadata action in Administration", _keyedElementsType, true);


            // The three dataSpy items take their own key as description, as do most items in this
            // method. Where the description differs, as for fieldProperties or allowReferenceData,
            // it is a short English phrase instead.
            var dataSpySimple = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "dataSpySimple", "dataSpySimple", true);
            var dataSpyDetailed = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "dataSpyDetailed", "dataSpyDetailed", true);
            var dataSpyAssociation = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "dataSpyAssociation", "dataSpyAssociation", true);
            // The key stored is the string newMetadata, not the name of the local. Later label
            // calls reach the item through the variable newMetadataTypeTitle.
            var newMetadataTypeTitle = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "newMetadata", "newMetadata", true);
            var placeHolderMetadataType = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "placeHolderMetadataType", "placeHolderMetadataType", true);
            var fieldPropertiesLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "fieldProperties", "Label for field properties", true);
            var initialValueLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "initialValue", "initialValue", true);
            var editableLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "editable", "editable", true);
            var insertOnlyLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "insertOnly", "insertOnly", true);
            // The description is UseInitialValue with a capital U, while the key starts in lower
            // case. The two strings are passed separately, so they need not match.
            var useInitialValueLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "useInitialValue", "UseInitialValue", true);
            var isMainLabelLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "isMainLabel", "isMainLabel", true);
            var isTranslatedLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "isTranslated", "isTranslated", true);
            var isMandatoryLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "isMandatory", "isMandatory", true);
            var isAutomaticLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "isAutomatic", "isAutomatic", true);
            // This key begins with a capital I, unlike the camelCase keys around it, and is stored
            // exactly as written. Its French and English texts are both Identification.
            var isPartOfCompositeKeyLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "IsPartOfCompositeKey", "IsPartOfCompositeKey", true);
            var requireExtendedEditionLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "requireExtendedEdition", "requireExtendedEdition", true);
            var showInPortalLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "showInPortal", "showInPortal", true);
            // The tooltip is a separate item from showInPortal. Its texts state a limit of five
            // nesting levels in the portal menu, but that number lives only in the text, and
            // nothing in this method enforces it.
            var tooltipShowInPortal = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "tooltipShowInPortal", "tooltipShowInPortal", true);
            var dataQualityLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "dataQuality", "dataQuality", true);
            var allowCommentsLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "allowComments", "allowComments", true);
            var allowReferenceDataLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "allowReferenceData", "Label for reference data option", true);
            var enableRankingLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "enableRanking", "Label for enable ranking option", true);
            var usedForDataMarketplaceLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "usedForDataMarketplace", "Label for metadata type usage on data marketplace", true);
            // The three locals ending in Lodal are stored under the keys displayInList,
            // displayInAssociation and applyAutoComplete. A search by key will therefore not find
            // the variable names.
            var displayInListLodal = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "displayInList", "displayInList", true);
            var displayInAssociationListLodal = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "displayInAssociation", "displayInAssociation", true);
            var applyAutoCompleteLodal = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "applyAutoComplete", "applyAutoComplete", true);
            var allowDetectedByBrowserExtensionLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "allowDetectedByBrowserExtension", "Label for detected by browser extension option", true);
            // The description refers to an IsVisible field in the database. The item itself holds
            // only the word Visible in both languages, and makeItVisible below carries the
            // matching button text.
            var isVisible = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "isVisible", "field IsVisible in the database", true);

            // Icon and Color
            var iconLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "icon", "metadata type icon", true);
            // restoreIcon pairs with the icon item just above it: one labels the icon, the other
            // the button that restores the default icon.
            var restoreDefaultIconButton = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "restoreIcon", "restore default metadata type icon button", true);
            var colorPlaceHolder = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "colorPlaceHolder", "The color place holder", true);
            // The placeholder and the dropdown prompt after it concern the association link type
            // used by the portal menu. That is the same menu that showInPortal and its tooltip
            // refer to.
            var portalAssociationLinkTypePlaceHolder = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "portalAssociationLinkTypePlaceHolder", "The portal association link type place holder", true);
            var selectPortalAssociationLinkType = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "selectPortalAssociationLinkType", "select the portal association link type label for dropdown list", true);
            var makeItVisible = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "makeItVisible", "button make metadata type visible", true);


            // Stored under updateInitialValueAutomatic although the local is
            // autoUpdateInitialValue. Its texts read Automatic update and Mise à jour automatique.
            var autoUpdateInitialValue = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "updateInitialValueAutomatic", "update initial value automatic", true);

            // These three messages refuse changes to a field's data type, its referenced field and
            // the metadata type of that referenced field. Here the local names and the keys
            // coincide.
            var impossibleToChangeDataType = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "impossibleToChangeDataType", "Cannot change the data type of a field", true);
            var impossibleToChangeReferenceField = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "impossibleToChangeReferenceField", "Cannot change the referenced field of a field", true);
            var impossibleToChangeParentOfReferenceField = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "impossibleToChangeParentOfReferenceField", "Cannot change the parent of the referenced field for a field", true);

            // This dialog pair targets deleting a whole metadata type. By contrast,
            // headerConfirmDeleteField and contentConfirmDeleteField further down address deleting
            // selected fields.
            var headerDeleteDialog = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "headerDeleteDialog", "headerDeleteDialog", true);
            var labelDeleteDialog = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "labelDeleteDialog", "labelDeleteDialog", true);

            // The keys name detail, create and edit views of a field. The edit key ends in Popup
            // while the other two end in Popin, and each key is stored exactly as spelt.
            var titleFieldDetailsPopin = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "headerDetailFieldPopin", "headerDetailFieldPopin", true);
            var titleFieldCreatePopin = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "headerCreateFieldPopin", "headerCreateFieldPopin", true);
            var titleFieldUpdatePopup = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "headerEditFieldPopup", "headerEditFieldPopup", true);
            var titleDeleteFieldConfirmation = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "headerConfirmDeleteField", "headerConfirmDeleteField", true);
            var contentConfirmationDeleteField = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "contentConfirmDeleteField", "contentConfirmDeleteField", true);

            // errorFieldAlreadyExist and fieldNameAlreadyExist below are two separate keys with
            // different texts. One says the field exists; the other says a field with the same
            // name exists.
            var fieldAlreadyExist = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "errorFieldAlreadyExist", "errorFieldAlreadyExist", true);
            var fieldInternalNameEmptyError = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "errorFieldEmptyInternalName", "errorFieldEmptyInternalName", true);
            var fieldInternalDescriptionEmptyError = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "errorFieldEmptyInternalDescription", "errorFieldEmptyInternalDescription", true);
            // The parent dropdown entries come in pairs, each a default option prompting a choice
            // followed by a message saying the choice is required. The first pair covers the
            // parent metadata type, the second a field of that parent.
            var parentMetadataTypeDefaultOptionLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "dropDownListMetadataTypeParentDefaultLabel", "dropDownListMetadataTypeParentDefaultLabel", true);
            var validationMessageParentMetadataTypeDropDownList = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "validationMessageParentMetadataTypeDropDownList", "validationMessageParentMetadataTypeDropDownList", true);
            var parentFieldDefaultOptionLabel = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "dropDownListParentFieldDefaultLabel", "dropDownListParentFieldDefaultLabel", true);
            var validationMessageParentFieldDropDownList = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "validationMessageParentFieldDropDownList", "validationMessageParentFieldDropDownList", true);
            var fieldNameAlreadyExist = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "fieldNameAlreadyExist", "fieldNameAlreadyExist", true);

            #region show tracking field in list
            // showTrackingInList is the general display toggle. The four items after it name the
            // creation user, creation time, update user and update time.
            var displayTrackingInList = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "showTrackingInList", "showTrackingInList", true);
            var displayCreationUserInList = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "showCreationUserInList", "showCreationUserInList", true);
            var displayCreationTimeInList = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "showCreationTimeInList", "showCreationTimeInList", true);
            var displayUpdateUserInList = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "showUpdateUserInList", "showUpdateUserInList", true);
            var displayUpdateTimeInList = GetOrCreateItem(groupUIAdministrationMetadataTypeAction, "showUpdateTimeInList", "showUpdateTimeInList", true);
            #endregion show tracking field in list

            // French block: fifty-eight calls, one for each item above, each ending in false. The
            // order differs from the item declarations, and pairing follows the variable named in
            // each call, not its position.
            GetOrCreateLabel(dataSpySimple, _french, "Simple", false);
            GetOrCreateLabel(dataSpyDetailed, _french, "Détaillée", false);
            GetOrCreateLabel(dataSpyAssociation, _french, "Association", false);
            GetOrCreateLabel(fieldPropertiesLabel, _french, "Propriétés du champ", false);
            GetOrCreateLabel(initialValueLabel, _french, "Valeur par défaut", false);
            GetOrCreateLabel(editableLabel, _french, "Editable", false);
            GetOrCreateLabel(insertOnlyLabel, _french, "Uniquement à l'insertion", false);
            GetOrCreateLabel(useInitialValueLabel, _french, "Utiliser la valeur par défaut", false);
            GetOrCreateLabel(isMainLabelLabel, _french, "Affichage principal", false);
            GetOrCreateLabel(isTranslatedLabel, _french, "Traduisible", false);
            GetOrCreateLabel(isMandatoryLabel, _french, "Obligatoire", false);
            GetOrCreateLabel(isAutomaticLabel, _french, "Automatique", false);
            // IsPartOfCompositeKey is shown as Identification, the same word the field categories
            // page uses for its identification field label.
            GetOrCreateLabel(isPartOfCompositeKeyLabel, _french, "Identification", false);
            GetOrCreateLabel(requireExtendedEditionLabel, _french, "Étendu", false);
            GetOrCreateLabel(showInPortalLabel, _french, "Utiliser dans le portail", false);
            GetOrCreateLabel(tooltipShowInPortal, _french, "Le menu du portail affiche 5 niveaux d'imbrication, au delà les métadonnées ne seront plus affichées", false);
            GetOrCreateLabel(dataQualityLabel, _french, "Qualité de données", false);
            GetOrCreateLabel(allowCommentsLabel, _french, "Commentaires", false);
            GetOrCreateLabel(allowReferenceDataLabel, _french, "Donnée de référence", false);
            GetOrCreateLabel(enableRankingLabel, _french, "Classification", false);
            // The name Data Marketplace stays in English inside the French text, and the English
            // block uses the same words.
            GetOrCreateLabel(usedForDataMarketplaceLabel, _french, "Afficher dans la Data Marketplace", false);
            GetOrCreateLabel(allowDetectedByBrowserExtensionLabel, _french, "Détection par l'extension de navigateur", false);
            GetOrCreateLabel(displayInListLodal, _french, "Afficher dans la liste", false);
            GetOrCreateLabel(displayInAssociationListLodal, _french, "Afficher dans la liste des associations", false);
            GetOrCreateLabel(applyAutoCompleteLodal, _french, "Détecter les références", false);
            GetOrCreateLabel(isVisible, _french, "Visible", false);
            GetOrCreateLabel(iconLabel, _french, "Icône", false);
            GetOrCreateLabel(restoreDefaultIconButton, _french, "Restaurer icône par défaut", false);
            GetOrCreateLabel(colorPlaceHolder, _french, "Couleur (Analyse d'impact)", false);
            GetOrCreateLabel(portalAssociationLinkTypePlaceHolder, _french, "Type d'association pris en compte par le menu du portail", false);
            GetOrCreateLabel(selectPortalAssociationLinkType, _french, "Sélectionnez un type d'association ...", false);
            GetOrCreateLabel(makeItVisible, _french, "Rendre visible", false);
            // Here the three field errors run description, exists, name, whereas the English block
            // gives exists, name, description. Each call still targets its own item.
            GetOrCreateLabel(fieldInternalDescriptionEmptyError, _french, "La description doit être renseignée", false);
            GetOrCreateLabel(fieldAlreadyExist, _french, "Le champ existe déjà", false);
            GetOrCreateLabel(fieldInternalNameEmptyError, _french, "Le nom doit être renseigné", false);
            GetOrCreateLabel(autoUpdateInitialValue, _french, "Mise à jour automatique", false);
            GetOrCreateLabel(impossibleToChangeDataType, _french, "Il n'est pas possible de changer le type de donnée d'un champ.", false);
            GetOrCreateLabel(impossibleToChangeReferenceField, _french, "Il n'est pas possible de changer le champ référencé d'un champ.", false);
            GetOrCreateLabel(impossibleToChangeParentOfReferenceField, _french, "Il n'est pas possible de changer le type de métadonnée du champ référencé.", false);
            GetOrCreateLabel(titleFieldDetailsPopin, _french, "Détails du champ", false);
            GetOrCreateLabel(titleFieldCreatePopin, _french, "Création d'un champ", false);
            GetOrCreateLabel(titleFieldUpdatePopup, _french, "Modification du champ", false);
            GetOrCreateLabel(titleDeleteFieldConfirmation, _french, "Confirmation de suppression de champ", false);
            GetOrCreateLabel(contentConfirmationDeleteField, _french, "Voulez-vous vraiment supprimer le (les) champ(s) sélectionné(s)?", false);
            GetOrCreateLabel(newMetadataTypeTitle, _french, "Nouveau type de métadonnées", false);
            GetOrCreateLabel(placeHolderMetadataType, _french, "type de métadonnées", false);
            GetOrCreateLabel(headerDeleteDialog, _french, "Confirmation de suppression du type de métadonnées", false);
            GetOrCreateLabel(labelDeleteDialog, _french, "Voulez-vous vraiment supprimer ce type de métadonnée ?", false);
            GetOrCreateLabel(parentMetadataTypeDefaultOptionLabel, _french, "Veuillez choisir un type de métadonnée parent", false);
            GetOrCreateLabel(validationMessageParentMetadataTypeDropDownList, _french, "Le type de métadonnée parent est obligatoire.", false);
            GetOrCreateLabel(parentFieldDefaultOptionLabel, _french, "Veuillez choisir un champ du type parent", false);
            GetOrCreateLabel(validationMessageParentFieldDropDownList, _french, "Le champ du type parent est obligatoire.", false);
            GetOrCreateLabel(fieldNameAlreadyExist, _french, "Un champ du même nom existe déjà.", false);
            // displayTrackingInList and displayInListLodal receive the same French text, Afficher
            // dans la liste. They remain two distinct items under different keys.
            GetOrCreateLabel(displayTrackingInList, _french, "Afficher dans la liste", false);
            GetOrCreateLabel(displayCreationUserInList, _french, "Auteur de la création", false);
            GetOrCreateLabel(displayCreationTimeInList, _french, "Date de la création", false);
            GetOrCreateLabel(displayUpdateUserInList, _french, "Auteur de la dernière mise à jour", false);
            GetOrCreateLabel(displayUpdateTimeInList, _french, "Date de la dernière mise à jour", false);


            // English block: the same fifty-eight items, so after this method each item holds
            // exactly two labels added here, one per language field.
            GetOrCreateLabel(dataSpySimple, _english, "Simple", false);
            GetOrCreateLabel(dataSpyDetailed, _english, "Detailed", false);
            GetOrCreateLabel(dataSpyAssociation, _english, "Association", false);
            GetOrCreateLabel(fieldPropertiesLabel, _english, "Field properties", false);
            GetOrCreateLabel(initialValueLabel, _english, "Initial value", false);
            GetOrCreateLabel(editableLabel, _english, "Editable", false);
            GetOrCreateLabel(insertOnlyLabel, _english, "Insert only", false);
            GetOrCreateLabel(useInitialValueLabel, _english, "Use the initial value", false);
            GetOrCreateLabel(isMainLabelLabel, _english, "Main display", false);
            GetOrCreateLabel(isTranslatedLabel, _english, "Is translated", false);
            GetOrCreateLabel(isMandatoryLabel, _english, "Is mandatory", false);
            GetOrCreateLabel(isAutomaticLabel, _english, "Automatic", false);
            GetOrCreateLabel(isPartOfCompositeKeyLabel, _english, "Identification", false);
            GetOrCreateLabel(requireExtendedEditionLabel, _english, "Extended", false);
            GetOrCreateLabel(showInPortalLabel, _english, "Display in portal", false);
            GetOrCreateLabel(tooltipShowInPortal, _english, "The portal menu displays 5 nesting levels, beyond which the metadata will no longer be displayed.", false);
            GetOrCreateLabel(dataQualityLabel, _english, "Data quality", false);
            GetOrCreateLabel(allowCommentsLabel, _english, "Comments", false);
            GetOrCreateLabel(allowReferenceDataLabel, _english, "Reference data", false);
            GetOrCreateLabel(enableRankingLabel, _english, "Ranking", false);
            GetOrCreateLabel(usedForDataMarketplaceLabel, _english, "Display in the Data Marketplace", false);
            GetOrCreateLabel(allowDetectedByBrowserExtensionLabel, _english, "Detected by browser extension", false);
            GetOrCreateLabel(displayInListLodal, _english, "Display in list", false);
            GetOrCreateLabel(displayInAssociationListLodal, _english, "Display in the list of associations", false);
            GetOrCreateLabel(applyAutoCompleteLodal, _english, "Detect references", false);
            GetOrCreateLabel(isVisible, _english, "Visible", false);
            GetOrCreateLabel(iconLabel, _english, "Icon", false);
            GetOrCreateLabel(restoreDefaultIconButton, _english, "Restore default icon", false);
            GetOrCreateLabel(colorPlaceHolder, _english, "Color (Impact analysis)", false);
            GetOrCreateLabel(portalAssociationLinkTypePlaceHolder, _english, "Association link type taken into account by the portal menu", false);
            GetOrCreateLabel(selectPortalAssociationLinkType, _english, "Select an association link type ...", false);
            GetOrCreateLabel(makeItVisible, _english, "Make it visible", false);
            GetOrCreateLabel(autoUpdateInitialValue, _english, "Automatic update", false);
            GetOrCreateLabel(impossibleToChangeDataType, _english, "It is not possible to change the data type of a field.", false);
            GetOrCreateLabel(impossibleToChangeReferenceField, _english, "It is not possible to change the referenced field of a field.", false);
            GetOrCreateLabel(impossibleToChangeParentOfReferenceField, _english, "It is not possible to change the metadata type of the referenced field.", false);
            GetOrCreateLabel(titleFieldDetailsPopin, _english, "Field Details", false);
            GetOrCreateLabel(titleFieldCreatePopin, _english, "Create Field", false);
            GetOrCreateLabel(titleFieldUpdatePopup, _english, "Field edition", false);
            GetOrCreateLabel(titleDeleteFieldConfirmation, _english, "Confirmation deleting fields", false);
            GetOrCreateLabel(contentConfirmationDeleteField, _english, "Are you sure you want to delete the selected field(s)?", false);
            // The three field error texts start with a lower-case letter in English, while their
            // French counterparts start with a capital.
            GetOrCreateLabel(fieldAlreadyExist, _english, "field already exists", false);
            GetOrCreateLabel(fieldInternalNameEmptyError, _english, "name is required", false);
            GetOrCreateLabel(fieldInternalDescriptionEmptyError, _english, "description is required", false);
            GetOrCreateLabel(newMetadataTypeTitle, _english, "New metadata type", false);
            GetOrCreateLabel(placeHolderMetadataType, _english, "metadata type", false);
            GetOrCreateLabel(headerDeleteDialog, _english, "Confirmation of deletion of the type of metadata", false);
            GetOrCreateLabel(labelDeleteDialog, _english, "Are you sure you want to delete this type of metadata?", false);
            GetOrCreateLabel(parentMetadataTypeDefaultOptionLabel, _english, "Please choose a prent metadata type", false);
            GetOrCreateLabel(validationMessageParentMetadataTypeDropDownList, _english, "The metadata type parent is required.", false);
            GetOrCreateLabel(parentFieldDefaultOptionLabel, _english, "Please choose a field of the parent's metadata type", false);
            GetOrCreateLabel(validationMessageParentFieldDropDownList, _english, "The field of the metadata type parent is required.", false);
            GetOrCreateLabel(fieldNameAlreadyExist, _english, "A field with the same name already exists.", false);
            // The text Display in list is shared with displayInListLodal, mirroring the duplicate
            // French text for these two items.
            GetOrCreateLabel(displayTrackingInList, _english, "Display in list", false);
            GetOrCreateLabel(displayCreationUserInList, _english, "Author of the creation", false);
            GetOrCreateLabel(displayCreationTimeInList, _english, "Date of creation", false);
            GetOrCreateLabel(displayUpdateUserInList, _english, "Author of the last update", false);
            GetOrCreateLabel(displayUpdateTimeInList, _english, "Date of last update", false);
        }
    }
}
