/*
 * Holds fixed text keys that identify source technologies, mostly as display strings that contain
 * spaces and mixed case. The class has only constants, so callers compare or store these strings
 * directly. Equality checks must use the exact spelling and casing given here unless the caller
 * compares case-insensitively.
 */
namespace CalreVik.Connectivity.Models.Cartography.Constants;
public class TechnologyKeys
{
    /// <summary>
    /// These are const fields, so their values are compiled into every referencing assembly.
    /// Changing one requires rebuilding those callers, or they keep the old text.
    /// </summary>
    public const string SqlServer = "Sql Server";
    public const string DedicatedSqlPool = "Dedicated Sql Pool";
    public const string Oracle = "Oracle";
    public const string Snowflake = "Snowflake";
    public const string PostgreSql = "PostgreSQL";
    public const string DataLakeGen2 = "DataLake gen2";
    public const string MySql = "MySql";
    public const string BigQuery = "BigQuery";
    public const string Sybase = "Sybase";
    public const string DB2 = "DB2";
    public const string Teradata = "Teradata";
    public const string SapHana = "SAP Hana";
    public const string Starburst = "Starburst";
    public const string MariaDB = "MariaDB";
    public const string MongoDB = "MongoDB";
    public const string Elastic = "Elastic";
    public const string Tableau = "Tableau";
    public const string SSRS = "SSRS";
    public const string SAPBIUnivers = "SAP BI Univers";
    public const string SAPBIDocument = "SAP BO Webi";
    public const string SAPBIIdt = "SAP BI Idt";
    public const string QlikSense = "Qlik Sense";
    public const string PowerBi = "Power BI";
    public const string Strategy = "Strategy";
    public const string Cognos = "Cognos";
    public const string Talend = "Talend";
    public const string Stambia = "Stambia";
    public const string SSIS = "SSIS";
    public const string SAPBODS = "SAP BODS";
    public const string DBT = "DBT";
    public const string Databricks = "Databricks";
    public const string Genio = "Genio";
    public const string ODI = "ODI";
    public const string FlowTable = "FlowTable";
    public const string AS400 = "AS 400";
    public const string Access = "Access";
    public const string Excel = "Excel";
    /// <summary>
    /// Two separate fallback keys exist, with different text, so a comparison against one does not
    /// match the other.
    /// </summary>
    public const string Unknown = "Unknown";
    public const string Undefined = "Undefined";
}
