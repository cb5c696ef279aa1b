/*
 * Seeds the French and English texts of several UI areas: stored procedure management, the menu,
 * the portal and marketplace domain filters, marketplace errors, the personal export space and
 * import connections. Each private method runs the same three steps. GetOrCreateGroup returns a
 * group record. GetOrCreateItem takes that record with a key and a description and returns an item
 * record. GetOrCreateLabel attaches one text per language to an item. The order is fixed by data:
 * items need their group and labels need their item. The methods share the fields
 * _keyedElementsType, _french and _english; group and item calls pass true, label calls pass
 * false.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
        #region Technical - Storedprocedure

        /// <summary>
        /// Create or update Storedprocedure UI
        /// </summary>
        private void UITechnicalStoredProcedure()
        {
            // Every group in this part is created with the same _keyedElementsType argument and a
            // true flag. The returned record is the parent passed to each GetOrCreateItem call
            // below, so it has to be obtained before any item.
            TranslationGroupsRecord groupTechnicalStoredProcedure = GetOrCreateGroup("UITechnicalStoredProcedure", "Translations for stored procedure management UI", _keyedElementsType, true);

            // Each item pairs a key string with a description. The local variable only carries the
            // returned record to the label calls further down, so renaming it changes nothing that
            // is passed on.
            TranslationItemsRecord storedProcedurePageTitle = GetOrCreateItem(groupTechnicalStoredProcedure, "storedProcedureManagementTitlePage", "Page title for stored procedure management", true);
            TranslationItemsRecord headerStoredProcedureFullName = GetOrCreateItem(groupTechnicalStoredProcedure, "headerStoredProcedureFullName", "Grid header title for full name of stored procedure", true);
            TranslationItemsRecord headerStoredProcedureErrorMessage = GetOrCreateItem(groupTechnicalStoredProcedure, "headerStoredProcedureErrorMessage", "Grid header title for stack trace of stored procedure", true);
            TranslationItemsRecord headerStoredProcedureExecutionTime = GetOrCreateItem(groupTechnicalStoredProcedure, "headerStoredProcedureExecutionTime", "Grid header title for execution time of stored procedure", true);
            TranslationItemsRecord headerStoredProcedureParameterName = GetOrCreateItem(groupTechnicalStoredProcedure, "headerStoredProcedureParameterName", "Grid header title for parameter name of stored procedure", true);
            TranslationItemsRecord headerStoredProcedureParameter = GetOrCreateItem(groupTechnicalStoredProcedure, "headerStoredProcedureParameter", "Grid header title for parameter of stored procedure", true);
            // The keys headerDeleteDialog, labelDeleteDialog and noSelectedItems are shorter and
            // more generic than the stored-procedure names of their variables. Only the key
            // strings reach GetOrCreateItem, so any lookup by key has to use these exact strings.
            TranslationItemsRecord headerStoredProcedureDelete = GetOrCreateItem(groupTechnicalStoredProcedure, "headerDeleteDialog", "Grid header title for parameter of stored procedure", true);
            TranslationItemsRecord labelStoredProcedureConfirmDelete = GetOrCreateItem(groupTechnicalStoredProcedure, "labelDeleteDialog", "Grid header title for parameter of stored procedure", true);
            TranslationItemsRecord storedProcedureExecutionNoSelectedMessage = GetOrCreateItem(groupTechnicalStoredProcedure, "noSelectedItems", "Notification message when no stored procedure execution is selected for action", true);
            // Ko and Ok in the variable names mark the failure and success variants. The delete
            // pair and the restart pair each get one item per outcome, four items in all.
            TranslationItemsRecord storedProcedureExecutionDeleteKo = GetOrCreateItem(groupTechnicalStoredProcedure, "storedProcedureExecutionsDeleteFailureNotification", "Notification message when an error has occurred while deleting one or more failed stored procedures", true);
            TranslationItemsRecord storedProcedureExecutionDeleteOk = GetOrCreateItem(groupTechnicalStoredProcedure, "storedProcedureExecutionsDeleteOkNotification", "Notification message when failed stored procedures have been deleted with success", true);
            TranslationItemsRecord storedProcedureExecutionsStartOk = GetOrCreateItem(groupTechnicalStoredProcedure, "storedProcedureExecutionsStartOkNotification", "Notification message when failed stored procedures have been restarted with success", true);
            TranslationItemsRecord storedProcedureExecutionsStartKo = GetOrCreateItem(groupTechnicalStoredProcedure, "storedProcedureExecutionsStartFailureNotification", "Notification message when an error hasoccured while restarting one or more failed stored procedures", true);


            // French labels for all thirteen items of this group. Each call names its item
            // explicitly, so the pairing of text to item comes from the first argument and not
            // from the order of the calls.
            GetOrCreateLabel(storedProcedurePageTitle, _french, "Gestion des procédures stockées", false);
            GetOrCreateLabel(headerStoredProcedureFullName, _french, "Procédure stockée", false);
            GetOrCreateLabel(headerStoredProcedureErrorMessage, _french, "Message d'erreur", false);
            GetOrCreateLabel(headerStoredProcedureExecutionTime, _french, "Heure d'éxécution", false);
            GetOrCreateLabel(headerStoredProcedureParameterName, _french, "Nom du paramètre", false);
            GetOrCreateLabel(headerStoredProcedureParameter, _french, "Paramètres", false);
            GetOrCreateLabel(headerStoredProcedureDelete, _french, "Confirmation de suppression", false);
            // The confirmation text is a full question, while its key labelDeleteDialog is
            // generic. The wording ties it to stored procedure executions that ended in error.
            GetOrCreateLabel(labelStoredProcedureConfirmDelete, _french, "Voulez-vous vraiment supprimer les exécutions de procédures stockées en erreur ?", false);
            GetOrCreateLabel(storedProcedureExecutionNoSelectedMessage, _french, "Aucune éxécution de procédure stockées n'a été sélectionné", false);
            GetOrCreateLabel(storedProcedureExecutionDeleteKo, _french, "Une erreur est survenue lors de la suppression des procédures stockées en échec", false);
            GetOrCreateLabel(storedProcedureExecutionDeleteOk, _french, "Les procédures stockées ont été supprimées", false);
            GetOrCreateLabel(storedProcedureExecutionsStartOk, _french, "Les procédures stockées ont été relancées, leurs traitements peut pendre quelques minutes", false);
            GetOrCreateLabel(storedProcedureExecutionsStartKo, _french, "Une erreur est survenue lors de la ré-execution des procédures stockées en échec", false);


            // The English block mirrors the French one item for item. An item added to the group
            // needs a call in both blocks to get seeded text in both languages.
            GetOrCreateLabel(storedProcedurePageTitle, _english, "Handling stored procedures", false);
            GetOrCreateLabel(headerStoredProcedureFullName, _english, "Stored procedure", false);
            GetOrCreateLabel(headerStoredProcedureErrorMessage, _english, "Error message", false);
            GetOrCreateLabel(headerStoredProcedureExecutionTime, _english, "Execution time", false);
            GetOrCreateLabel(headerStoredProcedureParameterName, _english, "Parameter name", false);
            GetOrCreateLabel(headerStoredProcedureParameter, _english, "Parameters", false);
            GetOrCreateLabel(headerStoredProcedureDelete, _english, "Confirmation of deletion", false);
            GetOrCreateLabel(labelStoredProcedureConfirmDelete, _english, "Do you really want to suppress the execution of stored procedures in error?", false);
            GetOrCreateLabel(storedProcedureExecutionNoSelectedMessage, _english, "No stored procedure execution selected", false);
            GetOrCreateLabel(storedProcedureExecutionDeleteKo, _english, "An error has occurred while deleting failed stored procedures", false);
            GetOrCreateLabel(storedProcedureExecutionDeleteOk, _english, "Stored procedures have been deleted", false);
            GetOrCreateLabel(storedProcedureExecutionsStartOk, _english, "Stored procedures have been restarted and may take a few minutes to process", false);
            // This is the last English label of the method. Like every method here it returns
            // nothing, and the records obtained above are used only within the method.
            GetOrCreateLabel(storedProcedureExecutionsStartKo, _english, "An error has occurred when re-executing failed stored procedures", false);

        }
        #endregion

        #region UI - Menu
        /// <summary>
        /// Menu
        /// </summary>
        private void UIMenu()
        {
            // The menu group holds a single item, and its two label calls below are the only texts
            // this method seeds.
            TranslationGroupsRecord group = GetOrCreateGroup("UIMenu", "Menu", _keyedElementsType, true);

            TranslationItemsRecord dashboardQuickAccessLabel = GetOrCreateItem(group, "dashboardQuickAccessLabel", "Dashboard quick access label", true);

            GetOrCreateLabel(dashboardQuickAccessLabel, _french, "Accueil", false);
            // The same item receives both labels; only the language field passed, _french or
            // _english, tells the two calls apart.
            GetOrCreateLabel(dashboardQuickAccessLabel, _english, "Home", false);
        }


        #endregion


        #region UI - Domain filter
        /// <summary>
        /// Notifications about the domain filter
        /// </summary>
        private void UIFilterPortalByDomains()
        {
            // The group key and its description are the same string. The method seeds one
            // save-success notification and one validation notification for the portal domain
            // filter.
            TranslationGroupsRecord group = GetOrCreateGroup("MenuPortalFilter", "MenuPortalFilter", _keyedElementsType, true);

            // The keys notificationSaveFilter and notificationDomainMustBeSelected also appear
            // under the MenuMarketplaceFilter group. Each call passes its own group record, and
            // that record is what separates the portal texts from the marketplace ones.
            TranslationItemsRecord notificationSaveFilterItem = GetOrCreateItem(group, "notificationSaveFilter", "notification save filter for portal", true);
            TranslationItemsRecord notificationDomainMustBeSelectedItem = GetOrCreateItem(group, "notificationDomainMustBeSelected", "Message for the notification that at least one domain must be selected for the portal", true);

            // French and English are interleaved here rather than kept in separate blocks. Two
            // items times two languages gives the four label calls.
            GetOrCreateLabel(notificationSaveFilterItem, _french, "Le filtre par domaine pour le portail a bien été sauvegardé", false);
            GetOrCreateLabel(notificationDomainMustBeSelectedItem, _french, "Au moins un domaine doit être sélectionné pour l'affichage du portail", false);
            GetOrCreateLabel(notificationSaveFilterItem, _english, "The domain filter for the portal has been saved", false);
            GetOrCreateLabel(notificationDomainMustBeSelectedItem, _english, "At least one domain must be selected for the portal display", false);
        }

        /// <summary>
        /// Notifications about the domain filter
        /// </summary>
        private void UIFilterMarketplaceByDomains()
        {
            // Built the same way as the portal method, but with the MenuMarketplaceFilter group.
            // Only the group key and the label texts differ, and the texts name the marketplace
            // instead of the portal.
            TranslationGroupsRecord group = GetOrCreateGroup("MenuMarketplaceFilter", "MenuMarketplaceFilter", _keyedElementsType, true);

            TranslationItemsRecord notificationSaveFilterItem = GetOrCreateItem(group, "notificationSaveFilter", "notification save filter for marketplace", true);
            TranslationItemsRecord notificationDomainMustBeSelectedItem = GetOrCreateItem(group, "notificationDomainMustBeSelected", "Message for the notification that at least one domain must be selected for the portal", true);

            GetOrCreateLabel(notificationSaveFilterItem, _french, "Le filtre par domaine pour la marketplace a bien été sauvegardé", false);
            GetOrCreateLabel(notificationDomainMustBeSelectedItem, _french, "Au moins un domaine doit être sélectionné pour l'affichage de la marketplace", false);
            GetOrCreateLabel(notificationSaveFilterItem, _english, "The domain filter for the marketplace has been saved", false);
            GetOrCreateLabel(notificationDomainMustBeSelectedItem, _english, "At least one domain must be selected for the marketplace display", false);
        }
        #endregion

        #region Marketplace - Error messages
        /// <summary>
        /// Messages rendus par le portail (errreur messages et filtre)
        /// </summary>
        private void UIMarketplace()
        {
            // The group key UIMarketplaceFilter is a different string from MenuMarketplaceFilter
            // above, so these three items sit in a separate group from the domain filter
            // notifications.
            TranslationGroupsRecord group = GetOrCreateGroup("UIMarketplaceFilter", "Mareketplace label", _keyedElementsType, true);

            // The two error items cover distinct cases. One is for no metadata type configured for
            // the marketplace, the other for a user without rights on the configured types.
            // Separate keys let the two be told apart.
            TranslationItemsRecord errorMessageNoMetadataDisplayedOnMarketplace = GetOrCreateItem(group, "errorMessageNoMetadataDisplayedOnMarketplace", "Error message when no metadata is enabled on marketplace", true);
            TranslationItemsRecord errorMessageNoMetadataRightsOnMarketplace = GetOrCreateItem(group, "errorMessageNoMetadataRightsOnMarketplace", "Error message when user doesn't have rights on metadata type used for marketplace", true);
            // The key passed is searchContextLabel; the variable name, with its spelling, stays
            // local and is never stored.
            TranslationItemsRecord mareketplaceLabel = GetOrCreateItem(group, "searchContextLabel", "Label for filtered context on marketplace", true);

            GetOrCreateLabel(errorMessageNoMetadataDisplayedOnMarketplace, _french, "Aucun type de métadonnée n'a été paramétré pour la marketplace", false);
            GetOrCreateLabel(errorMessageNoMetadataRightsOnMarketplace, _french, "Vous ne possédez pas les droits nécessaires sur les types de la marketplace", false);
            // {0} and {1} are composite-format placeholders. If filled by a composite formatter
            // such as string.Format with the text report and the number 12, the English
            // counterpart would read Results for report (12).
            GetOrCreateLabel(mareketplaceLabel, _french, "Résultats pour {0} ({1})", false);
            GetOrCreateLabel(errorMessageNoMetadataDisplayedOnMarketplace, _english, "No metadata type has been set for the marketplace", false);
            GetOrCreateLabel(errorMessageNoMetadataRightsOnMarketplace, _english, "You do not have the necessary rights to the marketplace types", false);
            // The English text keeps both placeholders in the same order as the French one, so the
            // same arguments fit either language.
            GetOrCreateLabel(mareketplaceLabel, _english, "Results for {0} ({1})", false);
        }
        #endregion

        #region UIPersonalSpaceUserExport
        /// <summary>
        /// Gestion UIPersonalSpaceUserExport
        /// </summary>
        private void UIPersonalSpaceUserExport()
        {
            // This is the export-history group. Its items are created in two ways, all under this
            // same group record. First come individual variables for the page header, grid headers
            // and six states, then the rows of the tuple table at the end of the method.
            TranslationGroupsRecord groupPersonalSpaceUserExport = GetOrCreateGroup("UIPersonalSpaceUserExport", "Ui user space for user export", _keyedElementsType, true);
            // headerPage and headerTitleGridDomains are also used as keys in the
            // UIImportConnection group. The group passed here keeps these export labels apart from
            // the connection-list ones.
            TranslationItemsRecord headerPage = GetOrCreateItem(groupPersonalSpaceUserExport, "headerPage", "header page", true);
            TranslationItemsRecord headerTitleGridEntity = GetOrCreateItem(groupPersonalSpaceUserExport, "headerTitleGridEntity", "header title grid entity", true);
            TranslationItemsRecord headerTitleGridContext = GetOrCreateItem(groupPersonalSpaceUserExport, "headerTitleGridContext", "header title grid context", true);
            TranslationItemsRecord headerTitleGridComplementContext = GetOrCreateItem(groupPersonalSpaceUserExport, "headerTitleGridComplementContext", "header title grid complement context", true);
            TranslationItemsRecord headerTitleGridDomains = GetOrCreateItem(groupPersonalSpaceUserExport, "headerTitleGridDomains", "header title grid for domains column", true);
            TranslationItemsRecord headerTitleGridFormat = GetOrCreateItem(groupPersonalSpaceUserExport, "headerTitleGridFormat", "header title grid format", true);
            TranslationItemsRecord headerTitleGridCreationTime = GetOrCreateItem(groupPersonalSpaceUserExport, "headerTitleGridCreationTime", "header title grid date of creation", true);
            TranslationItemsRecord headerTitleGridState = GetOrCreateItem(groupPersonalSpaceUserExport, "headerTitleGridState", "header title grid state", true);
            // Six state items, from askedStateLabel to warningStateLabel, are declared one by one.
            // Further state keys are added by the loop at the end of the method.
            TranslationItemsRecord askedState = GetOrCreateItem(groupPersonalSpaceUserExport, "askedStateLabel", "label for asked state", true);
            TranslationItemsRecord inProgressState = GetOrCreateItem(groupPersonalSpaceUserExport, "inprogressStateLabel", "label for inprogress state", true);
            TranslationItemsRecord successState = GetOrCreateItem(groupPersonalSpaceUserExport, "successStateLabel", "label for success state", true);
            TranslationItemsRecord errorState = GetOrCreateItem(groupPersonalSpaceUserExport, "errorStateLabel", "label for error state", true);
            TranslationItemsRecord emptyState = GetOrCreateItem(groupPersonalSpaceUserExport, "emptyStateLabel", "label for empty state", true);
            TranslationItemsRecord warningState = GetOrCreateItem(groupPersonalSpaceUserExport, "warningStateLabel", "label for warning state", true);
            TranslationItemsRecord downloadExportButtonLabel = GetOrCreateItem(groupPersonalSpaceUserExport, "downloadExportButtonLabel", "label for download export button", true);
            TranslationItemsRecord downloadLogExportButtonLabel = GetOrCreateItem(groupPersonalSpaceUserExport, "downloadLogExportButtonLabel", "label for download log export button", true);
            // This item gets a single word, Supprimé in French and Deleted in English, for a
            // domain that has been deleted.
            TranslationItemsRecord deletedInfoForDomain = GetOrCreateItem(groupPersonalSpaceUserExport, "deletedInfoForDomain", "Label to inform the user that the domain has been deleted", true);

            // French labels for the seventeen variables declared above. Exports, Format and Source
            // are spelled the same in both languages but still get one call per language.
            GetOrCreateLabel(headerPage, _french, "Exports", false);
            GetOrCreateLabel(headerTitleGridEntity, _french, "Eléments exportés", false);
            GetOrCreateLabel(headerTitleGridContext, _french, "Contexte", false);
            GetOrCreateLabel(headerTitleGridComplementContext, _french, "Source", false);
            GetOrCreateLabel(headerTitleGridDomains, _french, "Domaine(s)", false);
            GetOrCreateLabel(headerTitleGridFormat, _french, "Format", false);
            GetOrCreateLabel(headerTitleGridCreationTime, _french, "Date de création", false);
            GetOrCreateLabel(headerTitleGridState, _french, "Etat", false);
            GetOrCreateLabel(askedState, _french, "Demandé", false);
            GetOrCreateLabel(inProgressState, _french, "En cours", false);
            GetOrCreateLabel(successState, _french, "Succès", false);
            GetOrCreateLabel(errorState, _french, "Erreur", false);
            // emptyStateLabel and noDataStateLabel from the table below are separate keys with
            // different texts, Aucune donnée exportée versus Aucune donnée.
            GetOrCreateLabel(emptyState, _french, "Aucune donnée exportée", false);
            GetOrCreateLabel(warningState, _french, "Avertissement", false);
            GetOrCreateLabel(downloadExportButtonLabel, _french, "Télécharger l'export", false);
            GetOrCreateLabel(downloadLogExportButtonLabel, _french, "Télécharger les logs", false);
            GetOrCreateLabel(deletedInfoForDomain, _french, "Supprimé", false);

            // The English block, one call per item, in the same order as the French block.
            GetOrCreateLabel(headerPage, _english, "Exports", false);
            GetOrCreateLabel(headerTitleGridEntity, _english, "Exported Items", false);
            GetOrCreateLabel(headerTitleGridContext, _english, "Context", false);
            GetOrCreateLabel(headerTitleGridComplementContext, _english, "Source", false);
            GetOrCreateLabel(headerTitleGridDomains, _english, "Domain(s)", false);
            GetOrCreateLabel(headerTitleGridFormat, _english, "Format", false);
            GetOrCreateLabel(headerTitleGridCreationTime, _english, "Creation time", false);
            GetOrCreateLabel(headerTitleGridState, _english, "State", false);
            GetOrCreateLabel(askedState, _english, "Asked", false);
            GetOrCreateLabel(inProgressState, _english, "In progress", false);
            GetOrCreateLabel(successState, _english, "Success", false);
            GetOrCreateLabel(errorState, _english, "Error", false);
            GetOrCreateLabel(emptyState, _english, "No data exported", false);
            GetOrCreateLabel(warningState, _english, "Warning", false);
            GetOrCreateLabel(downloadExportButtonLabel, _english, "Download export", false);
            GetOrCreateLabel(downloadLogExportButtonLabel, _english, "Download logs", false);
            // This is the last of the explicitly declared English labels; the table rows below add
            // to the same group after these calls.
            GetOrCreateLabel(deletedInfoForDomain, _english, "Deleted", false);

            // The state filter offers every ExportStateEnum member, and the grid names the exported entity
            // (ExportEntityEnum) and the context (ExportContextEnum) by their lowercased names, for example
            // "metadatalistEntitiesExportedLabel" and "simplesearchContextLabel". Key, description, French, English.
            var items = new[]
            {
                ("creatingStateLabel", "label for creating state", "En cours de création", "Creating"),
                ("completedStateLabel", "label for completed state", "Terminé", "Completed"),
                ("completedWithErrorsStateLabel", "label for completed with errors state", "Terminé avec des erreurs", "Completed with errors"),
                ("timeoutStateLabel", "label for timeout state", "Délai dépassé", "Timed out"),
                ("noDataStateLabel", "label for no data state", "Aucune donnée", "No data"),
                ("exportedStateLabel", "label for exported state", "Exporté", "Exported"),
                ("doneStateLabel", "label for done state", "Fait", "Done"),
                ("doneAlreadyExistingStateLabel", "label for done already existing state", "Fait (déjà existant)", "Done (already existing)"),
                ("finishStateLabel", "label for finish state", "Fini", "Finished"),
                ("usedStateLabel", "label for used state", "Utilisé", "Used"),
                ("metadatalistEntitiesExportedLabel", "label for exported metadata list", "Liste de métadonnées", "Metadata list"),
                ("associationlistEntitiesExportedLabel", "label for exported association list", "Liste d'associations", "Association list"),
                ("advancedmodulegridContextLabel", "label for advanced module grid context", "Grille du module avancé", "Advanced module grid"),
                ("simplesearchContextLabel", "label for simple search context", "Recherche simple", "Simple search"),
                ("advancedsearchContextLabel", "label for advanced search context", "Recherche avancée", "Advanced search"),
                ("analysisreportContextLabel", "label for analysis report context", "Rapport d'analyse", "Analysis report"),
                ("impactanalysisContextLabel", "label for impact analysis context", "Analyse d'impact", "Impact analysis"),
                ("dashboardstatisticsgridContextLabel", "label for dashboard statistics grid context", "Portail", "Portal"),
                ("taggridContextLabel", "label for tag grid context", "Tag", "Tag"),
                ("advancedmodulesheetContextLabel", "label for advanced module sheet context", "Fiche module avancé", "Advanced module sheet"),
                ("portalsheetContextLabel", "label for portal sheet context", "Fiche portail", "Portal sheet"),
                ("aisearchContextLabel", "label for AI search context", "Recherche IA", "AI search"),
            };
            // Each tuple is deconstructed by position into key, description, French and English.
            // All four are strings, so swapping two columns in a row would still compile and would
            // pass the texts in the wrong argument slots. The table has 22 rows, so the loop makes
            // 22 item calls and 44 label calls.
            foreach (var (key, description, french, english) in items)
            {
                // Every row goes into groupPersonalSpaceUserExport, the same group record as the
                // items declared above. A row key equal to one of those keys would therefore name
                // that same key in this group again.
                TranslationItemsRecord item = GetOrCreateItem(groupPersonalSpaceUserExport, key, description, true);
                // The French and English texts come straight from the third and fourth tuple
                // elements. A row whose two texts match, such as Tag, still gets both calls.
                GetOrCreateLabel(item, _french, french, false);
                // The English label for the row is written last. A row removed from the table is
                // simply no longer seeded by this method.
                GetOrCreateLabel(item, _english, english, false);
            }
        }
        #endregion

        #region UIImportConnection
        /// <summary>
        /// Gestion de UIImportConnection
        /// </summary>
        private void UIImportConnection()
        {
            // This is the largest group in this part: 39 items, each given a French and an English
            // label in two blocks below.
            TranslationGroupsRecord groupImportConnection = GetOrCreateGroup("UIImportConnection", "Ui import for connection", _keyedElementsType, true);
            
            TranslationItemsRecord headerPage = GetOrCreateItem(groupImportConnection, "headerPage", "header page", true);
            TranslationItemsRecord headerTitleGridName = GetOrCreateItem(groupImportConnection, "headerTitleGridName", "header gitle grid connection name", true);
            TranslationItemsRecord headerTitleGridDescription = GetOrCreateItem(groupImportConnection, "headerTitleGridDescription", "header title grid connection description", true);
            TranslationItemsRecord headerTitleGridTechnology = GetOrCreateItem(groupImportConnection, "headerTitleGridTechnology", "header title grid connection technology", true);
            TranslationItemsRecord headerTitleGridDomains = GetOrCreateItem(groupImportConnection, "headerTitleGridDomains", "header title grid connection domains", true);
            TranslationItemsRecord headerTitleGridAgent = GetOrCreateItem(groupImportConnection, "headerTitleGridAgent", "header title grid connection agent", true);
            TranslationItemsRecord headerTitleGridCount = GetOrCreateItem(groupImportConnection, "headerTitleGridCount", "header title grid connection count", true);
            // The key AddConnectionButon is passed exactly as written, with a leading capital
            // letter unlike the camel-case keys around it. A lookup by key has to match this
            // string.
            TranslationItemsRecord addconnectionbuttonlabel = GetOrCreateItem(groupImportConnection, "AddConnectionButon", "Add connection buton", true);
            TranslationItemsRecord deleteconnectionbuttonlabel = GetOrCreateItem(groupImportConnection, "deleteConnectionButtonLabel", "Delete connection buton", true);
            // testConnectionButtonLabel and testButton are two separate items that end up with the
            // same texts, Tester and Test.
            TranslationItemsRecord testConnectionButtonLabel = GetOrCreateItem(groupImportConnection, "testConnectionButtonLabel", "Test connection buton", true);
            // Both confirmation items carry the bare description Connection. The title and body
            // roles show only in the keys headerConfirmDeleteConnection and
            // contentConfirmDeleteConnection.
            TranslationItemsRecord deleteConnectionConfirmationTitle = GetOrCreateItem(groupImportConnection, "headerConfirmDeleteConnection", "Connection", true);
            TranslationItemsRecord deleteConnectionConfirmationContent = GetOrCreateItem(groupImportConnection, "contentConfirmDeleteConnection", "Connection", true);
            TranslationItemsRecord testConnectionButton = GetOrCreateItem(groupImportConnection, "testButton", "test connection", true);
            TranslationItemsRecord addTitleConnection = GetOrCreateItem(groupImportConnection, "addTitleConnection", "add title connection", true);
            TranslationItemsRecord editTitleConnection = GetOrCreateItem(groupImportConnection, "editTitleConnection", "edit title connection", true);
            TranslationItemsRecord isSharedConnection = GetOrCreateItem(groupImportConnection, "isSharedConnection", "isShared Connection", true);
            TranslationItemsRecord informationTitleConnection = GetOrCreateItem(groupImportConnection, "informationTitleConnection", "information Title Connection", true);
            TranslationItemsRecord securityTitleConnection = GetOrCreateItem(groupImportConnection, "securityTitleConnection", "security Title Connection", true);
            TranslationItemsRecord parameterConnection = GetOrCreateItem(groupImportConnection, "parameterConnection", "parameter Connection", true);
            // Deletion results come in two forms. The multiple-selection pair has no placeholders.
            // deleteConnectionSuccessMessage and deleteConnectionUsedErrorMessage insert a {0}
            // after a colon, and deleteConnectionErrorMessage has none.
            TranslationItemsRecord deleteMultipleConnectionSuccessMessage = GetOrCreateItem(groupImportConnection, "deleteMultipleConnectionSuccessMessage", "delete Multiple Connection Success Message", true);
            TranslationItemsRecord deleteMultipleConnectionErrorMessage = GetOrCreateItem(groupImportConnection, "deleteMultipleConnectionErrorMessage", "delete Multiple Connection Error Message", true);
            TranslationItemsRecord noSelectedConnectionToDelete = GetOrCreateItem(groupImportConnection, "noSelectedConnectionToDelete", "no Selected Connection To Delete", true);
            TranslationItemsRecord addConnectionSuccessMessage = GetOrCreateItem(groupImportConnection, "addConnectionSuccessMessage", "add Connection Success Message", true);
            TranslationItemsRecord deleteConnectionSuccessMessage = GetOrCreateItem(groupImportConnection, "deleteConnectionSuccessMessage", "delete Connection Success Message", true);
            TranslationItemsRecord deleteConnectionErrorMessage = GetOrCreateItem(groupImportConnection, "deleteConnectionErrorMessage", "delete Connection error Message", true);
            TranslationItemsRecord deleteConnectionUsedErrorMessage = GetOrCreateItem(groupImportConnection, "deleteConnectionUsedErrorMessage", "delete Connection Used Error Message", true);
            TranslationItemsRecord testConnectionErrorMessage = GetOrCreateItem(groupImportConnection, "testConnectionErrorMessage", "test Connection Error Message", true);
            // The FromStepper variants carry no placeholder, while their plain counterparts insert
            // a {0} where the connection is named.
            TranslationItemsRecord testConnectionSuccessFromStepperMessage = GetOrCreateItem(groupImportConnection, "testConnectionSuccessFromStepperMessage", "test Connection Success From Stepper Message", true);
            TranslationItemsRecord testConnectionSuccessMessage = GetOrCreateItem(groupImportConnection, "testConnectionSuccessMessage", "test Connection Success Message", true);
            TranslationItemsRecord testConnectionAgentNotAvailableFromStepperMessage = GetOrCreateItem(groupImportConnection, "testConnectionAgentNotAvailableFromStepperMessage", "test Connection Agent Not Available From Stepper Message", true);
            TranslationItemsRecord testConnectionAgentNotAvailableMessage = GetOrCreateItem(groupImportConnection, "testConnectionAgentNotAvailableMessage", "test Connection Agent Not Available Message", true);
            TranslationItemsRecord testConnectionMissingTechnologyMessage = GetOrCreateItem(groupImportConnection, "testConnectionMissingTechnologyMessage", "test Connection Missing Technology Message", true);
            // connectorPopInDuplicateFirstPart and connectorPopInDuplicateSecondPart split one
            // duplicate-connection prompt into two items. The first part's texts end in a colon
            // and a space, so text that follows them stays separated.
            TranslationItemsRecord connectorPopInDuplicateFirstPart = GetOrCreateItem(groupImportConnection, "connectorPopInDuplicateFirstPart", "test Connection Same Parameter Error Message", true);
            TranslationItemsRecord connectorPopInDuplicateSecondPart = GetOrCreateItem(groupImportConnection, "connectorPopInDuplicateSecondPart", "Ask user confirmation", true);
            TranslationItemsRecord connectionNameAlreadyExists = GetOrCreateItem(groupImportConnection, "connectionNameAlreadyExistsMessage", "connection Name Already Exist Message", true);
            // Three items make up the popup for a refused deletion of connections still in use.
            // They are a title, a content line, and a line telling the user to delete the
            // schedules first or contact an administrator.
            TranslationItemsRecord deletePopInErrorTitle = GetOrCreateItem(groupImportConnection, "headerPopInErrorDelete", "header title for popin for error deletion", true);
            TranslationItemsRecord deletePopInErrorContent = GetOrCreateItem(groupImportConnection, "connectionUsedDeletionPopInContent", "content for popin for connection used deletion", true);
            TranslationItemsRecord deletePopInErrorContactAdminContent = GetOrCreateItem(groupImportConnection, "connectionUsedDeletionContactAdminContent", "message to contact admin for popin for connection used deletion", true);
            TranslationItemsRecord testConnectionSameParameterErrorMessage = GetOrCreateItem(groupImportConnection, "testConnectionSameParameterErrorMessage", "test Connection Same Parameter Error Message", true);

            // The French calls are not in the same order as the items above; for example,
            // addConnectionSuccessMessage comes before addTitleConnection. Each call names its
            // item, so the texts still land on the right items.
            GetOrCreateLabel(headerPage, _french, "Liste des connexions", false);
            GetOrCreateLabel(headerTitleGridName, _french, "Nom", false);
            GetOrCreateLabel(headerTitleGridDescription, _french, "Description", false);
            GetOrCreateLabel(headerTitleGridTechnology, _french, "Technologie", false);
            GetOrCreateLabel(headerTitleGridDomains, _french, "Domaines", false);
            GetOrCreateLabel(headerTitleGridAgent, _french, "Agent", false);
            GetOrCreateLabel(headerTitleGridCount, _french, "Nombre de planification", false);
            GetOrCreateLabel(addconnectionbuttonlabel, _french, "Ajouter", false);
            GetOrCreateLabel(deleteconnectionbuttonlabel, _french, "Supprimer", false);
            GetOrCreateLabel(testConnectionButtonLabel, _french, "Tester", false);
            GetOrCreateLabel(deleteConnectionConfirmationTitle, _french, "Confirmation de suppression", false);
            GetOrCreateLabel(deleteConnectionConfirmationContent, _french, "Êtes-vous sûr de vouloir supprimer la ou les connexion(s) sélectionnée(s) ?", false);
            GetOrCreateLabel(testConnectionButton, _french, "Tester", false);
            GetOrCreateLabel(deleteMultipleConnectionSuccessMessage, _french, "Succès lors de la suppression du ou des connexions sélectionné(s)", false);
            GetOrCreateLabel(deleteMultipleConnectionErrorMessage, _french, "Erreur lors de la suppression du ou des connexions sélectionné(s)", false);
            GetOrCreateLabel(noSelectedConnectionToDelete, _french, "Veuillez sélectionnez au moins une connextion", false);
            // {0} follows a colon that introduces the connections concerned.
            // deleteConnectionUsedErrorMessage, two calls later, has the same single slot for the
            // connections that were not deleted.
            GetOrCreateLabel(deleteConnectionSuccessMessage, _french, "Les connexions suivantes ont été supprimées : {0}", false);
            GetOrCreateLabel(deleteConnectionErrorMessage, _french, "Une erreur est survenue pendant la suppression des connexions", false);
            GetOrCreateLabel(deleteConnectionUsedErrorMessage, _french, "Les connexions suivantes n'ont pas été supprimées car elles sont utilisées par des planifications : {0}", false);
            GetOrCreateLabel(addConnectionSuccessMessage, _french, "Connexion ajouté avec succès", false);
            GetOrCreateLabel(addTitleConnection, _french, "Nouvelle connexion", false);
            GetOrCreateLabel(editTitleConnection, _french, "Edition connexion", false);
            GetOrCreateLabel(isSharedConnection, _french, "Connexion partagée", false);
            GetOrCreateLabel(informationTitleConnection, _french, "Information", false);
            GetOrCreateLabel(securityTitleConnection, _french, "Sécurité", false);
            GetOrCreateLabel(parameterConnection, _french, "Paramètres", false);
            // Four test messages put {0} where the connection is named: error, success, agent not
            // available and missing technology. The English block keeps the same slot in each.
            GetOrCreateLabel(testConnectionErrorMessage, _french, "Une erreur est survenue pendant le test de la connexion {0}", false);
            GetOrCreateLabel(testConnectionSuccessFromStepperMessage, _french, "La connexion est opérationnelle, vous pouvez sauvegarder vos paramètres", false);
            GetOrCreateLabel(testConnectionSuccessMessage, _french, "La connexion {0} est opérationnelle", false);
            GetOrCreateLabel(testConnectionAgentNotAvailableFromStepperMessage, _french, "L'agent selectionné n'est pas disponible", false);
            GetOrCreateLabel(testConnectionAgentNotAvailableMessage, _french, "L'agent selectionné n'est pas disponible pour la connexion {0}", false);
            GetOrCreateLabel(testConnectionMissingTechnologyMessage, _french, "Technologie introuvable pour la connexion {0}", false);
            // The colon and trailing space are part of the stored text, just as in the English
            // counterpart.
            GetOrCreateLabel(connectorPopInDuplicateFirstPart, _french, "Une connexion identique a été trouvée : ", false);
            GetOrCreateLabel(connectorPopInDuplicateSecondPart, _french, "Souhaitez-vous créer votre connexion avec des paramètres déjà existants", false);
            GetOrCreateLabel(connectionNameAlreadyExists, _french, "Le nom de la connexion existe déjà", false);
            GetOrCreateLabel(deletePopInErrorTitle, _french, "Echec de la suppression", false);
            GetOrCreateLabel(deletePopInErrorContent, _french, "Une ou des connexions sont encore utilisées dans certaines planifications", false);
            GetOrCreateLabel(deletePopInErrorContactAdminContent, _french, "Supprimez ces planifications avant de supprimer ces connexions ou contacter un administrateur.", false);
            // testConnectionSameParameterErrorMessage gets a short two-word label, while the
            // longer duplicate prompt is carried by the two connectorPopInDuplicate items.
            GetOrCreateLabel(testConnectionSameParameterErrorMessage, _french, "Connexion identique", false);


            // The English block covers the same 39 items; each French call above has a matching
            // call here with the same item record.
            GetOrCreateLabel(headerPage, _english, "Connections list", false);
            GetOrCreateLabel(headerTitleGridName, _english, "Name", false);
            GetOrCreateLabel(headerTitleGridDescription, _english, "Description", false);
            GetOrCreateLabel(headerTitleGridTechnology, _english, "Technology", false);
            GetOrCreateLabel(headerTitleGridDomains, _english, "Domains", false);
            GetOrCreateLabel(headerTitleGridAgent, _english, "Agent", false);
            GetOrCreateLabel(headerTitleGridCount, _english, "Schedule count", false);
            GetOrCreateLabel(addconnectionbuttonlabel, _english, "Add", false);
            GetOrCreateLabel(deleteconnectionbuttonlabel, _english, "Delete", false);
            GetOrCreateLabel(testConnectionButtonLabel, _english, "Test", false);
            GetOrCreateLabel(deleteConnectionConfirmationTitle, _english, "Delete confirmation", false);
            GetOrCreateLabel(deleteConnectionConfirmationContent, _english, "Are you sure you want to delete permanently the selected connection(s)", false);
            GetOrCreateLabel(testConnectionButton, _english, "Test", false);
            GetOrCreateLabel(deleteMultipleConnectionSuccessMessage, _english, "Success while deleting the selected connection(s)", false);
            GetOrCreateLabel(deleteMultipleConnectionErrorMessage, _english, "Error while deleting the selected connection(s)", false);
            GetOrCreateLabel(noSelectedConnectionToDelete, _english, "Please select one or more connection", false);
            GetOrCreateLabel(deleteConnectionSuccessMessage, _english, "The following connections have been deleted: {0}", false);
            GetOrCreateLabel(deleteConnectionErrorMessage, _english, "An error occurred while deleting connections", false);
            GetOrCreateLabel(deleteConnectionUsedErrorMessage, _english, "The following connections were not deleted because they are used by schedules: {0}", false);
            GetOrCreateLabel(addConnectionSuccessMessage, _english, "Connection added successfully", false);
            GetOrCreateLabel(addTitleConnection, _english, "New connection", false);
            GetOrCreateLabel(editTitleConnection, _english, "Edit connection", false);
            GetOrCreateLabel(isSharedConnection, _english, "Shared connection", false);
            GetOrCreateLabel(informationTitleConnection, _english, "Information", false);
            GetOrCreateLabel(securityTitleConnection, _english, "Security", false);
            GetOrCreateLabel(parameterConnection, _english, "Parameters", false);
            GetOrCreateLabel(testConnectionErrorMessage, _english, "An error occurred while testing the connection {0}", false);
            GetOrCreateLabel(testConnectionSuccessFromStepperMessage, _english, "The connection is operational, you can save your settings", false);
            GetOrCreateLabel(testConnectionSuccessMessage, _english, "The connection {0} is operational", false);
            GetOrCreateLabel(testConnectionAgentNotAvailableFromStepperMessage, _english, "The selected agent is not available", false);
            GetOrCreateLabel(testConnectionAgentNotAvailableMessage, _english, "The selected agent is not available for connection {0}", false);
            GetOrCreateLabel(testConnectionMissingTechnologyMessage, _english, "Technology not found for connection {0}", false);
            // It keeps the colon and trailing space of the French first part, so both language
            // variants end the same way before the text that follows.
            GetOrCreateLabel(connectorPopInDuplicateFirstPart, _english, "An identical connection has been found: ", false);
            GetOrCreateLabel(connectorPopInDuplicateSecondPart, _english, "Would you like to create your connection with already existing parameters?", false);
            GetOrCreateLabel(connectionNameAlreadyExists, _english, "The connection name already exists", false);
            GetOrCreateLabel(deletePopInErrorTitle, _english, "Deletion failed", false);
            GetOrCreateLabel(deletePopInErrorContent, _english, "One or more connections are still used in certain schedules", false);
            GetOrCreateLabel(deletePopInErrorContactAdminContent, _english, "Delete these schedules before deleting these connections or contact an administrator.", false);
            // This is the last label of the method. An item added to this group needs a call in
            // each block to get seeded text in both languages.
            GetOrCreateLabel(testConnectionSameParameterErrorMessage, _english, "Same connection", false);
        }
        #endregion
    }
}
