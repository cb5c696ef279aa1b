/*
 * Names every technology a schedule can use, grouped in regions by kind: connections, CSV imports
 * in reference and automatic variants, databases, ETL tools, data visualization, notification,
 * workflow, export, schedule cleanup and indexing. No two constants share a value, so a stored
 * value maps back to exactly one constant. Database, ETL and visualization values drop the prefix
 * of their names, while connection and CSV values keep it.
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public class ScheduleTechnologyKeys
{
    #region Connection

    public const string Connection_List = "Connection_List";
    
    #endregion
    
    #region Reference

    /// <summary>
    /// Each of these four has an automatic counterpart whose value is the same text followed by
    /// "_Automatic", e.g. "Csv_Metadata" and "Csv_Metadata_Automatic".
    /// </summary>
    public const string Csv_Metadata = "Csv_Metadata";
    public const string Csv_DataQuality = "Csv_DataQuality";
    public const string Csv_Association = "Csv_Association";
    public const string Csv_MetadataTranslations = "Csv_MetadataTranslations";

    #endregion

    #region Automatic
    /// <summary>
    /// These are listed in a different order from the reference group, with DataQuality first, so
    /// pair them by name and not by position.
    /// </summary>
    public const string Csv_DataQuality_Automatic = "Csv_DataQuality_Automatic";
    public const string Csv_Metadata_Automatic = "Csv_Metadata_Automatic";
    public const string Csv_Association_Automatic = "Csv_Association_Automatic";
    public const string Csv_MetadataTranslations_Automatic = "Csv_MetadataTranslations_Automatic";

    #endregion
    
    #region BDD

    /// <summary>
    /// Values are the names without the "Bdd_" prefix.
    /// </summary>
    public const string Bdd_Oracle = "Oracle";
    public const string Bdd_SqlServer = "SqlServer";
    public const string Bdd_DedicatedSqlPool = "DedicatedSqlPool";
    public const string Bdd_DB2 = "DB2";
    public const string Bdd_Hive = "Hive";
    public const string Bdd_MongoDB = "MongoDB";
    public const string Bdd_PostgreSQL = "PostgreSQL";
    public const string Bdd_Snowflake = "Snowflake";
    public const string Bdd_Teradata = "Teradata";
    public const string Bdd_Vectorwise = "Vectorwise";
    public const string Bdd_SybaseIQ = "SybaseIQ";
    public const string Bdd_DataLakeGen2 = "DataLakeGen2";
    public const string Bdd_MySql = "MySql";
    public const string Bdd_BigQuery = "BigQuery";
    public const string Bdd_SapHana = "SapHana";
    public const string Bdd_Starburst = "Starburst";
    public const string Bdd_MariaDB = "MariaDB";

    #endregion

    #region ETL

    public const string Etl_Talend = "Talend";
    public const string Etl_Genio = "Genio";
    public const string Etl_ODI = "ODI";
    public const string Etl_Datastage = "Datastage";
    public const string Etl_Informatica = "Informatica";
    public const string Etl_PLSQL = "PLSQL";
    /// <summary>
    /// The value differs from the name's suffix: "SAPDS" rather than "SAPBODS".
    /// </summary>
    public const string Etl_SAPBODS = "SAPDS";
    public const string Etl_SSIS = "SSIS";
    public const string Etl_Stambia = "Stambia";
    public const string Etl_TransacSql = "TransacSql";
    /// <summary>
    /// The value is upper case, "DBT", while the name is Etl_Dbt, so case-sensitive comparisons
    /// must use the upper-case form.
    /// </summary>
    public const string Etl_Dbt = "DBT";
    public const string Etl_Databricks = "Databricks";
    public const string Etl_FlowTable = "FlowTable";

    #endregion
    
    #region DataVisualization

    /// <summary>
    /// These values likewise carry no prefix.
    /// </summary>
    public const string DataVisualization_SAPBIDocument = "SAPBIDocument";
    public const string DataVisualization_SAPBIUnivers = "SAPBIUnivers";
    public const string DataVisualization_SAPBIIdt = "SAPBIIdt";
    public const string DataVisualization_Strategy = "Strategy";
    public const string DataVisualization_Qlikview = "Qlikview";
    public const string DataVisualization_QlikSense = "QlikSense";
    public const string DataVisualization_SSRS = "SSRS";
    public const string DataVisualization_Tableau = "Tableau";
    public const string DataVisualization_PowerBi = "PowerBi";
    public const string DataVisualization_Cognos = "Cognos";
    #endregion
    
    #region Notification

    /// <summary>
    /// Same text as ScheduleJobKeys.FavoriteMail.
    /// </summary>
    public const string FavoriteMail = "FavoriteMail";

    #endregion
    
    #region Workflow

    /// <summary>
    /// Unlike FavoriteMail, this value differs from ScheduleJobKeys.WorkflowTransitionValidation.
    /// </summary>
    public const string WorkflowValidation = "WorkflowValidation";

    #endregion
    
    #region Export

    public const string ExportCleanup = "ExportCleanup";

    #endregion
    
    #region Schedule

    /// <summary>
    /// ExportCleanup above, this one and AiSearchIndexer below each share their text with the
    /// ScheduleJobKeys constant of the same name.
    /// </summary>
    public const string ScheduleCleanup = "ScheduleCleanup";
    #endregion

    #region Indexer

    public const string AiSearchIndexer = "AiSearchIndexer";

    #endregion
}
