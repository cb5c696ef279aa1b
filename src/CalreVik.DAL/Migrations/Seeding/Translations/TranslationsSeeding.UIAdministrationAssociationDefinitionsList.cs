/*
 * Seeds the translation entries for the administration page that lists association definitions:
 * one group, four items under it, and a French and an English label for each item. Each
 * GetOrCreateItem call takes the group value returned first, and each GetOrCreateLabel call takes
 * one of the item values, so the group must be obtained before the items and the items before the
 * labels.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding
    {
        private void UIAdministrationAssociationDefinitionsList()
        {
            // Groups
            var UiAdministrationAssociationGroup = GetOrCreateGroup("UI.Administration.AssociationDefinitionsList", "UI associations list page " +
                 "in the administration area", _keyedElementsType, true);

            // Items
            var nameAssociationItem = GetOrCreateItem(UiAdministrationAssociationGroup, "nameAssociation", "nameAssociation", true);
            var descriptionAssociationItem = GetOrCreateItem(UiAdministrationAssociationGroup, "descriptionAssociation", "descriptionAssociation", true);
            // Here the second and third arguments repeat the same string, unlike most of the
            // metadata search items, whose third argument is a readable description.
            var messageHeaderForMultipleDeletionItem = GetOrCreateItem(UiAdministrationAssociationGroup, "headerDeleteMultipleAssociationsDialog",
                "headerDeleteMultipleAssociationsDialog",true);
            var messageDeleteMultipleAssociationsDialogItem = GetOrCreateItem(UiAdministrationAssociationGroup, "messageDeleteMultipleAssociationsDialog", 
                 "messageDeleteMultipleAssociationsDialog",true);


            // Labels
            GetOrCreateLabel(nameAssociationItem, _french, "Nom association",false);
            GetOrCreateLabel(descriptionAssociationItem, _french, "Description association", false);
            GetOrCreateLabel(messageHeaderForMultipleDeletionItem, _french, "Confirmation de suppression d'une ou de plusieurs associations", false);
            GetOrCreateLabel(messageDeleteMultipleAssociationsDialogItem, _french, "Êtes-vous sûr de vouloir supprimer la ou les associations sélectionnées ?", false);

            // The English block mirrors the French one item for item, reusing the same four item
            // values, so adding an item means adding a label in both blocks.
            GetOrCreateLabel(nameAssociationItem, _english, "Association name", false);
            GetOrCreateLabel(descriptionAssociationItem, _english, "Association description", false);
            GetOrCreateLabel(messageHeaderForMultipleDeletionItem, _english, "Confirmation of deletion of one or more associations", false);
            GetOrCreateLabel(messageDeleteMultipleAssociationsDialogItem, _english, "Are you sure you want to delete the selected association(s)?", false);
        }
    }
}
