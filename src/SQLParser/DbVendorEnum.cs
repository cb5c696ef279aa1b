/*
 * Two vendor enums with different numbering: Oracle is 2 in the first and 1 in the second, so one
 * integer names different members.
 */
namespace SQLParser
{
	public enum DbVendorEnum
	{
		Generic = 1,
		Oracle = 2,
		SqlServer = 3,
		TeraData = 4,
		MySql = 5,
		Db2 = 6,
		PostgreSql = 7,
		ODBC = 8,
		OLEDB = 9,
		MsAccess = 10,
		MsEcxel = 11,
		SybaseIQ = 12,
		ADOdb = 13,
		Service = 14,
		Vectorwise = 15,
		SqlServerOld = 16,
		Snowflake = 17,
		Databricks = 18
	}

	public enum EDbVendorEnum
	{
		Generic = 0,
		Oracle = 1,
		SqlServer = 2,
		TeraData = 4,
		MySql = 5,
		Db2 = 6,
		PostgreSql = 7,
		Snowflake = 8,
		Databricks = 9
	}
}
