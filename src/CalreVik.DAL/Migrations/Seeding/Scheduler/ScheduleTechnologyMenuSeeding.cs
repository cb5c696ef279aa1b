/*
 * Links import technologies to their menu entries in the main navigation. InnerExecute first reads
 * the main navigation menu type id into _mainMenu and finds the top-level Import menu. It then
 * runs four helpers, one each for the database, ETL, data visualization and automatic CSV groups.
 * Each helper finds its second-level menu under Import and returns early if that menu is absent.
 * For each technology it looks up the technology record and its third-level menu under that group,
 * and calls the link operation only when both are found. The helpers read _mainMenu, so it must be
 * set before any of them runs.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Scheduler
{
    public class ScheduleTechnologyMenuSeeding : DataSeedingBase
    {
        /// <summary>
        /// Looks up technology records by name. Every non-null result must carry an EntityId,
        /// because its .Value is read when linking.
        /// </summary>
        private readonly IScheduleTechnologiesSeedingOperation _scheduleTechnologiesSeedingOperation;
        private readonly IMenuSeedingOperations _menuSeedingOperations;
        /// <summary>
        /// Creates the link between a menu id and a technology id. It is called at most once per
        /// technology/menu pair, with the menu id as the first argument.
        /// </summary>
        private readonly IScheduleTechnologyMenusSeedingOperation _scheduleTechnologyMenuSeedingOperation;
        /// <summary>
        /// Main navigation menu type id. It is written at the start of InnerExecute and passed as
        /// the last argument of every GetMenu call; a helper run before it is set would search with
        /// 0.
        /// </summary>
        private long _mainMenu;

        public ScheduleTechnologyMenuSeeding(CalreVikContextProvider contextProvider, IScheduleTechnologiesSeedingOperation scheduleTechnologiesSeedingOperation, IMenuSeedingOperations menuSeedingOperations, IScheduleTechnologyMenusSeedingOperation scheduleTechnologyMenuSeedingOperation) : base(contextProvider)
        {
            _scheduleTechnologiesSeedingOperation = scheduleTechnologiesSeedingOperation;
            _menuSeedingOperations = menuSeedingOperations;
            _scheduleTechnologyMenuSeedingOperation = scheduleTechnologyMenuSeedingOperation;
        }

        protected override void InnerExecute()
        {
            // The result of GetMenuType is dereferenced directly, so the MainNavigation menu type
            // must exist or this line throws NullReferenceException.
            _mainMenu = _menuSeedingOperations.GetMenuType("MainNavigation").MenuTypeId;
            // A null parent id searches for Import at the top level of the main navigation. The
            // result is not checked here, and every helper reads menuLevelOne.EntityId, so the
            // Import menu must exist before this seeding runs.
            var menuLevelOne = _menuSeedingOperations.GetMenu("Import", null, _mainMenu);
            // The four groups are independent. Each group stops only itself when its own
            // second-level menu is missing, and a missing technology or menu inside a group skips
            // just that one pair.
            CreateScheduleTechnologyMenuForBdd(menuLevelOne);
            CreateScheduleTechnologyMenuForEtl(menuLevelOne);
            CreateScheduleTechnologyMenuForDataVisualization(menuLevelOne);
            CreateScheduleTechnologyMenuCsv(menuLevelOne);
        }

        /// <summary>
        /// Handles the automatic CSV imports. It pairs four technologies (metadata, associations,
        /// data quality and metadata translations) with menus under Import_CSV_Automatic.
        /// </summary>
        private void CreateScheduleTechnologyMenuCsv(MenusRecord menuLevelOne)
        {
            var menuLevelTwo = _menuSeedingOperations.GetMenu("Import_CSV_Automatic", menuLevelOne.EntityId, _mainMenu);
            // Without the group menu there is no parent id to search under, so no CSV pair is
            // attempted.
            if (menuLevelTwo == null)
            {
                return;
            }
            var csvMetadata = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_Metadata_Automatic");
            var csvMetadataMenu = _menuSeedingOperations.GetMenu("Import_CSVMetadataAutomatic", menuLevelTwo.EntityId, _mainMenu);
            // Both lookups must succeed. The order of the two null checks varies between blocks
            // but has no effect, because the link call needs both ids.
            if (csvMetadataMenu != null && csvMetadata != null)
            {
                // Menu id first, technology id second, the same order as in every other block of
                // this class.
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(csvMetadataMenu.EntityId.Value, csvMetadata.EntityId.Value);
            }
            var csvAssociation = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_Association_Automatic");
            var csvAssociationMenu = _menuSeedingOperations.GetMenu("Import_CSVAssociationsAutomatic", menuLevelTwo.EntityId, _mainMenu);
            if (csvAssociationMenu != null && csvAssociation != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(csvAssociationMenu.EntityId.Value, csvAssociation.EntityId.Value);
            }
            var csvDataQuality = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_DataQuality_Automatic");
            var csvDataQualityMenu = _menuSeedingOperations.GetMenu("Import_CSVDataQualityAutomatic", menuLevelTwo.EntityId, _mainMenu);
            if (csvDataQuality != null && csvDataQualityMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(csvDataQualityMenu.EntityId.Value, csvDataQuality.EntityId.Value);
            }
            var csvMetadataTranslations = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Csv_MetadataTranslations_Automatic");
            // This menu key carries an extra "Import_CSV_" segment compared with the other three
            // CSV keys. It is passed exactly as written.
            var csvMetadataTranslationsMenu = _menuSeedingOperations.GetMenu("Import_CSV_CSVMetadataTranslationsAutomatic", menuLevelTwo.EntityId, _mainMenu);
            if (csvMetadataTranslationsMenu != null && csvMetadataTranslations != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(csvMetadataTranslationsMenu.EntityId.Value, csvMetadataTranslations.EntityId.Value);
            }
        }

        /// <summary>
        /// Handles the database sources under Import_BDD. It covers seventeen technology/menu
        /// pairs, from Oracle through SybaseIQ, each checked and linked on its own.
        /// </summary>
        private void CreateScheduleTechnologyMenuForBdd(MenusRecord menuLevelOne)
        {
            // The parent is the Import menu's id, and the same _mainMenu type scopes every lookup
            // in this method.
            var menuLevelTwo = _menuSeedingOperations.GetMenu("Import_BDD", menuLevelOne.EntityId, _mainMenu);
            if (menuLevelTwo == null)
            {
                return;
            }
            var oracle = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Oracle");
            var oracleMenu = _menuSeedingOperations.GetMenu("Import_BDD_Oracle", menuLevelTwo.EntityId, _mainMenu);
            // For example, if the Oracle technology exists but Import_BDD_Oracle does not, no link
            // is made and the method goes on to DataLakeGen2.
            if (oracle != null && oracleMenu != null)
            {
                // .Value assumes both EntityIds are set. A found record with a null EntityId would
                // throw InvalidOperationException here, which stops the remaining pairs and the
                // rest of InnerExecute.
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(oracleMenu.EntityId.Value, oracle.EntityId.Value);
            }
        
            var dataLakeGen2 = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DataLakeGen2");
            var dataLakeGen2Menu = _menuSeedingOperations.GetMenu("Import_BDD_DataLakeGen2", menuLevelTwo.EntityId, _mainMenu);
            if (dataLakeGen2 != null && dataLakeGen2Menu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(dataLakeGen2Menu.EntityId.Value, dataLakeGen2.EntityId.Value);
            }
        
            var dedicatedSqlPool = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DedicatedSqlPool");
            var dedicatedSqlPoolMenu = _menuSeedingOperations.GetMenu("Import_BDD_DedicatedSqlPool", menuLevelTwo.EntityId, _mainMenu);
            if (dedicatedSqlPool != null && dedicatedSqlPoolMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(dedicatedSqlPoolMenu.EntityId.Value, dedicatedSqlPool.EntityId.Value);
            }
        
            var sqlServer = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SqlServer");
            var sqlServerMenu = _menuSeedingOperations.GetMenu("Import_BDD_SqlServer", menuLevelTwo.EntityId, _mainMenu);
            if (sqlServer != null && sqlServerMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(sqlServerMenu.EntityId.Value, sqlServer.EntityId.Value);
            }
        
            var bigQuery = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("BigQuery");
            // From here on the menu keys use the "Import_Bdd_" prefix instead of "Import_BDD_".
            // Each key is passed exactly as written, so it must match the stored menu under
            // whatever comparison GetMenu applies.
            var bigQueryMenu = _menuSeedingOperations.GetMenu("Import_Bdd_BigQuery", menuLevelTwo.EntityId, _mainMenu);
            if (bigQuery != null && bigQueryMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(bigQueryMenu.EntityId.Value, bigQuery.EntityId.Value);
            }

            var starBurst = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Starburst");
            var starBurstMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Starburst", menuLevelTwo.EntityId, _mainMenu);
            if (starBurst != null && starBurstMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(starBurstMenu.EntityId.Value, starBurst.EntityId.Value);
            }

            var sapHana = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SapHana");
            var sapHanaMenu = _menuSeedingOperations.GetMenu("Import_Bdd_SapHana", menuLevelTwo.EntityId, _mainMenu);
            if (sapHana != null && sapHanaMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(sapHanaMenu.EntityId.Value, sapHana.EntityId.Value);
            }

            var mariaDB = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("MariaDB");
            var mariaDBMenu = _menuSeedingOperations.GetMenu("Import_Bdd_MariaDB", menuLevelTwo.EntityId, _mainMenu);
            if (mariaDB != null && mariaDBMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(mariaDBMenu.EntityId.Value, mariaDB.EntityId.Value);
            }

            var mysql = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("MySql");
            var mysqlMenu = _menuSeedingOperations.GetMenu("Import_Bdd_MySql", menuLevelTwo.EntityId, _mainMenu);
            if (mysql != null && mysqlMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(mysqlMenu.EntityId.Value, mysql.EntityId.Value);
            }
        
            // The technology is looked up as "DB2", while its menu key spells it "DbTwo". The two
            // names belong to independent lookups.
            var dbTwo = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DB2");
            var dbTwoMenu = _menuSeedingOperations.GetMenu("Import_Bdd_DbTwo", menuLevelTwo.EntityId, _mainMenu);
            if (dbTwo != null && dbTwoMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(dbTwoMenu.EntityId.Value, dbTwo.EntityId.Value);
            }
        
            var hive = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Hive");
            var hiveMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Hive", menuLevelTwo.EntityId, _mainMenu);
            if (hive != null && hiveMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(hiveMenu.EntityId.Value, hive.EntityId.Value);
            }
        
            var mongoDB = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("MongoDB");
            var mongoDBMenu = _menuSeedingOperations.GetMenu("Import_Bdd_MongoDB", menuLevelTwo.EntityId, _mainMenu);
            if (mongoDB != null && mongoDBMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(mongoDBMenu.EntityId.Value, mongoDB.EntityId.Value);
            }
        
            var postgreSql = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("PostgreSQL");
            var postgreSqlMenu = _menuSeedingOperations.GetMenu("Import_Bdd_PostgreSQL", menuLevelTwo.EntityId, _mainMenu);
            if (postgreSql != null && postgreSqlMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(postgreSqlMenu.EntityId.Value, postgreSql.EntityId.Value);
            }
        
            var snowflake = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Snowflake");
            var snowflakeMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Snowflake", menuLevelTwo.EntityId, _mainMenu);
            if (snowflake != null && snowflakeMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(snowflakeMenu.EntityId.Value, snowflake.EntityId.Value);
            }
        
            var teraData = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Teradata");
            var teraDataMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Teradata", menuLevelTwo.EntityId, _mainMenu);
            if (teraData != null && teraDataMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(teraDataMenu.EntityId.Value, teraData.EntityId.Value);
            }
        
            var vectorWise = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Vectorwise");
            var vectorWiseMenu = _menuSeedingOperations.GetMenu("Import_Bdd_Vectorwise", menuLevelTwo.EntityId, _mainMenu);
            if (vectorWise != null && vectorWiseMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(vectorWiseMenu.EntityId.Value, vectorWise.EntityId.Value);
            }
        
            // Last database pair. The technology name is "SybaseIQ" even though the local
            // variables are named sybaseIo.
            var sybaseIo = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SybaseIQ");
            var sybaseIoMenu = _menuSeedingOperations.GetMenu("Import_Bdd_SybaseIQ", menuLevelTwo.EntityId, _mainMenu);
            if (sybaseIo != null && sybaseIoMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(sybaseIoMenu.EntityId.Value, sybaseIo.EntityId.Value);
            }
        }

        /// <summary>
        /// Handles ETL tools under Import_ETL. It covers thirteen pairs, from Talend to TransacSql,
        /// with the same rule as the other groups: find both, then link.
        /// </summary>
        private void CreateScheduleTechnologyMenuForEtl(MenusRecord menuLevelOne)
        {
            var menuLevelTwo = _menuSeedingOperations.GetMenu("Import_ETL", menuLevelOne.EntityId, _mainMenu);
            if (menuLevelTwo == null)
            {
                return;
            }
            var talend = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Talend");
            var talendMenu = _menuSeedingOperations.GetMenu("Import_Etl_Talend", menuLevelTwo.EntityId, _mainMenu);
            if (talend != null && talendMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(talendMenu.EntityId.Value, talend.EntityId.Value);
            }
        
            var genio = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Genio");
            // The Genio and DataStage keys use the upper-case "Import_ETL_" prefix, while the rest
            // of this group uses "Import_Etl_". They are passed as written.
            var genioMenu = _menuSeedingOperations.GetMenu("Import_ETL_Genio", menuLevelTwo.EntityId, _mainMenu);
            // Here the null checks test the menu before the technology. The outcome is the same as
            // in the other blocks.
            if (genioMenu != null && genio != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(genioMenu.EntityId.Value, genio.EntityId.Value);
            }
        
            var odi = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("ODI");
            var odiMenu = _menuSeedingOperations.GetMenu("Import_Etl_ODI", menuLevelTwo.EntityId, _mainMenu);
            if (odi != null && odiMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(odiMenu.EntityId.Value, odi.EntityId.Value);
            }
        
            var dataStage = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Datastage");
            var dataStageMenu = _menuSeedingOperations.GetMenu("Import_ETL_DataStage", menuLevelTwo.EntityId, _mainMenu);
            if (dataStage != null && dataStageMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(dataStageMenu.EntityId.Value, dataStage.EntityId.Value);
            }
        
            var informatica = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Informatica");
            var informaticaMenu = _menuSeedingOperations.GetMenu("Import_Etl_Informatica", menuLevelTwo.EntityId, _mainMenu);
            if (informatica != null && informaticaMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(informaticaMenu.EntityId.Value, informatica.EntityId.Value);
            }

            var plsql = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("PLSQL");
            var plsqlMenu = _menuSeedingOperations.GetMenu("Import_Etl_PlSql", menuLevelTwo.EntityId, _mainMenu);
            if (plsql != null && plsqlMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(plsqlMenu.EntityId.Value, plsql.EntityId.Value);
            }

            var sapds = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPDS");
            var sapdsMenu = _menuSeedingOperations.GetMenu("Import_Etl_SAPDS", menuLevelTwo.EntityId, _mainMenu);
            if (sapds != null && sapdsMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(sapdsMenu.EntityId.Value, sapds.EntityId.Value);
            }

            var ssis = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SSIS");
            var ssisMenu = _menuSeedingOperations.GetMenu("Import_Etl_SSIS", menuLevelTwo.EntityId, _mainMenu);
            if (ssis != null && ssisMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(ssisMenu.EntityId.Value, ssis.EntityId.Value);
            }
        
            var dbt = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("DBT");
            var dbtMenu = _menuSeedingOperations.GetMenu("Import_Etl_Dbt", menuLevelTwo.EntityId, _mainMenu);
            if (dbt != null && dbtMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(dbtMenu.EntityId.Value, dbt.EntityId.Value);
            }
        
            var databricks = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Databricks");
            var databricksMenu = _menuSeedingOperations.GetMenu("Import_Etl_Databricks", menuLevelTwo.EntityId, _mainMenu);
            if (databricks != null && databricksMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(databricksMenu.EntityId.Value, databricks.EntityId.Value);
            }

            var flowTable = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("FlowTable");
            var flowTableMenu = _menuSeedingOperations.GetMenu("Import_Etl_FlowTable", menuLevelTwo.EntityId, _mainMenu);
            if (flowTable != null && flowTableMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(flowTableMenu.EntityId.Value, flowTable.EntityId.Value);
            }

            var stambia = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Stambia");
            var stambiaMenu = _menuSeedingOperations.GetMenu("Import_Etl_Stambia", menuLevelTwo.EntityId, _mainMenu);
            if (stambia != null && stambiaMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(stambiaMenu.EntityId.Value, stambia.EntityId.Value);
            }
        
            // Last ETL pair. The technology "TransacSql" pairs with the menu key
            // "Import_Etl_Transacsql", and the casing differs between the two strings.
            var transacSql = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("TransacSql");
            var transacSqlMenu = _menuSeedingOperations.GetMenu("Import_Etl_Transacsql", menuLevelTwo.EntityId, _mainMenu);
            if (transacSql != null && transacSqlMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(transacSqlMenu.EntityId.Value, transacSql.EntityId.Value);
            }
        
        }

        /// <summary>
        /// Handles reporting and visualization tools under Import_DataVisualization. It covers ten
        /// pairs, from SAP BI documents to Cognos.
        /// </summary>
        private void CreateScheduleTechnologyMenuForDataVisualization(MenusRecord menuLevelOne)
        {
            var menuLevelTwo = _menuSeedingOperations.GetMenu("Import_DataVisualization", menuLevelOne.EntityId, _mainMenu);
            if (menuLevelTwo == null)
            {
                return;
            }
            // SAP BI documents, universes and IDT are three separate technologies, each with its
            // own menu, and each is looked up and linked independently.
            var sapBiDocument = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPBIDocument");
            var sapBiDocumentMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SAP_BI_Document", menuLevelTwo.EntityId, _mainMenu);
            if (sapBiDocument != null && sapBiDocumentMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(sapBiDocumentMenu.EntityId.Value, sapBiDocument.EntityId.Value);
            }
        
            var sapBiUnivers = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPBIUnivers");
            var sapBiUniversMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SAP_BI_Univers", menuLevelTwo.EntityId, _mainMenu);
            if (sapBiUnivers != null && sapBiUniversMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(sapBiUniversMenu.EntityId.Value, sapBiUnivers.EntityId.Value);
            }
        
            var sapBiIdt = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SAPBIIdt");
            var sapBiIdtMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SAP_BI_Idt", menuLevelTwo.EntityId, _mainMenu);
            if (sapBiIdt != null && sapBiIdtMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(sapBiIdtMenu.EntityId.Value, sapBiIdt.EntityId.Value);
            }
        
            var strategy = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Strategy");
            var strategyMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_Strategy", menuLevelTwo.EntityId, _mainMenu);
            if (strategy != null && strategyMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(strategyMenu.EntityId.Value, strategy.EntityId.Value);
            }

            var qlikSense = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("QlikSense");
            var qlikSenseMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_QlikSense", menuLevelTwo.EntityId, _mainMenu);
            if (qlikSense != null && qlikSenseMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(qlikSenseMenu.EntityId.Value, qlikSense.EntityId.Value);
            }
        
            // QlikSense and Qlikview are distinct technologies with distinct menus. A failure to
            // find one does not affect the other.
            var qlikview = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Qlikview");
            var qlikviewMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_Qlikview", menuLevelTwo.EntityId, _mainMenu);
            if (qlikview != null && qlikviewMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(qlikviewMenu.EntityId.Value, qlikview.EntityId.Value);
            }
        
            var ssrs = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("SSRS");
            var ssrsMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_SSRS", menuLevelTwo.EntityId, _mainMenu);
            if (ssrs != null && ssrsMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(ssrsMenu.EntityId.Value, ssrs.EntityId.Value);
            }
        
            var tableau = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Tableau");
            var tableauMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_Tableau", menuLevelTwo.EntityId, _mainMenu);
            if (tableau != null && tableauMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(tableauMenu.EntityId.Value, tableau.EntityId.Value);
            }
        
            var powerBi = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("PowerBi");
            var powerBiMenu = _menuSeedingOperations.GetMenu("Import_DataVisualization_PowerBi", menuLevelTwo.EntityId, _mainMenu);
            if (powerBi != null && powerBiMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(powerBiMenu.EntityId.Value, powerBi.EntityId.Value);
            }
           
            var cognos = _scheduleTechnologiesSeedingOperation.GetScheduleTechnology("Cognos");
            // Cognos is searched under the Import_DataVisualization parent even though its key
            // starts with "Import_Reporting_". Only the parent id, the key and the menu type
            // decide the match.
            var cognosMenu = _menuSeedingOperations.GetMenu("Import_Reporting_Cognos", menuLevelTwo.EntityId, _mainMenu);
            if (cognos != null && cognosMenu != null)
            {
                _scheduleTechnologyMenuSeedingOperation.GetOrCreateScheduleTechnologyMenu(cognosMenu.EntityId.Value, cognos.EntityId.Value);
            }
        }

        /// <summary>
        /// Ordering value read by the seeding base. The delete-type seeding uses 800000, and how
        /// the base compares these numbers decides which of the two runs first.
        /// </summary>
        public override int Priority => 4000;

        /// <summary>
        /// Same Entities category as the delete-type seeding, so only Priority sets the two apart
        /// in the base's grouping.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
