/*
 * Builds the French and English texts for four screens: the lists-of-values page, the synonyms
 * page, the field weighting page and the user comments page. Each private method first calls
 * GetOrCreateGroup once to get a group record. It then calls GetOrCreateItem for each text key
 * under that group, and finally GetOrCreateLabel to attach a French and an English text to each
 * item. The calls chain through their return values: the group record goes into every item call,
 * and each item record goes into its two label calls. So within a method the group must come
 * before its items, and each item before its labels. The methods never call one another or reuse
 * one another's records; they share only the _keyedElementsType, _french and _english fields read
 * from this.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Registers the list-of-values screen texts: 50 items under one group, then a French label
        /// for each of the 50 and an English label for each of the 50. The return values of the
        /// item calls are held in locals only so that the two label blocks below can refer to them;
        /// nothing is returned from the method.
        /// </summary>
        private void UIAdministrationListsOfValuesAction()
        {
            // The dotted key string is what identifies the group, not the method name. Every group
            // call in these methods passes _keyedElementsType and true, so a new screen added here
            // should copy both.
            TranslationGroupsRecord parentGroup = GetOrCreateGroup("UI.Administration.ListsOfValuesAction", "UI page in the administration area to edit and display list of values", this._keyedElementsType, true);

            // In each item call, the first string is the item key and the second is a free-text
            // description. Only the key string identifies the entry; the local variable name has
            // no effect on the data passed. Renaming a local is harmless, but editing a key string
            // changes which entry is created or found.
            TranslationItemsRecord messageDeleteListOfValuesDialog = GetOrCreateItem(parentGroup, "messageDeleteListOfValuesDialog", "Header in the popup of deletion of list of values", true);
            TranslationItemsRecord headerDeleteListOfValuesDialog = GetOrCreateItem(parentGroup, "headerDeleteListOfValuesDialog", "Message in the popup of deletion of list of values", true);
            // The key here is short and generic. Its description is the only hint of where the
            // text is shown, because the French and English labels below just say "applied to".
            TranslationItemsRecord appliedTo = GetOrCreateItem(parentGroup, "appliedTo", "Navigation section label", true);
            // Several items from here on pass their own key again as the description. In those
            // cases the description adds nothing beyond the key.
            TranslationItemsRecord titleNewListOfValue = GetOrCreateItem(parentGroup, "titleNewListOfValue", "titleNewListOfValue", true);
            TranslationItemsRecord placeHolderListOfValuesName = GetOrCreateItem(parentGroup, "placeHolderListOfValuesName", "placeHolderListOfValuesName", true);
            TranslationItemsRecord placeHolderListOfValuesDescription = GetOrCreateItem(parentGroup, "placeHolderListOfValuesDescription", "placeHolderListOfValuesDescription", true);
            // This key is passed with a capital U, unlike its sibling keys. The local is
            // lower-camel-cased, so the key string, not the variable, shows the actual casing that
            // gets stored.
            TranslationItemsRecord userCanAddValues = GetOrCreateItem(parentGroup, "UserCanAddValues", "UserCanAddValues", true);
            TranslationItemsRecord customizedSort = GetOrCreateItem(parentGroup, "customizedSort", "Label for sort of value list choice customization", true);
            TranslationItemsRecord maxSelectionCount = GetOrCreateItem(parentGroup, "maxSelectionCount", "maxSelectionCount", true);
            // The key adds "ListChoice" to the local's name: the key is
            // addValueListChoiceGridButton while the local is addValueGridButton. The next item
            // follows the same pattern, so search by key string rather than by local when tracing
            // a text.
            TranslationItemsRecord addValueGridButton = GetOrCreateItem(parentGroup, "addValueListChoiceGridButton", "button to add a new value in the grid", true);
            TranslationItemsRecord saveValueGridButton = GetOrCreateItem(parentGroup, "saveValueListChoiceGridButton", "button to save the added new value in the grid", true);
            // This item and the next two pass "non specified" as the description. Only their keys
            // and their labels below show what they are for.
            TranslationItemsRecord headerDeleteValueListChoicesDialog = GetOrCreateItem(parentGroup, "headerDeleteValueListChoicesDialog", "non specified", true);
            TranslationItemsRecord messageDeleteValueListChoicesDialog = GetOrCreateItem(parentGroup, "messageDeleteValueListChoicesDialog", "non specified", true);
            TranslationItemsRecord messageValueListProtected = GetOrCreateItem(parentGroup, "messageValueListProtected", "non specified", true);
            TranslationItemsRecord addFieldDomainPropertiesGridButton = GetOrCreateItem(parentGroup, "addFieldDomainPropertiesGridButton", "button to add a new field domain properties in the grid", true);
            // The key is the shorter "selectMetadataType", and the next two items likewise use
            // "selectField" and "selectDomain". The locals are longer names for the same entries.
            TranslationItemsRecord labelSelectMetadataTypePropertyGrid = GetOrCreateItem(parentGroup, "selectMetadataType", "Label displayed in the ddl of the metadata types in the field domain properties", true);
            TranslationItemsRecord labelSelectFieldPropertyGrid = GetOrCreateItem(parentGroup, "selectField", "Label displayed in the ddl of the fields in the field domain properties", true);
            TranslationItemsRecord labelSelectDomainPropertyGrid = GetOrCreateItem(parentGroup, "selectDomain", "Label displayed in the ddl of the domains in the field domain properties", true);
            TranslationItemsRecord messageDeleteFieldDomainPropertiesDialog = GetOrCreateItem(parentGroup, "messageDeleteFieldDomainPropertiesDialog", "Header in the popup of deletion of field domain properties", true);
            TranslationItemsRecord headerDeleteFieldDomainPropertiesDialog = GetOrCreateItem(parentGroup, "headerDeleteFieldDomainPropertiesDialog", "Message in the popup of deletion of field domain properties", true);
            // This item backs the default prompt of a drop-down that can list either metadata
            // types or association definitions. Its French and English labels both mention both
            // choices.
            TranslationItemsRecord labelSelectMetadataTypeOrAssociationDefinition = GetOrCreateItem(parentGroup, "selectMetadataTypeOrAssociationDefinition", "default label in field domain proeprties grid drop down list", true);
            TranslationItemsRecord messageCreateFieldDomainPropertyDialog = GetOrCreateItem(parentGroup, "messageCreateFieldDomainPropertyDialog", "Header in the popup of creation of field domain property", true);
            TranslationItemsRecord headerCreateFieldDomainPropertyDialog = GetOrCreateItem(parentGroup, "headerCreateFieldDomainPropertyDialog", "Message in the popup of creation of field domain property", true);
            // The key says "ValueLists" (plural) while the local says "ValueList". The same
            // mismatch holds for the next three keys.
            TranslationItemsRecord messageAddValueListSuccess = GetOrCreateItem(parentGroup, "messageAddValueListsSuccess", "messageAddValueListsSuccess", true);
            TranslationItemsRecord messageUpdateValueListSuccess = GetOrCreateItem(parentGroup, "messageUpdateValueListsSuccess", "messageUpdateValueListsSuccess", true);
            TranslationItemsRecord messageDeleteValueListSuccess = GetOrCreateItem(parentGroup, "messageDeleteValueListsSuccess", "messageDeleteValueListsSuccess", true);
            TranslationItemsRecord messageValueListError = GetOrCreateItem(parentGroup, "messageValueListsError", "messageValueListsError", true);
            TranslationItemsRecord messageValueListAlreadyExists = GetOrCreateItem(parentGroup, "messageValueListAlreadyExists", "messageValueListAlreadyExists", true);
            TranslationItemsRecord messageAddValueListChoiceSuccess = GetOrCreateItem(parentGroup, "messageAddValueListChoiceSuccess", "messageAddValueListChoiceSuccess", true);
            TranslationItemsRecord messageUpdateValueListChoiceSuccess = GetOrCreateItem(parentGroup, "messageUpdateValueListChoiceSuccess", "messageUpdateValueListChoiceSuccess", true);
            TranslationItemsRecord messageDeleteValueListChoiceSuccess = GetOrCreateItem(parentGroup, "messageDeleteValueListChoiceSuccess", "messageDeleteValueListChoiceSuccess", true);
            TranslationItemsRecord messageValueListChoiceError = GetOrCreateItem(parentGroup, "messageValueListChoiceError", "messageValueListChoiceError", true);
            // The key ends in "AlreadyExist" without a final s, while the local ends in
            // "AlreadyExists". The key string is the one passed.
            TranslationItemsRecord messageValueListChoiceAlreadyExists = GetOrCreateItem(parentGroup, "messageValueListChoiceAlreadyExist", "messageValueListChoiceAlreadyExist", true);
            TranslationItemsRecord messageValueListChoiceNonDeletable = GetOrCreateItem(parentGroup, "messageValueListChoiceNonDeletable", "messageValueListChoiceNonDeletable", true);
            TranslationItemsRecord messageUserCannotAddValues = GetOrCreateItem(parentGroup, "messageUserCannotAddValues", "messageUserCannotAddValues", true);
            TranslationItemsRecord messageDefaultValueIsMandatory = GetOrCreateItem(parentGroup, "messageDefaultValueIsMandatory", "messageDefaultValueIsMandatory", true);
            // This add-success item and the update-success item below are separate keys but
            // receive identical texts in both languages. They can be reworded independently later
            // without touching each other.
            TranslationItemsRecord messageAddFieldDomainPropertySuccess = GetOrCreateItem(parentGroup, "messageAddFieldDomainPropertySuccess", "messageAddFieldDomainPropertySuccess", true);
            TranslationItemsRecord messageUpdateFieldDomainPropertySuccess = GetOrCreateItem(parentGroup, "messageUpdateFieldDomainPropertySuccess", "messageUpdateFieldDomainPropertySuccess", true);
            TranslationItemsRecord messageAddOrUpdateFieldDomainPropertyError = GetOrCreateItem(parentGroup, "messageAddOrUpdateFieldDomainPropertyError", "messageAddOrUpdateFieldDomainPropertyError", true);
            TranslationItemsRecord messageFieldDomainPropertyError = GetOrCreateItem(parentGroup, "messageFieldDomainPropertyError", "messageFieldDomainPropertyError", true);
            TranslationItemsRecord messageDeleteFieldDomainPropertySuccess = GetOrCreateItem(parentGroup, "messageDeleteFieldDomainPropertySuccess", "messageDeleteFieldDomainPropertySuccess", true);
            TranslationItemsRecord messageFieldDomainPropertyAlreadyExist = GetOrCreateItem(parentGroup, "messageFieldDomainPropertyAlreadyExist", "messageFieldDomainPropertyAlreadyExist", true);
            TranslationItemsRecord messageFieldDomainPropertyNonDeletable = GetOrCreateItem(parentGroup, "messageFieldDomainPropertyNonDeletable", "messageFieldDomainPropertyNonDeletable", true);
            TranslationItemsRecord messageNeedDefaultValueInList = GetOrCreateItem(parentGroup, "messageNeedDefaultValueInList", "messageNeedDefaultValueInList", true);
            TranslationItemsRecord messageOtherListAlreadyAssociatedForFieldForDomain = GetOrCreateItem(parentGroup, "messageOtherListAlreadyAssociatedForFieldForDomain", "messageOtherListAlreadyAssociatedForFieldForDomain", true);
            TranslationItemsRecord messageAlreadyExistAllDomains = GetOrCreateItem(parentGroup, "messageAlreadyExistAllDomains", "messageAlreadyExistAllDomains", true);
            // Its description ties this text to deleting a value list choice: it is the
            // in-progress notice while field values are being updated.
            TranslationItemsRecord messageUpdateFieldValuesInProgress = GetOrCreateItem(parentGroup, "messageUpdateFieldValuesInProgress", "Notification for field values updating on value list choice success deletion", true);
            TranslationItemsRecord valueListChoiceDisplayOrderSuccessMessage = GetOrCreateItem(parentGroup, "valueListChoiceDisplayOrderSuccessMessage", "Success message after reordering the choices in a value list", true);
            TranslationItemsRecord valueListChoiceDisplayOrderErrorMessage = GetOrCreateItem(parentGroup, "valueListChoiceDisplayOrderErrorMessage", "Error message after reordering the choices in a value list", true);
            // This title's labels contain a {0} token where the list name is inserted. Both
            // languages keep exactly one such token in the same form.
            TranslationItemsRecord titleCustomValueListChoiceOrder = GetOrCreateItem(parentGroup, "titleCustomValueListChoiceOrder", "Title of the predefined list values sort page", true);
            
            // The French block: each call pairs one item record with _french and a text. The item
            // argument, not the position of the call in the block, decides which item the text
            // belongs to. Every label call in these methods passes false as the last argument.
            GetOrCreateLabel(messageDeleteListOfValuesDialog, this._french, "Voulez-vous vraiment supprimer la liste de valeurs ?", false);
            GetOrCreateLabel(headerDeleteListOfValuesDialog, this._french, "Confirmation de suppression de la liste de valeurs", false);
            GetOrCreateLabel(appliedTo, this._french, "Appliqué à", false);
            GetOrCreateLabel(titleNewListOfValue, this._french, "Nouvelle liste de valeurs", false);
            GetOrCreateLabel(placeHolderListOfValuesName, this._french, "Nom de la liste de valeurs", false);
            GetOrCreateLabel(placeHolderListOfValuesDescription, this._french, "Description de la liste de valeurs", false);
            GetOrCreateLabel(userCanAddValues, this._french, "Editable par les utilisateurs", false);
            GetOrCreateLabel(customizedSort,this._french, "Tri personnalisé", false);
            GetOrCreateLabel(maxSelectionCount, this._french, "Nombre de valeurs possibles à la sélection", false);
            GetOrCreateLabel(addValueGridButton, this._french, "Ajouter la nouvelle valeur pour la liste", false);
            GetOrCreateLabel(saveValueGridButton, this._french, "Sauvegarder la valeur saisie et/ou modifiée", false);
            GetOrCreateLabel(headerDeleteValueListChoicesDialog, this._french, "Confirmation de suppression définitive", false);
            GetOrCreateLabel(messageDeleteValueListChoicesDialog, this._french, "Voulez-vous vraiment supprimer la/ou les valeur(s) sélectionnée(s)", false);
            // The text states that a protected list of values can be neither deleted nor modified.
            // It is the only item in this group about protection.
            GetOrCreateLabel(messageValueListProtected, this._french, "Il est impossible de supprimer ou de modifier une liste de valeur protégée", false);
            GetOrCreateLabel(addFieldDomainPropertiesGridButton, this._french, "Ajouter l'association type de métadonnée, champs pour un domaine pour la liste de valeur", false);
            GetOrCreateLabel(labelSelectMetadataTypePropertyGrid, this._french, "Sélectionner un type de métadonnée", false);
            GetOrCreateLabel(labelSelectFieldPropertyGrid, this._french, "Sélectionner un champ correspondant", false);
            GetOrCreateLabel(labelSelectDomainPropertyGrid, this._french, "Sélectionner un domaine", false);
            // This confirmation text warns that removing the list from these fields and domains
            // will historize the field values of the affected metadata instances. Its header is
            // set on the next line.
            GetOrCreateLabel(messageDeleteFieldDomainPropertiesDialog, this._french, "Voulez-vous vraiment supprimer cette liste de valeur pour ces champs et ces domaines ? Toutes les valeurs de champs pour les instances de métadonnées de ces domaines seront historisées.", false);
            GetOrCreateLabel(headerDeleteFieldDomainPropertiesDialog, this._french, "Confirmation de suppression de l'association type de métadonnée, champ et domaine ", false);
            GetOrCreateLabel(labelSelectMetadataTypeOrAssociationDefinition, this._french, "Sélectionner un type de métadonnée ou une définition d'association", false);
            // This is the warning paired with the creation dialog header below. Changing the list
            // of a field for a domain historizes that domain's field values.
            GetOrCreateLabel(messageCreateFieldDomainPropertyDialog, this._french, "Attention modifier la liste de valeur d'un champ pour un domaine entraîne l'historisation des valeurs de champs pour les instances de métadonnées de ce domaine.", false);
            GetOrCreateLabel(headerCreateFieldDomainPropertyDialog, this._french, "Confirmation du changement de liste de valeur", false);
            GetOrCreateLabel(messageAddValueListSuccess, this._french, "Liste de valeurs ajoutée", false);
            GetOrCreateLabel(messageUpdateValueListSuccess, this._french, "Liste de valeurs modifiée", false);
            GetOrCreateLabel(messageDeleteValueListSuccess, this._french, "Liste de valeurs supprimée", false);
            // In this block the already-exists label is set before the error label, the reverse of
            // the item order above. The pairing still comes only from the item argument.
            GetOrCreateLabel(messageValueListAlreadyExists, this._french, "Cette liste de valeur existe déjà", false);
            GetOrCreateLabel(messageValueListError, this._french, "Une erreur s'est produite lors de la sauvegarde de la liste de valeurs", false);
            GetOrCreateLabel(messageAddValueListChoiceSuccess, this._french, "Valeur ajoutée", false);
            GetOrCreateLabel(messageUpdateValueListChoiceSuccess, this._french, "Valeur modifiée", false);
            GetOrCreateLabel(messageDeleteValueListChoiceSuccess, this._french, "Valeur(s) supprimée(s)", false);
            GetOrCreateLabel(messageValueListChoiceError, this._french, "Une erreur s'est produite lors de la sauvegarde de la/des valeur(s)", false);
            GetOrCreateLabel(messageValueListChoiceAlreadyExists, this._french, "La liste contient déjà cette valeur", false);
            // This message explains that the default value of a list of values cannot be deleted
            // because a default value is required. The next two texts are related rules about
            // adding values and about default values.
            GetOrCreateLabel(messageValueListChoiceNonDeletable, this._french, "Il n'est pas possible de supprimer la valeur par défaut pour une liste de valeur, une valeur par défaut est obligatoire", false);
            GetOrCreateLabel(messageUserCannotAddValues, this._french, "Il n'est pas possible d'ajouter une valeur pour cette liste de valeurs", false);
            GetOrCreateLabel(messageDefaultValueIsMandatory, this._french, "Une seule valeur par défaut est obligatoire pour toutes les listes de valeurs", false);
            // Same French text as the next line; the add and update success items share one
            // wording.
            GetOrCreateLabel(messageAddFieldDomainPropertySuccess, this._french, "Liste de valeur bien appliquée sur le domaine et le champ", false);
            GetOrCreateLabel(messageUpdateFieldDomainPropertySuccess, this._french, "Liste de valeur bien appliquée sur le domaine et le champ", false);
            GetOrCreateLabel(messageAddOrUpdateFieldDomainPropertyError, this._french, "Erreur lors de l'application de la liste de valeur pour le champ", false);
            GetOrCreateLabel(messageFieldDomainPropertyError, this._french, "Une erreur s'est produite lors de la suppression", false);
            GetOrCreateLabel(messageDeleteFieldDomainPropertySuccess, this._french, "Suppression bien effectuée", false);
            GetOrCreateLabel(messageFieldDomainPropertyAlreadyExist, this._french, "L'association type de métadonnée, champ et domaine existe déjà pour cette liste de valeurs", false);
            // This text refers to the default link that applies to all domains, which cannot be
            // removed. messageAlreadyExistAllDomains a few lines down covers the case where the
            // list is already assigned to every domain.
            GetOrCreateLabel(messageFieldDomainPropertyNonDeletable, this._french, "Il n'est pas possible de supprimer la liaison par défaut applicable à tous les domaines", false);
            GetOrCreateLabel(messageNeedDefaultValueInList, this._french, "la liste prédéfini doit comporter une valeur par défaut", false);
            GetOrCreateLabel(messageOtherListAlreadyAssociatedForFieldForDomain, this._french, "Une autre liste prédéfinie est déjà associée pour ce champ dans ce domaine", false);
            GetOrCreateLabel(messageAlreadyExistAllDomains, this._french, "cette liste est déjà affectée à l'ensemble des domaines", false);
            GetOrCreateLabel(messageUpdateFieldValuesInProgress, this._french, "Mise à jour des valeurs de champs en cours", false);
            GetOrCreateLabel(valueListChoiceDisplayOrderSuccessMessage, this._french, "L'ordre des valeurs de la liste prédéfinie a été sauvegardé", false);
            GetOrCreateLabel(valueListChoiceDisplayOrderErrorMessage, this._french, "Erreur lors de la mise en ordre des valeurs de la liste prédéfinie", false);
            // Carries the {0} placeholder for the list name; the English text on the matching line
            // keeps the same token.
            GetOrCreateLabel(titleCustomValueListChoiceOrder, this._french, "Tri des valeurs pour la liste prédéfinie {0}", false);

            // The English block mirrors the French one item for item, so each of the 50 items ends
            // with one label per language. A new item needs a call in both blocks to have text in
            // both languages.
            GetOrCreateLabel(messageDeleteListOfValuesDialog, this._english, "Are you sure you want to delete the list of values?", false);
            GetOrCreateLabel(headerDeleteListOfValuesDialog, this._english, "Confirmation of deletion of the list of values", false);
            GetOrCreateLabel(appliedTo, this._english, "Applied to", false);
            GetOrCreateLabel(titleNewListOfValue, this._english, "New list of values", false);
            GetOrCreateLabel(placeHolderListOfValuesName, this._english, "List of values name", false);
            GetOrCreateLabel(placeHolderListOfValuesDescription, this._english, "List of values description", false);
            GetOrCreateLabel(userCanAddValues, this._english, "Editable by users", false);
            GetOrCreateLabel(customizedSort, this._english, "Customized sort", false);
            GetOrCreateLabel(maxSelectionCount, this._english, "Number of possible values at the selection", false);
            GetOrCreateLabel(addValueGridButton, this._english, "Add the new value for the list", false);
            GetOrCreateLabel(saveValueGridButton, this._english, "Save the entered or modified value", false);
            GetOrCreateLabel(headerDeleteValueListChoicesDialog, this._english, "Confirmation of definitive deletion", false);
            GetOrCreateLabel(messageDeleteValueListChoicesDialog, this._english, "Are you sure you want to delete the selected value(s)", false);
            GetOrCreateLabel(messageValueListProtected, this._english, "It is forbidden to delete or update a protected list of values", false);
            // The English wording differs in structure from the French one for the same button,
            // but both describe adding an association for the list of values.
            GetOrCreateLabel(addFieldDomainPropertiesGridButton, this._english, "Add the association between the list of values, the metadata type and it's fields", false);
            GetOrCreateLabel(labelSelectMetadataTypePropertyGrid, this._english, "Select a metadata type", false);
            GetOrCreateLabel(labelSelectFieldPropertyGrid, this._english, "Select a corresponding field", false);
            GetOrCreateLabel(labelSelectDomainPropertyGrid, this._english, "Select a domain", false);
            GetOrCreateLabel(messageDeleteFieldDomainPropertiesDialog, this._english, "Do you really want to remove this value list for these fields and domains? All field values for the metadata instances of these domains will be historized.", false);
            GetOrCreateLabel(headerDeleteFieldDomainPropertiesDialog, this._english, "Confirmation of deletion of the metadata type, field and domain association", false);
            GetOrCreateLabel(labelSelectMetadataTypeOrAssociationDefinition, this._english, "Select a metadata type or an association definition", false);
            // The English counterpart of the historization warning shown before a field's value
            // list is changed for a domain.
            GetOrCreateLabel(messageCreateFieldDomainPropertyDialog, this._english, "Caution : modifying the value list of a field for a domain leads to the history of the field values for the metadata instances of this domain.", false);
            GetOrCreateLabel(headerCreateFieldDomainPropertyDialog, this._english, "Confirmation of value list change", false);
            GetOrCreateLabel(messageAddValueListSuccess, this._english, "Values list added", false);
            GetOrCreateLabel(messageUpdateValueListSuccess, this._english, "Values list updated", false);
            GetOrCreateLabel(messageDeleteValueListSuccess, this._english, "Values list deleted", false);
            // As in the French block, already-exists is set before the error text here. Order
            // within the block does not change the pairing.
            GetOrCreateLabel(messageValueListAlreadyExists, this._english, "Values list already exists", false);
            GetOrCreateLabel(messageValueListError, this._english, "An error occured while saving the values list", false);
            GetOrCreateLabel(messageAddValueListChoiceSuccess, this._english, "Value added", false);
            GetOrCreateLabel(messageUpdateValueListChoiceSuccess, this._english, "Value updated", false);
            GetOrCreateLabel(messageDeleteValueListChoiceSuccess, this._english, "Value(s) deleted", false);
            GetOrCreateLabel(messageValueListChoiceError, this._english, "An error occured while saving the value(s)", false);
            GetOrCreateLabel(messageValueListChoiceAlreadyExists, this._english, "The list already contains this value", false);
            GetOrCreateLabel(messageValueListChoiceNonDeletable, this._english, "It is not possible to delete the default value for a list of values, a default value is required", false);
            GetOrCreateLabel(messageUserCannotAddValues, this._english, "It is not allowed to add values to this list of values", false);
            GetOrCreateLabel(messageDefaultValueIsMandatory, this._english, "At least one default value is mandatory for all lists of values", false);
            // Same English text as the next line, matching the shared French wording of the add
            // and update success items.
            GetOrCreateLabel(messageAddFieldDomainPropertySuccess, this._english, "Value list well-applied on domain and field", false);
            GetOrCreateLabel(messageUpdateFieldDomainPropertySuccess, this._english, "Value list well-applied on domain and field", false);
            GetOrCreateLabel(messageAddOrUpdateFieldDomainPropertyError, this._english, "Error while applying value list on the selected domain and field", false);
            GetOrCreateLabel(messageFieldDomainPropertyError, this._english, "An error occured during deletion", false);
            GetOrCreateLabel(messageDeleteFieldDomainPropertySuccess, this._english, "Successful removal", false);
            GetOrCreateLabel(messageFieldDomainPropertyAlreadyExist, this._english, "The association metadata type, field and domain already exists for this list of values", false);
            // The English text for the non-deletable default link, paired with the French text set
            // earlier on the same item record.
            GetOrCreateLabel(messageFieldDomainPropertyNonDeletable, this._english, "It is not allowed to delete the default link between the value list and the field", false);
            GetOrCreateLabel(messageNeedDefaultValueInList, this._english, "the predefined list must have a default value", false);
            GetOrCreateLabel(messageOtherListAlreadyAssociatedForFieldForDomain, this._english, "Another predefined list is already associated for this field in this field", false);
            GetOrCreateLabel(messageAlreadyExistAllDomains, this._english, "this list is already assigned to all domains", false);
            GetOrCreateLabel(messageUpdateFieldValuesInProgress, this._english, "Update of field values in progress.", false);
            GetOrCreateLabel(valueListChoiceDisplayOrderSuccessMessage, this._english, "The order of the values in the predefined list has been saved", false);
            GetOrCreateLabel(valueListChoiceDisplayOrderErrorMessage, this._english, "Error when ordering values from the predefined list", false);
            // English title with the same single {0} token as the French text, so one inserted
            // list name fills either language.
            GetOrCreateLabel(titleCustomValueListChoiceOrder, this._english, "Sort values for the predefined list {0}", false);
        }

        /// <summary>
        /// Registers the synonyms screen texts: 12 items in one group, each given one French and
        /// one English label. It follows the same group, then items, then labels sequence as the
        /// other methods.
        /// </summary>
        private void UIAdministrationSynonymsAction()
        {
            // A separate group key from the list-of-values screen. Item keys here such as
            // headerDeleteDialogMultiple live under this group's record only.
            TranslationGroupsRecord parentGroup = GetOrCreateGroup("UI.Administration.SynonymsAction", "UI page in the administration area to edit and display synonyms", this._keyedElementsType, true);

            // From here on each description names the screen element the text is used for. Unlike
            // the list-of-values method, none of them repeats its key.
            TranslationItemsRecord synonymsPageTitle = GetOrCreateItem(parentGroup, "synonymsPageTitle", "Title of the page for synonyms management", true);
            TranslationItemsRecord synonymsColumnLabel = GetOrCreateItem(parentGroup, "synonymsColumnLabel", "The label of the synonyms column on synonyms customization page", true);
            TranslationItemsRecord nameColumnLabel = GetOrCreateItem(parentGroup, "nameColumnLabel", "The label of the name column on synonyms customization page", true);
            TranslationItemsRecord applyColumnLabel = GetOrCreateItem(parentGroup, "applyColumnLabel", "The label of the apply column on synonyms customization page", true);
            // The "Multiple" suffix in this key and the next one matches texts that speak of
            // deleting several synonym groups at once.
            TranslationItemsRecord headerDeleteDialogMultiple = GetOrCreateItem(parentGroup, "headerDeleteDialogMultiple", "Popin title for synonym delete confirmation", true);
            TranslationItemsRecord labelDeleteDialogMultiple = GetOrCreateItem(parentGroup, "labelDeleteDialogMultiple", "Popin text for synonym delete confirmation", true);
            // This shows when deletion is requested with no synonym group selected, according to
            // its description.
            TranslationItemsRecord noSynonymSelectedNotification = GetOrCreateItem(parentGroup, "noSynonymSelectedNotification", "Notification message for no synonym selected on deletion", true);
            TranslationItemsRecord messageAddSynonymSuccess = GetOrCreateItem(parentGroup, "messageAddSynonymSuccess", "Notification message for adding synonym", true);
            TranslationItemsRecord messageUpdateSynonymSuccess = GetOrCreateItem(parentGroup, "messageUpdateSynonymSuccess", "Notification message for updating synonym", true);
            // The invalid-form text combines the two rules that the next two items state
            // separately: a name is required, and at least one value is required.
            TranslationItemsRecord messageInvalidForm = GetOrCreateItem(parentGroup, "messageInvalidForm", "Notification message for invalid form", true);
            TranslationItemsRecord requiredNameErrorMessage = GetOrCreateItem(parentGroup, "requiredNameErrorMessage", "Required message for synonym name", true);
            TranslationItemsRecord requiredValuesErrorMessage = GetOrCreateItem(parentGroup, "requiredValuesErrorMessage", "Required message for synonym values", true);

            // The page title and the synonyms column header get the same French text, "Synonymes".
            // They are still two items, so either can be changed alone.
            GetOrCreateLabel(synonymsPageTitle, this._french, "Synonymes", false);
            GetOrCreateLabel(synonymsColumnLabel, this._french, "Synonymes", false);
            GetOrCreateLabel(nameColumnLabel, this._french, "Nom du groupe", false);
            GetOrCreateLabel(applyColumnLabel, this._french, "Appliqué", false);
            // The header and body of the delete confirmation both speak of synonym groups in the
            // plural.
            GetOrCreateLabel(headerDeleteDialogMultiple, this._french, "Confirmation de suppression de groupe de synonymes", false);
            GetOrCreateLabel(labelDeleteDialogMultiple, this._french, "Voulez-vous vraiment supprimer ces groupes de synonymes ?", false);
            GetOrCreateLabel(noSynonymSelectedNotification, this._french, "Aucun groupe de synonymes n'est sélectionné", false);
            GetOrCreateLabel(messageAddSynonymSuccess, this._french, "Le groupe de synonymes a été ajouté", false);
            GetOrCreateLabel(messageUpdateSynonymSuccess, this._french, "Le groupe de synonymes a été mis à jour", false);
            // This French text restates both required-field rules in one sentence, for the
            // form-level notification.
            GetOrCreateLabel(messageInvalidForm, this._french, "Le nom et au moins une valeur sont requis pour les groupes de synonymes", false);
            GetOrCreateLabel(requiredNameErrorMessage, this._french, "Le champ Nom est requis", false);
            GetOrCreateLabel(requiredValuesErrorMessage, this._french, "Ajouter au moins un synonyme", false);

            // English block: one call per item, the same 12 items as the French block, in the same
            // order.
            GetOrCreateLabel(synonymsPageTitle, this._english, "Synonyms", false);
            GetOrCreateLabel(synonymsColumnLabel, this._english, "Synonyms", false);
            GetOrCreateLabel(nameColumnLabel, this._english, "Group name", false);
            GetOrCreateLabel(applyColumnLabel, this._english, "Applied", false);
            GetOrCreateLabel(headerDeleteDialogMultiple, this._english, "Confirmation of synonym deletion", false);
            // English body of the multi-delete confirmation, paired with the French question set
            // on the same item.
            GetOrCreateLabel(labelDeleteDialogMultiple, this._english, "Do you really want to remove these synonyms group?", false);
            GetOrCreateLabel(noSynonymSelectedNotification, this._english, "No synonyms group selected", false);
            GetOrCreateLabel(messageAddSynonymSuccess, this._english, "The synonyms group has been added", false);
            GetOrCreateLabel(messageUpdateSynonymSuccess, this._english, "The synonyms group has been updated", false);
            // English form-level message; it states the same two requirements as the two
            // field-level messages after it.
            GetOrCreateLabel(messageInvalidForm, this._english, "The name and at least one value are required for synonyms group.", false);
            GetOrCreateLabel(requiredNameErrorMessage, this._english, "The field Name is required", false);
            GetOrCreateLabel(requiredValuesErrorMessage, this._english, "Add at least one synonym", false);
        }

        /// <summary>
        /// Registers the field weighting screen texts: 8 items in one group, each given one French
        /// and one English label.
        /// </summary>
        private void UIAdministrationFieldWeightingAction()
        {
            // The group key follows the same "UI.Administration." prefix as the two previous
            // screens.
            TranslationGroupsRecord parentGroup = GetOrCreateGroup("UI.Administration.FieldWeightingAction", "UI page in the administration area to manage field weighting", this._keyedElementsType, true);

            // The first three items are the page title, an update error and an update success
            // notice. The remaining five are grid column headers.
            TranslationItemsRecord fieldWeightingManagementPageTitle = GetOrCreateItem(parentGroup, "fieldWeightingManagementPageTitle", "Page title for field wighting management", true);
            TranslationItemsRecord errorOnUpdateFieldWeighting = GetOrCreateItem(parentGroup, "errorOnUpdateFieldWeighting", "Error message on update field weight", true);
            // The labels for this notice contain a {0} token where the modified field or fields
            // are inserted.
            TranslationItemsRecord updateFieldWeightingNotificationMessage = GetOrCreateItem(parentGroup, "updateFieldWeightingNotificationMessage", "Notification message for updating field weighting success", true);
            // These five column items cover, in order, metadata category, metadata type, field
            // category, field and weighting.
            TranslationItemsRecord metadataCategoryColumnLabel = GetOrCreateItem(parentGroup, "metadataCategoryColumnLabel", "Column label for metadata category", true);
            TranslationItemsRecord metadataTypeColumnLabel = GetOrCreateItem(parentGroup, "metadataTypeColumnLabel", "Column label for metadata type", true);
            TranslationItemsRecord fieldCategoryColumnLabel = GetOrCreateItem(parentGroup, "fieldCategoryColumnLabel", "Column label for field category", true);
            TranslationItemsRecord fieldColumnLabel = GetOrCreateItem(parentGroup, "fieldColumnLabel", "Column label for field label", true);
            TranslationItemsRecord weightingColumnLabel = GetOrCreateItem(parentGroup, "weightingColumnLabel", "Column label for weighting", true);

            // French block, one label per item, in the same order as the items were created.
            GetOrCreateLabel(fieldWeightingManagementPageTitle, this._french, "Pondération des champs", false);
            GetOrCreateLabel(errorOnUpdateFieldWeighting, this._french, "Une erreur est survenue lors de la modification du champ", false);
            // French success notice with its {0} token for the field names; the English text keeps
            // one matching token.
            GetOrCreateLabel(updateFieldWeightingNotificationMessage, this._french, "La pondération du/des champ(s) {0} a été modifiée", false);
            GetOrCreateLabel(metadataCategoryColumnLabel, this._french, "Catégorie métadonnée", false);
            GetOrCreateLabel(metadataTypeColumnLabel, this._french, "Type de métadonnée", false);
            GetOrCreateLabel(fieldCategoryColumnLabel, this._french, "Catégorie champs", false);
            GetOrCreateLabel(fieldColumnLabel, this._french, "Champ", false);
            GetOrCreateLabel(weightingColumnLabel, this._french, "Pondération", false);

            // English block mirroring the French one for the same 8 items.
            GetOrCreateLabel(fieldWeightingManagementPageTitle, this._english, "Fields weighting", false);
            GetOrCreateLabel(errorOnUpdateFieldWeighting, this._english, "An error occurred when modifying the field", false);
            // English success notice; the {0} token sits where the field names go, as in the
            // French text.
            GetOrCreateLabel(updateFieldWeightingNotificationMessage, this._english, "The weighting of the field(s) {0} has been modified", false);
            GetOrCreateLabel(metadataCategoryColumnLabel, this._english, "Metadata category", false);
            GetOrCreateLabel(metadataTypeColumnLabel, this._english, "Metadata type", false);
            GetOrCreateLabel(fieldCategoryColumnLabel, this._english, "Field Category", false);
            GetOrCreateLabel(fieldColumnLabel, this._english, "Field", false);
            GetOrCreateLabel(weightingColumnLabel, this._english, "Weighting", false);
        }

        /// <summary>
        /// Registers the user comments management texts: 12 items in one group, each given one
        /// French and one English label. The group key is under "UI.Organization" rather than
        /// "UI.Administration".
        /// </summary>
        private void UIOrganizationUserCommentsManagement()
        {
            // The key ends in "Managements" (plural) while the method name ends in "Management".
            // The string passed here is the group's identifier.
            TranslationGroupsRecord parentGroup = GetOrCreateGroup("UI.Organization.UserCommentsManagements", "Ui organisation user comments managements", this._keyedElementsType, true);

            // Most keys here start with headerTitleGrid and back grid column headers. headerPage,
            // labelReviewedUserComment and the two delete-dialog items are the exceptions.
            TranslationItemsRecord headerPage = GetOrCreateItem(parentGroup, "headerPage", "header page", true);
            TranslationItemsRecord headerTitleGridUserComment = GetOrCreateItem(parentGroup, "headerTitleGridUserComment", "header title grid user comment", true);
            TranslationItemsRecord headerTitleGridUser = GetOrCreateItem(parentGroup, "headerTitleGridUser", "header title grid user", true);
            TranslationItemsRecord headerTitleGridPublish = GetOrCreateItem(parentGroup, "headerTitleGridPublish", "header title grid publish", true);
            // This item's description reads the same as headerTitleGridUserComment's. Only the key
            // tells the two entries apart.
            TranslationItemsRecord headerTitleGridUpdate = GetOrCreateItem(parentGroup, "headerTitleGridUpdate", "header title grid user comment", true);
            TranslationItemsRecord headerTitleGridMetadataType = GetOrCreateItem(parentGroup, "headerTitleGridMetadataType", "header title grid metadata type", true);
            TranslationItemsRecord headerTitleGridMetadata = GetOrCreateItem(parentGroup, "headerTitleGridMetadata", "header title grid metadata", true);
            TranslationItemsRecord headerTitleGridHistorical = GetOrCreateItem(parentGroup, "headerTitleGridHistorical", "header title grid Historical", true);
            TranslationItemsRecord headerTitleGridIsValid = GetOrCreateItem(parentGroup, "headerTitleGridIsValid", "header title grid is valid", true);
            // This item backs the action that validates a comment, according to its French label
            // "Valider le commentaire".
            TranslationItemsRecord labelReviewedUserComment = GetOrCreateItem(parentGroup, "labelReviewedUserComment", "label reviewed user comment", true);
            TranslationItemsRecord headerDeleteDialog = GetOrCreateItem(parentGroup, "headerDeleteDialog", "header delete dialog", true);
            TranslationItemsRecord labelDeleteDialog = GetOrCreateItem(parentGroup, "labelDeleteDialog", "label delete dialog", true);

            // French block; one label per item, in the same order as the items.
            GetOrCreateLabel(headerPage, this._french, "Gestion des commentaires", false);
            GetOrCreateLabel(headerTitleGridUserComment, this._french, "Commentaire", false);
            GetOrCreateLabel(headerTitleGridUser, this._french, "Créateur", false);
            GetOrCreateLabel(headerTitleGridPublish, this._french, "Publiée", false);
            GetOrCreateLabel(headerTitleGridUpdate, this._french, "Mis à jour", false);
            GetOrCreateLabel(headerTitleGridMetadataType, this._french, "Type de métadonnée", false);
            GetOrCreateLabel(headerTitleGridMetadata, this._french, "Métadonnée", false);
            GetOrCreateLabel(headerTitleGridHistorical, this._french, "Historique", false);
            // The French "Validé" column header is paired with the English "Validated" set on the
            // same item further down.
            GetOrCreateLabel(headerTitleGridIsValid, this._french, "Validé", false);
            GetOrCreateLabel(labelReviewedUserComment, this._french, "Valider le commentaire", false);
            GetOrCreateLabel(headerDeleteDialog, this._french, "Suppression de commentaires", false);
            GetOrCreateLabel(labelDeleteDialog, this._french, "Voulez-vous vraiment supprimer les commentaires ?", false);

            // English block for the same 12 items, in the same order.
            GetOrCreateLabel(headerPage, this._english, "Management comments", false);
            GetOrCreateLabel(headerTitleGridUserComment, this._english, "Comments", false);
            GetOrCreateLabel(headerTitleGridUser, this._english, "Creator", false);
            GetOrCreateLabel(headerTitleGridPublish, this._english, "Publish", false);
            GetOrCreateLabel(headerTitleGridUpdate, this._english, "Update", false);
            GetOrCreateLabel(headerTitleGridMetadataType, this._english, "Metadata Type", false);
            GetOrCreateLabel(headerTitleGridMetadata, this._english, "Metadata", false);
            GetOrCreateLabel(headerTitleGridHistorical, this._english, "History", false);
            GetOrCreateLabel(headerTitleGridIsValid, this._english, "Validated", false);
            // English text for the comment validation action, set on the same item record as its
            // French counterpart.
            GetOrCreateLabel(labelReviewedUserComment, this._english, "Valid user comment", false);
            GetOrCreateLabel(headerDeleteDialog, this._english, "Comments deletion", false);
            // Final English label of this group; after this line every item created in the method
            // has both its French and its English text.
            GetOrCreateLabel(labelDeleteDialog, this._english, "Are you sure you want to delete comments?", false);
       }
    }
}
