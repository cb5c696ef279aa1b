/*
 * Technology names for schedules, grouped by category: databases, ETL tools, data visualization
 * tools, CSV import kinds, notification and workflow. In the database, ETL and visualization
 * regions the field prefix names the category, but the value is only the part after the
 * underscore. The Csv fields keep their prefix in the value. The notification and workflow fields
 * have no prefix.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public class ScheduleTechnologyKeys
    {
        #region Bdd type
        /// <summary>
        /// These values are literals, not nameof, so renaming a field here leaves the stored string
        /// unchanged.
        /// </summary>
        public const string Bdd_Oracle = "Oracle";
        public const string Bdd_SqlServer = "SqlServer";
        public const string Bdd_DB2 = "DB2";
        public const string Bdd_Hive = "Hive";
        public const string Bdd_MongoDB = "MongoDB";
        public const string Bdd_PostgreSQL = "PostgreSQL";
        public const string Bdd_Snowflake = "Snowflake";
        public const string Bdd_Teradata = "Teradata";
        public const string Bdd_Vectorwise = "Vectorwise";
        public const string Bdd_SybaseIQ = "SybaseIQ";
        #endregion

        #region Etl type
        public const string Etl_Talend = "Talend";
        public const string Etl_Genio = "Genio";
        public const string Etl_ODI = "ODI";
        public const string Etl_Datastage = "Datastage";
        public const string Etl_Informatica = "Informatica";
        public const string Etl_PLSQL = "PLSQL";
        public const string Etl_SAPDS = "SAPDS";
        public const string Etl_SSIS = "SSIS";
        public const string Etl_Stambia = "Stambia";
        public const string Etl_TransacSql = "TransacSql";
        #endregion

        #region Data Visualization type
        public const string DataVisualization_SAPBIDocument = "SAPBIDocument";
        public const string DataVisualization_SAPBIUnivers = "SAPBIUnivers";
        public const string DataVisualization_SAPBIIdt = "SAPBIIdt";
        public const string DataVisualization_Microstrategy = "Microstrategy";
        public const string DataVisualization_Qlikview = "Qlikview";
        public const string DataVisualization_SSRS = "SSRS";
        public const string DataVisualization_Tableau = "Tableau";
        public const string DataVisualization_PowerBi = "PowerBi";
        #endregion

        #region Csv type
        /// <summary>
        /// Each of these four Csv kinds has a twin below whose value is the same string followed by
        /// _Automatic. The twins are listed in a different order.
        /// </summary>
        public const string Csv_Metadata = "Csv_Metadata";
        public const string Csv_DataQuality = "Csv_DataQuality";
        public const string Csv_Association = "Csv_Association";
        public const string Csv_MetadataTranslations = "Csv_MetadataTranslations";

        public const string Csv_DataQuality_Automatic = "Csv_DataQuality_Automatic";
        public const string Csv_Metadata_Automatic = "Csv_Metadata_Automatic";
        public const string Csv_Association_Automatic = "Csv_Association_Automatic";
        public const string Csv_MetadataTranslations_Automatic = "Csv_MetadataTranslations_Automatic";
        #endregion

        #region Notification type
        /// <summary>
        /// Unlike the earlier regions, this value comes from nameof, so it equals the field name
        /// and changes with any rename.
        /// </summary>
        public const string MetadataSubscriptionMail = nameof(MetadataSubscriptionMail);
        #endregion

        #region Workflow type
        /// <summary>
        /// Also nameof-based. WorkflowValidation differs from
        /// ScheduleJobKeys.WorkflowTransitionValidation, so the two strings aren't interchangeable.
        /// </summary>
        public const string WorkflowValidation = nameof(WorkflowValidation);
        #endregion
    }
}
