/*
 * Seeds the application's navigation menu tree and its French and English labels through three
 * injected seeding services. InnerExecute calls CreateRootMenu, which creates ten top-level menus,
 * labels them, and then hands each record that has children to its own builder. Each builder
 * passes its parent's EntityId to GetOrCreateMenu, labels each new record through
 * CreateTranslation, and sometimes recurses one level further. Parents must therefore be created
 * before their children. Under the Import root, most leaf entries appear only when a
 * schedule-technology lookup finds a match, and that match's EntityId is built into the entry's
 * route.
 */
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Contracts;
using CalreVik.Contracts.Constants.UI;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;

namespace CalreVik.DAL.Migrations.Seeding;

/// <summary>
/// Overrides only InnerExecute, Priority and Category. Every menu and translation call in this
/// class goes through the injected operation services rather than through the context provider
/// given to the base.
/// </summary>
public class MenuSeeding : DataSeedingBase
{
    #region Constructors

    /// <summary>
    /// The context provider goes straight to the base constructor. The three operation services are
    /// kept in readonly fields, which the private builder methods share as their only state.
    /// </summary>
    public MenuSeeding(CalreVikContextProvider contextProvider,
        IMenuSeedingOperations menuSeedingOperations,
        ITranslationSeedingOperations translationSeedingOperations,
        IScheduleTechnologiesSeedingOperation scheduleTechnologiesSeedingOperation) : base(contextProvider)
    {
        _menuSeedingOperations = menuSeedingOperations;
        _translationSeedingOperations = translationSeedingOperations;
        _scheduleTechnologiesSeedingOperation = scheduleTechnologiesSeedingOperation;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Seeding builds the whole menu tree in one pass from the root menus down.
    /// </summary>
    protected override void InnerExecute()
    {
        // The whole tree is built synchronously inside this one call. If any GetOrCreateMenu or
        // translation call throws, the builders after that point in the chain are not reached.
        CreateRootMenu();
    }

    #endregion

    #region Fields

    /// <summary>
    /// Static, so every instance of the class shares one logger, obtained once for the class type.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Used by every builder. The first argument is the internal name, the third is the parent's
    /// EntityId (null for a root), and the fifth is the order value. The later arguments carry icon
    /// and route parts.
    /// </summary>
    private readonly IMenuSeedingOperations _menuSeedingOperations;
    /// <summary>
    /// Used only inside CreateTranslation. Every label pair in this class therefore reaches the
    /// store through that one helper.
    /// </summary>
    private readonly ITranslationSeedingOperations _translationSeedingOperations;
    /// <summary>
    /// Answers name lookups for schedule technologies. A null result makes a builder skip an entry.
    /// A non-null result's EntityId becomes the route suffix of the entry that is created.
    /// </summary>
    private readonly IScheduleTechnologiesSeedingOperation _scheduleTechnologiesSeedingOperation;

    #endregion

    #region Private methods

    /// <summary>
    /// Roots must be created before their children, because every child call passes its parent's
    /// EntityId. The numbers 1 to 80 are passed in the order position, which gives the top-level
    /// display sequence. The final flag is true only for SimpleSearch and DataMarketplace.
    /// </summary>
    private void CreateRootMenu()
    {
        // GetOrCreateMenu is keyed by the internal name in the first argument. Changing that
        // string on an existing installation produces a second menu rather than renaming the first
        // one. The same string is also reused as the translation key.
        MenusRecord simpleAccess = _menuSeedingOperations.GetOrCreateMenu("SimpleSearch", null, null, "fa-solid fa-magnifying-glass", 1, "", "SimpleSearch", "Index", null, true);
        // Unlike SimpleSearch, which passes an empty string in the sixth position, this root
        // repeats its own name there. Neither of these two roots, nor Portal and Advanced module,
        // gets a child builder below, so all four stay childless here.
        MenusRecord dataMarketplace = _menuSeedingOperations.GetOrCreateMenu("DataMarketplace", null, null, "fa-solid fa-store", 2, "DataMarketplace", "DataMarketplace", "Index", null, true);
        // The order jumps from 2 to 10. This leaves room to slot new roots between the two flagged
        // entries and the rest without renumbering.
        MenusRecord portalAdvanced = _menuSeedingOperations.GetOrCreateMenu("Portal", null, null, "fa fa-home", 10, "Portal", "Home", "Index", null, false);
        // This internal name contains a space, unlike the other roots. CreateTranslation reads it
        // back from the record, so the translation key includes that space too.
        MenusRecord advancedModule = _menuSeedingOperations.GetOrCreateMenu("Advanced module", null, null, "fas fa-list", 20, "AdvancedModule", "Home", "Index", null, false);
        MenusRecord personalSpace = _menuSeedingOperations.GetOrCreateMenu("PersonalSpace", null, null, "fas fa-user", 30, "PersonalSpace", "Home", "Index", null, false);
        MenusRecord organization = _menuSeedingOperations.GetOrCreateMenu("Organization", null, null, "fa fa-building", 40, "Organization", "Home", "Index", null, false);
        MenusRecord documentation = _menuSeedingOperations.GetOrCreateMenu("Documentation", null, null, "fa fa-book", 50, "Documentation", "Home", "Index", null, false);
        // Every other group root routes to Home/Index. Import instead names its own controller,
        // Import, in the seventh position.
        MenusRecord import = _menuSeedingOperations.GetOrCreateMenu("Import", null, null, "fas fa-download", 60, "Import", "Import", "Index", null, false);
        MenusRecord administration = _menuSeedingOperations.GetOrCreateMenu("Administration", null, null, "fa fa-lock", 70, "Administration", "Home", "Index", null, false);
        MenusRecord technical = _menuSeedingOperations.GetOrCreateMenu("Technical", null, null, "fa fa-user-secret", 80, "Technical", "Home", "Index", null, false);

        // The translations are issued in a different sequence from the creation calls above, for
        // example DataMarketplace after Portal. Each call is independent and keyed by the record
        // passed in, so the sequence has no effect.
        CreateTranslation(simpleAccess, "Accès simple", "Simple Access");
        CreateTranslation(portalAdvanced, "Portail", "Portal");
        CreateTranslation(dataMarketplace, "Data Marketplace", "Data Marketplace");
        CreateTranslation(advancedModule, "Module avancé", "Advanced module");
        CreateTranslation(personalSpace, "Espace personnel", "Personal space");
        // The displayed labels differ from the internal name. The key stays "Organization", so
        // searching the translation store for the label text will not find this record's key.
        CreateTranslation(organization, "Gestion", "Management");
        CreateTranslation(documentation, "Documentation", "Documentation");
        CreateTranslation(import, "Import", "Import");
        CreateTranslation(administration, "Administration", "Administration");
        CreateTranslation(technical, "Technique", "Technical");

        // Subtrees are filled only after all root translations exist. Each Create*Menu call needs
        // the root record returned above, not just its name.
        CreateImportMenu(import);
        // Each builder gets only its own root record and touches no other subtree. Reordering
        // these calls changes only the sequence of database writes, not the resulting tree.
        CreateAdministrationMenu(administration);
        CreateTechnicalMenu(technical);
        CreateOrganizationMenu(organization);
        CreatePersonalSpaceMenu(personalSpace);
        // Documentation is built last. Its builder creates a single child, so nothing else depends
        // on its position.
        CreateDocumentationMenu(documentation);
    }

    /// <summary>
    /// The internal name string is used as the lookup key, so it must stay exactly as written for
    /// existing data to be matched.
    /// </summary>
    private void CreateDocumentationMenu(MenusRecord documentation)
    {
        // This is the only child of Documentation. It passes no icon, takes order 10, and has no
        // route suffix argument.
        MenusRecord visualization = _menuSeedingOperations.GetOrCreateMenu("Documentation_Visualizaation", null, documentation.EntityId, null, 10, "Documentation", "Visualization", "Index");
        CreateTranslation(visualization, "Visualisation", "Visualization");
    }

    /// <summary>
    /// Creates six Organization children with order values 10 through 60 in steps of ten, then
    /// labels them in the same sequence. The first three routing arguments are the same for all
    /// six, while the controller and action differ per entry.
    /// </summary>
    private void CreateOrganizationMenu(MenusRecord organization)
    {
        // The sixth argument repeats the root's own sixth value, "Organization", so every child
        // keeps the same value as its parent in that position.
        MenusRecord comments = _menuSeedingOperations.GetOrCreateMenu("Organization_UserComments", null, organization.EntityId, "far fa-comments", 10, "Organization", "UserComments", "UserCommentsList");
        MenusRecord workflow = _menuSeedingOperations.GetOrCreateMenu("Organization_Workflow", null, organization.EntityId, "far fa-exchange-alt", 20, "Organization", "WorkflowsFilter", "MetadataInstancesByWorkflow");
        MenusRecord dataQuality = _menuSeedingOperations.GetOrCreateMenu("Organization_DataQuality", null, organization.EntityId, "far fa-trophy", 30, "Organization", "DataQualityManagement", "Index");
        // A second impact-analysis menu is created under PersonalSpace with a different internal
        // name. Both therefore exist side by side, each with its own translation key, even though
        // they share the same labels.
        MenusRecord impactAnalysis = _menuSeedingOperations.GetOrCreateMenu("Organization_ImpactAnalysis", null, organization.EntityId, "far fa-diagram-project", 40, "Organization", "ImpactAnalysisManagement", "Index");
        MenusRecord tasks = _menuSeedingOperations.GetOrCreateMenu("Organization_Tasks", null, organization.EntityId, "far fa-tasks", 50, "Organization", "TasksManagement", "Index");
        // At order 60 this is the last Organization child. A new entry placed after it needs an
        // order above 60.
        MenusRecord recycleBin = _menuSeedingOperations.GetOrCreateMenu("Organization_RecycleBin", null, organization.EntityId, "far fa-trash-alt", 60, "Organization", "RecycleBin", "Index");

        // All six translations run only after all six GetOrCreateMenu calls have returned. A
        // failure in any creation call therefore leaves none of them labelled by this method.
        CreateTranslation(comments, "Commentaires", "Comments");
        CreateTranslation(workflow, "Workflow", "Workflow");
        CreateTranslation(dataQuality, "Qualité de données", "Data quality");
        CreateTranslation(impactAnalysis, "Analyses d'impact", "Impact analyses");
        CreateTranslation(tasks, "Tâches", "Tasks");
        CreateTranslation(recycleBin, "Corbeille", "Recycle bin");
    }

    /// <summary>
    /// Creates three Technical groups at orders 10, 20 and 30, labels them, then fills each through
    /// its own builder. Only the first group carries a route of its own.
    /// </summary>
    private void CreateTechnicalMenu(MenusRecord technical)
    {
        // Technical Administration has a route, while Data Maintenance and Integrity pass only the
        // name, parent, icon and order. Those two serve only as parents for the entries built
        // below.
        MenusRecord technicalAdministration = _menuSeedingOperations.GetOrCreateMenu(
            "Technical Administration",
            null,
            technical.EntityId,
            null,
            10,
            "Technical",
            "Administration",
            "Index");
        // With only five arguments, the icon, route and suffix parameters fall back to whatever
        // defaults GetOrCreateMenu declares. This makes the record a pure container for the
        // composite-key entry built later.
        MenusRecord technicalDataMaintenance = _menuSeedingOperations.GetOrCreateMenu(
            "Technical Data Maintenance",
            null,
            technical.EntityId,
            null,
            20);
        // Another container, like the data maintenance group. Its single child is created by
        // CreateTechnicalIntegrityMenu.
        MenusRecord technicalIntegrity = _menuSeedingOperations.GetOrCreateMenu(
            "Technical Integrity",
            null,
            technical.EntityId,
            null,
            30);

        // French and English labels are identical here. The record still gets its own translation
        // entry, keyed by "Technical Administration".
        CreateTranslation(technicalAdministration, "Administration", "Administration");
        CreateTranslation(technicalDataMaintenance, "Maintenance des données", "Data maintenance");
        CreateTranslation(technicalIntegrity, "Intégrité", "Integrity");

        // The sub-builders receive the records created above. The order of these calls does not
        // affect display order, which comes from the order values.
        CreateTechnicalAdministrationMenu(technicalAdministration);
        // The parameter of the called method is named administration, but it receives the
        // Integrity group record. The child therefore hangs under Integrity.
        CreateTechnicalIntegrityMenu(technicalIntegrity);
        // As above, the record passed is the Data Maintenance group, despite the parameter name in
        // the called method.
        CreateTechnicalDataMaintenanceMenu(technicalDataMaintenance);
    }

    /// <summary>
    /// Builds seven entries under the Technical Administration group, with order values 10, 20, 50,
    /// 60, 70, 80 and 80. The parameter is that group's record, not the top-level Administration
    /// root.
    /// </summary>
    private void CreateTechnicalAdministrationMenu(MenusRecord administration)
    {
        // The first five entries pass no icon and share the Technical area and the Administration
        // controller, so only the action differs between them.
        MenusRecord applicationCache = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Administration_CacheManagement",
            null,
            administration.EntityId,
            null,
            10,
            "Technical",
            "Administration",
            "CacheManagement");
        MenusRecord sessionManagement = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Administration_SessionManagement",
            null,
            administration.EntityId,
            null,
            20,
            "Technical",
            "Administration",
            "SessionInfos");
        // The order jumps from 20 to 50, leaving 30 and 40 free for new entries between session
        // management and runtime information.
        MenusRecord runtimeInfos = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Administration_RuntimeInfos",
            null,
            administration.EntityId,
            null,
            50,
            "Technical",
            "Administration",
            "RuntimeInfos");
        MenusRecord buildInfos = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Administration_BuildInfos",
            null,
            administration.EntityId,
            null,
            60,
            "Technical",
            "Administration",
            "BuildInfos");
        MenusRecord websiteAdministration = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Administration_WebsiteAdministration",
            null,
            administration.EntityId,
            null,
            70,
            "Technical",
            "Administration",
            "WebsiteAdministration");
        // This is the first entry in the group with an icon, and it uses its own controller
        // instead of Administration.
        MenusRecord aiSearchAdministration = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Administration_AISearchAdministration",
            null,
            administration.EntityId,
            "far fa-microchip-ai",
            80,
            "Technical",
            "AiSearchManagement",
            "AiSearchAdministration");
        // It shares order 80 with the entry above, so order alone does not decide which of the two
        // is listed first.
        MenusRecord storedProcedures = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Administration_StoredProcedure",
            null,
            administration.EntityId,
            "far fa-file-code",
            80,
            "Technical",
            "StoredProcedureManagement",
            "Index");

        // Each translation call uses the record returned earlier in this method, so the seven
        // labels pair with their entries by variable, not by position.
        CreateTranslation(applicationCache, "Application cache", "Application cache");
        CreateTranslation(sessionManagement, "User sessions", "User sessions");
        CreateTranslation(runtimeInfos, "Informations sur l'exécution", "Runtime infos");
        CreateTranslation(buildInfos, "Informations sur le build", "Build infos");
        CreateTranslation(websiteAdministration, "Administration du site", "Website administration");
        CreateTranslation(aiSearchAdministration, "Administration AI Search", "AI Search administration");
        CreateTranslation(storedProcedures, "Procédures stockées", "Stored procedures");
    }

    /// <summary>
    /// Creates a single child under the Integrity group at order 30, routed to the VerifyModel
    /// action of the Integrity controller.
    /// </summary>
    private void CreateTechnicalIntegrityMenu(MenusRecord administration)
    {
        MenusRecord verifyDatabaseModelIntegrity = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_Integrity_VerifyDatabaseModelIntegrity",
            null,
            administration.EntityId,
            null,
            30,
            "Technical",
            "Integrity",
            "VerifyModel");

        // The French label is the longest one in this class. It is stored as written under the key
        // "Technical_Integrity_VerifyDatabaseModelIntegrity".
        CreateTranslation(verifyDatabaseModelIntegrity, "Intégrité du schéma de la base de données", "Database model integrity");
    }

    /// <summary>
    /// Creates the composite-key maintenance entry under the Data Maintenance group. The local
    /// variable name is the same as in the integrity builder, but here it holds the composite-key
    /// record.
    /// </summary>
    private void CreateTechnicalDataMaintenanceMenu(MenusRecord administration)
    {
        MenusRecord verifyDatabaseModelIntegrity = _menuSeedingOperations.GetOrCreateMenu(
            "Technical_DataMaintenance_CompositeKey",
            null,
            administration.EntityId,
            null,
            30,
            "Technical",
            "DataMaintenance",
            "CompositeKeyMaintenance");

        // This translation is keyed by "Technical_DataMaintenance_CompositeKey", the internal name
        // of the record created just above.
        CreateTranslation(verifyDatabaseModelIntegrity, "Calcul de clé composite", "Composite key computation");
    }

    /// <summary>
    /// The group nodes here pass empty controller and action strings, so they act as containers.
    /// Their children are added right after each group is created, because those children need the
    /// group's EntityId.
    /// </summary>
    private void CreateImportMenu(MenusRecord import)
    {
        // The Connection group is the only Import child with order 1. Its empty controller and
        // action leave it without a page of its own.
        MenusRecord connection = _menuSeedingOperations.GetOrCreateMenu(
            "Import_Connection",
            null,
            import.EntityId,
            "far fa-link-simple",
            1,
            "Import",
            "",
            "");
        // The group is labelled before its child is created. This keeps each group's translation
        // next to its creation, unlike the batched pattern used in other builders.
        CreateTranslation(connection, "Connexion", "Connection");

        // Connection sits at order 1, ahead of the CSV group at 10 and the other groups at 20 to
        // 50.
        CreateImportConnection(connection);

        // This is the manual CSV group. The automatic one below uses the same icon and a separate
        // internal name, so they stay two distinct groups.
        MenusRecord csv = _menuSeedingOperations.GetOrCreateMenu(
            "Import_CSV",
            null,
            import.EntityId,
            "far fa-file-csv",
            10,
            "Import",
            "",
            "");

        CreateTranslation(csv, "CSV", "CSV");

        // All five manual CSV entries are created here unconditionally, whatever schedule
        // technologies exist.
        CreateImportCsvMenu(csv);

        // The parent is the Import root, so this group sits beside the manual CSV group, not
        // inside it. If all four technology lookups in its builder return null, the group remains
        // with no children.
        MenusRecord csvAutomatic = _menuSeedingOperations.GetOrCreateMenu(
            "Import_CSV_Automatic",
            null,
            import.EntityId,
            "far fa-file-csv",
            20,
            "Import",
            "",
            "");

        CreateTranslation(csvAutomatic, "CSV Automatique", "CSV Automatic");

        // Every child of this group depends on a lookup, so on a fresh database without schedule
        // technologies this call adds nothing.
        CreateImportCsvMenuAutomatic(csvAutomatic);

        // The database group is created and labelled even when no database technology exists. Its
        // children are all conditional.
        MenusRecord bdd = _menuSeedingOperations.GetOrCreateMenu(
            "Import_BDD",
            null,
            import.EntityId,
            "fas fa-database",
            30,
            "Import",
            "",
            "");

        CreateTranslation(bdd, "Base de données", "Database");

        // Runs all the database technology lookups in sequence. Each one either adds one entry
        // under this group or is skipped.
        CreateImportBddMenu(bdd);

        // The ETL group's icon class is also reused by several ETL children that have no picture
        // file.
        MenusRecord etl = _menuSeedingOperations.GetOrCreateMenu(
            "Import_ETL",
            null,
            import.EntityId,
            "fas fa-arrows-repeat",
            40,
            "Import",
            "",
            "");

        CreateTranslation(etl, "ETL", "ETL");

        // Builds the conditional ETL entries. As with the database group, none of them is
        // guaranteed to exist.
        CreateImportEtlMenu(etl);

        // This group is the parent of both the visualization and the reporting technology entries
        // built in the next call.
        MenusRecord dataVisualization = _menuSeedingOperations.GetOrCreateMenu(
            "Import_DataVisualization",
            null,
            import.EntityId,
            "fas fa-table",
            50,
            "Import",
            "",
            "");

        CreateTranslation(dataVisualization, "Data Visualisation", "Data Visualization");

        // This is the last Import subtree. After it returns, CreateRootMenu moves on to the
        // Administration subtree.
        CreateImportDataVisualizationMenu(dataVisualization);
    }

    /// <summary>
    /// The five CSV entries share the CSV group as parent. Results is a sibling of the import
    /// pages, not a child of one of them.
    /// </summary>
    private void CreateImportCsvMenu(MenusRecord importCsv)
    {
        // The four import pages share one icon and use order values 10 through 40, each routed to
        // the Index action of its own controller.
        MenusRecord csvMetadata = _menuSeedingOperations.GetOrCreateMenu(
            "Import_CSV_CSVMetadata",
            null,
            importCsv.EntityId,
            "far fa-file-import",
            10,
            "Import",
            "MetadataCsvImport",
            "Index");

        // The internal name segment "CSVAssociations" differs from the controller
        // "AssociationCsvImport". Only the internal name is used as the key.
        MenusRecord csvAssociation = _menuSeedingOperations.GetOrCreateMenu(
            "Import_CSV_CSVAssociations",
            null,
            importCsv.EntityId,
            "far fa-file-import",
            20,
            "Import",
            "AssociationCsvImport",
            "Index");

        // Order 30 places this between associations and metadata translations.
        MenusRecord csvDataQuality = _menuSeedingOperations.GetOrCreateMenu(
            "Import_CSV_CSVDataQuality",
            null,
            importCsv.EntityId,
            "far fa-file-import",
            30,
            "Import",
            "DataQualityCsvImport",
            "Index");

        // The order is 40, which the results entry below also uses.
        MenusRecord csvMetadataTranslations = _menuSeedingOperations.GetOrCreateMenu(
            "Import_CSV_CSVMetadataTranslations",
            null,
            importCsv.EntityId,
            "far fa-file-import",
            40,
            "Import",
            "MetadataTranslationsCsvImport",
            "Index");

        // This internal name lacks the "CSV_" segment the four siblings use. It also repeats order
        // 40, so it ties with the metadata translations entry.
        MenusRecord results = _menuSeedingOperations.GetOrCreateMenu(
            "Import_CSVResults",
            null,
            importCsv.EntityId,
            "far fa-list-alt",
            40,
            "Import",
            "ResultsCsvImport",
            "Index");

        // Labels follow the creation sequence. Each CSV label is attached to the matching record
        // through its variable.
        CreateTranslation(csvMetadata, "CSV métadonnées", "CSV metadata");
        CreateTranslation(csvAssociation, "CSV associations", "CSV associations");
        CreateTranslation(csvDataQuality, "CSV qualité de données", "CSV data quality");
        CreateTranslation(csvMetadataTranslations, "CSV traductions de métadonnées", "CSV metadata translations");
        // The French label is stored exactly as given and keyed by "Import_CSVResults".
        CreateTranslation(results, "Resultats CSV", "Result CSV");
    }

    /// <summary>
    /// The parameter is the Connection group, despite its name.
    /// </summary>
    private void CreateImportConnection(MenusRecord importCsv)
    {
        // The only child of the Connection group. It routes to the GetListOfConnections action of
        // the ConnectivityConnection controller.
        MenusRecord connectionList = _menuSeedingOperations.GetOrCreateMenu(
           "Import_ConnectionList",
           null,
           importCsv.EntityId,
           "far fa-link-simple",
           10,
           "Import",
           "ConnectivityConnection",
           "GetListOfConnections");

        // This is labelled immediately after creation, so the Connection subtree needs no second
        // pass.
        CreateTranslation(connectionList, "Liste des connexions", "Connection List");
    }

    /// <summary>
    /// Each automatic CSV entry is created only when its schedule technology exists. If a lookup
    /// returns null, that entry is skipped and the loop carries on. This method never deletes a
    /// menu created on an earlier run, even if the technology has since disappeared.
    /// </summary>
    private void CreateImportCsvMenuAutomatic(MenusRecord importCsv)
    {
        // All four lookups run first. Each one may return null independently of the others.
        var scheduleCsvMetada = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_Metadata_Automatic");
        // Each lookup name is an exact string. A different spelling returns null and silently
        // drops the matching menu.
        var scheduleCsvAssociation = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_Association_Automatic");
        var scheduleCsvDataQuality = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_DataQuality_Automatic");
        // The last of the four lookups. Its result guards the metadata translations entry at order
        // 40.
        var scheduleCsvMetadataTranslations = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_MetadataTranslations_Automatic");

        // The route suffix is "/" followed by the technology's EntityId. A technology with
        // EntityId 12 gives the suffix "/12" on the Schedule action.
        if (scheduleCsvMetada is not null)
        {
            // These internal names differ from the manual CSV ones, so the automatic and manual
            // metadata entries are separate records even though their labels match.
            MenusRecord csvMetadata = _menuSeedingOperations.GetOrCreateMenu(
                "Import_CSVMetadataAutomatic",
                null,
                importCsv.EntityId,
                "far fa-file-import",
                10,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleCsvMetada.EntityId);

            // The same French and English labels as the manual metadata entry. The two are told
            // apart only by their parent group and their internal name.
            CreateTranslation(csvMetadata, "CSV métadonnées", "CSV metadata");
        }

        // Independent of the block above. A missing metadata technology does not stop the
        // association entry from being created.
        if (scheduleCsvAssociation is not null)
        {
            MenusRecord csvAssociation = _menuSeedingOperations.GetOrCreateMenu(
                "Import_CSVAssociationsAutomatic",
                null,
                importCsv.EntityId,
                "far fa-file-import",
                20,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleCsvAssociation.EntityId);

            CreateTranslation(csvAssociation, "CSV associations", "CSV associations");
        }

        // Order 30 keeps the automatic entries in the same relative sequence as their manual
        // counterparts.
        if (scheduleCsvDataQuality is not null)
        {
            MenusRecord csvDataQuality = _menuSeedingOperations.GetOrCreateMenu(
                "Import_CSVDataQualityAutomatic",
                null,
                importCsv.EntityId,
                "far fa-file-import",
                30,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleCsvDataQuality.EntityId);

            CreateTranslation(csvDataQuality, "CSV qualité de données", "CSV data quality");

        }

        // The fourth guard. Its entry's internal name follows a different pattern from the three
        // automatic entries above it.
        if (scheduleCsvMetadataTranslations is not null)
        {
            // Unlike its three siblings, this name keeps the "Import_CSV_CSV" prefix of the manual
            // entries and adds "Automatic". It still differs from the manual key, so no collision
            // occurs.
            MenusRecord csvMetadataTranslations = _menuSeedingOperations.GetOrCreateMenu(
                "Import_CSV_CSVMetadataTranslationsAutomatic",
                null,
                importCsv.EntityId,
                "far fa-file-import",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleCsvMetadataTranslations.EntityId);

            CreateTranslation(csvMetadataTranslations, "CSV traductions de métadonnées", "CSV metadata translations");
        }
    }

    /// <summary>
    /// One optional entry per database technology, each guarded the same way. The string passed to
    /// GetScheduleTechnology must match the stored technology name exactly ("MariaDB", "MySql",
    /// "SapHana"). A mismatch only hides the menu and raises no error.
    /// </summary>
    private void CreateImportBddMenu(MenusRecord importBdd)
    {
        // The first of many identical guard blocks. Each looks up one technology name and, only on
        // a match, creates one entry under the database group.
        var scheduleOracle = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Oracle");
        if (scheduleOracle is not null)
        {
            // The icon here is a file path from GetTechnologyIconPath rather than an icon class
            // string. The order is 40.
            MenusRecord oracle = _menuSeedingOperations.GetOrCreateMenu(
                "Import_BDD_Oracle",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Oracle),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleOracle.EntityId);

            CreateTranslation(oracle, "Oracle", "Oracle");
        }

        // Order 50 for this one. Orders rise by ten through the next four blocks before returning
        // to 40.
        var scheduleBigQuery = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("BigQuery");
        if (scheduleBigQuery is not null)
        {
            MenusRecord bigQuery = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_BigQuery",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.BigQuery),
                50,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleBigQuery.EntityId);
            CreateTranslation(bigQuery, "BigQuery ", "BigQuery ");
        }

        // Order 60. As with every block here, a null lookup leaves no trace in the tree.
        var scheduleStarburst = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Starburst");
        if (scheduleStarburst is not null)
        {
            MenusRecord starBurst = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_Starburst",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Starburst),
                60,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleStarburst.EntityId);

            CreateTranslation(starBurst, "Starburst", "Starburst");
        }


        // Order 70. The lookup string and the internal name suffix are written the same way here.
        var scheduleSapHana = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SapHana");
        if (scheduleSapHana is not null)
        {
            MenusRecord sapHana = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_SapHana",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SapHana),
                70,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleSapHana.EntityId);

            CreateTranslation(sapHana, "SAP Hana", "SAP Hana");
        }

        // Order 80 is the highest value in this group.
        var scheduleMariaDb = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("MariaDB");
        if (scheduleMariaDb is not null)
        {
            MenusRecord mariadb = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_MariaDB",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.MariaDB),
                80,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleMariaDb.EntityId);

            CreateTranslation(mariadb, "MariaDB", "MariaDB");
        }

        // From here on, most entries fall back to order 40 and tie with the first block's entry,
        // so order alone does not sequence them.
        var scheduleMySql = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("MySql");
        if (scheduleMySql is not null)
        {
            MenusRecord mySql = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_MySql",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.MySql),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleMySql.EntityId);

            CreateTranslation(mySql, "MySql", "MySql");
        }

        var scheduleDataLakeGen2 = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DataLakeGen2");
        if (scheduleDataLakeGen2 is not null)
        {
            // The internal name uses the "Import_BDD_" casing of the first block, while most other
            // blocks use "Import_Bdd_". Each must stay as written.
            MenusRecord dataLakeGen2 = _menuSeedingOperations.GetOrCreateMenu(
                "Import_BDD_DataLakeGen2",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.DataLakeGen2),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleDataLakeGen2.EntityId);

            CreateTranslation(dataLakeGen2, "DataLake Gen2", "DataLake Gen2");
        }

        var scheduleDedicatedSqlPool = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DedicatedSqlPool");
        if (scheduleDedicatedSqlPool is not null)
        {
            MenusRecord dedicatedSqlPool = _menuSeedingOperations.GetOrCreateMenu(
                "Import_BDD_DedicatedSqlPool",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.DedicatedSqlPool),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleDedicatedSqlPool.EntityId);

            CreateTranslation(dedicatedSqlPool, "Dedicated Sql Pool", "Dedicated Sql Pool");
        }

        // Another order-40 entry using a picture path from the technology enum.
        var scheduleSqlServer = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SqlServer");
        if (scheduleSqlServer is not null)
        {
            MenusRecord sqlServer = _menuSeedingOperations.GetOrCreateMenu(
                "Import_BDD_SqlServer",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SqlServer),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleSqlServer.EntityId);

            CreateTranslation(sqlServer, "Sql Server", "Sql Server");
        }

        var scheduleDB2 = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DB2");
        if (scheduleDB2 is not null)
        {
            // The lookup string and the internal name spell this technology differently. The entry
            // uses an icon class string instead of a picture path.
            MenusRecord db2 = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_DbTwo",
                null,
                importBdd.EntityId,
                "fas fa-database",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleDB2.EntityId);

            CreateTranslation(db2, "Db2", "Db2");
        }

        var scheduleHive = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Hive");
        if (scheduleHive is not null)
        {
            // No enum picture is used here either. The icon class matches the database group's own
            // icon.
            MenusRecord hive = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_Hive",
                null,
                importBdd.EntityId,
                "fas fa-database",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleHive.EntityId);

            CreateTranslation(hive, "Hive", "Hive");
        }

        var scheduleMongoDb = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("MongoDB");
        if (scheduleMongoDb is not null)
        {
            // At order 41 this sorts just after the order-40 entries and before those at 50 and
            // above.
            MenusRecord mongoDb = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_MongoDB",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.MongoDB),
                41,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleMongoDb.EntityId);

            CreateTranslation(mongoDb, "MongoDB", "MongoDB");
        }

        var scheduleSnowflake = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Snowflake");
        if (scheduleSnowflake is not null)
        {
            MenusRecord snowflake = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_Snowflake",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Snowflake),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleSnowflake.EntityId);

            CreateTranslation(snowflake, "Snowflake", "Snowflake");
        }

        var scheduleTeradata = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Teradata");
        if (scheduleTeradata is not null)
        {
            // The local name dataBase is reused in three blocks. Each declaration is scoped to its
            // own if block, so the reuse compiles and the records do not interfere.
            MenusRecord dataBase = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_Teradata",
                null,
                importBdd.EntityId,
                "fas fa-database",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTeradata.EntityId);

            CreateTranslation(dataBase, "Teradata", "Teradata");
        }

        var scheduleVectorwise = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Vectorwise");
        if (scheduleVectorwise is not null)
        {
            // Same shape as the block above, with an icon class string and order 40.
            MenusRecord dataBase = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_Vectorwise",
                null,
                importBdd.EntityId,
                "fas fa-database",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleVectorwise.EntityId);

            CreateTranslation(dataBase, "Vectorwise", "Vectorwise");
        }

        var scheduleSybaseIQ = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SybaseIQ");
        if (scheduleSybaseIQ is not null)
        {
            // The last of the three blocks that share the local name dataBase.
            MenusRecord dataBase = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_SybaseIQ",
                null,
                importBdd.EntityId,
                "fas fa-database",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleSybaseIQ.EntityId);

            CreateTranslation(dataBase, "SybaseIQ", "SybaseIQ");
        }

        var schedulePostgreSQL = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("PostgreSQL");
        if (schedulePostgreSQL is not null)
        {
            // The lookup string and the enum member name differ in letter case. The lookup uses
            // the string, while the picture file name comes from the enum member's GetName().
            MenusRecord postgreSql = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Bdd_PostgreSQL",
                null,
                importBdd.EntityId,
                GetTechnologyIconPath(TechnologyEnum.PostgreSql),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + schedulePostgreSQL.EntityId);

            CreateTranslation(postgreSql, "PostgreSQL", "PostgreSQL");
        }
    }

    /// <summary>
    /// Same pattern for ETL technologies. Only the Genio record is declared outside its block, and
    /// it stays null when that technology is absent.
    /// </summary>
    private void CreateImportEtlMenu(MenusRecord importEtl)
    {
        MenusRecord genio = null;

        var scheduleGenio = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Genio");
        if (scheduleGenio is not null)
        {
            // The result is assigned to the variable declared before the guard. Outside this block
            // it stays null when the lookup fails.
            genio = _menuSeedingOperations.GetOrCreateMenu(
                "Import_ETL_Genio",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Genio),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleGenio.EntityId);

            CreateTranslation(genio, "Genio", "Genio");
        }

        var scheduleDatastage = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Datastage");
        if (scheduleDatastage is not null)
        {
            // No picture path is used. The entry reuses the ETL group's icon class, as do several
            // other ETL entries below.
            MenusRecord dataStage = _menuSeedingOperations.GetOrCreateMenu(
                "Import_ETL_DataStage",
                null,
                importEtl.EntityId,
                "fas fa-arrows-repeat",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleDatastage.EntityId);

            CreateTranslation(dataStage, "Datastage", "Datastage");
        }

        var scheduleODI = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("ODI");
        if (scheduleODI is not null)
        {
            // The internal names in this method mix "Import_ETL_" and "Import_Etl_" prefixes. Each
            // one is matched as written.
            MenusRecord odi = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_ODI",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.ODI),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleODI.EntityId);

            CreateTranslation(odi, "ODI", "ODI");
        }

        var scheduleTalend = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Talend");
        if (scheduleTalend is not null)
        {
            MenusRecord talend = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_Talend",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Talend),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTalend.EntityId);

            CreateTranslation(talend, "Talend", "Talend");
        }

        var scheduleInformatica = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Informatica");
        if (scheduleInformatica is not null)
        {
            MenusRecord informatica = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_Informatica",
                null,
                importEtl.EntityId,
                "fas fa-arrows-repeat",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleInformatica.EntityId);

            CreateTranslation(informatica, "Informatica", "Informatica");
        }

        var schedulePLSQL = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("PLSQL");
        if (schedulePLSQL is not null)
        {
            MenusRecord plsql = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_PlSql",
                null,
                importEtl.EntityId,
                "fas fa-arrows-repeat",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + schedulePLSQL.EntityId);

            CreateTranslation(plsql, "Pl/Sql", "Pl/Sql");
        }


        var scheduleSAPDS = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPDS");
        if (scheduleSAPDS is not null)
        {
            // The lookup string and the enum member passed for the icon are different names. The
            // picture file therefore follows the enum member, not the lookup string.
            MenusRecord sapds = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_SAPDS",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SAPBODS),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleSAPDS.EntityId);

            CreateTranslation(sapds, "SAPDS", "SAPDS");
        }

        // Same guard pattern. All ETL entries use order 40, so none has a fixed position relative
        // to the others.
        var scheduleSSIS = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SSIS");
        if (scheduleSSIS is not null)
        {
            MenusRecord ssis = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_SSIS",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SSIS),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleSSIS.EntityId);

            CreateTranslation(ssis, "SSIS", "SSIS");
        }

        var scheduleStambia = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Stambia");
        if (scheduleStambia is not null)
        {
            MenusRecord stambia = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_Stambia",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Stambia),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleStambia.EntityId);

            CreateTranslation(stambia, "Stambia", "Stambia");
        }

        var scheduleDBT = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DBT");
        if (scheduleDBT is not null)
        {
            MenusRecord dbt = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_Dbt",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.DBT),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleDBT.EntityId);

            CreateTranslation(dbt, "DBT", "DBT");
        }

        var scheduleDatabricks = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Databricks");
        if (scheduleDatabricks is not null)
        {
            // The route suffix again uses this technology's own EntityId, so two technologies
            // never share a Schedule route.
            MenusRecord databricks = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_Databricks",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Databricks),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleDatabricks.EntityId);

            CreateTranslation(databricks, "Databricks", "Databricks");
        }

        var scheduleFlowTable = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("FlowTable");
        if (scheduleFlowTable is not null)
        {
            // The enum member supplies the picture file name. The French label differs from the
            // English one only here in this method.
            MenusRecord flowTable = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_FlowTable",
                null,
                importEtl.EntityId,
                GetTechnologyIconPath(TechnologyEnum.FlowTable),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleFlowTable.EntityId);

            // The English label repeats the lookup name, while the French label is a descriptive
            // phrase.
            CreateTranslation(flowTable, "Flux depuis une table", "FlowTable");
        }

        var scheduleTransacSql = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("TransacSql");
        if (scheduleTransacSql is not null)
        {
            // The last ETL entry. It has no picture and reuses the ETL group's icon class.
            MenusRecord transacSql = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Etl_Transacsql",
                null,
                importEtl.EntityId,
                "fas fa-arrows-repeat",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTransacSql.EntityId);

            CreateTranslation(transacSql, "Transac sql", "Transac sql");
        }
    }

    /// <summary>
    /// Same pattern for data visualization and reporting technologies. Cognos is created here under
    /// the data visualization parent even though its internal name starts with "Import_Reporting".
    /// </summary>
    private void CreateImportDataVisualizationMenu(MenusRecord importDataVisualization)
    {
        // The visualization entries follow the same guard pattern, all at order 40 under the data
        // visualization group.
        var scheduleTechPowerBi = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("PowerBi");
        if (scheduleTechPowerBi is not null)
        {
            MenusRecord powerBi = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_PowerBi",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.PowerBi),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechPowerBi.EntityId);

            CreateTranslation(powerBi, "Power BI", "Power BI");
        }

        var scheduleTechTableau = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Tableau");
        if (scheduleTechTableau is not null)
        {
            // The picture path comes from the matching enum member, and the route suffix from the
            // looked-up technology's EntityId.
            MenusRecord tableau = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_Tableau",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Tableau),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechTableau.EntityId);

            CreateTranslation(tableau, "Tableau", "Tableau");
        }

        var scheduleTechStrategy = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Strategy");
        if (scheduleTechStrategy is not null)
        {
            MenusRecord strategy = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_Strategy",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Strategy),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechStrategy.EntityId);

            CreateTranslation(strategy, "Strategy", "Strategy");
        }

        var scheduleTechQlikSense = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("QlikSense");
        if (scheduleTechQlikSense is not null)
        {
            // Two related technologies are looked up separately. Only this one uses a picture
            // path. The next uses an icon class string.
            MenusRecord qlikSense = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_QlikSense",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.QlikSense),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechQlikSense.EntityId);

            CreateTranslation(qlikSense, "QlikSense", "QlikSense");
        }

        var scheduleTechQlikView = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Qlikview");
        if (scheduleTechQlikView is not null)
        {
            // The lookup string "Qlikview" must match the stored name exactly. The entry gets the
            // book-reader icon class instead of a picture.
            MenusRecord qlikView = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_Qlikview",
                null,
                importDataVisualization.EntityId,
                "fas fa-book-reader",
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechQlikView.EntityId);

            CreateTranslation(qlikView, "Qlikview", "Qlikview");
        }

        var scheduleTechSapBIDocument = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPBIDocument");
        if (scheduleTechSapBIDocument is not null)
        {
            // The three entries that follow share the "SAP_BI_" internal name pattern, but each is
            // guarded by its own lookup.
            MenusRecord sapBiDocument = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_SAP_BI_Document",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SAPBIDocument),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechSapBIDocument.EntityId);

            CreateTranslation(sapBiDocument, "SAP BI Document", "SAP BI Document");
        }

        var scheduleTechSAPBIUnivers = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPBIUnivers");
        if (scheduleTechSAPBIUnivers is not null)
        {
            MenusRecord sapBiUnivers = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_SAP_BI_Univers",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SAPBIUnivers),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechSAPBIUnivers.EntityId);

            CreateTranslation(sapBiUnivers, "SAP BI Univers", "SAP BI Univers");
        }

        var scheduleTechSAPBIIdt = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPBIIdt");
        if (scheduleTechSAPBIIdt is not null)
        {
            MenusRecord sapBiIdt = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_SAP_BI_Idt",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SAPBIIdt),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechSAPBIIdt.EntityId);

            CreateTranslation(sapBiIdt, "SAP BI Idt", "SAP BI Idt");
        }

        var scheduleTechSSRS = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SSRS");
        if (scheduleTechSSRS is not null)
        {
            // Same pattern again: picture from the enum, order 40, and a Schedule route suffixed
            // with the technology EntityId.
            MenusRecord ssrs = _menuSeedingOperations.GetOrCreateMenu(
                "Import_DataVisualization_SSRS",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.SSRS),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechSSRS.EntityId);

            CreateTranslation(ssrs, "SSRS", "SSRS");
        }

        var scheduleTechCognos = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Cognos");
        if (scheduleTechCognos is not null)
        {
            // The parent argument is the data visualization record, so this reporting entry
            // appears inside that group.
            MenusRecord cognos = _menuSeedingOperations.GetOrCreateMenu(
                "Import_Reporting_Cognos",
                null,
                importDataVisualization.EntityId,
                GetTechnologyIconPath(TechnologyEnum.Cognos),
                40,
                "Import",
                "ScheduleByTechnology",
                "Schedule",
                "/" + scheduleTechCognos.EntityId);

            CreateTranslation(cognos, "Cognos", "Cognos");
        }

    }

    /// <summary>
    /// Informations and Statistics are created without a controller or action and only hold child
    /// entries. Security, Customization and Settings have their own index pages.
    /// </summary>
    private void CreateAdministrationMenu(MenusRecord administration)
    {
        // The children take orders 10, 30, 40, 60 and 70, leaving 20 and 50 free. All three routed
        // entries use Index.
        MenusRecord security = _menuSeedingOperations.GetOrCreateMenu("Administration_Security", null, administration.EntityId, null, 10, "Administration", "Security", "Index");
        MenusRecord custom = _menuSeedingOperations.GetOrCreateMenu("Administration_Customization", null, administration.EntityId, null, 30, "Administration", "Customization", "Index");
        MenusRecord setting = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings", null, administration.EntityId, null, 40, "Administration", "Settings", "Index");
        // Only five arguments, so there is no route. The record serves as the container that
        // CreateAdministrationInformations fills.
        MenusRecord informations = _menuSeedingOperations.GetOrCreateMenu("Administration_Informations", null, administration.EntityId, null, 60);
        // This internal name is singular, "Administration_Statistic", and it must stay so for
        // later runs to match it.
        MenusRecord statistics = _menuSeedingOperations.GetOrCreateMenu("Administration_Statistic", null, administration.EntityId, null, 70);

        CreateTranslation(security, "Sécurité", "Security");
        CreateTranslation(custom, "Personnalisation", "Customization");
        CreateTranslation(setting, "Paramétrage", "Settings");
        CreateTranslation(informations, "Informations", "Informations");
        CreateTranslation(statistics, "Statistiques", "Statistics");

        // All five translations are already in place before any grandchild is created. Each
        // builder below receives only its own record.
        CreateAdministrationSecurityMenu(security);
        CreateAdministrationCustomMenu(custom);
        CreateAdministrationSettingMenu(setting);
        CreateAdministrationInformations(informations);
        CreateAdministrationStatistic(statistics);
    }

    /// <summary>
    /// Creates one child under the Statistics container. Its internal name, "Statistic_Users", does
    /// not carry the "Administration_" prefix its parent uses.
    /// </summary>
    private void CreateAdministrationStatistic(MenusRecord statistics)
    {
        // The controller is Utilization, while the internal name says Users. The label follows
        // neither of them.
        MenusRecord usage = _menuSeedingOperations.GetOrCreateMenu("Statistic_Users", null, statistics.EntityId, "far fa-chart-line", 10, "Administration", "Utilization", "Index");

        CreateTranslation(usage, "Utilisation", "Utilization");
    }

    /// <summary>
    /// Four entries under the Informations container, each created and translated before the next.
    /// Two of them share the SecurityOverview controller and differ only by action.
    /// </summary>
    private void CreateAdministrationInformations(MenusRecord informations)
    {
        // These entries are created out of display order. The order values 70, 100, 90 and 80
        // decide the on-screen sequence, not the call sequence.
        MenusRecord logs = _menuSeedingOperations.GetOrCreateMenu("Administration_Informations_LogViewer", null, informations.EntityId, "far fa-clipboard-list", 70, "Administration", "LogViewer", "LogsList");
        // Labelled right after creation, so a failure in a later call leaves the entries above it
        // already labelled.
        CreateTranslation(logs, "Logs de l'application", "View application logs");
        MenusRecord metaModel = _menuSeedingOperations.GetOrCreateMenu("Administration_Informations_MetaModel", null, informations.EntityId, "far fa-project-diagram", 100, "Administration", "MetaModel", "MetaModel");
        CreateTranslation(metaModel, "Meta-modèle", "Meta-model");
        MenusRecord privilegeTree = _menuSeedingOperations.GetOrCreateMenu("Administration_Informations_SecurityTree", null, informations.EntityId, "far fa-sitemap", 90, "Administration", "SecurityOverview", "SecurityTree");
        CreateTranslation(privilegeTree, "Arborescence de la sécurité", "Security tree structure");
        MenusRecord privilegeGraph = _menuSeedingOperations.GetOrCreateMenu("Administration_Informations_SecurityGraph", null, informations.EntityId, "far fa-sitemap", 80, "Administration", "SecurityOverview", "SecurityGraph");
        CreateTranslation(privilegeGraph, "Synthèse sécurité", "Security overview");
    }

    /// <summary>
    /// Five security entries with orders 10 through 50. They are translated in a different sequence
    /// from creation, with users last, which has no effect on the result.
    /// </summary>
    private void CreateAdministrationSecurityMenu(MenusRecord security)
    {
        // Domains and domain groups share the same icon class. Only their order values and routes
        // tell them apart.
        MenusRecord domains = _menuSeedingOperations.GetOrCreateMenu("Administration_Security_Domains", null, security.EntityId, "fab fa-dochub", 10, "Administration", "Domains", "DomainsList");
        MenusRecord domainGroups = _menuSeedingOperations.GetOrCreateMenu("Administration_Security_DomainGroups", null, security.EntityId, "fab fa-dochub", 20, "Administration", "DomainGroups", "DomainGroupsList");
        MenusRecord users = _menuSeedingOperations.GetOrCreateMenu("Administration_Security_Users", null, security.EntityId, "far fa-user", 30, "Administration", "Users", "UsersList");
        MenusRecord usergroups = _menuSeedingOperations.GetOrCreateMenu("Administration_Security_UserGroups", null, security.EntityId, "far fa-users", 40, "Administration", "UserGroups", "UserGroupsList");
        MenusRecord roles = _menuSeedingOperations.GetOrCreateMenu("Administration_Security_Roles", null, security.EntityId, "far fa-tags", 50, "Administration", "Roles", "RolesList");

        CreateTranslation(domains, "Domaines", "Domains");
        CreateTranslation(domainGroups, "Groupes de domaines", "Domain groups");
        CreateTranslation(usergroups, "Groupes d'utilisateurs", "User groups");
        CreateTranslation(roles, "Rôles", "Roles");
        // The users label is attached last, but that record was created at order 30, between
        // domain groups and user groups.
        CreateTranslation(users, "Utilisateurs", "Users");
    }

    /// <summary>
    /// Eleven customization entries with orders 10, 20, 25 and then 30 to 100 in steps of ten. The
    /// value 25 places field categories between associations and workflow.
    /// </summary>
    private void CreateAdministrationCustomMenu(MenusRecord custom)
    {
        MenusRecord metadata = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Metadata", null, custom.EntityId, "far fa-cubes", 10, "Administration", "MetadataStructure", "MetadataTypesList");
        MenusRecord association = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Association", null, custom.EntityId, "far fa-link", 20, "Administration", "AssociationDefinitions", "MetadataAssociationsList");
        // Order 25 is the only value in this group that is not a multiple of ten.
        MenusRecord fieldCategory = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_FieldCategory", null, custom.EntityId, "far fa-boxes", 25, "Administration", "FieldCategories", "FieldCategoriesList");

        // This workflow entry is separate from Organization_Workflow. The two share labels but
        // have different keys and routes.
        MenusRecord workflow = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Workflow", null, custom.EntityId, "far fa-exchange-alt", 30, "Administration", "Workflows", "WorkflowList");
        MenusRecord listofvalues = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_ListsOfValues", null, custom.EntityId, "far fa-list", 40, "Administration", "ListsOfValues", "ListsOfValuesList");
        MenusRecord synonyms = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Synonyms", null, custom.EntityId, "far fa-equals", 50, "Administration", "Synonyms", "Index");
        MenusRecord weighting = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Weighting", null, custom.EntityId, "far fa-weight-hanging", 60, "Administration", "FieldWeighting", "Index");
        MenusRecord tag = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Tags", null, custom.EntityId, "far fa-tag", 70, "Administration", "TagsCustomization", "TagsList");
        MenusRecord languages = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Language", null, custom.EntityId, "far fa-flag", 80, "Administration", "Languages", "Index");
        MenusRecord interfaces = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Interface", null, custom.EntityId, "far fa-desktop", 90, "Administration", "CustomInterface", "Index");
        // The internal name differs from the Portal root's, so this entry and the root are
        // separate records with separate keys, although both are labelled Portail / Portal.
        MenusRecord portal = _menuSeedingOperations.GetOrCreateMenu("Administration_Custom_Portal", null, custom.EntityId, "far fa-home", 100, "Administration", "PortalPersonalization", "Index");

        CreateTranslation(metadata, "Metadonnées", "Metadata");
        CreateTranslation(association, "Associations", "Associations");
        CreateTranslation(fieldCategory, "Catégories de champs", "Field categories");

        CreateTranslation(workflow, "Workflow", "Workflow");
        CreateTranslation(listofvalues, "Listes de valeurs", "Lists of values");
        CreateTranslation(synonyms, "Synonymes (IA)", "Synonyms (AI)");
        CreateTranslation(weighting, "Pondération (IA)", "Weighting (AI)");
        CreateTranslation(tag, "Tags", "Tags");
        CreateTranslation(languages, "Langues", "Languages");
        CreateTranslation(interfaces, "Interface", "Interface");
        CreateTranslation(portal, "Portail", "Portal");
    }

    /// <summary>
    /// Seven settings entries with orders 10, 20, 50, 60, 70, 80 and 90. Four of them route to
    /// different actions of the same ApplicationSettings controller.
    /// </summary>
    private void CreateAdministrationSettingMenu(MenusRecord settings)
    {
        MenusRecord licence = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings_Licence", null, settings.EntityId, "far fa-key", 10, "Administration", "Licenses", "Index");
        // The order jumps from 20 to 50 after this entry, leaving 30 and 40 free.
        MenusRecord mail = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings_MailServer", null, settings.EntityId, "far fa-mail-bulk", 20, "Administration", "ApplicationSettings", "SetupSmtp");
        MenusRecord notifications = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings_Notifications", null, settings.EntityId, "far fa-bell", 50, "Administration", "ApplicationSettings", "SetupSubscriber");
        MenusRecord website = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings_Portal", null, settings.EntityId, "far fa-globe", 60, "Administration", "ApplicationSettings", "SetupPortal");
        MenusRecord scheduleAgents = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings_ScheduleAgents", null, settings.EntityId, "far fa-external-link-alt", 70, "Administration", "ScheduleAgents", "Index");
        // The second argument carries a description text here; every other menu in this class
        // passes null for it.
        MenusRecord ssoAuthentication = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings_SsoAuthentication", "Settings of external account providers", settings.EntityId, "far fa-user-circle", 80, "Administration", "ApplicationSettings", "SetupAuthentication");
        // Like the SSO entry above it, this one passes a description string in the second
        // position.
        MenusRecord browserExtension = _menuSeedingOperations.GetOrCreateMenu("Administration_Settings_BrowserExtension", "Settings of browser extension", settings.EntityId, "far fa-puzzle-piece", 90, "Administration", "ApplicationSettings", "SetupBrowserExtension");

        // Both labels use the same spelling, and they are stored under
        // "Administration_Settings_Licence".
        CreateTranslation(licence, "Licence", "Licence");
        CreateTranslation(mail, "Serveur email", "MailServer");
        CreateTranslation(notifications, "Notifications", "Notifications");
        CreateTranslation(website, "Site web", "Website");
        CreateTranslation(scheduleAgents, "Agents de Connectivités", "Connectivity Agents");
        CreateTranslation(ssoAuthentication, "Authentification SSO", "SSO Authentication");
        CreateTranslation(browserExtension, "Extension de navigateur", "Browser extension");
    }

    /// <summary>
    /// Translations are attached by the menu's InternalName, so the French and English labels
    /// follow whatever name GetOrCreateMenu stored. Callers always pass the French label first and
    /// the English label second.
    /// </summary>
    private void CreateTranslation(MenusRecord menu, string french, string english)
    {
        // Argument order here is French then English; swapping them at a call site would store
        // labels under the wrong language.
        _translationSeedingOperations.CreateTranslationForEntity(menu, menu.InternalName, french, english);
    }

    /// <summary>
    /// Personal space children are created and translated one at a time. Their order values 10, 20,
    /// 40 and 50 set the display sequence.
    /// </summary>
    private void CreatePersonalSpaceMenu(MenusRecord personalSpace)
    {
        // Order 10 comes first. The value 30 is unused between favorites and tasks.
        MenusRecord impactAnalysis = _menuSeedingOperations.GetOrCreateMenu("PersonalSpace_ImpactAnalysis", null, personalSpace.EntityId, "far fa-diagram-project", 10, "PersonalSpace", "UserImpactAnalysis", "Index");
        CreateTranslation(impactAnalysis, "Analyses d'impact", "Impact analyses");
        // This icon string uses the "fa-kit" prefix instead of the "far" prefix used by its
        // siblings.
        MenusRecord favorites = _menuSeedingOperations.GetOrCreateMenu("PersonalSpace_Favorites", null, personalSpace.EntityId, "fa-kit fa-light-bookmark-heart-tr", 20, "PersonalSpace", "UserFavorites", "Index");
        CreateTranslation(favorites, "Favoris", "Favorites");
        // Each personal space entry is labelled immediately after creation, as in the Informations
        // builder.
        MenusRecord tasks = _menuSeedingOperations.GetOrCreateMenu("PersonalSpace_Tasks", null, personalSpace.EntityId, "far fa-square-check", 40, "PersonalSpace", "UserTasks", "Index");
        CreateTranslation(tasks, "Tâches", "Tasks");
        // At order 50 this is the last personal space entry, and the last menu this class creates.
        MenusRecord exports = _menuSeedingOperations.GetOrCreateMenu("PersonalSpace_Export", null, personalSpace.EntityId, "far fa-file-export", 50, "PersonalSpace", "UserExport", "Index");
        CreateTranslation(exports, "Exports", "Exports");
    }
    #endregion

    /// <summary>
    /// Priority and Category are read by the seeding base to schedule this class among other
    /// seeders. Menus reference no other seeded entity in this file except schedule technologies,
    /// which must already exist for the import entries to appear.
    /// </summary>
    public override int Priority => 5_000;

    /// <summary>
    /// Places the class in the Entities category. Together with Priority, this is what the seeding
    /// base reads to decide when this seeder runs.
    /// </summary>
    public override SeedingClassCategories Category => SeedingClassCategories.Entities;

    /// <summary>
    /// Builds the icon path stored on import menus for technologies that have a picture. Menus
    /// without a picture pass a Font Awesome class string in the same argument instead.
    /// </summary>
    private string GetTechnologyIconPath(TechnologyEnum technologyKey)
    {
        // The path is built from the platform separator, so it becomes
        // "\...\Technology_Internal\Oracle.png" on Windows and
        // "/.../Technology_Internal/Oracle.png" elsewhere. The middle segment is
        // UIPathsConsts.ValueListChoicePicturesPath. The file name is the enum member's GetName()
        // plus ".png", so renaming a TechnologyEnum member changes which image file is expected.
        return $"{Path.DirectorySeparatorChar}{UIPathsConsts.ValueListChoicePicturesPath}{Path.DirectorySeparatorChar}{"Technology_Internal"}{Path.DirectorySeparatorChar}{technologyKey.GetName()}.png";
    }
}
