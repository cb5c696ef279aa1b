/*
 * Defines the technologies a cartography element can come from, each with a stored number and a
 * display label. The second group adds alias names that reuse existing numbers rather than new
 * ones, and each alias carries the same label as the member it points to, so a label lookup by
 * value gives the same text either way.
 */
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Connectivity.Models.Cartography.Constants
{
    /// <summary>
    /// Numeric values may be stored, so keep existing numbers when adding members.
    /// </summary>
    public enum TechnologyEnum
    {
        /// <summary>
        /// Zero is default(TechnologyEnum), so any unassigned field reads as Undefined.
        /// </summary>
        [Display(Name = "Undefined")] Undefined = 0,
        [Display(Name = "Sql Server")] SqlServer = 1,
        [Display(Name = "Dedicated Sql Pool")] DedicatedSqlPool = 2,
        [Display(Name = "Oracle")] Oracle = 3,
        [Display(Name = "Snowflake")] Snowflake = 4,
        [Display(Name = "PostgreSQL")] PostgreSql = 5,
        [Display(Name = "DataLake gen2")] DataLakeGen2 = 6,
        [Display(Name = "MySql")] MySql = 7,
        [Display(Name = "BigQuery")] BigQuery = 8,
        [Display(Name = "SAP Hana")] SapHana = 9,
        [Display(Name = "Starburst")] Starburst = 10,
        [Display(Name = "MariaDB")] MariaDB = 11,
        [Display(Name = "MongoDB")] MongoDB = 12,
        [Display(Name = "Tableau")] Tableau = 13,
        [Display(Name = "SSRS")] SSRS = 14,
        [Display(Name = "SAP BI Univers")] SAPBIUnivers = 15,
        /// <summary>
        /// The label "SAP BO Webi" differs from the member name, so a label lookup shows different
        /// text than ToString.
        /// </summary>
        [Display(Name = "SAP BO Webi")] SAPBIDocument = 16,
        [Display(Name = "SAP BI Idt")] SAPBIIdt = 17,
        [Display(Name = "Qlik Sense")] QlikSense = 18,
        [Display(Name = "Power BI")] PowerBi = 19,
        [Display(Name = "Strategy")] Strategy = 20,
        [Display(Name = "Cognos")] Cognos = 21,
        [Display(Name = "Talend")] Talend = 22,
        [Display(Name = "Stambia")] Stambia = 23,
        [Display(Name = "SSIS")] SSIS = 24,
        [Display(Name = "SAP BODS")] SAPBODS = 25,
        [Display(Name = "DBT")] DBT = 26,
        [Display(Name = "Databricks")] Databricks = 27,
        [Display(Name = "Genio")] Genio = 28,
        [Display(Name = "ODI")] ODI = 29,
        [Display(Name = "FlowTable")] FlowTable = 30,
        [Display(Name = "Excel")] Excel = 31,
        /// <summary>
        /// Unknown (32) is distinct from Undefined (0); Other aliases it below.
        /// </summary>
        [Display(Name = "Unknown")] Unknown = 32,
        /// <summary>
        /// QlikView holds the highest number, so a new member would take 34.
        /// </summary>
        [Display(Name = "QlikView")] QlikView = 33,

        // The same technologies under the names the connectors and the mapping engine use.
        [Display(Name = "Undefined")] NotSet = Undefined,
        /// <summary>
        /// Other == Unknown == 32, so a switch with case labels for both fails to compile as a
        /// duplicate.
        /// </summary>
        [Display(Name = "Unknown")] Other = Unknown,
        /// <summary>
        /// Enum.GetName(5) may return either PostgreSql or PostgreSQL, because two names share the
        /// value.
        /// </summary>
        [Display(Name = "PostgreSQL")] PostgreSQL = PostgreSql,
        [Display(Name = "Power BI")] PowerBI = PowerBi,
        [Display(Name = "SSRS")] Ssrs = SSRS,
        [Display(Name = "SSIS")] Ssis = SSIS,
        [Display(Name = "SAP BI Univers")] SapBiUnivers = SAPBIUnivers,
        [Display(Name = "SAP BO Webi")] SapBiDocument = SAPBIDocument,
        [Display(Name = "SAP BI Idt")] SapBiIdt = SAPBIIdt,
        /// <summary>
        /// Despite the different name, SapDataServices is SAPBODS, value 25.
        /// </summary>
        [Display(Name = "SAP BODS")] SapDataServices = SAPBODS,
        [Display(Name = "DBT")] Dbt = DBT,
        [Display(Name = "ODI")] Odi = ODI
    }
}
