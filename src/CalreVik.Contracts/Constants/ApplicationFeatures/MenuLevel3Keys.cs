/*
 * Defines string keys for third-level menu entries, grouped by administration area and by import
 * source type. Many values are a category key from ApplicationFeatureCategoriesKeys followed by an
 * underscore and an entry name. The prefixes and casing are not uniform, though, and many constant
 * names differ from their values. A key therefore cannot be rebuilt from a constant name or a
 * category, so code that compares or stores keys should use the constants themselves.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.Contracts.Constants.ApplicationFeatures;

/// <summary>
/// The attribute silences the naming warning raised by the underscored constant names.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public static class MenuLevel3Keys
{
	#region Administration

	#region Security

	/// <summary>
	/// Values start with the Administration_Security category key, while the constant names drop
	/// the Administration_ part.
	/// </summary>
	public const string Security_Domains = "Administration_Security_Domains";

	public const string Security_DomainGroups = "Administration_Security_DomainGroups";

	public const string Security_UserGroups = "Administration_Security_UserGroups";

	public const string Security_Roles = "Administration_Security_Roles";

	public const string Security_Users = "Administration_Security_Users";

	#endregion

	#region Statistics
	
	/// <summary>
	/// Unlike the other administration entries, this value has no Administration_ prefix and does
	/// not start with the Administration_Statistic category key.
	/// </summary>
	public const string Statistic_Users = "Statistic_Users";
	
	#endregion

	#region Import

	public const string Import_ConnectionList = "Import_ConnectionList";

	/// <summary>
	/// Manual CSV values insert an extra CSV_ segment: the constant Import_CSVMetadata maps to
	/// Import_CSV_CSVMetadata.
	/// </summary>
	public const string Import_CSVMetadata = "Import_CSV_CSVMetadata";

	public const string Import_CSVAssociations = "Import_CSV_CSVAssociations";

	public const string Import_CSVDataQuality = "Import_CSV_CSVDataQuality";

	public const string Import_CSVMetadataTranslations = "Import_CSV_CSVMetadataTranslations";
	
	/// <summary>
	/// These automatic values equal their constant names and have no CSV_ segment.
	/// Import_CSVMetadataTranslationsAutomatic below differs, because its value does carry the
	/// segment.
	/// </summary>
	public const string Import_CSVMetadataAutomatic = "Import_CSVMetadataAutomatic";

	public const string Import_CSVAssociationsAutomatic = "Import_CSVAssociationsAutomatic";

	public const string Import_CSVDataQualityAutomatic = "Import_CSVDataQualityAutomatic";

	public const string Import_CSVMetadataTranslationsAutomatic = "Import_CSV_CSVMetadataTranslationsAutomatic";

	public const string Import_CSVResults = "Import_CSVResults";

	/// <summary>
	/// Database values mix two casings. The first three keys and DataLakeGen2 use Import_BDD_, and
	/// the rest use Import_Bdd_, while every constant name uses Bdd.
	/// </summary>
	public const string Import_Bdd_Oracle = "Import_BDD_Oracle";
	public const string Import_Bdd_SqlServer = "Import_BDD_SqlServer";
	public const string Import_Bdd_DedicatedSqlPool = "Import_BDD_DedicatedSqlPool";
	public const string Import_Bdd_DbTwo = "Import_Bdd_DbTwo";
	public const string Import_Bdd_Hive = "Import_Bdd_Hive";
	public const string Import_Bdd_MongoDB = "Import_Bdd_MongoDB";
	public const string Import_Bdd_Snowflake = "Import_Bdd_Snowflake";
	public const string Import_Bdd_Teradata = "Import_Bdd_Teradata";
	public const string Import_Bdd_Vectorwise = "Import_Bdd_Vectorwise";
	public const string Import_Bdd_SybaseIQ = "Import_Bdd_SybaseIQ";
	public const string Import_Bdd_PostgreSQL = "Import_Bdd_PostgreSQL";
	public const string Import_Bdd_DataLakeGen2 = "Import_BDD_DataLakeGen2";
    public const string Import_Bdd_MySql = "Import_Bdd_MySql";
    public const string Import_Bdd_BigQuery = "Import_Bdd_BigQuery";
    public const string Import_Bdd_SapHana = "Import_Bdd_SapHana";
    public const string Import_Bdd_Starburst = "Import_Bdd_Starburst";
    public const string Import_Bdd_MariaDB = "Import_Bdd_MariaDB";

    /// <summary>
    /// ETL values also mix casing: the first two use Import_ETL_ and the rest use Import_Etl_.
    /// </summary>
    public const string Import_Etl_DataStage = "Import_ETL_DataStage";
	public const string Import_Etl_Genio = "Import_ETL_Genio";
	public const string Import_Etl_ODI = "Import_Etl_ODI";
	public const string Import_Etl_Talend = "Import_Etl_Talend";
	public const string Import_Etl_Informatica = "Import_Etl_Informatica";
	public const string Import_Etl_PlSql = "Import_Etl_PlSql";
	public const string Import_Etl_SAPDS = "Import_Etl_SAPDS";
	public const string Import_Etl_SSIS = "Import_Etl_SSIS";
	public const string Import_Etl_Stambia = "Import_Etl_Stambia";
	public const string Import_Etl_Transacsql = "Import_Etl_Transacsql";
	public const string Import_Etl_Dbt = "Import_Etl_Dbt";
	public const string Import_Etl_Databricks = "Import_Etl_Databricks";
	public const string Import_Etl_FlowTable = "Import_Etl_FlowTable";

    public const string Import_DataVisualization_Tableau = "Import_DataVisualization_Tableau";

	public const string Import_DataVisualization_SAP_BI_Document = "Import_DataVisualization_SAP_BI_Document";

	public const string Import_DataVisualization_SAP_BI_Univers = "Import_DataVisualization_SAP_BI_Univers";

	public const string Import_DataVisualization_SAP_BI_Idt = "Import_DataVisualization_SAP_BI_Idt";

	public const string Import_DataVisualization_Strategy = "Import_DataVisualization_Strategy";

	public const string Import_DataVisualization_Qlikview = "Import_DataVisualization_Qlikview";

	public const string Import_DataVisualization_QlikSense = "Import_DataVisualization_QlikSense";

    public const string Import_DataVisualization_SSRS = "Import_DataVisualization_SSRS";

	public const string Import_DataVisualization_PowerBi = "Import_DataVisualization_PowerBi";

	/// <summary>
	/// This value uses the Import_Reporting_ prefix, not Import_DataVisualization_ like its
	/// constant name and the keys above it.
	/// </summary>
	public const string Import_DataVisualization_Cognos = "Import_Reporting_Cognos";

	#endregion

    #region Customization

    /// <summary>
    /// Customization values start with Administration_Custom_, which is not the
    /// Administration_Customization category key.
    /// </summary>
    public const string Custom_Metadata = "Administration_Custom_Metadata";
    public const string Custom_Association = "Administration_Custom_Association";
    public const string Custom_FieldCategory = "Administration_Custom_FieldCategory";

    public const string Custom_Workflow = "Administration_Custom_Workflow";

    public const string Custom_ListsOfValues = "Administration_Custom_ListsOfValues";
    public const string Custom_Tags = "Administration_Custom_Tags";
    /// <summary>
    /// The value is the singular Language, while the constant name is Custom_Languages.
    /// </summary>
    public const string Custom_Languages = "Administration_Custom_Language";

    public const string Custom_Portal = "Administration_Custom_Portal";

    public const string Custom_Interface = "Administration_Custom_Interface";

    public const string Custom_Synonyms = "Administration_Custom_Synonyms";

		public const string Custom_Weighting = "Administration_Custom_Weighting";

    #endregion

    #region Parameter

    /// <summary>
    /// Parameter entries use Administration_Settings_ rather than the Administration_Parameter
    /// category key.
    /// </summary>
    public const string Settings_Licence = "Administration_Settings_Licence";

    public const string Settings_MailServer = "Administration_Settings_MailServer";

    public const string Settings_Notifications = "Administration_Settings_Notifications";

    public const string Settings_Portal = "Administration_Settings_Portal";

    public const string Settings_ScheduleAgents = "Administration_Settings_ScheduleAgents";

    public const string Settings_SsoAuthentication = "Administration_Settings_SsoAuthentication";

    public const string Settings_BrowserExtension = "Administration_Settings_BrowserExtension";

    #endregion

    #region Information

    /// <summary>
    /// Information values use the plural Informations segment, unlike the
    /// Administration_Information category key.
    /// </summary>
    public const string Administration_Informations_LogViewer = "Administration_Informations_LogViewer";

    public const string Administration_Informations_SecurityGraph = "Administration_Informations_SecurityGraph";

    public const string Administration_Informations_SecurityTree = "Administration_Informations_SecurityTree";

    public const string Administration_Informations_MetaModel = "Administration_Informations_MetaModel";

    #endregion

    #region Advanced

    /// <summary>
    /// Advanced entries use a Technical_ prefix instead of Administration_Advanced. The Cache and
    /// Sessions values also differ from their names: Cache maps to
    /// Technical_Administration_CacheManagement.
    /// </summary>
    public const string Technical_Administration_Cache = "Technical_Administration_CacheManagement";

		public const string Technical_Administration_Sessions = "Technical_Administration_SessionManagement";

		public const string Technical_Administration_RuntimeInfos = "Technical_Administration_RuntimeInfos";

    public const string Technical_Administration_BuildInfos = "Technical_Administration_BuildInfos";

    public const string Technical_Administration_WebsiteAdministration = "Technical_Administration_WebsiteAdministration";

	public const string Technical_Administration_AISearchAdministration = "Technical_Administration_AISearchAdministration";

	public const string Technical_Administration_StoredProcedure = "Technical_Administration_StoredProcedure";

    /// <summary>
    /// Integrity and data maintenance entries use their own Technical_ sub-prefixes instead of
    /// Technical_Administration_.
    /// </summary>
    public const string Technical_Integrity_VerifyDatabaseModelIntegrity = "Technical_Integrity_VerifyDatabaseModelIntegrity";

    public const string Technical_DataMaintenance_CompositeKey = "Technical_DataMaintenance_CompositeKey";

    #endregion

    #endregion
}
