namespace CalreVik.Connectivity.Common.Enums
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering members
    /// changes the number of every member after that point. Add new members at the end.
    /// </summary>
    public enum ConnectorTypeEnum
    { 
        Oracle,
        SqlServer,
        Talend,
        Genio,
        Tableau,
        Snowflake,
        SAPBIDocument,
        CsvAutomatic,
        SAPBIUnivers,
        SAPBIIdt,
        MySql,
        PowerBi,
        Informatica,
        QlikView,
        QlikSense,
        SSRS,
        ODI,
        SSIS,
        Datastage,
        PLSQL,
        TransacSQL,
        Stambia,
        BODS,
        DB2,
        Teradata,
        Vectorwise,
        MongoDB,
        FromTable,
        SAPDS,
        PostgreSQL,
        DedicatedSqlPool,
        DataLakeGen2,
        BigQuery,
        Strategy,
        DBT,
        Databricks,
        FlowTable,
        SapHana,
        Starburst,
        MariaDB,
        Cognos
    }
}
