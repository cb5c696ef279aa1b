/*
 * Seeds the translation texts for the administration screens that handle user groups, users,
 * roles, domains and group membership. Each private method follows the same three steps. It gets a
 * group record from GetOrCreateGroup under a dotted "UI.Administration..." name, then gets item
 * records under that group by key, then passes each item a French text and an English text through
 * GetOrCreateLabel with _french and _english. The item records returned in the second step are the
 * only link between a label and its item, so an item must be obtained before any label call that
 * uses it. None of these methods returns a value or calls another method in this file.
 */
using CalreVik.DAL.Migrations.Seeding.Translations;
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        #region UI / 1- Administration Page / 1- User
        /// <summary>
        /// Gives the user-groups list screen its texts: four items, each with one French and one
        /// English label. Unlike the other methods here, it passes "Non specified" as the
        /// description of the group and of every item, and its item keys begin with a capital
        /// letter.
        /// </summary>
        private void UIAdministrationUserGroupsList()
        {
            // Every group in this file is requested with the same _keyedElementsType argument;
            // only the dotted name and the description change between methods. The names are not
            // spelled alike across methods (UsersGroupsList and UsersGroupsCreate here,
            // UserGroupSummary further down), so take a name exactly as written in the method
            // being extended.
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.UsersGroupsList", "Non specified", _keyedElementsType);

            // Each item is requested against the root record obtained just above, so it belongs to
            // this method's group and to no other.
            TranslationItemsRecord headerUserGroupId = GetOrCreateItem(root, "HeaderUserGroupId", "Non specified");
            // The key "HeaderUserGroupName" and the key "headerUserGroupName" in
            // UIAdministrationUserGroupsSummary differ only by the case of the first letter, and
            // they are passed different root records.
            TranslationItemsRecord headerUserGroupName = GetOrCreateItem(root, "HeaderUserGroupName", "Non specified");
            TranslationItemsRecord userGroupsTitle = GetOrCreateItem(root, "UserGroupsTitle", "Non specified");
            // The key speaks of a count, but the two labels given to it below are plain headings
            // with no slot for a number.
            TranslationItemsRecord numberOfExistingUserGroups = GetOrCreateItem(root, "NumberOfExistingUserGroups", "Non specified");            

            // The French labels come as one block before the English ones. Each of the four items
            // gets exactly one label per language in this method.
            GetOrCreateLabel(headerUserGroupId, _french, @"Id du groupe");
            GetOrCreateLabel(headerUserGroupName, _french, @"Nom du groupe");
            GetOrCreateLabel(userGroupsTitle, _french, @"Liste des groupes");
            GetOrCreateLabel(numberOfExistingUserGroups, _french, @"Nombre de groupes");
            
            // Each label is tied to its item through the record variable it receives, not through
            // its position in the block. The blocks in UIAdministrationUserGroupsCreate are
            // ordered differently from the item list they use.
            GetOrCreateLabel(headerUserGroupId, _english, @"Group id");
            GetOrCreateLabel(headerUserGroupName, _english, @"Group name");
            GetOrCreateLabel(userGroupsTitle, _english, @"Groups list");
            GetOrCreateLabel(numberOfExistingUserGroups, _english, @"Number of groups");

        }

        /// <summary>
        /// Texts for the page that creates a user group and shows its details: nine items, each
        /// with a French and an English label. Here each item's description repeats its key.
        /// </summary>
        private void UIAdministrationUserGroupsCreate()
        {
            // The group description here is a short phrase, while the items below use their own
            // key as description.
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.UsersGroupsCreate", "group create page in Administration", _keyedElementsType);

            // The record for key "placeHolderUserGroup" is held in a variable named umptyMessage,
            // and the label calls below reach that item only through this variable.
            TranslationItemsRecord umptyMessage = GetOrCreateItem(root, "placeHolderUserGroup", "placeHolderUserGroup");
            TranslationItemsRecord placeHolderDescription = GetOrCreateItem(root, "placeHolderDescription", "placeHolderDescription");
            TranslationItemsRecord updateSuccess = GetOrCreateItem(root, "updateSuccess", "updateSuccess");
            TranslationItemsRecord addSuccess = GetOrCreateItem(root, "addSuccess", "addSuccess");
            TranslationItemsRecord errorUserGroupIsNull = GetOrCreateItem(root, "errorUserGroupIsNull", "errorUserGroupIsNull");
            TranslationItemsRecord userGroupExist = GetOrCreateItem(root, "userGroupExist", "userGroupExist");
            TranslationItemsRecord userGroupDetailTitle = GetOrCreateItem(root, "userGroupDetailTitle", "userGroupDetailTitle");
            TranslationItemsRecord userGroupCreateTitle = GetOrCreateItem(root, "userGroupCreateTitle", "userGroupCreateTitle");
            TranslationItemsRecord userGroupIsAD = GetOrCreateItem(root, "userGroupIsAD", "userGroupIsAD");

            // The French texts put a space before a colon, as French typography does, while the
            // English texts below do not. Keep that difference when editing either block.
            GetOrCreateLabel(umptyMessage, _french, @"Groupe");
            GetOrCreateLabel(placeHolderDescription, _french, @"Description du groupe");
            GetOrCreateLabel(userGroupExist, _french, @"Le groupe que vous tentez d'ajouter existe déjà");
            GetOrCreateLabel(addSuccess, _french, @"Le groupe suivant vient d'être ajouté avec succès :");
            GetOrCreateLabel(userGroupCreateTitle, _french, @"Création d'un groupe");
            GetOrCreateLabel(errorUserGroupIsNull, _french, @"Le nom du groupe doit être renseigné");
            // This title carries the same French and English text as userGroupSummaryTitle in
            // UIAdministrationUserGroupsSummary. The two are separate items in separate groups, so
            // changing one text leaves the other as it is.
            GetOrCreateLabel(userGroupDetailTitle, _french, @"Détails du groupe");
            GetOrCreateLabel(updateSuccess, _french, @"Le groupe suivant a bien été mis à jour :");
            GetOrCreateLabel(userGroupIsAD, _french, @"Groupe Active Directory :");

            // The English block follows the French one item for item but with its own texts. For
            // example, errorUserGroupIsNull becomes "Group must be filled in" and userGroupIsAD
            // keeps a trailing colon as in French.
            GetOrCreateLabel(umptyMessage, _english, @"Group");
            GetOrCreateLabel(placeHolderDescription, _english, @"Description of the group");
            GetOrCreateLabel(userGroupExist, _english, @"The group you are trying to add already exists");
            GetOrCreateLabel(addSuccess, _english, @"The group has just been added successfully: ");
            GetOrCreateLabel(userGroupCreateTitle, _english, @"Group creation");
            GetOrCreateLabel(errorUserGroupIsNull, _english, @"Group must be filled in");
            GetOrCreateLabel(userGroupDetailTitle, _english, @"Group details");
            GetOrCreateLabel(updateSuccess, _english, @"The following group has been updated");
            GetOrCreateLabel(userGroupIsAD, _english, @"Active Directory group :");

        }

        /// <summary>
        /// Texts for the user-group summary view: a title and a name header, each with one French
        /// and one English label.
        /// </summary>
        private void UIAdministrationUserGroupsSummary()
        {
            // This group name uses "UserGroup" in the singular, unlike the "UsersGroups" names of
            // the list, create and delete groups.
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.UserGroupSummary", "Display summary of user group", _keyedElementsType);

            TranslationItemsRecord userGroupSummaryTitle = GetOrCreateItem(root, "userGroupSummaryTitle", "userGroupSummaryTitle");
            TranslationItemsRecord headerUserGroupName = GetOrCreateItem(root, "headerUserGroupName", "headerUserGroupName");


            GetOrCreateLabel(userGroupSummaryTitle, _french, @"Détails du groupe");
            GetOrCreateLabel(headerUserGroupName, _french, @"Nom du groupe d'utilisateurs");

            GetOrCreateLabel(userGroupSummaryTitle, _english, @"Group details");
            GetOrCreateLabel(headerUserGroupName, _english, @"User group name");

        }

        /// <summary>
        /// This and the next three methods repeat the same shape with one or two items each. Each
        /// one creates its own group, so their title items are separate records even where the
        /// texts look alike.
        /// </summary>
        private void UIAdministrationUserSummary()
        {
            // The user summary group holds a single title item with one label per language.
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.UserSummary", "Display summary of user", _keyedElementsType);

            TranslationItemsRecord userSummaryTitle = GetOrCreateItem(root, "userSummaryTitle", "userSummaryTitle");


            GetOrCreateLabel(userSummaryTitle, _french, @"Détails de l'utilisateur");

            GetOrCreateLabel(userSummaryTitle, _english, @"User details");
        }

        private void UIAdministrationRoleSummary()
        {
            // Besides its title, the role summary group holds a name header, like the user-group
            // summary above.
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.RoleSummary", "Display summary of role", _keyedElementsType);

            TranslationItemsRecord roleSummaryTitle = GetOrCreateItem(root, "roleSummaryTitle", "roleSummaryTitle");
            TranslationItemsRecord headerRoleName = GetOrCreateItem(root, "headerRoleName", "headerRoleName");


            GetOrCreateLabel(roleSummaryTitle, _french, @"Détails du rôle");
            GetOrCreateLabel(headerRoleName, _french, @"Nom du rôle");



            GetOrCreateLabel(roleSummaryTitle, _english, @"Role details");
            GetOrCreateLabel(headerRoleName, _english, @"Role name");
        }

        private void UIAdministrationDomainSummary()
        {
            // The domain summary group and the domain-group summary group below each hold only a
            // title item.
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.DomainSummary", "Display summary of domain", _keyedElementsType);

            TranslationItemsRecord domainSummaryTitle = GetOrCreateItem(root, "domainSummaryTitle", "domainSummaryTitle");

            GetOrCreateLabel(domainSummaryTitle, _french, @"Détails du domaine");

            GetOrCreateLabel(domainSummaryTitle, _english, @"Domain details");
        }

        private void UIAdministrationDomainGroupSummary()
        {
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.DomainGroupSummary", "Display summary of domain group", _keyedElementsType);

            TranslationItemsRecord domainGroupSummaryTitle = GetOrCreateItem(root, "domainGroupSummaryTitle", "domainGroupSummaryTitle");


            GetOrCreateLabel(domainGroupSummaryTitle, _french, @"Détails du groupe de domaine");

            GetOrCreateLabel(domainGroupSummaryTitle, _english, @"Domain group details");
        }


        /// <summary>
        /// Texts for deleting user groups, for a single group and for several at once. They cover
        /// dialog headers and questions, success and failure notices, the empty-selection notice,
        /// the refusal for default groups and a general error. Eleven items, each with one French
        /// and one English label.
        /// </summary>
        private void UIAdministrationUserGroupsDelete()
        {
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.UsersGroupsDelete", "UserGroup Delete Action In Administration", _keyedElementsType);

            // Several items come in single and plural pairs whose keys differ only by an "s" or a
            // "Multiple" suffix: deleteUserGroupError/deleteUserGroupsError,
            // deleteUserGroupSuccess/deleteUserGroupsSuccess,
            // labelDeleteDialog/labelDeleteDialogMultiple and
            // headerDeleteDialog/headerDeleteDialogMultiple. Check which member of a pair a change
            // targets.
            TranslationItemsRecord deleteUserGroupError = GetOrCreateItem(root, "deleteUserGroupError", "deleteUserGroupError");
            TranslationItemsRecord deleteUserGroupSuccess = GetOrCreateItem(root, "deleteUserGroupSuccess", "deleteUserGroupSuccess");
            TranslationItemsRecord deleteUserGroupsSuccess = GetOrCreateItem(root, "deleteUserGroupsSuccess", "deleteUserGroupsSuccess");
            TranslationItemsRecord labelDeleteDialog = GetOrCreateItem(root, "labelDeleteDialog", "labelDeleteDialog");
            TranslationItemsRecord headerDeleteDialog = GetOrCreateItem(root, "headerDeleteDialog", "headerDeleteDialog");
            TranslationItemsRecord deleteUserGroupsError = GetOrCreateItem(root, "deleteUserGroupsError", "deleteUserGroupsError");
            TranslationItemsRecord noSelectedItems = GetOrCreateItem(root, "noSelectedItems", "noSelectedItems");
            TranslationItemsRecord labelDeleteDialogMultiple = GetOrCreateItem(root, "labelDeleteDialogMultiple", "labelDeleteDialogMultiple");
            TranslationItemsRecord headerDeleteDialogMultiple = GetOrCreateItem(root, "headerDeleteDialogMultiple", "headerDeleteDialogMultiple");
            // The labels given to this key refuse the deletion of default groups and, like the
            // notices, end with a colon and a space.
            TranslationItemsRecord defaultApplication = GetOrCreateItem(root, "defaultApplication", "defaultApplication");
            // The message of UserGroupManageResultEnum.Error, a failure that is none of the above.
            TranslationItemsRecord error = GetOrCreateItem(root, "error", "error");
                   



            // In each language, four notices and the defaultApplication text end with a colon
            // followed by a space, while the two dialog questions end with a question mark.
            GetOrCreateLabel(deleteUserGroupError, _french, @"La suppression du groupe suivant est impossible : ");
            GetOrCreateLabel(deleteUserGroupSuccess, _french, @"Le groupe suivant a bien été supprimé : ");
            GetOrCreateLabel(deleteUserGroupsSuccess, _french, @"Les groupes suivants ont bien été supprimés : ");
            GetOrCreateLabel(deleteUserGroupsError, _french, @"La suppression des groupes suivants est impossible : ");
            GetOrCreateLabel(labelDeleteDialog, _french, @"Voulez-vous vraiment effectuer la suppression du groupe ?");
            GetOrCreateLabel(headerDeleteDialog, _french, @"Confirmation de suppression d'un groupe");
            GetOrCreateLabel(noSelectedItems, _french, @"Aucun groupe sélectionné");
            GetOrCreateLabel(labelDeleteDialogMultiple, _french, @"Voulez-vous vraiment effectuer la suppression des groupes ?");
            GetOrCreateLabel(headerDeleteDialogMultiple, _french, @"Confirmation de suppression des groupes");
            GetOrCreateLabel(defaultApplication, _french, @"La suppression des groupes par défaut est impossible : ");
            GetOrCreateLabel(error, _french, @"Une erreur est survenue lors de la gestion des groupes");





            // The English block lists deleteUserGroupsError after headerDeleteDialog, unlike the
            // French order. The pairing still holds because each call names its item record.
            GetOrCreateLabel(deleteUserGroupError, _english, @"The deletion of the following group is not possible: ");
            GetOrCreateLabel(deleteUserGroupSuccess, _english, @"The following group has been removed successfully: ");
            GetOrCreateLabel(deleteUserGroupsSuccess, _english, @"The following groups have been deleted: ");
            GetOrCreateLabel(labelDeleteDialog, _english, @"Do you really want to delete the group?");
            GetOrCreateLabel(headerDeleteDialog, _english, @"Deletion confirmation of the group");
            GetOrCreateLabel(deleteUserGroupsError, _english, @"The deletion of the following groups is not possible: ");
            GetOrCreateLabel(noSelectedItems, _english, @"No group selected");
            GetOrCreateLabel(labelDeleteDialogMultiple, _english, @"Do you really want to delete those groups?");
            GetOrCreateLabel(headerDeleteDialogMultiple, _english, @"Confirmation of deletion of the groups");
            GetOrCreateLabel(defaultApplication, _english, @"Deleting default groups is not possible: ");
            GetOrCreateLabel(error, _english, @"An error occurred while managing the groups");

        }


        /// <summary>
        /// Texts for domain deletion and the dialogs around it. They cover single and multiple
        /// domain removal, the choice between moving a deleted domain's metadata to another domain
        /// or deleting it, the in-progress notice, role removal for a domain, removal of domains
        /// from a group of domains, and the refusal to rename the common domain. There are 23
        /// items, each with one French and one English label.
        /// </summary>
        private void UIAdministrationDomainDelete()
        {
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.DomainDelete", "Domain removal messages and popup", _keyedElementsType);

            TranslationItemsRecord deleteDomainErrorMessage = GetOrCreateItem(root, "deleteDomainErrorMessage", "deleteDomainErrorMessage");
            TranslationItemsRecord deleteDomainSuccessMessage = GetOrCreateItem(root, "deleteDomainSuccessMessage", "deleteDomainSuccessMessage");
            TranslationItemsRecord deleteDomainsSuccessMessage = GetOrCreateItem(root, "deleteDomainsSuccessMessage", "deleteDomainsSuccessMessage");
            // deletesDomainsErrorMessage and deleteDomainsErrorMessage further down are two
            // separate keys with different texts. The first ends with a colon and a space; the
            // second is a complete sentence about the selected domains.
            TranslationItemsRecord deletesDomainsErrorMessage = GetOrCreateItem(root, "deletesDomainsErrorMessage", "deletesDomainsErrorMessage");
            TranslationItemsRecord messageDeleteDomainDialog = GetOrCreateItem(root, "messageDeleteDomainDialog", "messageDeleteDomainDialog");
            // These three items, and the renaming and role-dialog items below, get a sentence as
            // description instead of a copy of their key.
            TranslationItemsRecord messageTransferMetadataDomainDialog = GetOrCreateItem(root, "messageTransferMetadataDomainDialog", "Message explaining that the metadata of the deleted domain will be transferred to the selected domain");
            TranslationItemsRecord messageDeleteMetadataForDomainDialog = GetOrCreateItem(root, "messageDeleteMetadataForDomainDialog", "Message explaining that the metadata of the deleted domain will be deleted");
            TranslationItemsRecord messageDomainDeletionInProgress = GetOrCreateItem(root, "messageDomainDeletionInProgress", "Message explaining that the domain will be deleted");
            TranslationItemsRecord messageDeleteDomainsDialog = GetOrCreateItem(root, "messageDeleteDomainsDialog", "messageDeleteDomainsDialog");
            TranslationItemsRecord headerDeleteDomainDialog = GetOrCreateItem(root, "headerDeleteDomainDialog", "headerDeleteDomainDialog");
            TranslationItemsRecord headerDeleteDomainsDialog = GetOrCreateItem(root, "headerDeleteDomainsDialog", "headerDeleteDomainsDialog");
            TranslationItemsRecord noSelectedDomainToDelete = GetOrCreateItem(root, "noSelectedDomainToDelete", "noSelectedDomainToDelete");
            TranslationItemsRecord undeletableDomainsError = GetOrCreateItem(root, "undeletableDomainsError", "undeletableDomainsError");
            TranslationItemsRecord domainAlreadyDeleted = GetOrCreateItem(root, "domainAlreadyDeleted", "domainAlreadyDeleted");
            TranslationItemsRecord unauthorizedCommonDomainRenaming = GetOrCreateItem(root, "unauthorizedCommonDomainRenaming", "Cannot rename the common domain");
            // The two role items and the multi-domain and group-of-domains items that follow sit
            // in this domain-deletion group even though their texts concern roles and groups of
            // domains.
            TranslationItemsRecord headerDeleteDomainRolesDialog = GetOrCreateItem(root, "headerDeleteDomainRolesDialog", "popup header for deleting a role");
            TranslationItemsRecord messageDeleteDomainRolesDialog = GetOrCreateItem(root, "messageDeleteDomainRolesDialog", "popup message for deleting a role");
            TranslationItemsRecord headerDeleteMultiDomainDialog = GetOrCreateItem(root, "headerDeleteMultiDomainDialog", "headerDeleteMultiDomainDialog");
            TranslationItemsRecord messageDeleteMultiDomainDialog = GetOrCreateItem(root, "messageDeleteMultiDomainDialog", "messageDeleteMultiDomainDialog");
            TranslationItemsRecord headerDeleteGroupOfDomainDialog = GetOrCreateItem(root, "headerDeleteGroupOfDomainDialog", "headerDeleteGroupOfDomainDialog");
            TranslationItemsRecord messageDeleteGroupOfDomainDialog = GetOrCreateItem(root, "messageDeleteGroupOfDomainDialog", "messageDeleteGroupOfDomainDialog");
            TranslationItemsRecord deleteDomainsErrorMessage = GetOrCreateItem(root, "deleteDomainsErrorMessage", "deleteDomainsErrorMessage");
            // The message of DomainManagementResultEnum.Error, a failure that is none of the above.
            TranslationItemsRecord errorCatchMessage = GetOrCreateItem(root, "errorCatchMessage", "errorCatchMessage");



            GetOrCreateLabel(deleteDomainErrorMessage, _french, @"Erreur lors de la suppression du domaine suivant : ");
            GetOrCreateLabel(deleteDomainSuccessMessage, _french, @"Le domaine suivant a bien été supprimé : ");
            GetOrCreateLabel(deleteDomainsSuccessMessage, _french, @"Les domaines suivants ont bien été supprimés : ");
            GetOrCreateLabel(deletesDomainsErrorMessage, _french, @"Erreur lors de la suppression des domaines suivants : ");
            // This text and the one for messageDeleteDomainsDialog contain <br>-style tags in both
            // languages, so these labels hold markup rather than plain text.
            GetOrCreateLabel(messageDeleteDomainDialog, _french, @"Voulez-vous vraiment supprimer le domaine ? <br> Les liens avec les groupes d'utilisateurs et les utilisateurs seront supprimés définitivement.");
            GetOrCreateLabel(messageTransferMetadataDomainDialog, _french, @"Transférer les métadonnées vers un autre domaine");
            // In both languages the parenthesis says the deleted metadata is archived, and the
            // plural dialog text repeats that point.
            GetOrCreateLabel(messageDeleteMetadataForDomainDialog, _french, @"Supprimer les métadonnées de ce domaine. (les métadonnées seront historisées)");
            // The {0} slot sits right after the word for domain in both languages, so both texts
            // take one value at that same spot. Keep the slot when editing either text.
            GetOrCreateLabel(messageDomainDeletionInProgress, _french, @"Le domaine {0} est en cours de suppression, cette action peut prendre quelques minutes.");
            GetOrCreateLabel(messageDeleteDomainsDialog, _french, @"Voulez-vous vraiment supprimer le(s) domaine(s) ? </br>Les liens avec les groupes d'utilisateurs et les utilisateurs seront supprimés définitivement. </br> Vous pouvez transférer les métadonnées dans le domaine commun ou les supprimer. </br> Les métadonnées seront historisées.");
            GetOrCreateLabel(headerDeleteDomainDialog, _french, @"Confirmation de la suppression d'un domaine");
            GetOrCreateLabel(headerDeleteDomainsDialog, _french, @"Confirmation de la suppression du/des domaine(s)");
            GetOrCreateLabel(noSelectedDomainToDelete, _french, @"Aucun domaine n'est sélectionné");
            GetOrCreateLabel(domainAlreadyDeleted, _french, @"Ce domaine a déjà été supprimé");
            GetOrCreateLabel(undeletableDomainsError, _french, @"Les domaines suivants ne peuvent pas être supprimés");
            GetOrCreateLabel(unauthorizedCommonDomainRenaming, _french, @"Impossible de renommer le domaine commun");
            GetOrCreateLabel(headerDeleteDomainRolesDialog, _french, @"Confirmation de la suppression du/des role(s)");
            GetOrCreateLabel(messageDeleteDomainRolesDialog, _french, @"Voulez-vous vraiment supprimer le(s) role(s) de cet/ces utilisateur(s) et/ou groupe(s) d'utilisateur(s) pour ce domaine?");
            GetOrCreateLabel(headerDeleteMultiDomainDialog, _french, @"Confirmation de suppression d'un ou de plusieurs domaines");
            GetOrCreateLabel(messageDeleteMultiDomainDialog, _french, @"Voulez-vous vraiment supprimer le(s) domaine(s) sélectionné(s) ?");
            GetOrCreateLabel(headerDeleteGroupOfDomainDialog, _french, @"Confirmation de la suppression d'un groupe de domaines");
            GetOrCreateLabel(messageDeleteGroupOfDomainDialog, _french, @"Voulez-vous vraiment supprimer le groupe de domaines ?");
            GetOrCreateLabel(deleteDomainsErrorMessage, _french, @"Erreur lors de la suppression des domaines sélectionnés");
            GetOrCreateLabel(errorCatchMessage, _french, @"Une erreur est survenue lors de la gestion des domaines");








            // The English block lists the 23 items in the same order as the French block above.
            GetOrCreateLabel(deleteDomainErrorMessage, _english, @"Error while trying to delete this domain: ");
            GetOrCreateLabel(deleteDomainSuccessMessage, _english, @"The domain has been removed successfully: ");
            GetOrCreateLabel(deleteDomainsSuccessMessage, _english, @"The following domains have been deleted: ");
            GetOrCreateLabel(deletesDomainsErrorMessage, _english, @"The deletion of those domains is not possible: ");
            GetOrCreateLabel(messageDeleteDomainDialog, _english, @"Do you really want to delete this domain ? <br> Links to user groups and users will be permanently deleted.");
            GetOrCreateLabel(messageTransferMetadataDomainDialog, _english, @"Transferring metadata to another domain.");
            GetOrCreateLabel(messageDeleteMetadataForDomainDialog, _english, @"Delete the metadata for this domain. (the metadata will be archived)");
            GetOrCreateLabel(messageDomainDeletionInProgress, _english, @"The domain {0} is being deleted, this action may take a few minutes.");
            GetOrCreateLabel(messageDeleteDomainsDialog, _english, @"Do you really want to delete these domains? </br> Links to user groups and users will be permanently deleted. </br> You can transfer the metadata to the common domain or delete it. </ br> Metadata will be historized.");
            GetOrCreateLabel(headerDeleteDomainDialog, _english, @"Confirming deletion of a domain");
            GetOrCreateLabel(headerDeleteDomainsDialog, _english, @"Confirming deletion of the domain(s)");
            GetOrCreateLabel(noSelectedDomainToDelete, _english, @"No domain selected");
            GetOrCreateLabel(domainAlreadyDeleted, _english, @"This domain has been already deleted");
            GetOrCreateLabel(undeletableDomainsError, _english, @"It is impossible to remove those domains: ");
            GetOrCreateLabel(unauthorizedCommonDomainRenaming, _english, @"Cannot rename the common domain");
            GetOrCreateLabel(headerDeleteDomainRolesDialog, _english, @"Confirming deletion of one or multiple role(s)");
            GetOrCreateLabel(messageDeleteDomainRolesDialog, _english, @"Do you really want to delete this/those role(s) of this/those user(s) and/or  user group(s) for this domain?");  
            GetOrCreateLabel(headerDeleteMultiDomainDialog, _english, @"Confirming deletion of one or multiple domain(s)");
            GetOrCreateLabel(messageDeleteMultiDomainDialog, _english, @"Do you really want to delete this/those domain(s) from this group of domains?");
            GetOrCreateLabel(headerDeleteGroupOfDomainDialog, _english, @"Confirming deletion of a group of domains");
            GetOrCreateLabel(messageDeleteGroupOfDomainDialog, _english, @"Do you really want to delete this group of domains?");
            GetOrCreateLabel(deleteDomainsErrorMessage, _english, @"Error while trying to delete the selected domains");
            GetOrCreateLabel(errorCatchMessage, _english, @"An error occurred while managing the domains");


        }

        /// <summary>
        /// Texts for the membership page. From there, users or groups are added to a group as
        /// children, or parent groups are added. They cover window titles, search placeholders, a
        /// user/group/all selector, success and failure notices, the empty-selection notice, two
        /// member link labels and a new-group title. Fifteen items, each with one French and one
        /// English label.
        /// </summary>
        private void UIUserGroupInUserGroupsAction()
        {
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.UserGroupInUserGroupsAction", "UserGroupInUserGroups Action Page", _keyedElementsType);

            // The child window's French text offers groups or users; the parent window's text
            // offers groups only.
            TranslationItemsRecord titleWindowChild = GetOrCreateItem(root, "titleWindowChild", "title window child");
            TranslationItemsRecord titleWindowParent = GetOrCreateItem(root, "titleWindowParent", "title window parent");
            // The three placeholders line up with the three selector items chooseAddGroup,
            // chooseAddUser and chooseAddAll: a group name, a user name, or either.
            TranslationItemsRecord placeHolderSelectGroup = GetOrCreateItem(root, "placeHolderSelectGroup", "placeHolder select group in window");
            TranslationItemsRecord placeHolderSelectUser = GetOrCreateItem(root, "placeHolderSelectUser", "placeHolder select user in window");
            TranslationItemsRecord placeHolderSelectAll = GetOrCreateItem(root, "placeHolderSelectAll", "placeHolder select all in window");
            TranslationItemsRecord chooseAddUser = GetOrCreateItem(root, "chooseAddUser", "select label choose user");
            TranslationItemsRecord chooseAddGroup = GetOrCreateItem(root, "chooseAddGroup", "select label choose group");
            TranslationItemsRecord chooseAddAll = GetOrCreateItem(root, "chooseAddAll", "select label choose all");
            // Two success notices, one for added users and one for added groups, are followed by
            // one shared failure notice for either kind.
            TranslationItemsRecord addSuccessUserInUserGroups = GetOrCreateItem(root, "addSuccessUserInUserGroups", "success add user to userGroup");
            TranslationItemsRecord addSuccessUserGroupInUserGroups = GetOrCreateItem(root, "addSuccessUserGroupInUserGroups", "success add usergroup to userGroup");
            TranslationItemsRecord addErrorUserOrUserGroupInUserGroups = GetOrCreateItem(root, "addErrorUserOrUserGroupInUserGroups", "error add user or user group in user group");
            TranslationItemsRecord addNoItemsSelected = GetOrCreateItem(root, "addNoItemsSelected", "add No Items Selected");
            TranslationItemsRecord hrefMember = GetOrCreateItem(root, "hrefMember", "hrefMember");
            TranslationItemsRecord hrefIsMember = GetOrCreateItem(root, "hrefIsMember", "hrefIsMember");
            TranslationItemsRecord titleNewGroup = GetOrCreateItem(root, "titleNewGroup", "titleNewGroup");


            // Each of the three French add notices carries a {0} slot right after the word for
            // group.
            GetOrCreateLabel(titleWindowChild, _french, @"Ajouter des groupes enfants ou des utilisateurs");
            GetOrCreateLabel(titleWindowParent, _french, @"Ajouter des groupes parents");
            GetOrCreateLabel(placeHolderSelectGroup, _french, @"Nom d'un groupe");
            GetOrCreateLabel(placeHolderSelectUser, _french, @"Nom d'un utilisateur");
            GetOrCreateLabel(placeHolderSelectAll, _french, @"Nom d'un groupe ou d'un utilisateur");
            GetOrCreateLabel(chooseAddUser, _french, @"Utilisateurs");
            GetOrCreateLabel(chooseAddGroup, _french, @"Groupes");
            GetOrCreateLabel(chooseAddAll, _french, @"Tous");
            GetOrCreateLabel(addSuccessUserInUserGroups, _french, @"L'ajout des utilisateurs suivants dans le groupe {0} a bien été effectué");
            GetOrCreateLabel(addSuccessUserGroupInUserGroups, _french, @"L'ajout des groupes suivants dans le groupe {0} a bien été effectué");
            GetOrCreateLabel(addErrorUserOrUserGroupInUserGroups, _french, @"L'ajout suivant dans le groupe {0} n'a pas pu être effectué");
            GetOrCreateLabel(addNoItemsSelected, _french, @"Aucun élément sélectionné");
            GetOrCreateLabel(hrefMember, _french, @"Membre");
            GetOrCreateLabel(hrefIsMember, _french, @"Est Membre");
            GetOrCreateLabel(titleNewGroup, _french, @"Nouveau groupe");


            GetOrCreateLabel(titleWindowChild, _english, @"Add child group");
            GetOrCreateLabel(titleWindowParent, _english, @"Add parents group");
            GetOrCreateLabel(placeHolderSelectGroup, _english, @"Group Name");
            GetOrCreateLabel(placeHolderSelectUser, _english, @"User name");
            GetOrCreateLabel(placeHolderSelectAll, _english, @"User or group Name");
            GetOrCreateLabel(chooseAddUser, _english, @"Users");
            GetOrCreateLabel(chooseAddGroup, _english, @"Groups");
            GetOrCreateLabel(chooseAddAll, _english, @"All");
            GetOrCreateLabel(addSuccessUserInUserGroups, _english, @"Adding users to the group has been successfully completed");
            GetOrCreateLabel(addSuccessUserGroupInUserGroups, _english, @"Groups have been added to the group");
            // The English failure notice keeps its {0} slot after the word "group", as the French
            // one does.
            GetOrCreateLabel(addErrorUserOrUserGroupInUserGroups, _english, @"The following additions in group {0} could not be made");
            GetOrCreateLabel(addNoItemsSelected, _english, @"No items selected");
            GetOrCreateLabel(hrefMember, _english, @"Member");
            GetOrCreateLabel(hrefIsMember, _english, @"Is member");
            GetOrCreateLabel(titleNewGroup, _english, @"New group");
        }


        /// <summary>
        /// Texts for removing membership links between a group and its users or groups. They cover
        /// dialog headers and questions for the child and parent directions, and success notices
        /// for removed users and removed groups. They also cover two refusals, for when no group or
        /// no other user would be left with access to the security module. Eight items, each with
        /// one French and one English label.
        /// </summary>
        private void UIUserGroupInUserGroupsDelete()
        {
            TranslationGroupsRecord root = GetOrCreateGroup("UI.Administration.UserGroupInUserGroupsDelete", "UserGroupInUserGroups Delete Page", _keyedElementsType);

            TranslationItemsRecord headerDialogDeleteChild = GetOrCreateItem(root, "headerDialogDeleteChild", " header popup delete child");
            TranslationItemsRecord headerDialogDeleteParent = GetOrCreateItem(root, "headerDialogDeleteParent", " header popup delete parent");
            TranslationItemsRecord messageDialogDeleteChild = GetOrCreateItem(root, "messageDialogDeleteChild", " message popup delete parent");
            TranslationItemsRecord messageDialogDeleteParent = GetOrCreateItem(root, "messageDialogDeleteParent", " message popup delete parent");
            TranslationItemsRecord messageDeleteUserInUserGroupNotif = GetOrCreateItem(root, "messageDeleteUserInUserGroupNotif", " message delete user in usergroup notification");
            TranslationItemsRecord messageDeleteUserGroupInUserGroupNotif = GetOrCreateItem(root, "messageDeleteUserGroupInUserGroupNotif", " message delete usergroup in usergroup");
            // For these two refusal items the description names the rule rather than repeating the
            // key.
            TranslationItemsRecord messagePreventDeleteSecurityUserGroupInUserGroup = GetOrCreateItem(root, "messagePreventDeleteSecurityUserGroupInUserGroup", "Functional rule of deleting a security user group");
            TranslationItemsRecord messagePreventDeleteSecurityUserInUserGroup = GetOrCreateItem(root, "messagePreventDeleteSecurityUserInUserGroup", "Functional rule of removing a user from a user group");


            GetOrCreateLabel(headerDialogDeleteChild, _french, @"Confirmation de suppression des utilisateurs ou des groupes associés au groupe");
            GetOrCreateLabel(headerDialogDeleteParent, _french, @"Confirmation de suppression des groupes associés au groupe");
            GetOrCreateLabel(messageDialogDeleteChild, _french, @"Voulez-vous vraiment effectuer la suppression des associations entre les utilisateurs ou les groupes et le groupe ?");
            GetOrCreateLabel(messageDialogDeleteParent, _french, @"Voulez-vous vraiment effectuer la suppression des associations entre les groupes et le groupe ?");
            // Both removal notices carry a {0} slot right after the word for group, in French here
            // and in English below, so the two languages take one value at the same spot.
            GetOrCreateLabel(messageDeleteUserInUserGroupNotif, _french, @"La suppression des utilisateurs suivants dans le groupe {0} a bien été effectuée");
            GetOrCreateLabel(messageDeleteUserGroupInUserGroupNotif, _french, @"La suppression des groupes suivants dans le groupe {0} a bien été effectuée");
            GetOrCreateLabel(messagePreventDeleteSecurityUserGroupInUserGroup, _french, @"Impossible de supprimer le lien entre les groupes utilisateurs car il ne restera aucun groupe ayant accès au module de sécurité");
            GetOrCreateLabel(messagePreventDeleteSecurityUserInUserGroup, _french, @"Impossible de supprimer le lien entre l'utilisateur et le groupe d'utilisateur car il ne restera aucun autre utilisateur avec les accès au module de sécurité");


            // The English block lists the eight items in the same order as the French block above.
            GetOrCreateLabel(headerDialogDeleteChild, _english, @"Confirmation of deletion of users or groups associated with the group");
            GetOrCreateLabel(headerDialogDeleteParent, _english, @"Confirmation of deletion of a user or group associated with the group");
            GetOrCreateLabel(messageDialogDeleteChild, _english, @"Do you really want to delete associations between users or groups and the group?");
            GetOrCreateLabel(messageDialogDeleteParent, _english, @"Do you really want to delete associations between groups and group?");
            GetOrCreateLabel(messageDeleteUserInUserGroupNotif, _english, @"Deletion of the following users in group {0} has been successful");
            GetOrCreateLabel(messageDeleteUserGroupInUserGroupNotif, _english, @"Deletion of the following groups in group {0} has been successfully completed");
            GetOrCreateLabel(messagePreventDeleteSecurityUserGroupInUserGroup, _english, @"Can not remove the link between user groups because there will be no more group left with access to the security module");
            GetOrCreateLabel(messagePreventDeleteSecurityUserInUserGroup, _english, @"Unable to remove the link between the user and the user group because there will be no more user with access to the security module");

        }
        #endregion

    }
}
