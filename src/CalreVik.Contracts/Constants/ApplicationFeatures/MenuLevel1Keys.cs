/*
 * Declares the string keys of a navigation menu at three levels: MenuLevel1Keys for sections,
 * MenuLevel2Keys for subsections and MenuLevel3Keys for pages, plus MenuTypeKeys for the menu
 * kind. Most level-2 values extend a level-1 key with an underscore and a name, as
 * "Administration" becomes "Administration_Security", and many level-3 values extend a level-2 key
 * the same way. The pattern is not uniform. The Technical level-2 keys use spaces, and several
 * level-3 groups use a different prefix or letter case. Nothing here links a key to its parent, so
 * that relation exists only in the shape of the strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.Contracts.Constants.ApplicationFeatures;

#pragma warning disable format
/// <summary>
/// Level-1 values are plain words. AdvancedModule's value contains a space and a lowercase second
/// word, so any match must use exactly "Advanced module".
/// </summary>
public static class MenuLevel1Keys
{
    public const string Portal = "Portal";
    public const string AdvancedModule = "Advanced module";
    public const string Organization = "Organization";
    public const string Documentation = "Documentation";
    public const string Import = "Import";
    public const string Administration = "Administration";
    public const string Technical = "Technical";
}
#pragma warning restore format

[SuppressMessage("ReSharper", "InconsistentNaming")]
public static class MenuLevel2Keys
{
    public const string Administration_Security = "Administration_Security";
    public const string Administration_Customization = "Administration_Customization";
    public const string Administration_Settings = "Administration_Settings";
    public const string Administration_Informations = "Administration_Informations";

    /// <summary>
    /// The Technical keys use spaces, as in "Technical Administration", while the level-3 Technical
    /// keys use underscores, so no level-3 key can be built by appending to these values.
    /// </summary>
    public const string Technical_Administration = "Technical Administration";
    public const string Technical_DataMaintenance = "Technical Data Maintenance";
    public const string Technical_Integrity = "Technical Integrity";

    public const string Organization_UserComments = "Organization_UserComments";
    public const string Organization_Workflow = "Organization_Workflow";
    public const string Organization_DataQuality = "Organization_DataQuality";
    public const string Organization_ImpactAnalysis = "Organization_ImpactAnalysis";
    public const string Organization_Tasks = nameof(Organization_Tasks);

    public const string Documentation_Create = "Documentation_Create";
    /// <summary>
    /// The value is "Documentation_Visualizaation", which is neither the member name nor
    /// ApplicationFeaturesKeys.Documentation_Visualization, so compare against this constant rather
    /// than retyping the string.
    /// </summary>
    public const string Documentation_Visualization = "Documentation_Visualizaation";

    public const string Import_CSV = "Import_CSV";
    public const string Import_CSV_Automatic = "Import_CSV_Automatic";
    public const string Import_BDD = "Import_BDD";
    public const string Import_ETL = "Import_ETL";
    public const string Import_DataVisualization = "Import_DataVisualization";
}

[SuppressMessage("ReSharper", "InconsistentNaming")]
public static class MenuLevel3Keys
{
    public const string Security_Domains = "Administration_Security_Domains";
    public const string Security_DomainGroups = "Administration_Security_DomainGroups";
    public const string Security_UserGroups = "Administration_Security_UserGroups";
    public const string Security_Roles = "Administration_Security_Roles";
    public const string Security_Users = "Administration_Security_Users";
    /// <summary>
    /// Manual CSV page keys are the level-2 "Import_CSV" followed by "_" and the member suffix,
    /// giving "Import_CSV_CSVMetadata".
    /// </summary>
    public const string Import_CSVMetadata = "Import_CSV_CSVMetadata";
    public const string Import_CSVAssociations = "Import_CSV_CSVAssociations";
    public const string Import_CSVDataQuality = "Import_CSV_CSVDataQuality";
    public const string Import_CSVMetadataTranslations = "Import_CSV_CSVMetadataTranslations";

    /// <summary>
    /// Three automatic keys lack the "Import_CSV_" segment, as in "Import_CSVMetadataAutomatic",
    /// but the translations key keeps it. Import_CSVResults has the same value as
    /// ApplicationFeaturesKeys.Import_CSVResults.
    /// </summary>
    public const string Import_CSVMetadataAutomatic = "Import_CSVMetadataAutomatic";
    public const string Import_CSVAssociationsAutomatic = "Import_CSVAssociationsAutomatic";
    public const string Import_CSVDataQualityAutomatic = "Import_CSVDataQualityAutomatic";
    public const string Import_CSVMetadataTranslationsAutomatic = "Import_CSV_CSVMetadataTranslationsAutomatic";
    public const string Import_CSVResults = "Import_CSVResults";

    /// <summary>
    /// Only the Oracle and SqlServer literals use the uppercase "Import_BDD_" of the level-2 key.
    /// The nameof keys and the PostgreSQL literal use "Import_Bdd_", which a case-sensitive
    /// comparison treats as a different prefix. The ETL group splits the same way: DataStage and
    /// Genio use "Import_ETL_", the rest "Import_Etl_".
    /// </summary>
    public const string Import_Bdd_Oracle = "Import_BDD_Oracle";
    public const string Import_Bdd_SqlServer = "Import_BDD_SqlServer";
    /// <summary>
    /// nameof makes this value "Import_Bdd_DbTwo", whereas the matching feature key is "DB2".
    /// </summary>
    public const string Import_Bdd_DbTwo = nameof(Import_Bdd_DbTwo);
    public const string Import_Bdd_Hive = nameof(Import_Bdd_Hive);
    public const string Import_Bdd_MongoDB = nameof(Import_Bdd_MongoDB);
    public const string Import_Bdd_Snowflake = nameof(Import_Bdd_Snowflake);
    public const string Import_Bdd_Teradata = nameof(Import_Bdd_Teradata);
    public const string Import_Bdd_Vectorwise = nameof(Import_Bdd_Vectorwise);
    public const string Import_Bdd_SybaseIQ = nameof(Import_Bdd_SybaseIQ);
    public const string Import_Bdd_PostgreSQL = "Import_Bdd_PostgreSQL";

    public const string Import_Etl_DataStage = "Import_ETL_DataStage";
    public const string Import_Etl_Genio = "Import_ETL_Genio";
    public const string Import_Etl_ODI = nameof(Import_Etl_ODI);
    public const string Import_Etl_Talend = nameof(Import_Etl_Talend);
    public const string Import_Etl_Informatica = nameof(Import_Etl_Informatica);
    public const string Import_Etl_PlSql = nameof(Import_Etl_PlSql);
    public const string Import_Etl_SAPDS = nameof(Import_Etl_SAPDS);
    public const string Import_Etl_SSIS = nameof(Import_Etl_SSIS);
    public const string Import_Etl_Stambia = nameof(Import_Etl_Stambia);
    public const string Import_Etl_Transacsql = nameof(Import_Etl_Transacsql);

    /// <summary>
    /// All visualization page keys come from nameof and keep underscores inside "SAP_BI_", unlike
    /// the feature values such as "SAPBIDocument".
    /// </summary>
    public const string Import_DataVisualization_Tableau = nameof(Import_DataVisualization_Tableau);
    public const string Import_DataVisualization_SAP_BI_Document = nameof(Import_DataVisualization_SAP_BI_Document);
    public const string Import_DataVisualization_SAP_BI_Univers = nameof(Import_DataVisualization_SAP_BI_Univers);
    public const string Import_DataVisualization_SAP_BI_Idt = nameof(Import_DataVisualization_SAP_BI_Idt);
    public const string Import_DataVisualization_Microstrategy = nameof(Import_DataVisualization_Microstrategy);
    public const string Import_DataVisualization_Qlikview = nameof(Import_DataVisualization_Qlikview);
    public const string Import_DataVisualization_SSRS = nameof(Import_DataVisualization_SSRS);
    public const string Import_DataVisualization_PowerBi = nameof(Import_DataVisualization_PowerBi);

    /// <summary>
    /// Custom page keys start with "Administration_Custom_", not the level-2
    /// "Administration_Customization". Custom_Languages stores the singular
    /// "Administration_Custom_Language".
    /// </summary>
    public const string Custom_Metadata = "Administration_Custom_Metadata";
    public const string Custom_Association = "Administration_Custom_Association";
    public const string Custom_Workflow = "Administration_Custom_Workflow";
    public const string Custom_ListsOfValues = "Administration_Custom_ListsOfValues";
    public const string Custom_Tags = "Administration_Custom_Tags";
    public const string Custom_Languages = "Administration_Custom_Language";
    public const string Custom_Portal = "Administration_Custom_Portal";
    public const string Custom_Interface = "Administration_Custom_Interface";

    public const string Settings_Licence = "Administration_Settings_Licence";
    public const string Settings_MailServer = "Administration_Settings_MailServer";
    public const string Settings_Notifications = "Administration_Settings_Notifications";
    public const string Settings_Portal = "Administration_Settings_Portal";
    public const string Settings_ScheduleAgents = "Administration_Settings_ScheduleAgents";
    public const string Settings_SsoAuthentication = "Administration_Settings_SsoAuthentication";

    public const string Administration_Informations_LogViewer = "Administration_Informations_LogViewer";
    public const string Administration_Informations_SecurityGraph = "Administration_Informations_SecurityGraph";
	public const string Administration_Informations_SecurityTree = nameof(Administration_Informations_SecurityTree);
    public const string Administration_Informations_MetaModel = "Administration_Informations_MetaModel";


    /// <summary>
    /// The Cache and Sessions values end in "CacheManagement" and "SessionManagement", words the
    /// member names lack; the remaining Technical keys equal their names.
    /// </summary>
    public const string Technical_Administration_Cache = "Technical_Administration_CacheManagement";
    public const string Technical_Administration_Sessions = "Technical_Administration_SessionManagement";
    public const string Technical_Administration_RuntimeInfos = nameof(Technical_Administration_RuntimeInfos);
    public const string Technical_Administration_BuildInfos = nameof(Technical_Administration_BuildInfos);
    public const string Technical_Administration_WebsiteAdministration = nameof(Technical_Administration_WebsiteAdministration);

    public const string Technical_Integrity_VerifyDatabaseModelIntegrity = nameof(Technical_Integrity_VerifyDatabaseModelIntegrity);

    public const string Technical_DataMaintenance_CompositeKey = nameof(Technical_DataMaintenance_CompositeKey);

}
#pragma warning restore format

/// <summary>
/// Holds the single menu type key, whose value equals its name.
/// </summary>
public static class MenuTypeKeys
{
    public const string MainNavigation = "MainNavigation";
}
