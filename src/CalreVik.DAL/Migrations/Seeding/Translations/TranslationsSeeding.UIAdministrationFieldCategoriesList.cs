/*
 * Seeds the translatable texts for the administration page that lists field categories.
 * GetOrCreateGroup runs once, and its result is passed to fifteen GetOrCreateItem calls. Each of
 * those fifteen item variables is then given one French and one English text through
 * GetOrCreateLabel. The chain fixes the order: the group must exist before any item, and an item
 * must be held in a local before its labels can be attached. The language targets and the group
 * type come from the shared fields _french, _english and _keyedElementsType of the partial class.
 */
namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding
    {
        /// <summary>
        /// Takes no input and returns nothing. Its whole effect lies in the helper calls, which run
        /// top to bottom each time it is invoked, and every item handle lives only in a local here.
        /// </summary>
        private void UIAdministrationFieldCategoriesList()
        {
            // The dotted first string names the group and the second reads as a description of it.
            // The trailing true is repeated on every item call below, while every label call
            // passes false instead.
            var groupeUIAdministrationFieldCategoriesList = GetOrCreateGroup("UI.Administration.FieldCategoriesList", "UI page field categories list in Administration", _keyedElementsType, true);

            // Each item call takes the group, a key string, a description string and true. The key
            // does not always match the local: identificationFieldLabel is stored under
            // identificationField and noSelectedFieldCategoriesErrorMessage under
            // noFieldCategoriesSelectedNotification.
            var fieldCategoriesLabel = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "fieldCategoriesLabel", "Label for field categories", true);
            var deleteConfirmationTitle = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "headerConfirmationDelete", "Title of the delete confirmation popin", true);
            var deleteConfirmationMessage = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "messageConfirmationDelete", "Delete confirmation message", true);
            var noSelectedFieldCategoriesErrorMessage = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "noFieldCategoriesSelectedNotification", "Notification message when no field category is selected to perform an action", true);
            var deleteErrorPopinTitle = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "existingAttachedEntitiesPopinTitle", "Popin header for attached metadata type or association definition on field categories to delete", true);
            var updateErrorPopinTitle = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "existingAttachedEntitiesUpdatePopinTitle", "Popin header for attached metadata type or association definition on field categories to uptade", true);
            var deleteErrorPopinContent = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "existingAttachedEntitiesPopinContent", "Popin content for attached metadata type or association definition on field categories to delete", true);
            // Only the delete and update failures get title items of their own. The hide case has
            // just this content item, and contactAdminPopinContent below adds the closing advice
            // for the delete popin.
            var hideErrorPopinContent = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "existingAttachedEntitiesForHidePopinContent", "Popin content for attached metadata type or association definition on field categories to hide", true);
            var referenceFieldLabel = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "referenceFieldLabel", "Reference field label", true);
            var identificationFieldLabel = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "identificationField", "Identification field label", true);
            var mandatoryFieldLabel = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "mandatoryField", "Mandatory field label", true);
            var mainLabelFieldLabel = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "mainLabelField", "Main label field label", true);
            var contactAdminPopinContent = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "contactAdminPopinContent", "Contact admin label on delete field categories error popin", true);
            var updateFieldCategoriesOrderSuccess = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "updateFieldCategoriesOrderSuccess", "Notification message for update success field categories order", true);
            var updateFieldCategoriesOrderError = GetOrCreateItem(groupeUIAdministrationFieldCategoriesList, "updateFieldCategoriesOrderError", "Error notification message during field categories order update", true);

            // French block: one call for each of the fifteen items above, each ending in false.
            // Every call names its item through its local, so a text is tied to an item by
            // variable and not by position.
            GetOrCreateLabel(fieldCategoriesLabel, _french, "Catégories de champs", false);
            GetOrCreateLabel(deleteConfirmationTitle, _french, "Confirmation de suppression", false);
            GetOrCreateLabel(deleteConfirmationMessage, _french, "Voulez-vous vraiment supprimer ce(s) catégorie(s) de champs ?", false);
            GetOrCreateLabel(noSelectedFieldCategoriesErrorMessage, _french, "Aucune catégorie de champs n'a été sélectionné", false);
            // The French block gives the update failure title before the delete one, while the
            // English block reverses them. Because pairing goes by variable, the two blocks can be
            // reordered independently.
            GetOrCreateLabel(updateErrorPopinTitle, _french, "Echec de la mise à jour", false);
            GetOrCreateLabel(deleteErrorPopinTitle, _french, "Echec de la suppression", false);
            GetOrCreateLabel(deleteErrorPopinContent, _french, "Une ou plusieurs catégorie(s) de champs sont encore utilisées dans certaine(s) entité(s) :", false);
            GetOrCreateLabel(hideErrorPopinContent, _french, "Impossible de masquer cette catégorie de champs. Déplacez ou supprimez les champs principaux, d'identification, obligatoires ou référencés.", false);
            GetOrCreateLabel(referenceFieldLabel, _french, "Champ référencé", false);
            GetOrCreateLabel(mandatoryFieldLabel, _french, "Obligatoire", false);
            GetOrCreateLabel(identificationFieldLabel, _french, "Identification", false);
            GetOrCreateLabel(mainLabelFieldLabel, _french, "Nom de la métadonnée", false);
            GetOrCreateLabel(contactAdminPopinContent, _french, "Modifiez le(s) entité(s) avant de supprimer ce(s) catégorie(s) de champs ou contacter un administrateur.", false);
            GetOrCreateLabel(updateFieldCategoriesOrderSuccess, _french, "L'ordre de catégories de champs a été sauvegardé", false);
            GetOrCreateLabel(updateFieldCategoriesOrderError, _french, "Une erreur est survenue lors de la mise à jour de l'ordre des catégories de champs", false);

            // English block: the same fifteen items receive their English texts. After this method
            // has run, each key has exactly two labels added here, one for each language field.
            GetOrCreateLabel(fieldCategoriesLabel, _english, "Field categories", false);
            GetOrCreateLabel(deleteConfirmationTitle, _english, "Delete confirmation", false);
            GetOrCreateLabel(deleteConfirmationMessage, _english, "Do you really want to delete these field categorie(s)?", false);
            GetOrCreateLabel(noSelectedFieldCategoriesErrorMessage, _english, "No field category has been selected", false);
            GetOrCreateLabel(deleteErrorPopinTitle, _english, "Deletion failed", false);
            GetOrCreateLabel(updateErrorPopinTitle, _english, "Update failed", false);
            GetOrCreateLabel(deleteErrorPopinContent, _english, "One or more field categorie(s) are still used in some entitie(s):", false);
            GetOrCreateLabel(hideErrorPopinContent, _english, "This field category cannot be hidden. Move or delete the main display, identification, mandatory or referenced fields.", false);
            GetOrCreateLabel(referenceFieldLabel, _english, "One or more field categories have referenced fields, identification fields or constitute the entire name of the metadata:", false);
            GetOrCreateLabel(identificationFieldLabel, _english, "Identification", false);
            GetOrCreateLabel(mandatoryFieldLabel, _english, "Mandatory", false);
            GetOrCreateLabel(mainLabelFieldLabel, _english, "Metadata name", false);
            GetOrCreateLabel(contactAdminPopinContent, _english, "Modify the entity(ies) before deleting the field category(ies) or contact an administrator.", false);
            GetOrCreateLabel(updateFieldCategoriesOrderSuccess, _english, "The order of field categories has been saved", false);
            GetOrCreateLabel(updateFieldCategoriesOrderError, _english, "An error occurred when updating the order of field categories", false);

        }
    }
}
