/*
 * Seeds keyed UI text in French and English for several screens: role creation and deletion, the
 * duplicate-metadata and duplicate-reference-data popins, the metadata instance list, and metadata
 * instance actions. Each method follows the same chain. GetOrCreateGroup returns a group, which is
 * passed to GetOrCreateItem once per key. Each returned item is then passed to GetOrCreateLabel
 * once with _french and once with _english. A group must therefore be obtained before its items,
 * and an item before its labels. Every item created in these methods gets exactly one French and
 * one English label, and all methods share the _keyedElementsType, _french and _english fields.
 */
using CalreVik.Contracts.Constants.Globalization;
using KeyedElementsGroups = CalreVik.Contracts.Constants.Globalization.TranslationsKeys.KeyedElementsGroups;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Seeds the "UI.Administration.RolesCreate" group. It creates 22 items and gives each one
        /// label per language. The local variables exist only to carry each item from its
        /// GetOrCreateItem call to its two GetOrCreateLabel calls.
        /// </summary>
        private void UIAdministrationRolesCreate()
        {
            // The group key here is a string literal, not a KeyedElementsGroups constant. Renaming
            // it changes which group the 22 items below are attached to.
            var groupRoles = GetOrCreateGroup("UI.Administration.RolesCreate", "roles create page in Administration", _keyedElementsType);

            // For these items the second argument repeats the key. Only the four right labels
            // further down give a readable description instead.
            var itemRoles = GetOrCreateItem(groupRoles, "placeHolderRoles", "placeHolderRoles");
            var itemDescriptionRole = GetOrCreateItem(groupRoles, "placeHolderDescription", "placeHolderDescription");
            var itemUpdateSuccessRole = GetOrCreateItem(groupRoles, "updateSuccess", "updateSuccess");
            var itemAddRoleSuccessRole = GetOrCreateItem(groupRoles, "addSuccess", "addSuccess");
            var itemRolesIsNullRole = GetOrCreateItem(groupRoles, "errorRolesIsNull", "errorRolesIsNull");
            var itemRoleExistRole = GetOrCreateItem(groupRoles, "RoleExist", "RoleExist");
            var itemStatusIsDeleteRole = GetOrCreateItem(groupRoles, "statusIsDelete", "statusIsDelete");
            var itemRightCategory = GetOrCreateItem(groupRoles, "gridRoleRightMetaDataHeaderCategory", "gridRoleRightMetaDataHeaderCategory");
            var itemRightFieldCategory = GetOrCreateItem(groupRoles, "gridRoleRightMetaDataHeaderFieldCategory", "gridRoleRightMetaDataHeaderFieldCategory");
            var itemRightRight = GetOrCreateItem(groupRoles, "gridRoleRightMetaDataHeaderRight", "gridRoleRightMetaDataHeaderRight");
            // The seven href-prefixed items hold short section names, such as Metadonnées or
            // Administration, rather than link targets. The text is the same word in both
            // languages for Administration, Documentation and Import.
            var itemMetadataMenu = GetOrCreateItem(groupRoles, "hrefMetadata", "hrefMetadata");
            var itemAdministrationMenu = GetOrCreateItem(groupRoles, "hrefAdministration", "hrefAdministration");
            var itemAccessManageMenu = GetOrCreateItem(groupRoles, "hrefManageAccess", "hrefManageAccess");
            var itemManagementMenu = GetOrCreateItem(groupRoles, "hrefManagement", "hrefManagement");
            var itemFunctionalityMenu = GetOrCreateItem(groupRoles, "hrefFunctionality", "hrefFunctionality");
            var itemDocumentationMenu = GetOrCreateItem(groupRoles, "hrefDocumentation", "hrefDocumentation");
            var itemImportMenu = GetOrCreateItem(groupRoles, "hrefImport", "hrefImport");
            var itemNewRole = GetOrCreateItem(groupRoles, "titleNewRole", "titleNewRole");
            // These four items name the read, edit, extended edit and delete rights on a metadata
            // type. Unlike the items above, their description differs from their key.
            var itemReadRightOnMetadataType = GetOrCreateItem(groupRoles, "readRightOnMetadataTypeLabel", "Read right on metadata type");
            var itemEditRightOnMetadataType = GetOrCreateItem(groupRoles, "editRightOnMetadataTypeLabel", "Edit right on metadata type");
            var itemEditExtendedRightOnMetadataType = GetOrCreateItem(groupRoles, "extendedEditRightOnMetadataTypeLabel", "Extended edit right on metadata type");
            var itemDeleteRightOnMetadataType = GetOrCreateItem(groupRoles, "deleteRightOnMetadataTypeLabel", "Delete right on metadata type");

            // French labels. Each call names its item explicitly, so the order of these calls does
            // not have to match the order the items were created in.
            GetOrCreateLabel(itemRoles, _french, "rôle");
            GetOrCreateLabel(itemDescriptionRole, _french, "Description du rôle");
            GetOrCreateLabel(itemRoleExistRole, _french, "Le rôle que vous tentez d'ajouter existe déjà");
            // The French text ends with a colon and a space that are stored as part of the label.
            // Any text appended after it therefore follows directly, with no extra separator.
            GetOrCreateLabel(itemAddRoleSuccessRole, _french, "Le rôle suivant vient d'être ajouté avec succès : ");
            GetOrCreateLabel(itemRolesIsNullRole, _french, "Le rôle doit être renseigné");
            GetOrCreateLabel(itemUpdateSuccessRole, _french, "Le rôle suivant a bien été mis à jour :");
            // Only the word "Statut :" is stored for the statusIsDelete key. Any status value is
            // not part of the seeded text.
            GetOrCreateLabel(itemStatusIsDeleteRole, _french, "Statut :");
            GetOrCreateLabel(itemRightCategory, _french, "Catégorie");
            GetOrCreateLabel(itemRightFieldCategory, _french, "Catégorie de champs");
            GetOrCreateLabel(itemRightRight, _french, "Droits");
            GetOrCreateLabel(itemMetadataMenu, _french, "Metadonnées");
            GetOrCreateLabel(itemAdministrationMenu, _french, "Administration");
            GetOrCreateLabel(itemAccessManageMenu, _french, "Droits d'accès");
            GetOrCreateLabel(itemManagementMenu, _french, "Gestion");
            GetOrCreateLabel(itemFunctionalityMenu, _french, "Fonctionnalités");
            GetOrCreateLabel(itemDocumentationMenu, _french, "Documentation");
            GetOrCreateLabel(itemImportMenu, _french, "Import");
            GetOrCreateLabel(itemNewRole, _french, "Nouveau Rôle");
            GetOrCreateLabel(itemReadRightOnMetadataType, _french, "Lecture");
            GetOrCreateLabel(itemEditRightOnMetadataType, _french, "Edition");
            GetOrCreateLabel(itemEditExtendedRightOnMetadataType, _french, "Edition étendue");
            GetOrCreateLabel(itemDeleteRightOnMetadataType, _french, "Suppression");

            // English labels for the same 22 items, in the same order as the French block. Each
            // item ends up with one label per language.
            GetOrCreateLabel(itemRoles, _english, "role");
            GetOrCreateLabel(itemDescriptionRole, _english, "Description for role");
            GetOrCreateLabel(itemRoleExistRole, _english, "The role you are trying to add already exists");
            GetOrCreateLabel(itemAddRoleSuccessRole, _english, "The role has just been added successfully");
            GetOrCreateLabel(itemRolesIsNullRole, _english, "Role must be completed");
            GetOrCreateLabel(itemUpdateSuccessRole, _english, "The update has been done");
            GetOrCreateLabel(itemStatusIsDeleteRole, _english, "Status :");
            GetOrCreateLabel(itemRightCategory, _english, "Category");
            GetOrCreateLabel(itemRightFieldCategory, _english, "Field Category ");
            GetOrCreateLabel(itemRightRight, _english, "Right");
            GetOrCreateLabel(itemMetadataMenu, _english, "Metadata");
            GetOrCreateLabel(itemAdministrationMenu, _english, "Administration");
            GetOrCreateLabel(itemAccessManageMenu, _english, "Manage access");
            GetOrCreateLabel(itemManagementMenu, _english, "Management");
            GetOrCreateLabel(itemFunctionalityMenu, _english, "Functionnalities");
            GetOrCreateLabel(itemDocumentationMenu, _english, "Documentation");
            GetOrCreateLabel(itemImportMenu, _english, "Import");
            GetOrCreateLabel(itemNewRole, _english, "New Role");
            GetOrCreateLabel(itemReadRightOnMetadataType, _english, "Read");
            GetOrCreateLabel(itemEditRightOnMetadataType, _english, "Edit");
            GetOrCreateLabel(itemEditExtendedRightOnMetadataType, _english, "Extended edit");
            GetOrCreateLabel(itemDeleteRightOnMetadataType, _english, "Delete");
        }

        /// <summary>
        /// Seeds the "UI.Administration.RolesDelete" group with 19 items. These cover deletion
        /// errors, success messages, the single and multiple confirmation dialogs, default-role
        /// messages and the blocked-deletion popin. Each item gets one French and one English
        /// label.
        /// </summary>
        private void UIAdministrationRoleDelete()
        {
            // The group key is a literal, like the creation group above. This group is separate,
            // so the two groups do not share any items.
            var groupRolesDelete = GetOrCreateGroup("UI.Administration.RolesDelete", "roles delete Action in Administration", _keyedElementsType);

            // The single-role error key stays in camel case with a "Role" infix. The multi-role
            // error on the next item uses a different key pattern.
            var itemDeleteRoleAdmin = GetOrCreateItem(groupRolesDelete, "deleteRoleError", "deleteRoleError");
            // Stored under the key RoleManagementResultEnum.DeleteErrorMultiple reads.
            var itemDeleteRolesAdmin = GetOrCreateItem(groupRolesDelete, "DeleteErrorMultiple", "deleteRolesError");
            // The text for this item introduces a list of roles that cannot be removed. In both
            // languages it ends at the colon, with no trailing space.
            var itemDeleteRolesSystemAdmin = GetOrCreateItem(groupRolesDelete, "deleteErrorNonDeletable", "deleteErrorNonDeletable");
            var itemDeleteRoleSuccessAdmin = GetOrCreateItem(groupRolesDelete, "deleteRoleSuccess", "deleteRoleSuccess");
            var itemDeleteRolesSuccessAdmin = GetOrCreateItem(groupRolesDelete, "deleteRolesSuccess", "deleteRolesSuccess");
            var itemLabelDeleteDialogAdmin = GetOrCreateItem(groupRolesDelete, "labelDeleteDialog", "labelDeleteDialog");
            var itemHeaderDeleteDialogAdmin = GetOrCreateItem(groupRolesDelete, "headerDeleteDialog", "headerDeleteDialog");
            var itemNoSelectedItemsAdmin = GetOrCreateItem(groupRolesDelete, "noSelectedItems", "noSelectedItems");
            var itemRoleAlreadyDeleted = GetOrCreateItem(groupRolesDelete, "roleAlreadyDeleted", "roleAlreadyDeleted");
            var itemLabelDeleteDialogMultipleAdmin = GetOrCreateItem(groupRolesDelete, "labelDeleteDialogMultiple", "labelDeleteDialogMultiple");
            var itemHeaderDeleteDialogMultipleAdmin = GetOrCreateItem(groupRolesDelete, "headerDeleteDialogMultiple", "headerDeleteDialogMultiple");
            var itemDeleteErrorFeature = GetOrCreateItem(groupRolesDelete, "deleteErrorFeature", "deleteErrorFeature");
            // The item stored under key "addDefaultRole" is held in itemDeleteDefaultRoleKey. Its
            // description is a full sentence rather than a repeat of the key.
            var itemDeleteDefaultRoleKey = GetOrCreateItem(groupRolesDelete, "addDefaultRole", "Message, the default role has been added to the user");
            // The variable named itemReadRightOnMetadataType holds the item keyed
            // "impossibleDeleteDefaultRole" in this group. It is unrelated to the same-named
            // variable in the creation method, because each method has its own locals.
            var itemReadRightOnMetadataType = GetOrCreateItem(groupRolesDelete, "impossibleDeleteDefaultRole", "Message, cannot delete the default role if it is the only one left.");
            // The variable itemEditRightOnMetadataType holds the "affectDefaultRightAfterDeletion"
            // item here. Its labels say the default role was given to users left without rights.
            var itemEditRightOnMetadataType = GetOrCreateItem(groupRolesDelete, "affectDefaultRightAfterDeletion", "Message, default role assignment after deletion");
            // The variable itemConfirmDeleteRoleError holds the popin title, keyed
            // "existingAttachedWorkflowPopinTitle". Its labels read "Echec de la suppression" and
            // "Deletion failed".
            var itemConfirmDeleteRoleError = GetOrCreateItem(groupRolesDelete, "existingAttachedWorkflowPopinTitle", "Popin header for attached workflow on role to delete");
            // The workflow and task content items, and the contact-admin item after them, are the
            // body lines of the same popin. Both the workflow and task texts end at a colon.
            var itemConfirmDeleteRoleFailedPopinContent = GetOrCreateItem(groupRolesDelete, "existingAttachedWorkflowPopinContent", "Popin content for attached workflow on role to delete");
            var itemConfirmDeleteRoleFailedTaskContent = GetOrCreateItem(groupRolesDelete, "existingAttachedTaskPopinContent", "Popin content for attached task on role to delete");
            var itemConfirmDeleteRoleFailedContactAdminContent = GetOrCreateItem(groupRolesDelete, "contactAdminPopinContent", "Contact admin label on delete role error popin");

            // French labels. Several of them end with a colon and space so that role names can
            // follow on the same line.
            GetOrCreateLabel(itemDeleteRoleAdmin, _french, "La suppression du rôle suivant est impossible : ");
            GetOrCreateLabel(itemDeleteRoleSuccessAdmin, _french, "Le rôle suivant a bien été supprimé : ");
            GetOrCreateLabel(itemDeleteRolesAdmin, _french, "La suppression des rôles suivants est impossible : ");
            GetOrCreateLabel(itemDeleteRolesSystemAdmin, _french, "Ces rôles ne sont pas supprimables :");
            GetOrCreateLabel(itemLabelDeleteDialogAdmin, _french, "Voulez-vous vraiment effectuer la suppression du rôle ?");
            GetOrCreateLabel(itemHeaderDeleteDialogAdmin, _french, "Confirmation de suppression d'un rôle");
            GetOrCreateLabel(itemNoSelectedItemsAdmin, _french, "Aucun rôle sélectionné");
            GetOrCreateLabel(itemRoleAlreadyDeleted, _french, "Le rôle a déjà été supprimé");
            GetOrCreateLabel(itemLabelDeleteDialogMultipleAdmin, _french, "Voulez-vous vraiment effectuer la suppression des rôles ?");
            GetOrCreateLabel(itemHeaderDeleteDialogMultipleAdmin, _french, "Confirmation de suppression des rôles");
            // The French and English multi-role success texts both keep the trailing colon and
            // space.
            GetOrCreateLabel(itemDeleteRolesSuccessAdmin, _french, "La suppression des rôles suivants a bien été effectuée : ");
            GetOrCreateLabel(itemDeleteErrorFeature, _french, "Le rôle ne peut pas être supprimé pour des raisons d'administration");
            GetOrCreateLabel(itemDeleteDefaultRoleKey, _french, "L'utilisateur n'ayant plus de droit, le rôle par défaut a été ajouté");
            // This French text fills the item keyed impossibleDeleteDefaultRole, despite the
            // variable name.
            GetOrCreateLabel(itemReadRightOnMetadataType, _french, "Impossible de supprimer le rôle par défaut s'il est le seul restant.");
            GetOrCreateLabel(itemEditRightOnMetadataType, _french, "Suite à cette suppression, le rôle par défaut a été affecté aux utilisateurs ne possédant plus de droit.");
            GetOrCreateLabel(itemConfirmDeleteRoleError, _french, "Echec de la suppression");
            GetOrCreateLabel(itemConfirmDeleteRoleFailedPopinContent, _french, "Un ou des rôle(s) sont encore utilisés dans certain(s) workflow(s) :");
            GetOrCreateLabel(itemConfirmDeleteRoleFailedTaskContent, _french, "Un ou des rôle(s) sont encore utilisés dans certaine(s) tâche(s) :");
            GetOrCreateLabel(itemConfirmDeleteRoleFailedContactAdminContent, _french, "Modifiez le(s) élément(s) ci-dessus avant de supprimer ce(s) rôle(s) ou contacter un administrateur.");

            // English labels for the same 19 items. They are issued in a different order from the
            // French block, which is harmless because each call names its item.
            GetOrCreateLabel(itemDeleteRoleAdmin, _english, "The deletion of the following role is not possible: ");
            GetOrCreateLabel(itemDeleteRoleSuccessAdmin, _english, "The following role has been removed successfully: ");
            GetOrCreateLabel(itemLabelDeleteDialogAdmin, _english, "Do you really want to delete the role?");
            GetOrCreateLabel(itemHeaderDeleteDialogAdmin, _english, "Deletion confirmation of the role");
            GetOrCreateLabel(itemNoSelectedItemsAdmin, _english, "No role selected");
            // This is the multi-role error stored under the "DeleteErrorMultiple" key. The English
            // text keeps the same trailing colon and space as the French one.
            GetOrCreateLabel(itemDeleteRolesAdmin, _english, "The deletion of the following roles is not possible: ");
            GetOrCreateLabel(itemDeleteRolesSystemAdmin, _english, "These roles are not removable:");
            GetOrCreateLabel(itemRoleAlreadyDeleted, _english, "The role has already been deleted");
            GetOrCreateLabel(itemLabelDeleteDialogMultipleAdmin, _english, "Do you really want to delete the roles?");
            GetOrCreateLabel(itemHeaderDeleteDialogMultipleAdmin, _english, "Confirmation of deletion of roles");
            GetOrCreateLabel(itemDeleteRolesSuccessAdmin, _english, "The following roles have been deleted: ");
            GetOrCreateLabel(itemDeleteErrorFeature, _english, "The role can not be deleted for administrative reasons");
            GetOrCreateLabel(itemDeleteDefaultRoleKey, _english, "As the user no longer has rights, the default role has been added");
            GetOrCreateLabel(itemReadRightOnMetadataType, _english, "Cannot delete the default role if it is the only one left.");
            GetOrCreateLabel(itemEditRightOnMetadataType, _english, "As a result of this deletion, the default role has been assigned to users who no longer have rights.");
            GetOrCreateLabel(itemConfirmDeleteRoleError, _english, "Deletion failed");
            GetOrCreateLabel(itemConfirmDeleteRoleFailedPopinContent, _english, "One or more role(s) are still used in certain workflow(s):");
            GetOrCreateLabel(itemConfirmDeleteRoleFailedTaskContent, _english, "One or more role(s) are still used in certain task(s):");
            GetOrCreateLabel(itemConfirmDeleteRoleFailedContactAdminContent, _english, "Modify the above item(s) before deleting the role(s) or contacting an administrator.");
        }

        /// <summary>
        /// Seeds the duplicate-metadata popin group with three items: a title, and content split
        /// into two parts. The group key comes from the KeyedElementsGroups constant rather than a
        /// literal.
        /// </summary>
        public void UIMetadataDuplicateListPopin()
        {
            // Using the shared constant keeps the group key identical to whatever else references
            // KeyedElementsGroups.UIMetadataDuplicateListPopin.
            var groupContent = GetOrCreateGroup(KeyedElementsGroups.UIMetadataDuplicateListPopin, "Messages for Metadata Duplicate List popin", _keyedElementsType);

            var KeyTitle = GetOrCreateItem(groupContent, "titleDuplicateElements", "Title of the window Duplicate items found");
            // The content is split across contentDuplicateElements1 and contentDuplicateElements2.
            // The first part introduces a list and the second asks the user to choose.
            var KeyListVariant = GetOrCreateItem(groupContent, "contentDuplicateElements1", "Content of the window Duplicate items found");
            var KeyAsk = GetOrCreateItem(groupContent, "contentDuplicateElements2", "Ask user confirmation");

            GetOrCreateLabel(KeyTitle, _french, "Métadonnées identiques trouvées");
            // The trailing colon and space are stored with the text. Any appended list of matches
            // starts right after them.
            GetOrCreateLabel(KeyListVariant, _french, "Des métadonnées identiques ont été trouvées : ");
            GetOrCreateLabel(KeyAsk, _french, "Vous pouvez choisir entre appliquer tout de même la modification, ou revenir à l'écran d'édition");

            GetOrCreateLabel(KeyTitle, _english, "Identical metadata found");
            GetOrCreateLabel(KeyListVariant, _english, "Some identical metadata have been found: ");
            // The English prompt is one sentence ending with a period, while the French text has
            // no final punctuation.
            GetOrCreateLabel(KeyAsk, _english, "You can choose between apply the change anyway, or go back to input screen.");
        }

        /// <summary>
        /// Seeds the duplicate-reference-data popin group with a title and one content item. Its
        /// group key also comes from the KeyedElementsGroups constants.
        /// </summary>
        public void UIAssociationDuplicateReferenceDataPopin()
        {
            var groupContent = GetOrCreateGroup(KeyedElementsGroups.UIAssociationDuplicateReferenceDataPopin, "Messages for Association Duplicate Reference Data popin", _keyedElementsType);

            var KeyTitle = GetOrCreateItem(groupContent, "titleDuplicateReferenceData", "Title of the window Duplicate reference data found");
            var KeyListVariant = GetOrCreateItem(groupContent, "contentDuplicateReferenceData", "Content of the window Duplicate reference data found");

            GetOrCreateLabel(KeyTitle, _french, "Données de référence trouvées");
            GetOrCreateLabel(KeyListVariant, _french, "Un ou plusieurs données de référence existent. <br>Voulez-vous ajouter cette nouvelle donnée de référence\u202F?\u202F");

            GetOrCreateLabel(KeyTitle, _english, "Reference data found");
            // The English text has the same <br> but no narrow no-break spaces, because English
            // puts no space before "?".
            GetOrCreateLabel(KeyListVariant, _english, "One or more reference data exists. <br>Do you want to add this new reference data?");
        }

        /// <summary>
        /// Seeds the metadata instance list group with 17 items. These cover audit column headers,
        /// the grid-option save dialog, the reset and transfer buttons, the domain-transfer dialog
        /// and the messages shown when the domain changes in another tab.
        /// </summary>
        public void UIAdvancedModuleMetadataInstanceList()
        {
            var groupContent = GetOrCreateGroup("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "metadata instance list", _keyedElementsType);

            // The KeyLabel numbers in the variable names are not contiguous: 15, 24 and 25 do not
            // appear. Only the item keys matter for lookup, so the variable names have no effect
            // on the stored data.
            var KeyLabel8 = GetOrCreateItem(groupContent, "workflowColumnLabel", "Label of the workflow status column");
            var KeyLabel9 = GetOrCreateItem(groupContent, "createUserColumnLabel", "Column label for the author of the metadata creation");
            var KeyLabel10 = GetOrCreateItem(groupContent, "createDateTimeColumnLabel", "Column label for the date of creation of the metadata");
            var KeyLabel11 = GetOrCreateItem(groupContent, "updateUserColumnLabel", "Column label for the author of the last update of a metadata");
            var KeyLabel12 = GetOrCreateItem(groupContent, "updateDateTimeColumnLabel", "Column label for the date the metadata was last updated");
            var KeyLabel13 = GetOrCreateItem(groupContent, "headerSaveUserGridOptionDialog", "Header label for the user grid option save confirmation window");
            var KeyLabel14 = GetOrCreateItem(groupContent, "messageSaveUserGridOptionDialog", "message for the user grid option save confirmation window");
            // The two radio-button items pair with the save-options dialog text. Its labels name
            // the same options, "Domaine courant" / "Current domain" and "Tous les domaines" /
            // "All domains".
            var KeyLabel16 = GetOrCreateItem(groupContent, "messageRadioButtonCurrentDomain", "message for the current domain radio button option");
            var KeyLabel17 = GetOrCreateItem(groupContent, "messageRadioButtonAllDomains", "message for all domains radio button option");
            var KeyLabel18 = GetOrCreateItem(groupContent, "resetGridoptionsButtonTooltipLabel", "tooltip label for reset grid option button");
            var KeyLabel19 = GetOrCreateItem(groupContent, "resetGridOptionsLastSaveButtonLabel", "label for reset grid option with last save button");
            var KeyLabel20 = GetOrCreateItem(groupContent, "resetGridOptionsBasicDisplayButtonLabel", "label for reset grid option with basic display button");
            var KeyLabel21 = GetOrCreateItem(groupContent, "transferDomainButtonLabel", "label for transfer domain button");
            var KeyLabel22 = GetOrCreateItem(groupContent, "headerTransferDomainDialog", "label of header for the tranfer domain for metadata confirmation window");
            var KeyLabel23 = GetOrCreateItem(groupContent, "messageTransferDomainDialog", "message for the tranfer domain for metadata confirmation window");
            // The two changedDomainInOtherTab items describe two different outcomes of a domain
            // change in another tab. One says the metadata type is no longer accessible; the other
            // says the data was reloaded.
            var KeyLabel26 = GetOrCreateItem(groupContent, "changedDomainInOtherTabErrorRight", "Message changed domain in other tab no right");
            var KeyLabel27 = GetOrCreateItem(groupContent, "changedDomainInOtherTabReloadData", "Message changed domain in other tab reload");

            GetOrCreateLabel(KeyLabel8, _french, "Etat");
            GetOrCreateLabel(KeyLabel9, _french, "Auteur de la création");
            GetOrCreateLabel(KeyLabel10, _french, "Date de création");
            GetOrCreateLabel(KeyLabel11, _french, "Auteur de la dernière mise à jour");
            GetOrCreateLabel(KeyLabel12, _french, "Date de dernière mise à jour");
            GetOrCreateLabel(KeyLabel13, _french, "Confirmation de la sauvegarde des options de grille");
            // Two string literals joined with + form one constant string at compile time. The
            // second part starts with a space, so the result reads "concerné. </br>L'option". The
            // text mixes </br> and <strong> tags, which show as formatting only when rendered as
            // HTML.
            GetOrCreateLabel(KeyLabel14, _french, "Vous allez sauvegarder votre paramétrage de grille. </br></br>L'option <strong>'Domaine courant'</strong> sauvegardera les paramètres uniquement pour le domaine concerné." +
                " </br>L'option <strong>'Tous les domaines'</strong> supprimera toutes sauvegardes existantes pour ce type de métadonnée et créera une sauvegarde générique.");
            // {0} is a composite-format placeholder. Both languages keep it, so the same argument
            // fills either text. For example, formatting with "Sales" gives "Domaine courant :
            // Sales" or "Current domain : Sales".
            GetOrCreateLabel(KeyLabel16, _french, "Domaine courant : {0}");
            GetOrCreateLabel(KeyLabel17, _french, "Tous les domaines");
            GetOrCreateLabel(KeyLabel18, _french, "Réinitialiser");
            GetOrCreateLabel(KeyLabel19, _french, "Mon affichage");
            GetOrCreateLabel(KeyLabel20, _french, "Affichage par défaut");
            GetOrCreateLabel(KeyLabel21, _french, "Transférer");
            GetOrCreateLabel(KeyLabel22, _french, "Confirmation de transfert de domaine");
            // This is also two literals joined at compile time. The second starts with a space
            // before the <br> tags, so the question and the destination prompt end up separated by
            // two line breaks.
            GetOrCreateLabel(KeyLabel23, _french, "Voulez-vous vraiment transférer les éléments selectionnés vers un autre domaine ?" +
                " <br> <br> Veuillez sélectionner le domaine de destination :");
            GetOrCreateLabel(KeyLabel26, _french, "Le type de métadonnée n'est plus accessible avec le nouveau domaine sélectionné");
            GetOrCreateLabel(KeyLabel27, _french, "Les données ont été rechargées car un nouveau domaine a été sélectionné");

            GetOrCreateLabel(KeyLabel8, _english, "State");
            GetOrCreateLabel(KeyLabel9, _english, "Author of the creation");
            GetOrCreateLabel(KeyLabel10, _english, "Date of creation");
            GetOrCreateLabel(KeyLabel11, _english, "Author of the last update");
            GetOrCreateLabel(KeyLabel12, _english, "Date of last update");
            GetOrCreateLabel(KeyLabel13, _english, "Confirming save grid option");
            // The English save-options text is a single literal carrying the same </br> and
            // <strong> markup as the French concatenation. It has no space before the first </br>.
            GetOrCreateLabel(KeyLabel14, _english, "You will save your grid settings.</br></br>The <strong>'Current domain'</strong> option will save settings only for the domain concerned. </br>The <strong>'All Domains'</strong> option will delete any existing backups for that metadata type and create a generic backup.");
            GetOrCreateLabel(KeyLabel16, _english, "Current domain : {0}");
            GetOrCreateLabel(KeyLabel17, _english, "All domains");
            GetOrCreateLabel(KeyLabel18, _english, "Reset");
            GetOrCreateLabel(KeyLabel19, _english, "My display");
            GetOrCreateLabel(KeyLabel20, _english, "Default display");
            GetOrCreateLabel(KeyLabel21, _english, "Transfer");
            GetOrCreateLabel(KeyLabel22, _english, "Domain transfer confirmation");
            // The English transfer text puts both <br> tags in one literal. The French version
            // splits the same content across two concatenated literals.
            GetOrCreateLabel(KeyLabel23, _english, "Are you sure you want to transfer the selected items to another domain?<br> <br> Please select the destination domain:");
            GetOrCreateLabel(KeyLabel26, _english, "The metadata type is no longer accessible with the new selected domain.");
            GetOrCreateLabel(KeyLabel27, _english, "Data are reloaded because a new domain has been selected.");
        }

        /// <summary>
        /// Seeds two groups in one call: "UIMetadataInstanceAction" with two items, then
        /// "Metadata.Import.Database" with one. Running this method therefore creates or fetches
        /// both groups.
        /// </summary>
        public void UIMetadataInstanceAction()
        {
            // Unlike the dotted keys elsewhere in this class, this group key has no dots. It must
            // be used exactly as written to reach these items.
            var groupContent = GetOrCreateGroup("UIMetadataInstanceAction", "metadata instance registration result messages", _keyedElementsType);

            var KeyLabel1 = GetOrCreateItem(groupContent, "noAssociation", "No association");
            var KeyLabel2 = GetOrCreateItem(groupContent, "fieldTabStripLabel", "label for field tabstrip");

            GetOrCreateLabel(KeyLabel1, _french, "Aucune association");
            GetOrCreateLabel(KeyLabel2, _french, "Détails");

            GetOrCreateLabel(KeyLabel1, _english, "No association");
            GetOrCreateLabel(KeyLabel2, _english, "Details");

            // This second group is independent of groupContent. Its single item also uses
            // "Database" as both key and description.
            var groupContentImport = GetOrCreateGroup("Metadata.Import.Database", "Database", _keyedElementsType);
            var KeyLaben1 = GetOrCreateItem(groupContentImport, "Database", "Database");
            // The French and English texts both end with a colon and a space, so anything appended
            // follows immediately.
            GetOrCreateLabel(KeyLaben1, _french, "Base de données concernées : ");

            GetOrCreateLabel(KeyLaben1, _english, "Database using : ");
        }
    }
}
