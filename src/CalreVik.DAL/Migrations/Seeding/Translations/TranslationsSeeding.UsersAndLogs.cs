/*
 * Seeds French and English interface text for several administration screens: the user-group role
 * dialogs, the user list, the user edit form, the translation export form, the log list and log
 * detail views, the security overview and the meta-model page. Each method follows the same
 * three-stage path. It fetches or creates one translation group under a dotted key tagged with the
 * inherited _keyedElementsType. It then fetches or creates one item per text key inside that
 * group, and finally attaches French and English labels to those items. The group record returned
 * first is the parent passed to every item call, and each item record is the target of its label
 * calls, so the stages must keep that order within a method; the methods pass nothing to one
 * another.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Builds the texts for the dialogs that delete or add role-by-domain associations for a
        /// user group: a delete confirmation header and message, success and error notices for
        /// deletion and addition, a no-selection warning and the title of the add window.
        /// </summary>
        private void UIUserGroupRoleAction()
        {
            // The third argument tags the group with the same keyed-elements type that every group
            // in this file uses; the first string is the group key and the second a free-text
            // description.
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "Ui.Administration.UserGroupRole",
                "UserGrouprole Delete Page",
                _keyedElementsType);

            // Within an item call the second string is the key the text is filed under in this
            // group, and the third is a description that is distinct from the labels attached
            // further down.
            TranslationItemsRecord itemDialogHeaderDelete = GetOrCreateItem(
                groupPage,
                "headerDialogDelete",
                " header popup delete"
            );

            TranslationItemsRecord itemDialogMessageDelete = GetOrCreateItem(
                groupPage,
                "messageDialogDelete",
                " message popup delete"
            );

            TranslationItemsRecord itemDialogDeleteSuccess = GetOrCreateItem(
                groupPage,
                "successDelete",
                "success Delete Notification"
            );

            TranslationItemsRecord itemDialogDeleteError = GetOrCreateItem(
                groupPage,
                "errorDeleteNotif",
                "error Delete Notification"
            );

            TranslationItemsRecord itemNoSelectItems = GetOrCreateItem(
                groupPage,
                "noSelectItems",
                "no select items"
            );

            // The key is titleWindow while the description mentions a pop-in header; both labels
            // below describe adding role-by-domain associations to the group, so this is the add
            // window's title.
            TranslationItemsRecord itemDialogTitleWindow = GetOrCreateItem(
                groupPage,
                "titleWindow",
                "header PopIn add"
            );

            TranslationItemsRecord itemDialogAddSuccess = GetOrCreateItem(
                groupPage,
                "successAddNotif",
                "success Add Notification"
            );

            TranslationItemsRecord itemDialogAddError = GetOrCreateItem(
                groupPage,
                "errorAddNotif",
                "error Add Notification"
            );

            // Every label in this method passes isFinal: false, whereas the other methods omit the
            // argument and so take GetOrCreateLabel's default for it; when adding a text to this
            // dialog, pass the same flag so all its labels carry the same state.
            GetOrCreateLabel(itemDialogHeaderDelete, _french, "Confirmation de suppression des groupes associés aux rôles par domaines", isFinal: false);
            GetOrCreateLabel(itemDialogMessageDelete, _french, "Voulez-vous vraiment effectuer la suppression des associations des rôles et du groupes par domaines ?", isFinal: false);
            GetOrCreateLabel(itemDialogDeleteSuccess, _french, "La suppression des associations entre les domaines, les rôles et le groupe a bien été effectuée", isFinal: false);
            GetOrCreateLabel(itemDialogDeleteError, _french, "La suppression des associations entre les domaines, les rôles et le groupe n'a pas pu être effectuée", isFinal: false);
            GetOrCreateLabel(itemNoSelectItems, _french, "Aucun élément sélectionné", isFinal: false);
            GetOrCreateLabel(itemDialogTitleWindow, _french, "Ajouter des associations rôles par domaines au groupe", isFinal: false);
            // The add success and error texts end on "les couples suivants" without naming them,
            // so they are written to be followed by other content on screen.
            GetOrCreateLabel(itemDialogAddSuccess, _french, "L'ajout des associations entre les couples suivants a bien été effectué", isFinal: false);
            GetOrCreateLabel(itemDialogAddError, _french, "L'ajout des associations entre les couples suivants n'a pas pu être effectué", isFinal: false);

            // The English block covers the same eight items in the same order as the French block;
            // an item given a text in one block needs its counterpart in the other for both
            // languages to have one.
            GetOrCreateLabel(itemDialogHeaderDelete, _english, "Confirmation of deletion of groups associated with roles by domains", isFinal: false);
            GetOrCreateLabel(itemDialogMessageDelete, _english, "Are you sure you want to delete the role and group association by domains", isFinal: false);
            GetOrCreateLabel(itemDialogDeleteSuccess, _english, "Deletion of association between domains, roles and group was successfully completed", isFinal: false);
            GetOrCreateLabel(itemDialogDeleteError, _english, "Deletion of association between domains, roles, and group could not be performed", isFinal: false);
            GetOrCreateLabel(itemNoSelectItems,_english, "No selected items", isFinal: false);
            GetOrCreateLabel(itemDialogTitleWindow, _english, "Add associations roles and domains to the group", isFinal: false);
            GetOrCreateLabel(itemDialogAddSuccess, _english, "The addition of the associations between the following couples is done", isFinal: false);
            GetOrCreateLabel(itemDialogAddError, _english, "The addition of associations between the following couples could not be done", isFinal: false);
        }


        /// <summary>
        /// Seeds the user list page: six column headers, the add-user and CSV or LDAP import
        /// buttons, the list title, the user count caption, and the confirmation texts for deleting
        /// and activating selected users.
        /// </summary>
        private void UIAdministrationUserList()
        {
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "UI.Administration.UserList",
                "Translation used in user list page",
                _keyedElementsType
            );

            // These first eleven items pass only the group and the key, with no description
            // argument; the three confirmation items further down pass their key a second time as
            // the description.
            TranslationItemsRecord itemHeaderUserPhoto = GetOrCreateItem(groupPage, "HeaderUserPhoto");
            TranslationItemsRecord itemHeaderUserLastName = GetOrCreateItem(groupPage, "HeaderUserLastName");
            TranslationItemsRecord itemHeaderUserFirstName = GetOrCreateItem(groupPage, "HeaderUserFirstName");
            TranslationItemsRecord itemHeaderUserMailAdress = GetOrCreateItem(groupPage, "HeaderUserMailAdress");
            TranslationItemsRecord itemHeaderUserLastConnection = GetOrCreateItem(groupPage, "HeaderUserLastConnection");
            TranslationItemsRecord itemHeaderUserState = GetOrCreateItem(groupPage, "HeaderUserState");
            TranslationItemsRecord itemButtonAddUser = GetOrCreateItem(groupPage, "ButtonAddUser");
            TranslationItemsRecord itemButtonUploadUsersCsv = GetOrCreateItem(groupPage, "ButtonUploadUsersCsv");
            TranslationItemsRecord itemButtonUploadUsersLdap = GetOrCreateItem(groupPage, "ButtonUploadUsersLdap");
            TranslationItemsRecord itemUsersListTitle = GetOrCreateItem(groupPage, "UsersListTitle");
            TranslationItemsRecord itemNumberOfExistingUsers = GetOrCreateItem(groupPage, "NumberOfExistingUsers");
            // The confirmation keys begin with a lowercase letter while the header and button keys
            // above are capitalised; keys are passed exactly as written, so refer to them
            // elsewhere with the same spelling and casing.
            TranslationItemsRecord itemUserListConfirmDelete = GetOrCreateItem(groupPage, "userListConfirmDelete", "userListConfirmDelete");
            TranslationItemsRecord itemUserListConfirmValid = GetOrCreateItem(groupPage, "userListConfirmValid", "userListConfirmValid");
            TranslationItemsRecord itemUserListHeaderConfirmValid = GetOrCreateItem(groupPage, "userListHeaderConfirmValid", "userListHeaderConfirmValid");


            // The French labels come first and the English ones after; each call names its item
            // and language explicitly, so the order of the two blocks carries no meaning.
            GetOrCreateLabel(itemHeaderUserPhoto, _french, "Photo");
            GetOrCreateLabel(itemHeaderUserLastName, _french, "Nom");
            GetOrCreateLabel(itemHeaderUserFirstName, _french, "Prénom");
            GetOrCreateLabel(itemHeaderUserMailAdress, _french, "Adresse Email");
            GetOrCreateLabel(itemHeaderUserLastConnection, _french, "Date de dernière connexion");
            GetOrCreateLabel(itemHeaderUserState, _french, "État");
            GetOrCreateLabel(itemButtonAddUser, _french, "Ajouter un utilisateur");
            GetOrCreateLabel(itemButtonUploadUsersCsv, _french, "Charger depuis un fichier CSV");
            GetOrCreateLabel(itemButtonUploadUsersLdap, _french, "Charger depuis un LDAP");
            GetOrCreateLabel(itemUsersListTitle, _french, "Liste des utilisateurs");
            GetOrCreateLabel(itemNumberOfExistingUsers, _french, "Nombre d'utilisateurs");
            // The "(s)" forms let one text cover one or several selected users, so these
            // confirmations need no count placeholder, unlike the log list confirmations.
            GetOrCreateLabel(itemUserListConfirmDelete, _french, "Voulez-vous vraiment supprimer le(s) utilisateur(s) sélectionné(s) ?");
            GetOrCreateLabel(itemUserListConfirmValid, _french, "Voulez-vous vraiment activer le(s) utilisateur(s) sélectionné(s) ?");
            GetOrCreateLabel(itemUserListHeaderConfirmValid, _french, "Confirmation de validation du/des compte(s) utilisateur(s)");

            // Several English texts are shorter than their French counterparts, for example "Mail"
            // against "Adresse Email"; each language's text is set independently per item.
            GetOrCreateLabel(itemHeaderUserPhoto, _english, "Picture");
            GetOrCreateLabel(itemHeaderUserLastName, _english, "Last name");
            GetOrCreateLabel(itemHeaderUserFirstName, _english, "First name");
            GetOrCreateLabel(itemHeaderUserMailAdress, _english, "Mail");
            GetOrCreateLabel(itemHeaderUserLastConnection, _english, "Last connection");
            GetOrCreateLabel(itemHeaderUserState, _english, "Status");
            GetOrCreateLabel(itemButtonAddUser, _english, "Add user");
            GetOrCreateLabel(itemButtonUploadUsersCsv, _english, "Load CSV");
            GetOrCreateLabel(itemButtonUploadUsersLdap, _english, "Load LDAP");
            GetOrCreateLabel(itemUsersListTitle, _english, "users list");
            GetOrCreateLabel(itemNumberOfExistingUsers, _english, "Number of users");
            GetOrCreateLabel(itemUserListConfirmDelete, _english, "Do you really want to delete the selected user(s)?");
            GetOrCreateLabel(itemUserListConfirmValid, _english, "Do you really want to activate the selected user(s)?");
            GetOrCreateLabel(itemUserListHeaderConfirmValid, _english, "Confirmation of validation of the user(s) account(s)");
        }

        /// <summary>
        /// Seeds the user create and edit form: captions and placeholders for login, password,
        /// names and email, the last connection, account state, picture, language, LDAP and startup
        /// domain fields, the roles and groups tabs, the creation line, the role-by-domain and
        /// user-group actions, and an SSO label.
        /// </summary>
        private void UIAdministrationUserAction()
        {
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "UI.Administration.UsersAction",
                "Users CRUD page",
                _keyedElementsType
            );
            // Most items in this method repeat their key as the description; ssoLabel further down
            // is the only one that passes a real descriptive text.
            TranslationItemsRecord itemLabelForUserLogin = GetOrCreateItem(groupPage, "labelForUserLogin", "labelForUserLogin");
            TranslationItemsRecord itemPlaceHolderUserLogin = GetOrCreateItem(groupPage, "placeHolderUserLogin", "placeHolderUserLogin");
            TranslationItemsRecord itemPlaceHolderUserPassword = GetOrCreateItem(groupPage, "placeHolderUserPassword", "placeHolderUserPassword");
            // Each of these fields has a placeholder item and a separate caption item; the
            // captions end with a colon in both languages and the placeholders do not.
            TranslationItemsRecord itemPlaceHolderUserLastname = GetOrCreateItem(groupPage, "placeHolderUserLastName", "placeHolderUserLastName");
            TranslationItemsRecord itemLabelForUserLastname = GetOrCreateItem(groupPage, "labelForUserLastName", "labelForUserLastName");
            TranslationItemsRecord itemPlaceHolderUserFirstname = GetOrCreateItem(groupPage, "placeHolderUserFirstName", "placeHolderUserFirstName");
            TranslationItemsRecord itemLabelForUserFirstname = GetOrCreateItem(groupPage, "labelForUserFirstName", "labelForUserFirstName");
            TranslationItemsRecord itemPlaceHolderUserEmailAdress = GetOrCreateItem(groupPage, "placeHolderUserEmailAdress", "placeHolderUserEmailAdress");
            TranslationItemsRecord itemLabelForUserEmailAdress = GetOrCreateItem(groupPage, "labelForUserEmailAdress", "labelForUserEmailAdress");
            TranslationItemsRecord itemLabelForUserLastConnection = GetOrCreateItem(groupPage, "labelForUserLastConnection", "labelForUserLastConnection");
            TranslationItemsRecord itemLabelForUserAccountState = GetOrCreateItem(groupPage, "labelForUserAccountState", "labelForUserAccountState");
            TranslationItemsRecord itemLabelForUserPassword = GetOrCreateItem(groupPage, "labelForUserPassword", "labelForUserPassword");
            TranslationItemsRecord itemLabelForPicture = GetOrCreateItem(groupPage, "labelForPicture", "labelForPicture");
            TranslationItemsRecord itemLabelForLanguage = GetOrCreateItem(groupPage, "labelForLanguage", "labelForLanguage");
            TranslationItemsRecord itemLabelForIsUserLdap = GetOrCreateItem(groupPage, "labelForIsUserLdap", "labelForIsUserLdap");
            TranslationItemsRecord itemLabelForStartupDomain = GetOrCreateItem(groupPage, "labelForStartupDomain", "labelForStartupDomain");
            TranslationItemsRecord itemTitleUserInUserGroupsGrid = GetOrCreateItem(groupPage, "TitleUserInUserGroupsGrid", "TitleUserInUserGroupsGrid");
            //tabs
            TranslationItemsRecord itemTabAnchorRoles = GetOrCreateItem(groupPage, "navigationAnchorRoles", "navigationAnchorRoles");
            // The tab variables say Tab but the keys start with navigationAnchor; the key string
            // passed here, not the variable name, is what identifies the item.
            TranslationItemsRecord itemTabAnchorGroups = GetOrCreateItem(groupPage, "navigationAnchorGroups", "navigationAnchorGroups");
            TranslationItemsRecord itemTitleNewUser = GetOrCreateItem(groupPage, "titleNewUser", "titleNewUser");
            // This item's labels take two positional placeholders in the same order in both
            // languages: with arguments A and B the English text reads "On A by B" and the French
            // "Le A par B", so a new translation must keep {0} and {1} in that meaning.
            TranslationItemsRecord itemCreationInformations = GetOrCreateItem(groupPage, "creationInformations", "creationInformations");
            TranslationItemsRecord itemLabelAssoRoleDomain = GetOrCreateItem(groupPage, "labelAssoRoleDomain", "labelAssoRoleDomain");
            TranslationItemsRecord itemLabelDeleteRoleByDomain = GetOrCreateItem(groupPage, "labelDeleteRoleByDomain", "labelDeleteRoleByDomain");
            TranslationItemsRecord itemConfirmDeleteRoleByDomain = GetOrCreateItem(groupPage, "confirmDeleteRoleByDomain", "confirmDeleteRoleByDomain");
            TranslationItemsRecord itemLabelAddUserGroup = GetOrCreateItem(groupPage, "labelAddUserGroup", "labelAddUserGroup");
            // Its labels carry a single placeholder: a value X gives "Add X in user groups" in
            // English and "Ajouter X dans des groupes d'utilisateurs" in French.
            TranslationItemsRecord itemLabelAddUserInUserGroups = GetOrCreateItem(groupPage, "labelAddUserInUserGroups", "labelAddUserInUserGroups");
            TranslationItemsRecord itemLabelSelectUserGroup = GetOrCreateItem(groupPage, "labelSelectUserGroup", "labelSelectUserGroup");
            
            // Unlike the items above, this one passes a descriptive text as its third argument
            // instead of repeating the key.
            TranslationItemsRecord itemSsoLabel = GetOrCreateItem(groupPage, "ssoLabel","A label denoting single sign-on");



            GetOrCreateLabel(itemLabelForUserLogin, _french, "Login de l'utilisateur :");
            GetOrCreateLabel(itemPlaceHolderUserLogin, _french, "Login de l'utilisateur");
            GetOrCreateLabel(itemPlaceHolderUserPassword, _french, "Mot de passe de l'utilisateur");
            GetOrCreateLabel(itemPlaceHolderUserLastname, _french, "Nom de l'utilisateur");
            GetOrCreateLabel(itemLabelForUserLastname, _french, "Nom de l'utilisateur :");
            GetOrCreateLabel(itemPlaceHolderUserFirstname, _french, "Prénom de l'utilisateur");
            GetOrCreateLabel(itemLabelForUserFirstname, _french, "Prénom de l'utilisateur :");
            GetOrCreateLabel(itemPlaceHolderUserEmailAdress, _french, "Adresse email de l'utilisateur");
            GetOrCreateLabel(itemLabelForUserEmailAdress, _french, "Adresse email de l'utilisateur :");
            GetOrCreateLabel(itemLabelForUserLastConnection, _french, "Date de dernière connexion :");
            GetOrCreateLabel(itemLabelForUserAccountState, _french, "État :");
            GetOrCreateLabel(itemLabelForUserPassword, _french, "Mot de passe :");
            // The picture guidance states the upload limits only as display text (at least 10 kB,
            // at least 235*300 pixels, a ratio close to 350*450); the string itself enforces none
            // of them.
            GetOrCreateLabel(itemLabelForPicture, _french, "L'image envoyée doit faire au moins 10ko, et avoir une taille d'au moins 235*300 pixels, avec un rapport largeur/hauteur proche de celui d'une photographie d'identité (350*450).");
            GetOrCreateLabel(itemLabelForLanguage, _french, "Langue :");
            GetOrCreateLabel(itemLabelForIsUserLdap, _french, "Utlisateur LDAP :");
            GetOrCreateLabel(itemLabelForStartupDomain, _french, "Domaine de démarrage :");
            GetOrCreateLabel(itemTitleUserInUserGroupsGrid, _french, "Membre de");
            GetOrCreateLabel(itemTabAnchorRoles, _french, "Rôles");
            GetOrCreateLabel(itemTabAnchorGroups, _french, "Groupes");
            GetOrCreateLabel(itemTitleNewUser, _french, "Nouvel utilisateur");
            // The creation line keeps the date-then-author slots in the same order in French as in
            // English, so one set of arguments fits both texts.
            GetOrCreateLabel(itemCreationInformations, _french, "Le {0} par {1}");
            GetOrCreateLabel(itemLabelAssoRoleDomain, _french, "Associer cet utilisateur à un rôle par rapport au domaine");
            GetOrCreateLabel(itemLabelDeleteRoleByDomain, _french, "Supprimer le rôle par domaine pour cet utilisateur");
            GetOrCreateLabel(itemConfirmDeleteRoleByDomain, _french, "Êtes-vous sûr de vouloir supprimer ce rôle pour cet utilisateur dans le domaine sélectionné ?");
            GetOrCreateLabel(itemLabelAddUserGroup, _french, "Ajouter cet utilisateur dans un groupe");
            GetOrCreateLabel(itemLabelAddUserInUserGroups, _french, "Ajouter {0} dans des groupes d'utilisateurs");
            GetOrCreateLabel(itemLabelSelectUserGroup, _french, "Sélectionner un ou plusieurs groupes d'utilisateurs");
            // "SSO" reads the same in both languages but is still set once for French and once for
            // English.
            GetOrCreateLabel(itemSsoLabel, _french, "SSO");

            // English texts for the same form follow; the captions again end with a colon while
            // the placeholders have none.
            GetOrCreateLabel(itemLabelForUserLogin, _english, "Login:");
            GetOrCreateLabel(itemPlaceHolderUserLogin, _english, "Login");
            GetOrCreateLabel(itemPlaceHolderUserPassword, _english, "Password");
            GetOrCreateLabel(itemPlaceHolderUserLastname, _english, "Last Name");
            GetOrCreateLabel(itemLabelForUserLastname, _english, "Last Name:");
            GetOrCreateLabel(itemPlaceHolderUserFirstname, _english, "First Name");
            GetOrCreateLabel(itemLabelForUserFirstname, _english, "First Name:");
            GetOrCreateLabel(itemPlaceHolderUserEmailAdress, _english, "Email address");
            GetOrCreateLabel(itemLabelForUserEmailAdress, _english, "Email address:");
            GetOrCreateLabel(itemLabelForUserLastConnection, _english, "Last connection:");
            GetOrCreateLabel(itemLabelForUserAccountState, _english, "Account state:");
            GetOrCreateLabel(itemLabelForUserPassword, _english, "Password:");
            GetOrCreateLabel(itemLabelForLanguage, _english, "Language:");
            GetOrCreateLabel(itemLabelForIsUserLdap, _english, "LDAP User:");
            GetOrCreateLabel(itemLabelForStartupDomain, _english, "Startup domain:");
            GetOrCreateLabel(itemTitleUserInUserGroupsGrid, _english, "Member of");
            GetOrCreateLabel(itemTabAnchorRoles, _english, "Roles");
            GetOrCreateLabel(itemTabAnchorGroups, _english, "Groups");
            GetOrCreateLabel(itemTitleNewUser, _english, "New user");
            // English counterpart of the creation line, with {0} and {1} in the same order as in
            // French.
            GetOrCreateLabel(itemCreationInformations, _english, "On {0} by {1}");
            GetOrCreateLabel(itemLabelAssoRoleDomain, _english, "Associate this user with a role in the domain");
            GetOrCreateLabel(itemLabelDeleteRoleByDomain, _english, "Delete role by domain for the user");
            GetOrCreateLabel(itemConfirmDeleteRoleByDomain, _english, "Are you sure you want to delete this role for this user in the selected domain?");
            GetOrCreateLabel(itemLabelAddUserGroup, _english, "Add this user to a group");
            GetOrCreateLabel(itemLabelAddUserInUserGroups, _english, "Add {0} in user groups");
            GetOrCreateLabel(itemLabelSelectUserGroup, _english, "Select one or more user groups");
            GetOrCreateLabel(itemSsoLabel, _english, "SSO");
        }

        /// <summary>
        /// Seeds the three field captions of the translation export form: the reference language,
        /// the language to integrate, and whether values already known are exported.
        /// </summary>
        private void UIAdministrationExportTranslate()
        {
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "UI.Administration.Translations.Export",
                "Translation export page",
                _keyedElementsType);

            // These three items pass no description, like the header items of the user list.
            TranslationItemsRecord itemFieldReferenceLanguage = GetOrCreateItem(groupPage, "FieldReferenceLanguage");
            TranslationItemsRecord itemFieldTargetLanguage = GetOrCreateItem(groupPage, "FieldTargetLanguage");
            TranslationItemsRecord itemFieldExportAlreadyDefinedValues = GetOrCreateItem(groupPage, "FieldExportAlreadyDefinedValues");

            // Each caption ends with a colon and a trailing space in both languages, so text
            // placed right after it is already separated.
            GetOrCreateLabel(itemFieldReferenceLanguage, _french, "Export des traductions en langue de référence : ");
            GetOrCreateLabel(itemFieldTargetLanguage, _french, "Pour intégrer la langue : ");
            GetOrCreateLabel(itemFieldExportAlreadyDefinedValues, _french, "Exporter les valeurs déjà connues : ");

            GetOrCreateLabel(itemFieldReferenceLanguage, _english, "Export of translations in the reference language: ");
            GetOrCreateLabel(itemFieldTargetLanguage, _english, "To integrate the language: ");
            GetOrCreateLabel(itemFieldExportAlreadyDefinedValues, _english, "Export values already known: ");
        }

        /// <summary>
        /// Seeds the log file list page: title, file count caption, download-all button, six column
        /// headers, a no-selection warning, and the archive and delete actions with their
        /// confirmation texts.
        /// </summary>
        private void UIAdministrationLogsList()
        {
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "UI.Administration.LogsList",
                "Log viewer page in Administration",
                _keyedElementsType);

            // The key PageTitle is reused under the log detail group below; the two calls pass
            // different group records, and the description is "titlePage" in both.
            TranslationItemsRecord itemTitlePage = GetOrCreateItem(groupPage, "PageTitle", "titlePage");
            TranslationItemsRecord itemSpanNumberOfFiles = GetOrCreateItem(groupPage, "NumberOfFiles", "NumberOfFiles span");
            TranslationItemsRecord itemButtonDownloadAll = GetOrCreateItem(groupPage, "DownloadAllLogs", "DownloadAllLogs button");
            TranslationItemsRecord itemColumnHeaderName = GetOrCreateItem(groupPage, "HeaderName", "Name column header");
            TranslationItemsRecord itemColumnHeaderDirectory = GetOrCreateItem(groupPage, "HeaderDirectory", "Directory column header");
            TranslationItemsRecord itemColumnHeaderCreationTime = GetOrCreateItem(groupPage, "HeaderCreationTime", "Creation time column header");
            TranslationItemsRecord itemColumnHeaderLastWriteTime = GetOrCreateItem(groupPage, "HeaderLastWriteTime", "Last write time column header");
            TranslationItemsRecord itemColumnHeaderFileLength = GetOrCreateItem(groupPage, "HeaderFileLength", "File length column header");
            // The header of the last column covers both downloading and previewing a file, so a
            // single "Actions" text serves the two.
            TranslationItemsRecord itemColumnHeaderFileActions = GetOrCreateItem(groupPage, "HeaderFileActions", "Download file or Preview file column header");
            TranslationItemsRecord itemWarnNoSelection = GetOrCreateItem(groupPage, "WarnNoSelection", "Warn the user that he must select some rows");
            TranslationItemsRecord itemButtonCreateArchiveForSelection = GetOrCreateItem(groupPage, "CreateArchiveForSelection", "Archive selection button");
            TranslationItemsRecord itemConfirmCreateArchiveForSelection = GetOrCreateItem(groupPage, "ConfirmArchive", "Request user confirmation for file download");
            TranslationItemsRecord itemButtonDeleteSelection = GetOrCreateItem(groupPage, "DeleteSelection", "Delete selection button");
            TranslationItemsRecord itemConfirmDeleteSelection = GetOrCreateItem(groupPage, "ConfirmDelete", "Request user confirmation for deletion of all selected files");

            GetOrCreateLabel(itemTitlePage, _french, "Consultation des logs de l'application");
            GetOrCreateLabel(itemSpanNumberOfFiles, _french, "Nombre de fichiers trouvés");
            GetOrCreateLabel(itemButtonDownloadAll, _french, "Télécharger tout");
            GetOrCreateLabel(itemColumnHeaderName, _french, "Nom du fichier");
            GetOrCreateLabel(itemColumnHeaderDirectory, _french, "Répertoire");
            GetOrCreateLabel(itemColumnHeaderCreationTime, _french, "Date de création");
            GetOrCreateLabel(itemColumnHeaderLastWriteTime, _french, "Date de modification");
            GetOrCreateLabel(itemColumnHeaderFileLength, _french, "Taille du fichier");
            GetOrCreateLabel(itemColumnHeaderFileActions, _french, "Actions");
            GetOrCreateLabel(itemWarnNoSelection, _french, "Aucune ligne n’est sélectionnée");
            GetOrCreateLabel(itemButtonCreateArchiveForSelection, _french, "Créer une archive pour la sélection");
            // The wording reads as if {0} is the number of selected rows: with 3 rows selected the
            // French text becomes "Voulez-vous créer une archive pour les 3 éléments sélectionnés
            // ?".
            GetOrCreateLabel(itemConfirmCreateArchiveForSelection, _french, "Voulez-vous créer une archive pour les {0} éléments sélectionnés ?");
            GetOrCreateLabel(itemButtonDeleteSelection, _french, "Supprimer la sélection");
            // Same single placeholder as the archive confirmation, with the selection size in the
            // {0} slot.
            GetOrCreateLabel(itemConfirmDeleteSelection, _french, "Voulez-vous supprimer les {0} éléments sélectionnés ?");

            // English texts for the same fourteen items; the confirmations keep exactly one {0}
            // each, matching the French ones.
            GetOrCreateLabel(itemTitlePage, _english, "Application log viewer");
            GetOrCreateLabel(itemSpanNumberOfFiles, _english, "Displayed files");
            GetOrCreateLabel(itemButtonDownloadAll, _english, "Download all");
            GetOrCreateLabel(itemColumnHeaderName, _english, "File name");
            GetOrCreateLabel(itemColumnHeaderDirectory, _english, "Directory");
            GetOrCreateLabel(itemColumnHeaderCreationTime, _english, "Creation date");
            GetOrCreateLabel(itemColumnHeaderLastWriteTime, _english, "Update date");
            GetOrCreateLabel(itemColumnHeaderFileLength, _english, "File size");
            GetOrCreateLabel(itemColumnHeaderFileActions, _english, "Actions");
            GetOrCreateLabel(itemWarnNoSelection, _english, "There is no line selected");
            GetOrCreateLabel(itemButtonCreateArchiveForSelection, _english, "Create archive with selection");
            // The "(s)" suffix lets this English confirmation read correctly whether {0} is 1 or
            // more.
            GetOrCreateLabel(itemConfirmCreateArchiveForSelection, _english, "Please confirm you want to build an archive for the {0} selected item(s)");
            GetOrCreateLabel(itemButtonDeleteSelection, _english, "Delete selection");
            GetOrCreateLabel(itemConfirmDeleteSelection, _english, "Please confirm you want to delete the selected {0} item(s)");
        }

        /// <summary>
        /// Seeds the single log file view, which needs only a page title and the caption for the
        /// displayed file's name.
        /// </summary>
        private void UIAdministrationLogDetails()
        {
            // This group's description is identical to the log list group's, so only the key
            // UI.Administration.LogDetail tells the two groups apart.
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "UI.Administration.LogDetail",
                "Log viewer page in Administration",
                _keyedElementsType);

            TranslationItemsRecord itemTitlePage = GetOrCreateItem(groupPage, "PageTitle", "titlePage");
            TranslationItemsRecord itemFileName = GetOrCreateItem(groupPage, "Filename", "Name of the displayed file");

            GetOrCreateLabel(itemTitlePage, _french, "Visualisation du fichier journal");
            GetOrCreateLabel(itemFileName, _french, "Nom du fichier");

            GetOrCreateLabel(itemTitlePage, _english, "Log file viewer");
            GetOrCreateLabel(itemFileName, _english, "File name");
        }

        /// <summary>
        /// Seeds the security overview page: the title, the save-as-PDF and trim buttons, the
        /// legend caption, the expand button and the overview map caption. Unlike the other methods
        /// of this class part up to here, it is public.
        /// </summary>
        public void UIAdministrationSecurityOverview()
        {
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "UI.Administration.SecurityOverview",
                "Translation security overview",
                _keyedElementsType);

            // All six items share the description "No specified", so within this group only their
            // keys tell them apart.
            TranslationItemsRecord itemPageTitle = GetOrCreateItem(groupPage, "pageTitle", "No specified");
            TranslationItemsRecord itemSaveInPdf = GetOrCreateItem(groupPage, "savePDF", "No specified");
            TranslationItemsRecord itemBtnTrim = GetOrCreateItem(groupPage, "btnTrim", "No specified");
            // The key "key" names the legend caption ("Légende" / "Key"), not a lookup key.
            TranslationItemsRecord itemKey = GetOrCreateItem(groupPage, "key", "No specified");
            TranslationItemsRecord itemExpand = GetOrCreateItem(groupPage, "btnExpand", "No specified");
            TranslationItemsRecord itemMap = GetOrCreateItem(groupPage, "map", "No specified");

            GetOrCreateLabel(itemPageTitle, _french, "Synthèse de la sécurité");
            GetOrCreateLabel(itemSaveInPdf, _french, "Enregistrer en PDF");
            GetOrCreateLabel(itemBtnTrim, _french, "Rogner");
            GetOrCreateLabel(itemKey, _french, "Légende");
            GetOrCreateLabel(itemExpand, _french, "Déployer");
            GetOrCreateLabel(itemMap, _french, "Vue d'ensemble");

            GetOrCreateLabel(itemPageTitle, _english, "Security overview");
            GetOrCreateLabel(itemSaveInPdf, _english, "Save as PDF");
            // The trim button reads "Rogner" in French and "Resize" in English; each language's
            // label is chosen on its own rather than translated word for word.
            GetOrCreateLabel(itemBtnTrim, _english, "Resize");
            GetOrCreateLabel(itemKey, _english, "Key");
            GetOrCreateLabel(itemExpand, _english, "Expand");
            GetOrCreateLabel(itemMap, _english, "Overview");
        }

        /// <summary>
        /// Seeds the meta-model page: the title, the caption for selecting metadata types and a
        /// message shown while they load. Like the security overview method, it is public.
        /// </summary>
        public void UIAdministrationMetaModel()
        {
            TranslationGroupsRecord groupPage = GetOrCreateGroup(
                "UI.Administration.MetaModel",
                "Translation meta-model",
                _keyedElementsType);

            // As in the security overview, each item here passes "No specified" as its
            // description.
            TranslationItemsRecord itemPageTitle = GetOrCreateItem(groupPage, "pageTitle", "No specified");
            TranslationItemsRecord itemSelectMetadataType = GetOrCreateItem(groupPage, "selectMetadataType", "No specified");
            TranslationItemsRecord itemLoadingMetadatatype = GetOrCreateItem(groupPage, "loadingMetadataType", "No specified");

            // The loading text ends with an ellipsis in both languages, matching its role as an
            // in-progress message.
            GetOrCreateLabel(itemPageTitle, _french, "Meta-modèle");
            GetOrCreateLabel(itemSelectMetadataType, _french, "Sélection des types de métadonnées");
            GetOrCreateLabel(itemLoadingMetadatatype, _french, "Chargement des types de métadonnées...");

            GetOrCreateLabel(itemPageTitle, _english, "Meta-model");
            GetOrCreateLabel(itemSelectMetadataType, _english, "Selection of metadata types");
            GetOrCreateLabel(itemLoadingMetadatatype, _english, "Loading metadata types...");
        }
    }
}
