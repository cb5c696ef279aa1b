/*
 * Links application features to main navigation menu entries, storing only the pairs that are not
 * yet present. InnerExecute resolves the main navigation menu type into the _typeMainMenu field
 * and then runs eight groups in a fixed order. Each group finds menus by name under a parent id,
 * finds features by name, and passes the two ids to GetOrCreateApplicationFeatureMenu. That helper
 * asks the rights-association operations whether each pair exists and saves the new ones through
 * the feature-menu repository in one batch. The administration-advanced and development groups
 * split the technical administration children between two features, so both must look up the same
 * website administration entry.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Seeding step that links application features to the main navigation menu entries they
    /// unlock. Every lookup is by name. Menus, menu types and features are fetched, not created,
    /// except for the menu type. Because of that, this step must run after the seedings that create
    /// those records. A lookup that returns null makes the following member access throw a
    /// NullReferenceException, and the run stops there.
    /// </summary>
    public class ApplicationFeatureMenuSeeding : DataSeedingBase
    {
        /// <summary>
        /// One logger is shared by every instance. Only GetOrCreateApplicationFeatureMenu writes to
        /// it: one line giving the batch size, then one line for each saved record. A call that
        /// finds every pair already present logs nothing.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Used for one thing only, the SaveList of each batch of new links. The existence check
        /// for each pair goes through _menuRightsAssociationsSeedingOperations instead, so reads
        /// and writes of the same table pass through two different dependencies.
        /// </summary>
        private readonly IApplicationFeatureMenusRecordRepository _applicationFeatureMenusRepository;
        /// <summary>
        /// Provides every menu lookup in this class, called as GetMenu with a name, a parent id
        /// (null at the top level) and the menu type id. It also creates or fetches the menu type,
        /// and supplies the child id lists that the advanced group links in bulk.
        /// </summary>
        private readonly IMenuSeedingOperations _menuSeedingOperations;
        /// <summary>
        /// Features are fetched by name alone, with no parent or menu type argument, which is why
        /// the same call shape appears in every group.
        /// </summary>
        private readonly IApplicationFeatureSeedingOperations _applicationFeatureOperations;
        /// <summary>
        /// Used only for the existence check on each feature-menu pair before a new link is queued.
        /// </summary>
        private readonly IMenuRightsAssociationsSeedingOperations _menuRightsAssociationsSeedingOperations;
        // Type
        private MenuTypesRecord _typeMainMenu;

        /// <summary>
        /// Stores the four dependencies and passes the context provider to the base class. No
        /// lookups happen here, so _typeMainMenu stays null until InnerExecute assigns it, and each
        /// private group method depends on that assignment having run first.
        /// </summary>
        public ApplicationFeatureMenuSeeding(CalreVikContextProvider contextProvider,
            IApplicationFeatureMenusRecordRepository applicationFeatureMenusRepository,
            IMenuSeedingOperations menuSeedingOperations,
            IApplicationFeatureSeedingOperations applicationFeatureOperations,
            IMenuRightsAssociationsSeedingOperations menuRightsAssociationsSeedingOperations)
            : base(contextProvider)
        {
            // Dependencies are stored as given, with no null check. A null dependency only shows
            // up at its first call during InnerExecute, possibly after earlier groups have already
            // saved links.
            _applicationFeatureMenusRepository = applicationFeatureMenusRepository;
            _menuSeedingOperations = menuSeedingOperations;
            _applicationFeatureOperations = applicationFeatureOperations;
            _menuRightsAssociationsSeedingOperations = menuRightsAssociationsSeedingOperations;
        }

        /// <summary>
        /// The menu type has to be resolved first, since every later GetMenu call reads
        /// _typeMainMenu.MenuTypeId. Links saved by earlier groups stay in place if a later group
        /// throws.
        /// </summary>
        protected override void InnerExecute()
        {
            //Types
            _typeMainMenu = _menuSeedingOperations.GetOrCreateMenuType("MainNavigation");
            //Fonctionnalités principales

            // Marketplace
            CreateMarketplace();

            // Import
            CreateImport();

            // Personal space, management, portal and documentation do not depend on one another.
            // Their position only decides how far a run gets before a missing record throws and
            // stops the rest of the sequence.
            CreatePersonalSpaceAssociations();

            // CreateAdministrationAssociations leaves out the website administration entry that
            // CreateDevelopmentAssociations links at the end. The exclusion is done by comparing
            // ids, not by call order, so swapping these two calls would produce the same set of
            // links.
            CreateAdministrationAssociations();

            // Management, portal and documentation each look up their own top-level menu again
            // instead of reusing records fetched earlier. They can therefore be moved within this
            // sequence without passing anything between calls.
            CreateManagementAssociations();

            CreatePortalAssociations();

            CreateDocumentationAssociations();

            // Runs last, but it only needs _typeMainMenu. Every menu and feature it uses is
            // fetched again inside it.
            CreateDevelopmentAssociations();
        }

        /// <summary>
        /// The smallest case of the pattern repeated in every group: look up a menu, look up a
        /// feature, then link their ids. Here the menu is top-level and has a single access
        /// feature.
        /// </summary>
        private void CreateMarketplace()
        {
            // Passes null as the parent, like every top-level lookup in this class. Only the menu
            // type id narrows the search.
            var marketplaceMenu = _menuSeedingOperations.GetMenu("DataMarketplace", null, _typeMainMenu.MenuTypeId);
            var marketplaceFeature = _applicationFeatureOperations.GetApplicationFeature("FunctionalityAccess_DataMarketplace");
            // The var declarations above still infer MenusRecord and ApplicationFeaturesRecord
            // from the operation calls, the same types the other groups spell out.
            GetOrCreateApplicationFeatureMenu(marketplaceFeature.ApplicationFeatureId, marketplaceMenu.MenuId);
        }

        /// <summary>
        /// Writes the links for the whole Import tree. That is one connection list entry, five
        /// manual CSV entries, four automatic CSV entries, seventeen database connectors, thirteen
        /// ETL connectors and ten visualisation or reporting entries, fifty links in all. Each link
        /// is saved as soon as its pair is resolved, so a name that cannot be found part way
        /// through leaves the links above it in this method saved.
        /// </summary>
        private void CreateImport()
        {
            //Menus
            //Various sources import
            MenusRecord importMenu = _menuSeedingOperations.GetMenu("Import", null, _typeMainMenu.MenuTypeId); //Menu d'import
            // Sub-families of Import are looked up under importMenu.EntityId, while deeper levels
            // use MenuId of their parent.
            MenusRecord importCsvMenu = _menuSeedingOperations.GetMenu("Import_CSV", importMenu.EntityId, _typeMainMenu.MenuTypeId); //Famille Csv import
            // All six sub-families are fetched before the first link of this method is written. If
            // any one of them cannot be found, the method stops with no Import link saved, even
            // for sub-families that did resolve.
            MenusRecord importConnectionsMenu = _menuSeedingOperations.GetMenu("Import_Connection", importMenu.EntityId, _typeMainMenu.MenuTypeId); //Famille connections importation
            MenusRecord importCsvAutomaticMenu = _menuSeedingOperations.GetMenu("Import_CSV_Automatic", importMenu.EntityId, _typeMainMenu.MenuTypeId); //Famille automatic csv import
            MenusRecord importEtlMenu = _menuSeedingOperations.GetMenu("Import_ETL", importMenu.EntityId, _typeMainMenu.MenuTypeId); //Famille automatic etl import
            MenusRecord importDatabaseMenu = _menuSeedingOperations.GetMenu("Import_BDD", importMenu.EntityId, _typeMainMenu.MenuTypeId); //Famille automatic db import
            // This sub-family is the parent of both the visualisation entries and the reporting
            // entry at the end of this method.
            MenusRecord importDataVisualizationMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization", importMenu.EntityId, _typeMainMenu.MenuTypeId);
            // Connection
            MenusRecord importConnectionListMenu = _menuSeedingOperations.GetMenu("Import_ConnectionList", importConnectionsMenu.MenuId, _typeMainMenu.MenuTypeId); //Liste des connections
            // Feature and menu names do not share a common pattern here, so the pairing between
            // them exists only as these two literals written side by side.
            ApplicationFeaturesRecord importConnectionFeature = _applicationFeatureOperations.GetApplicationFeature("Connection_List"); //Import - > Liste des connections
            // The first write of the Import group. It runs only after the six sub-family lookups
            // and this pair's lookups have all returned records.
            GetOrCreateApplicationFeatureMenu(importConnectionFeature.ApplicationFeatureId, importConnectionListMenu.MenuId);

            //Csv
            MenusRecord importManualCsvMetaMenu = _menuSeedingOperations.GetMenu("Import_CSV_CSVMetadata", importCsvMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Famille csv metadata
            ApplicationFeaturesRecord importCsvMetaFeature = _applicationFeatureOperations.GetApplicationFeature("Csv_Metadata"); //Import - > Csv Metadata
            GetOrCreateApplicationFeatureMenu(importCsvMetaFeature.ApplicationFeatureId, importManualCsvMetaMenu.MenuId);

            MenusRecord importManualCsvAssociationMenu = _menuSeedingOperations.GetMenu("Import_CSV_CSVAssociations", importCsvMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Famille csv association
            ApplicationFeaturesRecord importCsvAssociationFeature = _applicationFeatureOperations.GetApplicationFeature("Csv_Association"); //Import - > Csv Association
            GetOrCreateApplicationFeatureMenu(importCsvAssociationFeature.ApplicationFeatureId, importManualCsvAssociationMenu.MenuId);
            MenusRecord importCsvDataQuality = _menuSeedingOperations.GetMenu("Import_CSV_CSVDataQuality", importCsvMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importCsvDataQualityFeature = _applicationFeatureOperations.GetApplicationFeature("Csv_DataQuality");
            GetOrCreateApplicationFeatureMenu(importCsvDataQualityFeature.ApplicationFeatureId, importCsvDataQuality.MenuId);

            // The menu name repeats the family prefix (Import_CSV_CSV...), while the results entry
            // below uses Import_CSVResults without it. The code does no normalising, so each
            // literal must match the stored name as written.
            MenusRecord importManualCsvMetadataTranslationsMenu =
                _menuSeedingOperations.GetMenu("Import_CSV_CSVMetadataTranslations", importCsvMenu.MenuId, _typeMainMenu.MenuTypeId); //Translations
            ApplicationFeaturesRecord importCsvMetadataTranslationsFeature =
                _applicationFeatureOperations.GetApplicationFeature("Csv_MetadataTranslations");
            GetOrCreateApplicationFeatureMenu(importCsvMetadataTranslationsFeature.ApplicationFeatureId, importManualCsvMetadataTranslationsMenu.MenuId);

            // Here the feature and the menu use the same name string, unlike most pairs in this
            // method.
            MenusRecord importCsvResultsMenu = _menuSeedingOperations.GetMenu("Import_CSVResults", importCsvMenu.MenuId, _typeMainMenu.MenuTypeId);  //Csv Results
            ApplicationFeaturesRecord importCsvResultsFeature = _applicationFeatureOperations.GetApplicationFeature("Import_CSVResults"); //Import - > Csv Results
            GetOrCreateApplicationFeatureMenu(importCsvResultsFeature.ApplicationFeatureId, importCsvResultsMenu.MenuId);

            //Csv Automatic
            MenusRecord importCsvMetaAutomaticMenu = _menuSeedingOperations.GetMenu("Import_CSVMetadataAutomatic", importCsvAutomaticMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Famille csv metadata
            // Automatic CSV entries hang under importCsvAutomaticMenu and use the features ending
            // in _Automatic. Each automatic entry is therefore tied to a feature that is distinct
            // from its manual counterpart above.
            ApplicationFeaturesRecord importCsvMetaAutomaticFeature = _applicationFeatureOperations.GetApplicationFeature("Csv_Metadata_Automatic"); //Import - > Csv Metadata
            GetOrCreateApplicationFeatureMenu(importCsvMetaAutomaticFeature.ApplicationFeatureId, importCsvMetaAutomaticMenu.MenuId);

            MenusRecord importCsvAssociationAutomaticMenu = _menuSeedingOperations.GetMenu("Import_CSVAssociationsAutomatic", importCsvAutomaticMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Famille csv association
            ApplicationFeaturesRecord importCsvAssociationAutomaticFeature = _applicationFeatureOperations.GetApplicationFeature("Csv_Association_Automatic"); //Import - > Csv Association
            GetOrCreateApplicationFeatureMenu(importCsvAssociationAutomaticFeature.ApplicationFeatureId, importCsvAssociationAutomaticMenu.MenuId);

            MenusRecord importCsvDataQualityAutomaticMenu = _menuSeedingOperations.GetMenu("Import_CSVDataQualityAutomatic", importCsvAutomaticMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Famille csv dataquality
            ApplicationFeaturesRecord importCsvDataQualityAutomaticFeature = _applicationFeatureOperations.GetApplicationFeature("Csv_DataQuality_Automatic"); //Import - > Csv DataQuality
            GetOrCreateApplicationFeatureMenu(importCsvDataQualityAutomaticFeature.ApplicationFeatureId, importCsvDataQualityAutomaticMenu.MenuId);

            // This menu name keeps the Import_CSV_CSV form, while the three automatic names above
            // use Import_CSV...Automatic without the repeat. Both forms are matched as written.
            MenusRecord importCsvMetadataTranslationsAutomaticMenu = _menuSeedingOperations.GetMenu("Import_CSV_CSVMetadataTranslationsAutomatic", importCsvAutomaticMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Famille csv translation
            ApplicationFeaturesRecord importCsvMetadataTranslationsAutomaticFeature = _applicationFeatureOperations.GetApplicationFeature("Csv_MetadataTranslations_Automatic"); //Import - > Csv Translation
            GetOrCreateApplicationFeatureMenu(importCsvMetadataTranslationsAutomaticFeature.ApplicationFeatureId, importCsvMetadataTranslationsAutomaticMenu.MenuId);


            //Database
            MenusRecord importDbOracleMenu = _menuSeedingOperations.GetMenu("Import_BDD_Oracle", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            // There are seventeen database connectors. Each is a menu under
            // importDatabaseMenu.MenuId paired with the connector feature of the same name. The
            // menu prefixes mix Import_BDD_ and Import_Bdd_, and since nothing here changes case,
            // each literal must stay exactly as stored.
            ApplicationFeaturesRecord importDbOracleFeature = _applicationFeatureOperations.GetApplicationFeature("Oracle");
            // Within this block each connector is written before the next one is looked up. If one
            // connector's menu or feature cannot be found, the connectors above it stay linked and
            // those below it are not reached.
            GetOrCreateApplicationFeatureMenu(importDbOracleFeature.ApplicationFeatureId, importDbOracleMenu.MenuId);
            MenusRecord importDbDb2Menu = _menuSeedingOperations.GetMenu("Import_Bdd_DbTwo", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbDb2Feature = _applicationFeatureOperations.GetApplicationFeature("DB2");
            GetOrCreateApplicationFeatureMenu(importDbDb2Feature.ApplicationFeatureId, importDbDb2Menu.MenuId);
            MenusRecord importDbHiveMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Hive", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbHiveFeature = _applicationFeatureOperations.GetApplicationFeature("Hive");
            GetOrCreateApplicationFeatureMenu(importDbHiveFeature.ApplicationFeatureId, importDbHiveMenu.MenuId);
            MenusRecord importDbMongoDbMenu = _menuSeedingOperations.GetMenu("Import_Bdd_MongoDB", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbMongoDbFeature = _applicationFeatureOperations.GetApplicationFeature("MongoDB");
            GetOrCreateApplicationFeatureMenu(importDbMongoDbFeature.ApplicationFeatureId, importDbMongoDbMenu.MenuId);
            MenusRecord ImportDbSnowflakeMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Snowflake", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbSnowflakeFeature = _applicationFeatureOperations.GetApplicationFeature("Snowflake");
            GetOrCreateApplicationFeatureMenu(importDbSnowflakeFeature.ApplicationFeatureId, ImportDbSnowflakeMenu.MenuId);
            MenusRecord importDbDataLakeGen2Menu = _menuSeedingOperations.GetMenu("Import_BDD_DataLakeGen2", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbDataLakeGen2Feature = _applicationFeatureOperations.GetApplicationFeature("DataLakeGen2");
            GetOrCreateApplicationFeatureMenu(importDbDataLakeGen2Feature.ApplicationFeatureId, importDbDataLakeGen2Menu.MenuId);
            MenusRecord importDbDedicatedSqlPoolMenu = _menuSeedingOperations.GetMenu("Import_BDD_DedicatedSqlPool", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbDedicatedSqlPoolFeature = _applicationFeatureOperations.GetApplicationFeature("DedicatedSqlPool");
            GetOrCreateApplicationFeatureMenu(importDbDedicatedSqlPoolFeature.ApplicationFeatureId, importDbDedicatedSqlPoolMenu.MenuId);
            MenusRecord importDbBigQueryMenu = _menuSeedingOperations.GetMenu("Import_Bdd_BigQuery", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbBigQueryFeature = _applicationFeatureOperations.GetApplicationFeature("BigQuery");
            GetOrCreateApplicationFeatureMenu(importDbBigQueryFeature.ApplicationFeatureId, importDbBigQueryMenu.MenuId);
            MenusRecord importDbStarburstMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Starburst", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbStarburstFeature = _applicationFeatureOperations.GetApplicationFeature("Starburst");
            GetOrCreateApplicationFeatureMenu(importDbStarburstFeature.ApplicationFeatureId, importDbStarburstMenu.MenuId);
            MenusRecord importDbSapHanaMenu = _menuSeedingOperations.GetMenu("Import_Bdd_SapHana", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbSapHanaFeature = _applicationFeatureOperations.GetApplicationFeature("SapHana");
            GetOrCreateApplicationFeatureMenu(importDbSapHanaFeature.ApplicationFeatureId, importDbSapHanaMenu.MenuId);
            MenusRecord importDbMariaDbMenu = _menuSeedingOperations.GetMenu("Import_Bdd_MariaDB", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbMariaDbFeature = _applicationFeatureOperations.GetApplicationFeature("MariaDB");
            GetOrCreateApplicationFeatureMenu(importDbMariaDbFeature.ApplicationFeatureId, importDbMariaDbMenu.MenuId);
            MenusRecord importDbMySqlMenu = _menuSeedingOperations.GetMenu("Import_Bdd_MySql", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbMySqlFeature = _applicationFeatureOperations.GetApplicationFeature("MySql");
            GetOrCreateApplicationFeatureMenu(importDbMySqlFeature.ApplicationFeatureId, importDbMySqlMenu.MenuId);
            MenusRecord importDbSqlServerMenu = _menuSeedingOperations.GetMenu("Import_BDD_SqlServer", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbSqlServerFeature = _applicationFeatureOperations.GetApplicationFeature("SqlServer");
            GetOrCreateApplicationFeatureMenu(importDbSqlServerFeature.ApplicationFeatureId, importDbSqlServerMenu.MenuId);
            MenusRecord importDbSybaseIQMenu = _menuSeedingOperations.GetMenu("Import_Bdd_SybaseIQ", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbSybaseIQFeature = _applicationFeatureOperations.GetApplicationFeature("SybaseIQ");
            GetOrCreateApplicationFeatureMenu(importDbSybaseIQFeature.ApplicationFeatureId, importDbSybaseIQMenu.MenuId);
            MenusRecord importDbTeradataMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Teradata", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbTeradataFeature = _applicationFeatureOperations.GetApplicationFeature("Teradata");
            GetOrCreateApplicationFeatureMenu(importDbTeradataFeature.ApplicationFeatureId, importDbTeradataMenu.MenuId);
            MenusRecord importDbVectorwiseMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Vectorwise", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbVectorwiseFeature = _applicationFeatureOperations.GetApplicationFeature("Vectorwise");
            GetOrCreateApplicationFeatureMenu(importDbVectorwiseFeature.ApplicationFeatureId, importDbVectorwiseMenu.MenuId);
            MenusRecord importDbPostgreSQLMenu = _menuSeedingOperations.GetMenu("Import_Bdd_PostgreSQL", importDatabaseMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDbPostgreSQLFeature = _applicationFeatureOperations.GetApplicationFeature("PostgreSQL");
            GetOrCreateApplicationFeatureMenu(importDbPostgreSQLFeature.ApplicationFeatureId, importDbPostgreSQLMenu.MenuId);

            // ETL
            MenusRecord importEtlGenioMenu = _menuSeedingOperations.GetMenu("Import_ETL_Genio", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            // There are thirteen ETL connectors under importEtlMenu.MenuId, written in the same
            // menu, feature, link order as the database block. The menu prefixes again mix
            // Import_ETL_ and Import_Etl_.
            ApplicationFeaturesRecord importEtlGenioFeature = _applicationFeatureOperations.GetApplicationFeature("Genio");
            GetOrCreateApplicationFeatureMenu(importEtlGenioFeature.ApplicationFeatureId, importEtlGenioMenu.MenuId);
            MenusRecord importEtlDataStageMenu = _menuSeedingOperations.GetMenu("Import_ETL_DataStage", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlDataStageFeature = _applicationFeatureOperations.GetApplicationFeature("Datastage");
            GetOrCreateApplicationFeatureMenu(importEtlDataStageFeature.ApplicationFeatureId, importEtlDataStageMenu.MenuId);
            MenusRecord importEtlDbtMenu = _menuSeedingOperations.GetMenu("Import_Etl_Dbt", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlDbtFeature = _applicationFeatureOperations.GetApplicationFeature("DBT");
            GetOrCreateApplicationFeatureMenu(importEtlDbtFeature.ApplicationFeatureId, importEtlDbtMenu.MenuId);
            MenusRecord importEtlFlowTableMenu = _menuSeedingOperations.GetMenu("Import_Etl_FlowTable", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlFlowTableFeature = _applicationFeatureOperations.GetApplicationFeature("FlowTable");
            GetOrCreateApplicationFeatureMenu(importEtlFlowTableFeature.ApplicationFeatureId, importEtlFlowTableMenu.MenuId);
            MenusRecord importEtlDatabricksMenu = _menuSeedingOperations.GetMenu("Import_Etl_Databricks", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlDatabricksFeature = _applicationFeatureOperations.GetApplicationFeature("Databricks");
            GetOrCreateApplicationFeatureMenu(importEtlDatabricksFeature.ApplicationFeatureId, importEtlDatabricksMenu.MenuId);
            MenusRecord importEtlStambiaMenu = _menuSeedingOperations.GetMenu("Import_Etl_Stambia", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlStambiaFeature = _applicationFeatureOperations.GetApplicationFeature("Stambia");
            GetOrCreateApplicationFeatureMenu(importEtlStambiaFeature.ApplicationFeatureId, importEtlStambiaMenu.MenuId);
            MenusRecord importEtlTalendMenu = _menuSeedingOperations.GetMenu("Import_Etl_Talend", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlTalendFeature = _applicationFeatureOperations.GetApplicationFeature("Talend");
            GetOrCreateApplicationFeatureMenu(importEtlTalendFeature.ApplicationFeatureId, importEtlTalendMenu.MenuId);
            MenusRecord importEtlOdiMenu = _menuSeedingOperations.GetMenu("Import_Etl_ODI", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlOdiFeature = _applicationFeatureOperations.GetApplicationFeature("ODI");
            GetOrCreateApplicationFeatureMenu(importEtlOdiFeature.ApplicationFeatureId, importEtlOdiMenu.MenuId);
            MenusRecord importEtlInformaticaMenu = _menuSeedingOperations.GetMenu("Import_Etl_Informatica", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlInformaticaFeature = _applicationFeatureOperations.GetApplicationFeature("Informatica");
            GetOrCreateApplicationFeatureMenu(importEtlInformaticaFeature.ApplicationFeatureId, importEtlInformaticaMenu.MenuId);
            MenusRecord importEtlPlSqlMenu = _menuSeedingOperations.GetMenu("Import_Etl_PlSql", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlPlSqlFeature = _applicationFeatureOperations.GetApplicationFeature("PLSQL");
            GetOrCreateApplicationFeatureMenu(importEtlPlSqlFeature.ApplicationFeatureId, importEtlPlSqlMenu.MenuId);
            MenusRecord importEtlSqlServerIntegrationServicesMenu = _menuSeedingOperations.GetMenu("Import_Etl_SSIS", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlSqlServerIntegrationServicesFeature = _applicationFeatureOperations.GetApplicationFeature("SSIS");
            GetOrCreateApplicationFeatureMenu(importEtlSqlServerIntegrationServicesFeature.ApplicationFeatureId, importEtlSqlServerIntegrationServicesMenu.MenuId);
            MenusRecord importEtlTransacSqlMenu = _menuSeedingOperations.GetMenu("Import_Etl_Transacsql", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlTransacSqlFeature = _applicationFeatureOperations.GetApplicationFeature("TransacSql");
            GetOrCreateApplicationFeatureMenu(importEtlTransacSqlFeature.ApplicationFeatureId, importEtlTransacSqlMenu.MenuId);
            MenusRecord importEtlSapDataServicesMenu = _menuSeedingOperations.GetMenu("Import_Etl_SAPDS", importEtlMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importEtlSapDataServicesFeature = _applicationFeatureOperations.GetApplicationFeature("SAPDS");
            GetOrCreateApplicationFeatureMenu(importEtlSapDataServicesFeature.ApplicationFeatureId, importEtlSapDataServicesMenu.MenuId);

            // Data Visualization
            CreateStrategyImport(importDataVisualizationMenu);
            // The first visualisation link is written by CreateStrategyImport just above. The
            // entries below follow inline, all under importDataVisualizationMenu.MenuId, so the
            // sub-family record must have resolved before any of them run.
            MenusRecord importDataVisualizationQlikSenseMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_QlikSense", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationQlikSenseFeature = _applicationFeatureOperations.GetApplicationFeature("QlikSense");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationQlikSenseFeature.ApplicationFeatureId, importDataVisualizationQlikSenseMenu.MenuId);
            MenusRecord importDataVisualizationQlikViewMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_Qlikview", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationQlikViewFeature = _applicationFeatureOperations.GetApplicationFeature("Qlikview");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationQlikViewFeature.ApplicationFeatureId, importDataVisualizationQlikViewMenu.MenuId);
            MenusRecord importDataVisualizationReportingServicesMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SSRS", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationReportingServicesFeature = _applicationFeatureOperations.GetApplicationFeature("SSRS");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationReportingServicesFeature.ApplicationFeatureId, importDataVisualizationReportingServicesMenu.MenuId);
            MenusRecord importDataVisualizationSapBiDocumentMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SAP_BI_Document", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationSapBiDocumentFeature = _applicationFeatureOperations.GetApplicationFeature("SAPBIDocument");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationSapBiDocumentFeature.ApplicationFeatureId, importDataVisualizationSapBiDocumentMenu.MenuId);
            MenusRecord importDataVisualizationSapBiUniversMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SAP_BI_Univers", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationSapBiUniversFeature = _applicationFeatureOperations.GetApplicationFeature("SAPBIUnivers");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationSapBiUniversFeature.ApplicationFeatureId, importDataVisualizationSapBiUniversMenu.MenuId);
            MenusRecord importDataVisualizationSapBiIdtMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SAP_BI_Idt", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationSapBiIdtFeature = _applicationFeatureOperations.GetApplicationFeature("SAPBIIdt");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationSapBiIdtFeature.ApplicationFeatureId, importDataVisualizationSapBiIdtMenu.MenuId);
            MenusRecord importDataVisualizationTableauMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_Tableau", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationTableauFeature = _applicationFeatureOperations.GetApplicationFeature("Tableau");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationTableauFeature.ApplicationFeatureId, importDataVisualizationTableauMenu.MenuId);
            MenusRecord importDataVisualizationPowerBiMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_PowerBi", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationPowerBiFeature = _applicationFeatureOperations.GetApplicationFeature("PowerBi");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationPowerBiFeature.ApplicationFeatureId, importDataVisualizationPowerBiMenu.MenuId);

            // Reporting
            MenusRecord importReportingCognosMenu = _menuSeedingOperations.GetMenu("Import_Reporting_Cognos", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            // The reporting entry is looked up under the visualisation sub-family, not under a
            // reporting menu of its own. No separate reporting parent is fetched anywhere in this
            // method.
            ApplicationFeaturesRecord importReportingCognosFeature = _applicationFeatureOperations.GetApplicationFeature("Cognos");
            GetOrCreateApplicationFeatureMenu(importReportingCognosFeature.ApplicationFeatureId, importReportingCognosMenu.MenuId);
        }

        /// <summary>
        /// Takes the visualisation sub-family the caller already resolved, so the parent is not
        /// looked up again. The argument must be non-null, because its MenuId is read on the first
        /// line.
        /// </summary>
        private void CreateStrategyImport(MenusRecord importDataVisualizationMenu)
        {
            MenusRecord importDataVisualizationStrategyMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_Strategy", importDataVisualizationMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord importDataVisualizationStrategyFeature = _applicationFeatureOperations.GetApplicationFeature("Strategy");
            GetOrCreateApplicationFeatureMenu(importDataVisualizationStrategyFeature.ApplicationFeatureId, importDataVisualizationStrategyMenu.MenuId);
        }

        /// <summary>
        /// Links documentation viewing to its entry under the Documentation menu. The menu name is
        /// matched exactly as written.
        /// </summary>
        private void CreateDocumentationAssociations()
        {
            // Both menus and the feature are fetched before the single write on the last line. A
            // failed lookup therefore stops the method with nothing saved, whichever of the three
            // it is.
            MenusRecord documentationMenu = _menuSeedingOperations.GetMenu("Documentation", null, _typeMainMenu.MenuTypeId); //Menu documentation
            ApplicationFeaturesRecord documentationVisualizationFeature = _applicationFeatureOperations.GetApplicationFeature("Documentation_Visualization"); //Documentation - > Documentation
            // The name is looked up as spelled, so it must match the stored menu name character
            // for character.
            MenusRecord documentationVisualizationMenu = _menuSeedingOperations.GetMenu("Documentation_Visualizaation", documentationMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Visualisation de la documentation
            GetOrCreateApplicationFeatureMenu(documentationVisualizationFeature.ApplicationFeatureId, documentationVisualizationMenu.MenuId);
        }

        /// <summary>
        /// Links the personal tasks feature to the Tasks entry under the personal space menu.
        /// </summary>
        private void CreatePersonalSpaceAssociations()
        {
            // Espace Personel
            MenusRecord personalSpaceMenu = _menuSeedingOperations.GetMenu("PersonalSpace", null, _typeMainMenu.MenuTypeId);
            // Personal tasks are linked to FunctionalityAccess_ReadMetadataTasks. The organisation
            // tasks menu in CreateManagementAssociations gets Management_Tasks instead, so the two
            // task menus are granted by different features.
            ApplicationFeaturesRecord tasksFeature = _applicationFeatureOperations.GetApplicationFeature("FunctionalityAccess_ReadMetadataTasks"); //Espace personnel - > Tâches
            MenusRecord tasksMenu = _menuSeedingOperations.GetMenu("PersonalSpace_Tasks", personalSpaceMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Espace personnel - > Tâches
            GetOrCreateApplicationFeatureMenu(tasksFeature.ApplicationFeatureId, tasksMenu.MenuId);
        }

        /// <summary>
        /// Links each organisation feature to its own Organisation sub-menu. All lookups happen
        /// before any link is written, so a missing record stops the method before anything is
        /// saved.
        /// </summary>
        private void CreateManagementAssociations()
        {
            // Features
            //  Organisation features
            ApplicationFeaturesRecord usersCommentsFeature = _applicationFeatureOperations.GetApplicationFeature("Management_UserCommentsManagement"); //Organisation - > Commentaires utilisateurs
            ApplicationFeaturesRecord workFlowFeature = _applicationFeatureOperations.GetApplicationFeature("Management_WorkflowManagement"); //Organisation - > Workflow
            ApplicationFeaturesRecord dataQualityFeature = _applicationFeatureOperations.GetApplicationFeature("Management_DataQualityManagement"); //Organisation - > Qualité des données
            ApplicationFeaturesRecord impactAnalysisFeature = _applicationFeatureOperations.GetApplicationFeature("Management_ImpactAnalysisManagement"); //Organisation - > Analyses d'impact
            ApplicationFeaturesRecord taskManagementFeature = _applicationFeatureOperations.GetApplicationFeature("Management_Tasks"); //Organisation - > Tâches
            ApplicationFeaturesRecord recyclebinFeature = _applicationFeatureOperations.GetApplicationFeature("Management_RecycleBin"); //Organisation - > Corbeille

            // Menus
            //  Organisation menus
            MenusRecord organizationMenu = _menuSeedingOperations.GetMenu("Organization", null, _typeMainMenu.MenuTypeId); //Menu Organisation
            // Six children of the Organisation menu, listed in the same order as the six features
            // above. The links below pair them by position in the code, not by any lookup that
            // relates a feature to its menu.
            MenusRecord organizationUserCommentsMenu = _menuSeedingOperations.GetMenu("Organization_UserComments", organizationMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Organisation - > Commentaires utilisateurs
            MenusRecord organizationWorkflowMenu = _menuSeedingOperations.GetMenu("Organization_Workflow", organizationMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Organisation - > Workflow
            MenusRecord organizationDataQualityMenu = _menuSeedingOperations.GetMenu("Organization_DataQuality", organizationMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Organisation - > Qualité des données
            MenusRecord organizationImpactAnalysisMenu = _menuSeedingOperations.GetMenu("Organization_ImpactAnalysis", organizationMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Organisation - > Analyses d'impact
            MenusRecord organizationTasksMenu = _menuSeedingOperations.GetMenu("Organization_Tasks", organizationMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Organisation - > Tâches
            MenusRecord organizationRecycleBinMenu = _menuSeedingOperations.GetMenu("Organization_RecycleBin", organizationMenu.MenuId, _typeMainMenu.MenuTypeId); //Menu Organisation - > Corbeille


            // Six separate calls, each checked and saved on its own. If one call throws inside
            // SaveList, the links written by the calls before it remain.
            GetOrCreateApplicationFeatureMenu(usersCommentsFeature.ApplicationFeatureId, organizationUserCommentsMenu.MenuId);
            GetOrCreateApplicationFeatureMenu(workFlowFeature.ApplicationFeatureId, organizationWorkflowMenu.MenuId);
            GetOrCreateApplicationFeatureMenu(dataQualityFeature.ApplicationFeatureId, organizationDataQualityMenu.MenuId);
            GetOrCreateApplicationFeatureMenu(impactAnalysisFeature.ApplicationFeatureId, organizationImpactAnalysisMenu.MenuId);
            GetOrCreateApplicationFeatureMenu(taskManagementFeature.ApplicationFeatureId, organizationTasksMenu.MenuId);
            GetOrCreateApplicationFeatureMenu(recyclebinFeature.ApplicationFeatureId, organizationRecycleBinMenu.MenuId);
        }

        /// <summary>
        /// Links portal customisation and portal access. The Administration menu is looked up again
        /// here rather than passed in from elsewhere.
        /// </summary>
        private void CreatePortalAssociations()
        {
            // Features
            //  Portail features
            MenusRecord administrationMenu = _menuSeedingOperations.GetMenu("Administration", null, _typeMainMenu.MenuTypeId); //Menu Administration
            // Sub-menus here are looked up with the parent's EntityId, whereas the equivalent call
            // in CreateAdministrationAssociations uses MenuId. Whatever key GetMenu expects for
            // the parent must match for both calls to find the same Customization menu.
            MenusRecord administrationCustomizationMenu = _menuSeedingOperations.GetMenu("Administration_Customization", administrationMenu.EntityId, _typeMainMenu.MenuTypeId); //Menu Personnalisation
            // The portal customisation feature is linked here, not in
            // CreateAdministrationCustomizationAssociation. The Customization menu is therefore
            // resolved in two places, and its grandchild below is also looked up by EntityId.
            ApplicationFeaturesRecord portailParametersFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_Portal"); //Portail - > Paramétrage du portail
            MenusRecord portailParametersMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Portal", administrationCustomizationMenu.EntityId, _typeMainMenu.MenuTypeId); //Menu Portail - > Paramétrage du portail
            GetOrCreateApplicationFeatureMenu(portailParametersFeature.ApplicationFeatureId, portailParametersMenu.MenuId);

            //Portal
            ApplicationFeaturesRecord portailAccessFeature = _applicationFeatureOperations.GetApplicationFeature("FunctionalityAccess_Portal"); //Portail - > Navigation
            // Portal is a top-level menu, fetched with a null parent, even though its access
            // feature is handled in the same group as the administration portal setting above.
            MenusRecord portailMenu = _menuSeedingOperations.GetMenu("Portal", null, _typeMainMenu.MenuTypeId); //Menu portail
            GetOrCreateApplicationFeatureMenu(portailAccessFeature.ApplicationFeatureId, portailMenu.MenuId);
        }

        /// <summary>
        /// Resolves the administration sub-menus and the technical menu once, then hands each one
        /// to its own group.
        /// </summary>
        private void CreateAdministrationAssociations()
        {
            // Menus
            MenusRecord administrationMenu = _menuSeedingOperations.GetMenu("Administration", null, _typeMainMenu.MenuTypeId); //Menu Administration
            // The five administration sub-menus and the technical menu are all fetched before any
            // group runs. If any of them cannot be found, the whole administration block stops
            // with nothing written.
            MenusRecord administrationSecurityMenu = _menuSeedingOperations.GetMenu("Administration_Security", administrationMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Menu administration securité
            MenusRecord administrationSettingMenu = _menuSeedingOperations.GetMenu("Administration_Settings", administrationMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Menu administration paramètres
            MenusRecord administrationCustomizationMenu = _menuSeedingOperations.GetMenu("Administration_Customization", administrationMenu.MenuId, _typeMainMenu.MenuTypeId); //Sous Menu administration customization
            MenusRecord administrationInformationMenu = _menuSeedingOperations.GetMenu("Administration_Informations", administrationMenu.MenuId, _typeMainMenu.MenuTypeId);//Sous Menu administration informations
            MenusRecord administrationStatisticMenu = _menuSeedingOperations.GetMenu("Administration_Statistic", administrationMenu.MenuId, _typeMainMenu.MenuTypeId);//Sous Menu administration statistics
            MenusRecord technicalMenu = _menuSeedingOperations.GetMenu("Technical", null, _typeMainMenu.MenuTypeId);//Sous Menu Avancé

            // This order follows no dependency. Each group needs only the record it is given plus
            // _typeMainMenu, so the six calls could run in any order with the same result.
            CreateAdministrationSecurityAssociation(administrationSecurityMenu);
            CreateAdministrationCustomizationAssociation(administrationCustomizationMenu);
            CreateAdministrationSettingsAssociation(administrationSettingMenu);
            // The technical menu is a top-level menu, not a child of Administration.
            CreateAdministrationAdvancedAssociations(technicalMenu);
            CreateAdministrationInformationAssociation(administrationInformationMenu);
            CreateAdministrationStatisticAssociation(administrationStatisticMenu);
        }

        /// <summary>
        /// One feature per settings sub-menu, paired by name.
        /// </summary>
        private void CreateAdministrationSettingsAssociation(MenusRecord administrationSettingMenu)
        {
            // Settings

            MenusRecord administrationSettingsMailServerMenu = _menuSeedingOperations.GetMenu("Administration_Settings_MailServer", administrationSettingMenu.MenuId, _typeMainMenu.MenuTypeId); //Paramétrage du serveur mail
            // Seven settings pairs in this method. Each menu is Administration_Settings_X under
            // administrationSettingMenu.MenuId, paired with the feature Settings_X for the same X.
            ApplicationFeaturesRecord administrationSettingsMailServerFeature = _applicationFeatureOperations.GetApplicationFeature("Settings_MailServer"); //Paramétrage- > serveur mail
            GetOrCreateApplicationFeatureMenu(administrationSettingsMailServerFeature.ApplicationFeatureId, administrationSettingsMailServerMenu.MenuId);

            MenusRecord administrationSettingsPortalMenu = _menuSeedingOperations.GetMenu("Administration_Settings_Portal", administrationSettingMenu.MenuId, _typeMainMenu.MenuTypeId); //Paramétrage portail général
            ApplicationFeaturesRecord administrationSettingsPortalFeature = _applicationFeatureOperations.GetApplicationFeature("Settings_Portal"); //Paramétrage - > portail
            GetOrCreateApplicationFeatureMenu(administrationSettingsPortalFeature.ApplicationFeatureId, administrationSettingsPortalMenu.MenuId);

            MenusRecord administrationSettingsLicenceMenu = _menuSeedingOperations.GetMenu("Administration_Settings_Licence", administrationSettingMenu.MenuId, _typeMainMenu.MenuTypeId); //Paramétrage licence
            ApplicationFeaturesRecord administrationSettingsLicenceFeature = _applicationFeatureOperations.GetApplicationFeature("Settings_Licence"); //Paramétrage - > Licence
            GetOrCreateApplicationFeatureMenu(administrationSettingsLicenceFeature.ApplicationFeatureId, administrationSettingsLicenceMenu.MenuId);

            MenusRecord administrationSettingsNotificationsMenu = _menuSeedingOperations.GetMenu("Administration_Settings_Notifications", administrationSettingMenu.MenuId, _typeMainMenu.MenuTypeId); //Paramétrage des notifications
            ApplicationFeaturesRecord administrationSettingsNotificationsFeature = _applicationFeatureOperations.GetApplicationFeature("Settings_Notifications"); //Paramétrage- > notifications
            GetOrCreateApplicationFeatureMenu(administrationSettingsNotificationsFeature.ApplicationFeatureId, administrationSettingsNotificationsMenu.MenuId);

            MenusRecord administrationSettingsScheduleAgentsMenu = _menuSeedingOperations.GetMenu("Administration_Settings_ScheduleAgents", administrationSettingMenu.MenuId, _typeMainMenu.MenuTypeId); //Paramétrage des tâches planifiées
            ApplicationFeaturesRecord administrationSettingsScheduleAgentsFeature = _applicationFeatureOperations.GetApplicationFeature("Settings_ScheduleAgents"); //Paramétrage- > Tâches planifiées
            GetOrCreateApplicationFeatureMenu(administrationSettingsScheduleAgentsFeature.ApplicationFeatureId, administrationSettingsScheduleAgentsMenu.MenuId);

            MenusRecord administrationSettingsSsoAuthenticationMenu = _menuSeedingOperations.GetMenu("Administration_Settings_SsoAuthentication", administrationSettingMenu.MenuId, _typeMainMenu.MenuTypeId); //Paramétrage de l'authentification SSO
            ApplicationFeaturesRecord administrationSettingsSsoAuthenticationFeature = _applicationFeatureOperations.GetApplicationFeature("Settings_SsoAuthentication"); //Paramétrage- > Authentification SSO
            GetOrCreateApplicationFeatureMenu(administrationSettingsSsoAuthenticationFeature.ApplicationFeatureId, administrationSettingsSsoAuthenticationMenu.MenuId);

            MenusRecord administrationSettingsBrowserExtensionMenu = _menuSeedingOperations.GetMenu("Administration_Settings_BrowserExtension", administrationSettingMenu.MenuId, _typeMainMenu.MenuTypeId); //Paramétrage de l'extension navigateur
            ApplicationFeaturesRecord administrationSettingsBrowserExtensionFeature = _applicationFeatureOperations.GetApplicationFeature("Settings_BrowserExtension"); //Paramétrage- > extension navigateur
            GetOrCreateApplicationFeatureMenu(administrationSettingsBrowserExtensionFeature.ApplicationFeatureId, administrationSettingsBrowserExtensionMenu.MenuId);
        }

        /// <summary>
        /// Customisation features paired with their menus. Every call in this method uses
        /// EntityId.Value rather than ApplicationFeatureId.
        /// </summary>
        private void CreateAdministrationCustomizationAssociation(MenusRecord administrationCustomization)
        {
            // Language
            MenusRecord administrationCustomLanguageMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Language", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Langues
            // Only this first pair passes ApplicationFeatureId. The nine pairs after it pass the
            // feature's EntityId.Value. This pair also looks up the menu before the feature, the
            // reverse of the nine below; the order has no effect on what is written.
            ApplicationFeaturesRecord administrationCustomLanguageFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_Language"); //Langues
            GetOrCreateApplicationFeatureMenu(administrationCustomLanguageFeature.ApplicationFeatureId, administrationCustomLanguageMenu.MenuId);

            // Metadata
            ApplicationFeaturesRecord customMetadataFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_Metadata"); //Modèle des métadonnées
            MenusRecord administrationCustomMetadataMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Metadata", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Modèle des métadonnées
            // This call passes the feature's EntityId.Value where most other calls pass
            // ApplicationFeatureId. .Value throws InvalidOperationException when EntityId has no
            // value, so the feature record must already be saved with an id.
            GetOrCreateApplicationFeatureMenu(customMetadataFeature.EntityId.Value, administrationCustomMetadataMenu.MenuId);

            // Association
            ApplicationFeaturesRecord customAssociationFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_Association"); //Modèle des associations
            MenusRecord administrationCustomAssociationMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Association", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Modèle des associations
            GetOrCreateApplicationFeatureMenu(customAssociationFeature.EntityId.Value, administrationCustomAssociationMenu.MenuId);

            // FieldCategory
            ApplicationFeaturesRecord customFieldCategoryFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_FieldCategory"); //Catégorie
            MenusRecord administrationCustomFieldCategoryMenu = _menuSeedingOperations.GetMenu("Administration_Custom_FieldCategory", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Catégorie
            GetOrCreateApplicationFeatureMenu(customFieldCategoryFeature.EntityId.Value, administrationCustomFieldCategoryMenu.MenuId);

            // Workflow
            ApplicationFeaturesRecord customWorkflowFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_WorkFlow"); //Workflow
            // The feature and menu spellings differ here (WorkFlow against Workflow), as they do
            // for ListOfValues against ListsOfValues below. Each side is looked up exactly as
            // written.
            MenusRecord administrationCustomWorkflowMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Workflow", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Workflow
            GetOrCreateApplicationFeatureMenu(customWorkflowFeature.EntityId.Value, administrationCustomWorkflowMenu.MenuId);

            // Listes de valeurs
            ApplicationFeaturesRecord customListOfValuesFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_ListOfValues"); //Listes de valeurs
            MenusRecord administrationCustomListsOfValuesMenu = _menuSeedingOperations.GetMenu("Administration_Custom_ListsOfValues", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Listes de valeurs
            GetOrCreateApplicationFeatureMenu(customListOfValuesFeature.EntityId.Value, administrationCustomListsOfValuesMenu.MenuId);

            // Tags
            ApplicationFeaturesRecord customTagsFeature = _applicationFeatureOperations.GetApplicationFeature("Customization_Tag"); //Tags
            // The Tags, Weighting and Synonyms features use the Customization_ prefix, while the
            // other features in this method use Custom_. Each feature name must keep the prefix it
            // is stored under.
            MenusRecord administrationCustomTagsMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Tags", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Tags
            GetOrCreateApplicationFeatureMenu(customTagsFeature.EntityId.Value, administrationCustomTagsMenu.MenuId);

            // Interface
            ApplicationFeaturesRecord customInterfaceFeature = _applicationFeatureOperations.GetApplicationFeature("Custom_Interface"); //Interface
            MenusRecord administrationCustomInterfaceMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Interface", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Interface
            GetOrCreateApplicationFeatureMenu(customInterfaceFeature.EntityId.Value, administrationCustomInterfaceMenu.MenuId);

            // Weighting
            ApplicationFeaturesRecord customWeightingFeature = _applicationFeatureOperations.GetApplicationFeature("Customization_Weighting"); //Pondération
            MenusRecord administrationCustomWeightingMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Weighting", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Pondération
            GetOrCreateApplicationFeatureMenu(customWeightingFeature.EntityId.Value, administrationCustomWeightingMenu.MenuId);

            // Synonyms
            ApplicationFeaturesRecord customSynonymsFeature = _applicationFeatureOperations.GetApplicationFeature("Customization_Synonym"); //Synonyms
            MenusRecord administrationCustomSynonymsMenu = _menuSeedingOperations.GetMenu("Administration_Custom_Synonyms", administrationCustomization.MenuId, _typeMainMenu.MenuTypeId); //Synonyms
            GetOrCreateApplicationFeatureMenu(customSynonymsFeature.EntityId.Value, administrationCustomSynonymsMenu.MenuId);
        }

        /// <summary>
        /// Security sub-menus. The domains feature unlocks both the domains and the domain groups
        /// menus.
        /// </summary>
        private void CreateAdministrationSecurityAssociation(MenusRecord administrationSecurityMenu)
        {
            MenusRecord administrationSecurityDomainsMenu = _menuSeedingOperations.GetMenu("Administration_Security_Domains", administrationSecurityMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord securityDomainsFeature = _applicationFeatureOperations.GetApplicationFeature("Security_Domains");
            // The domains feature fetched just above is kept in a local variable so that the
            // domain groups link below can reuse it without a second lookup.
            GetOrCreateApplicationFeatureMenu(securityDomainsFeature.ApplicationFeatureId, administrationSecurityDomainsMenu.MenuId);

            MenusRecord administrationSecurityDomainGroupsMenu = _menuSeedingOperations.GetMenu("Administration_Security_DomainGroups", administrationSecurityMenu.MenuId, _typeMainMenu.MenuTypeId);
            // This reuses securityDomainsFeature, because no separate domain groups feature is
            // fetched.
            GetOrCreateApplicationFeatureMenu(securityDomainsFeature.ApplicationFeatureId, administrationSecurityDomainGroupsMenu.MenuId);

            // The menu is named UserGroups while the feature is named Security_Groups. The only
            // thing pairing them is these two literals.
            MenusRecord administrationSecurityGroupsMenu = _menuSeedingOperations.GetMenu("Administration_Security_UserGroups", administrationSecurityMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord securityGroupsFeature = _applicationFeatureOperations.GetApplicationFeature("Security_Groups");
            GetOrCreateApplicationFeatureMenu(securityGroupsFeature.ApplicationFeatureId, administrationSecurityGroupsMenu.MenuId);

            MenusRecord administrationSecurityRolesMenu = _menuSeedingOperations.GetMenu("Administration_Security_Roles", administrationSecurityMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord securityRolesFeature = _applicationFeatureOperations.GetApplicationFeature("Security_Roles");
            GetOrCreateApplicationFeatureMenu(securityRolesFeature.ApplicationFeatureId, administrationSecurityRolesMenu.MenuId);

            MenusRecord administrationSecurityUsersMenu = _menuSeedingOperations.GetMenu("Administration_Security_Users", administrationSecurityMenu.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord securityUsersFeature = _applicationFeatureOperations.GetApplicationFeature("Security_Users");
            GetOrCreateApplicationFeatureMenu(securityUsersFeature.ApplicationFeatureId, administrationSecurityUsersMenu.MenuId);
        }

        /// <summary>
        /// Information sub-menus, each linked to its own feature.
        /// </summary>
        private void CreateAdministrationInformationAssociation(MenusRecord administrationInformation)
        {
            // Three information entries sit under the menu passed in. The security graph entry,
            // which is also under Administration_Informations, is linked to the Development
            // feature in CreateDevelopmentAssociations instead.
            MenusRecord administrationInformationsLogViewerMenu = _menuSeedingOperations.GetMenu("Administration_Informations_LogViewer", administrationInformation.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord administrationInformationLogsFeature = _applicationFeatureOperations.GetApplicationFeature("Administration_Information_Logs");
            GetOrCreateApplicationFeatureMenu(administrationInformationLogsFeature.ApplicationFeatureId, administrationInformationsLogViewerMenu.MenuId);

            // The menu name says SecurityTree and the feature says TreeSecurity. Both strings are
            // used as written.
            MenusRecord administrationInformationsSecurityTreeMenu = _menuSeedingOperations.GetMenu("Administration_Informations_SecurityTree", administrationInformation.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord administrationInformationTreeSecurityFeature = _applicationFeatureOperations.GetApplicationFeature("Administration_Information_TreeSecurity");
            GetOrCreateApplicationFeatureMenu(administrationInformationTreeSecurityFeature.ApplicationFeatureId, administrationInformationsSecurityTreeMenu.MenuId);

            MenusRecord administrationInformationsMetaModelMenu = _menuSeedingOperations.GetMenu("Administration_Informations_MetaModel", administrationInformation.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord administrationInformationMetaModelsFeature = _applicationFeatureOperations.GetApplicationFeature("Administration_Information_MetaModels");
            GetOrCreateApplicationFeatureMenu(administrationInformationMetaModelsFeature.ApplicationFeatureId, administrationInformationsMetaModelMenu.MenuId);
        }

        /// <summary>
        /// User statistics entry, linked to its feature.
        /// </summary>
        private void CreateAdministrationStatisticAssociation(MenusRecord administrationStatistic)
        {
            // Unlike the other administration entries, this menu name has no Administration_
            // prefix. It is still resolved under the statistics sub-menu passed in.
            MenusRecord statisticUsersMenu = _menuSeedingOperations.GetMenu("Statistic_Users", administrationStatistic.MenuId, _typeMainMenu.MenuTypeId);
            ApplicationFeaturesRecord statisticUsersFeature = _applicationFeatureOperations.GetApplicationFeature("Administration_Statistic_Users");
            GetOrCreateApplicationFeatureMenu(statisticUsersFeature.ApplicationFeatureId, statisticUsersMenu.MenuId);
        }

        /// <summary>
        /// The Administration_Advanced feature unlocks the children of three technical sub-menus,
        /// not those menus themselves.
        /// </summary>
        private void CreateAdministrationAdvancedAssociations(MenusRecord technicalMenu)
        {
            //Fonctionnalités avancées
            //Feature
            ApplicationFeaturesRecord administrationAdvancedFeature = _applicationFeatureOperations.GetApplicationFeature("Administration_Advanced"); //Fonctionnalités avancées admin
            //Menu
            //Feature - > Menu
            MenusRecord technicalAdministrationMenu = _menuSeedingOperations.GetMenu("Technical Administration", technicalMenu.MenuId, _typeMainMenu.MenuTypeId);
            // The three technical sub-menu names contain spaces rather than the underscores used
            // elsewhere. They are matched as written, under technicalMenu.MenuId.
            MenusRecord technicalDataMaintenanceMenu = _menuSeedingOperations.GetMenu("Technical Data Maintenance", technicalMenu.MenuId, _typeMainMenu.MenuTypeId);
            MenusRecord technicalIntegrityMenu = _menuSeedingOperations.GetMenu("Technical Integrity", technicalMenu.MenuId, _typeMainMenu.MenuTypeId);
            // Resolved under the technical administration menu, so the exclusion below targets a
            // direct child of the same set that GetChildrenMenuIds returns for that menu.
            MenusRecord technicalShutdownServer = _menuSeedingOperations.GetMenu("Technical_Administration_WebsiteAdministration", technicalAdministrationMenu.MenuId, _typeMainMenu.MenuTypeId);
            // Fetched but not used in any link here. The lookup still throws if the menu is
            // missing.
            MenusRecord technicalStopAiSearch = _menuSeedingOperations.GetMenu("Technical_Administration_AISearchAdministration", technicalAdministrationMenu.MenuId, _typeMainMenu.MenuTypeId);

            // Links the Administration_Advanced feature to every child of the technical
            // administration menu except the website administration entry. That entry is linked to
            // the Development feature further down instead. The filter compares child ids with the
            // excluded menu's EntityId, so the exclusion only works if GetChildrenMenuIds returns
            // ids of the same kind as EntityId.
            GetOrCreateApplicationFeatureMenu(administrationAdvancedFeature.ApplicationFeatureId, _menuSeedingOperations.GetChildrenMenuIds(technicalAdministrationMenu.MenuId).Where(m => m != technicalShutdownServer.EntityId));

            // Every child currently under the data maintenance menu gets the feature. A child
            // added later is picked up on the next run, but nothing is ever removed if a child
            // moves elsewhere.
            GetOrCreateApplicationFeatureMenu(administrationAdvancedFeature.ApplicationFeatureId, _menuSeedingOperations.GetChildrenMenuIds(technicalDataMaintenanceMenu.MenuId));
            // The integrity children get the same feature with no exclusion. Example: the three
            // child sets hold 4, 3 and 2 ids, and one of the 4 matches the website entry. Then 3 +
            // 3 + 2 = 8 pairs are checked, in three separate calls, each with its own SaveList and
            // log lines.
            GetOrCreateApplicationFeatureMenu(administrationAdvancedFeature.ApplicationFeatureId, _menuSeedingOperations.GetChildrenMenuIds(technicalIntegrityMenu.MenuId));
        }

        /// <summary>
        /// The Development feature unlocks the website administration entry and the security graph
        /// entry.
        /// </summary>
        private void CreateDevelopmentAssociations()
        {
            // Fetched before any menu, so a Development feature that cannot be found stops the
            // method before its five menu lookups run.
            ApplicationFeaturesRecord developmentFeature = _applicationFeatureOperations.GetApplicationFeature("Development"); //Feature développement

            //Menus
            MenusRecord administrationMenu = _menuSeedingOperations.GetMenu("Administration", null, _typeMainMenu.MenuTypeId);

            // Administration and Technical are fetched again here instead of being reused from the
            // administration group. This method therefore depends on nothing but _typeMainMenu.
            MenusRecord technicalMenu = _menuSeedingOperations.GetMenu("Technical", null, _typeMainMenu.MenuTypeId);


            MenusRecord administrationInformationMenu = _menuSeedingOperations.GetMenu("Administration_Informations", administrationMenu.MenuId, _typeMainMenu.MenuTypeId);
            MenusRecord technicalAdministrationMenu = _menuSeedingOperations.GetMenu("Technical Administration", technicalMenu.MenuId, _typeMainMenu.MenuTypeId);
            MenusRecord technicalShutdownServer = _menuSeedingOperations.GetMenu("Technical_Administration_WebsiteAdministration", technicalAdministrationMenu.MenuId, _typeMainMenu.MenuTypeId);
            // The website administration entry left out of the Administration_Advanced links above
            // is given to the Development feature here. The two lists stay disjoint only as long
            // as both places look up the same menu name under the same parent.
            GetOrCreateApplicationFeatureMenu(developmentFeature.ApplicationFeatureId, technicalShutdownServer.MenuId.SingleItemAsEnumerable());

            MenusRecord administrationInformationsSecurityGraphMenu = _menuSeedingOperations.GetMenu("Administration_Informations_SecurityGraph", administrationInformationMenu.MenuId, _typeMainMenu.MenuTypeId);

            // Uses the single-id overload, while the website entry above goes through the
            // enumerable one. Both overloads end in the same per-pair existence check and batch
            // save.
            GetOrCreateApplicationFeatureMenu(developmentFeature.ApplicationFeatureId, administrationInformationsSecurityGraphMenu.MenuId);
        }

        /// <summary>
        /// Ordering value among seeding classes. Keep it after the seedings that create menus and
        /// application features.
        /// </summary>
        public override int Priority => 4000;

        /// <summary>
        /// Category under which this seeding class is grouped.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        /// <summary>
        /// Single-menu form of the method below, with the same create-if-missing rule.
        /// </summary>
        private void GetOrCreateApplicationFeatureMenu(long featureId, long menuId)
        {
            // Wraps the id in a one-element array. A pair that does not exist yet is then saved as
            // a batch of one, with one count line and one id line in the log.
            GetOrCreateApplicationFeatureMenu(featureId, new[] { menuId });
        }

        /// <summary>
        /// Creates only the (feature, menu) links that do not exist yet, so running the seeding
        /// again adds nothing new. Existing links are checked one at a time, and the new ones are
        /// written together in one SaveList call. An empty menuIds, or one where every link already
        /// exists, writes nothing and logs nothing. A menu id repeated inside menuIds is not
        /// deduplicated, so both copies would be queued as new when the link is missing.
        /// </summary>
        private void GetOrCreateApplicationFeatureMenu(long featureId, IEnumerable<long> menuIds)
        {
            // Collects only the links that are missing, so a single save covers them all.
            var list = new List<ApplicationFeatureMenusRecord>();
            // menuIds is enumerated once, here. When it is a deferred LINQ query, such as the
            // filtered child list in the advanced group, the filter is evaluated during this loop,
            // not at the call site.
            foreach (var menuId in menuIds)
            {
                // Each pair is checked with its own call, so a set of n ids costs n existence
                // lookups before the single save.
                var featureMenu = _menuRightsAssociationsSeedingOperations.GetApplicationFeatureMenu(featureId, menuId);
                // Only a null result counts as missing. Any record that comes back is left as it
                // is: none of its properties are compared or updated.
                if (featureMenu == null)
                {
                    // Only the two ids are assigned here. No other property of the new record is
                    // set in this method.
                    featureMenu = new ApplicationFeatureMenusRecord
                    {
                        ApplicationFeatureId = featureId,
                        MenuId = menuId
                    };
                    // Example: menuIds holds 10, 11 and 12, and only the pair for 11 is already
                    // stored. After the loop, list holds the records for 10 and 12.
                    list.Add(featureMenu);
                }
            }

            // Skips the repository call and the log line when there is nothing to add.
            if (list.Any())
            {
                // Continuing the example, this logs a count of 2 before the save. Then the two
                // records for menus 10 and 12 are handed to SaveList together.
                Logger.Info($"Will create {list.Count} new records in ApplicationFeatureMenusRecord");
                // The save runs only after every existence check in this call has finished. If it
                // throws, none of the per-record log lines below are written.
                _applicationFeatureMenusRepository.SaveList(list);
                // Logs one line per record, in the order the ids were enumerated from menuIds.
                foreach (var e in list)
                {
                    // EntityId is logged after SaveList, so it holds whatever value the repository
                    // set during the save.
                    Logger.Info($"Created ApplicationFeatureMenusRecord with id {e.EntityId}");
                }
            }
        }
    }
}
