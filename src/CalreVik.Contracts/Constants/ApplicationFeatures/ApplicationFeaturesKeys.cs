/*
 * Defines string keys in three static classes: feature keys grouped by area through name prefixes,
 * then first-level and second-level menu keys. Every member is a public const string, so the
 * classes hold no state and need no setup, and other code compares or looks up these values as
 * plain strings. A const value is copied into each assembly that references it at compile time, so
 * a changed value reaches another assembly only after that assembly is rebuilt. A constant's name
 * and its string value do not always match, so any lookup depends on the value.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.Contracts.Constants.ApplicationFeatures
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class ApplicationFeaturesKeys
    {

        /// <summary>
        /// Stands alone, outside the prefixed groups below, and its value equals its name.
        /// </summary>
        public const string Development = "Development";

        //Management
        public const string Management_WorkflowManagement = "Management_WorkflowManagement";
        public const string Management_UserCommentsManagement = "Management_UserCommentsManagement";
        public const string Management_DataQualityManagement = "Management_DataQualityManagement";

        /// <summary>
        /// Management_Tasks and Management_Administration_Tasks are separate keys with different
        /// values, so gating one does not gate the other.
        /// </summary>
        public const string Management_Tasks = "Management_Tasks";

        public const string Management_Administration_Tasks = "Management_Administration_Tasks";

        /// <summary>
        /// From Management_WorkflowManagement to here, each value repeats its constant name
        /// exactly.
        /// </summary>
        public const string Management_RecycleBin = "Management_RecycleBin";



        //Documentation
        public const string Documentation_Visualization = "Documentation_Visualization";


        //FunctionalityAccess
        public const string FunctionalityAccess_ReadUserComments = "FunctionalityAccess_ReadUserComments";
        public const string FunctionalityAccess_PostUserComments = "FunctionalityAccess_PostUserComments";
        public const string FunctionalityAccess_ShowHistory = "FunctionalityAccess_ShowHistory";
        public const string FunctionalityAccess_RestoreMetadata = "FunctionalityAccess_RestoreMetadata";
        public const string FunctionalityAccess_DataMarketplace = "FunctionalityAccess_DataMarketplace";
        public const string FunctionalityAccess_Api = "FunctionalityAccess_Api";
        /// <summary>
        /// The value leaves out the "User" segment that the constant name carries, so a stored or
        /// configured key must read "FunctionalityAccess_ReadDataQuality" to match this constant.
        /// </summary>
        public const string FunctionalityAccess_ReadUserDataQuality = "FunctionalityAccess_ReadDataQuality";

        public const string FunctionalityAccess_AdvancedModule = "FunctionalityAccess_AdvancedModule";
        public const string FunctionalityAccess_Portal = "FunctionalityAccess_Portal";
        /// <summary>
        /// Publishing and deleting are split into two keys, so either can be granted without the
        /// other.
        /// </summary>
        public const string FunctionalityAccess_ImpactAnalysisPublish = "FunctionalityAccess_ImpactAnalysisPublish";
        public const string FunctionalityAccess_ImpactAnalysisDelete = "FunctionalityAccess_ImpactAnalysisDelete";

        public const string FunctionalityAccess_CreateAndAssignTasks = "FunctionalityAccess_CreateAndAssignTasks";
        public const string FunctionalityAccess_ReadMetadataTasks = "FunctionalityAccess_ReadMetadataTasks";

        public const string FunctionalityAccess_SimpleAccess = "FunctionalityAccess_SimpleAccess";
        public const string FunctionalityAccess_DashboardAccess = "FunctionalityAccess_DashboardAccess";

        /// <summary>
        /// Tag creation, tag assignment and tags in the portal are three separate keys, so each can
        /// be granted on its own.
        /// </summary>
        public const string FunctionalityAccess_TagCreation = "FunctionalityAccess_TagCreation";
        public const string FunctionalityAccess_TagAssignment = "FunctionalityAccess_TagAssignment";
        public const string FunctionalityAccess_TagInPortal = "FunctionalityAccess_TagInPortal";


        //Security
        public const string Security_Domains = "Security_Domains";
        public const string Security_Groups = "Security_Groups";
        public const string Security_Roles = "Security_Roles";
        public const string Security_Users = "Security_Users";
        /// <summary>
        /// Each value in the security group equals its constant name.
        /// </summary>
        public const string Security_Statistics = "Security_Statistics";


        //Import
        public const string Import_ConnectionList = "Connection_List";
        /// <summary>
        /// In the Import group, values stop repeating the constant name: the connection list key is
        /// "Connection_List" and the manual CSV keys start with "Csv_", so configured keys must use
        /// these exact values.
        /// </summary>
        public const string Import_CSVMetadata = "Csv_Metadata";
        public const string Import_CSVAssociations = "Csv_Association";
        public const string Import_CSVDataQuality = "Csv_DataQuality";
        public const string Import_CSVMetadataTranslations = "Csv_MetadataTranslations";
        /// <summary>
        /// This is the only CSV-area constant whose value keeps the full "Import_" prefix, and it
        /// has no automatic counterpart below.
        /// </summary>
        public const string Import_CSVResults = "Import_CSVResults";

        /// <summary>
        /// Each automatic variant adds "_Automatic" to the matching manual value; for example,
        /// "Csv_Metadata" becomes "Csv_Metadata_Automatic".
        /// </summary>
        public const string Import_Csv_DataQuality_Automatic = "Csv_DataQuality_Automatic";
        public const string Import_Csv_Metadata_Automatic = "Csv_Metadata_Automatic";
        public const string Import_Csv_Association_Automatic = "Csv_Association_Automatic";
        public const string Import_Csv_MetadataTranslations_Automatic = "Csv_MetadataTranslations_Automatic";

        /// <summary>
        /// Source keys from here to the end of the Import group are bare source names with no group
        /// prefix, so the value alone does not show which group it belongs to. The values in this
        /// class are all different, so a value still identifies one constant.
        /// </summary>
        public const string Import_Bdd_Oracle = "Oracle";
        public const string Import_Bdd_SqlServer = "SqlServer";
        public const string Import_Bdd_DedicatedSqlPool = "DedicatedSqlPool";
        public const string Import_Bdd_DataLakeGen2 = "DataLakeGen2";

        public const string Import_Bdd_DB2 = "DB2";
        public const string Import_Bdd_Hive = "Hive";
        public const string Import_Bdd_MongoDB = "MongoDB";
        public const string Import_Bdd_PostgreSQL = "PostgreSQL";
        public const string Import_Bdd_Snowflake = "Snowflake";
        public const string Import_Bdd_Teradata = "Teradata";
        public const string Import_Bdd_Vectorwise = "Vectorwise";
        public const string Import_Bdd_SybaseIQ = "SybaseIQ";
        public const string Import_Bdd_MySql = "MySql";
        public const string Import_Bdd_BigQuery = "BigQuery";
        public const string Import_Bdd_SapHana = "SapHana";
        public const string Import_Bdd_Starburst = "Starburst";
        public const string Import_Bdd_MariaDB = "MariaDB";

        /// <summary>
        /// Default string equality in C# is ordinal and case-sensitive, so Import_Etl_Dbt only
        /// matches "DBT" in capitals, not the casing of its constant name.
        /// </summary>
        public const string Import_Etl_Talend = "Talend";
        public const string Import_Etl_Genio = "Genio";
        public const string Import_Etl_ODI = "ODI";
        public const string Import_Etl_Datastage = "Datastage";
        public const string Import_Etl_Informatica = "Informatica";
        public const string Import_Etl_PLSQL = "PLSQL";
        public const string Import_Etl_SAPDS = "SAPDS";
        public const string Import_Etl_SSIS = "SSIS";
        public const string Import_Etl_Stambia = "Stambia";
        public const string Import_Etl_TransacSql = "TransacSql";
        public const string Import_Etl_Dbt = "DBT";
        public const string Import_Etl_Databricks = "Databricks";
        public const string Import_Etl_FlowTable = "FlowTable";

        /// <summary>
        /// Data visualization keys also carry no prefix, and their values match the suffix of each
        /// constant name.
        /// </summary>
        public const string Import_DataVisualization_SAPBIDocument = "SAPBIDocument";
        public const string Import_DataVisualization_SAPBIUnivers = "SAPBIUnivers";
        public const string Import_DataVisualization_SAPBIIdt = "SAPBIIdt";
        public const string Import_DataVisualization_Strategy = "Strategy";
        public const string Import_DataVisualization_Qlikview = "Qlikview";
        public const string Import_DataVisualization_QlikSense = "QlikSense";
        public const string Import_DataVisualization_SSRS = "SSRS";
        public const string Import_DataVisualization_Tableau = "Tableau";
        public const string Import_DataVisualization_PowerBi = "PowerBi";
        public const string Import_DataVisualization_Cognos = "Cognos";


        //Customization
        public const string Customization_Metadata = "Custom_Metadata";
        /// <summary>
        /// The first eight customization values use the shorter "Custom_" prefix; from
        /// Customization_Tag onward the full "Customization_" prefix is kept, so the value prefix
        /// cannot be inferred from the constant name.
        /// </summary>
        public const string Customization_Association = "Custom_Association";
        public const string Customization_FieldCategory = "Custom_FieldCategory";
        public const string Customization_Language = "Custom_Language";
        public const string Customization_Interface = "Custom_Interface";
        public const string Customization_WorkFlow = "Custom_WorkFlow";
        public const string Customization_ListOfValues = "Custom_ListOfValues";
        public const string Customization_Portal = "Custom_Portal";
        public const string Customization_Tag = "Customization_Tag";
        public const string Customization_HelpComplement = "Customization_HelpComplement";
        public const string Customization_Synonym = "Customization_Synonym";
        public const string Customization_Weighting = "Customization_Weighting";

        //Settings
        public const string Settings_Licence = "Settings_Licence";
        /// <summary>
        /// Each value in the Settings group equals its constant name.
        /// </summary>
        public const string Settings_MailServer = "Settings_MailServer";
        public const string Settings_LDAP = "Settings_LDAP";
        public const string Settings_Attachments = "Settings_Attachments";
        public const string Settings_Notifications = "Settings_Notifications";
        public const string Settings_Portal = "Settings_Portal";
        public const string Settings_ScheduleAgents = "Settings_ScheduleAgents";
        public const string Settings_SsoAuthentication = "Settings_SsoAuthentication";
        /// <summary>
        /// The last Settings key; a new setting added here needs a value that differs from every
        /// other value in the class.
        /// </summary>
        public const string Settings_BrowserExtension = "Settings_BrowserExtension";
        

        //Administration
        public const string Administration_Information_Logs = "Administration_Information_Logs";
        /// <summary>
        /// The Administration group values equal their constant names, including the three-part
        /// Information keys.
        /// </summary>
        public const string Administration_Information_GraphSecurity = "Administration_Information_GraphSecurity";
        public const string Administration_Information_MetaModels = "Administration_Information_MetaModels";
        public const string Administration_Information_TreeSecurity = "Administration_Information_TreeSecurity";
        public const string Administration_Advanced = "Administration_Advanced";
        /// <summary>
        /// Shares its leading part with MenuLevel2Keys.Administration_Statistic, but the values are
        /// different strings.
        /// </summary>
        public const string Administration_Statistic_Users = "Administration_Statistic_Users";

    }

    /// <summary>
    /// Holds the first-level menu keys. It needs no naming suppression because its constant names
    /// contain no underscores.
    /// </summary>
    public static class MenuLevel1Keys
    {
        //Level1
        public const string Portal = "Portal";
        /// <summary>
        /// The value is "Advanced module" with a space and a lowercase second word, so it differs
        /// from the constant name.
        /// </summary>
        public const string AdvancedModule = "Advanced module";
        public const string Organization = "Organization";
        public const string Documentation = "Documentation";
        public const string Import = "Import";
        public const string Administration = "Administration";
        public const string Technical = "Technical";
        public const string PersonalSpace = "PersonalSpace";
        public const string DataMarketplace = "DataMarketplace";
        public const string SimpleSearch = "SimpleSearch";

        /// <summary>
        /// Dashboard is the last first-level key, and its value matches its name.
        /// </summary>
        public const string Dashboard = "Dashboard";
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class MenuLevel2Keys
    {
        //Level2
        public const string Administration_Security = "Administration_Security";
		public const string Administration_Customization = "Administration_Customization";
		public const string Administration_Settings = "Administration_Settings";
		public const string Administration_Informations = "Administration_Informations";
        public const string Administration_Statistic = "Administration_Statistic";
        
		/// <summary>
		/// The Technical values use spaces instead of the underscore in the constant name, such as
		/// "Technical Administration", so they cannot be built by joining parts with "_".
		/// </summary>
		public const string Technical_Administration = "Technical Administration";
		public const string Technical_DataMaintenance = "Technical Data Maintenance";
		public const string Technical_Integrity = "Technical Integrity";
        
		/// <summary>
		/// Second-level Organization keys pair up in wording with the Management_ feature keys, but
		/// the string values are different.
		/// </summary>
		public const string Organization_UserComments = "Organization_UserComments";
		public const string Organization_Workflow = "Organization_Workflow";
		public const string Organization_DataQuality = "Organization_DataQuality";
		public const string Organization_Tasks = "Organization_Tasks";
        public const string Organization_RecycleBin = "Organization_RecycleBin";
        
        public const string Documentation_Create = "Documentation_Create";
		public const string Documentation_Visualization = "Documentation_Visualizaation";
        
		/// <summary>
		/// Each import value equals its constant name; Import_CSV and Import_CSV_Automatic are
		/// separate keys.
		/// </summary>
		public const string Import_Connection = "Import_Connection";
		public const string Import_CSV = "Import_CSV";
		public const string Import_CSV_Automatic = "Import_CSV_Automatic";
		public const string Import_BDD = "Import_BDD";
		public const string Import_ETL = "Import_ETL";
		public const string Import_DataVisualization = "Import_DataVisualization";
        
		/// <summary>
		/// The personal space values match their names.
		/// </summary>
		public const string PersonalSpace_ImpactAnalysis = "PersonalSpace_ImpactAnalysis";
		public const string PersonalSpace_Favorites = "PersonalSpace_Favorites";
		public const string PersonalSpace_Tasks = "PersonalSpace_Tasks";
		public const string PersonalSpace_Export = "PersonalSpace_Export";
    }
}
