/*
 * Connector kinds are numbered implicitly from zero in declaration order, so inserting or
 * reordering members shifts the numbers of all later members.
 */
namespace CalreVik.Connectivity.Common.Enums
{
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
		Hana,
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
		SapDs,
		PostgreSQL
	}
}
