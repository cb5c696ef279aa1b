/*
 * Translates between three vendor enumerations: DbVendorEnum, which also names connection kinds
 * such as ODBC, OLEDB or ADO; the narrower EDbVendorEnum held by the parsers; and the gudusoft
 * EDbVendor that TGSqlParser expects. It also maps vendor names to enum values and DbVendorEnum
 * values to display labels. Each enum-to-enum mapping is a switch in which Oracle, SQL Server,
 * Teradata, MySQL, DB2 and PostgreSQL have their own targets, and any value without a case falls
 * back to a generic one. Only a null name string makes a method throw.
 */
using System;

namespace SQLParser
{
    public static class DbVendorExtension
    {
        /// <summary>
        /// Matches the upper-cased name against fixed labels; ToUpper uses the current culture, and
        /// a null name throws NullReferenceException. Only the spaced form "SQL SERVER" maps to
        /// SqlServer, and "SQLSERVER" has no case here.
        /// </summary>
        public static DbVendorEnum GetBddType(string bdd)
        {
            switch (bdd.ToUpper())
            {
                case "ORACLE":
                    return DbVendorEnum.Oracle;
                // This key is the upper-cased form of the label that ToString gives SqlServer, so
                // that label maps back.
                case "SQL SERVER":
                    return DbVendorEnum.SqlServer;
                case "TERADATA":
                    return DbVendorEnum.TeraData;
                case "MYSQL":
                    return DbVendorEnum.MySql;
                case "DB2":
                    return DbVendorEnum.Db2;
                case "POSTGRESQL":
                    return DbVendorEnum.PostgreSql;
                case "ODBC":
                    return DbVendorEnum.ODBC;
                case "OLEDB":
                    return DbVendorEnum.OLEDB;
                case "MSACCESS":
                    return DbVendorEnum.MsAccess;
                case "MSECXEL":
                    return DbVendorEnum.MsEcxel;
                case "SYBASEIQ":
                    return DbVendorEnum.SybaseIQ;
                case "ADODB":
                    return DbVendorEnum.ADOdb;
                case "SERVICE":
                    return DbVendorEnum.Service;
                case "VECTORWISE":
                    return DbVendorEnum.Vectorwise;
                case "SQLSERVEROLD":
                    return DbVendorEnum.SqlServerOld;
                // Any name that is not listed yields Generic.
                default:
                    return DbVendorEnum.Generic;
            }
        }

        /// <summary>
        /// Coarser than GetBddType. "SQL SERVER", "SQLSERVER" and "SQLSERVEROLD" all become
        /// SqlServer, and connection kinds such as "ODBC" fall through to Generic.
        /// </summary>
        public static EDbVendorEnum GetEdbVendorByType(string bdd)
        {
            switch (bdd.ToUpper())
            {
                case "ORACLE":
                    return EDbVendorEnum.Oracle;
                case "SQL SERVER":
                case "SQLSERVER":
                case "SQLSERVEROLD":
                    return EDbVendorEnum.SqlServer;
                case "TERADATA":
                    return EDbVendorEnum.TeraData;
                case "MYSQL":
                    return EDbVendorEnum.MySql;
                case "DB2":
                    return EDbVendorEnum.Db2;
                case "POSTGRESQL":
                    return EDbVendorEnum.PostgreSql;
                // Has its own case but returns the same Generic value as the default.
                case "SNOWFLAKE":
                    return EDbVendorEnum.Generic;
                default:
                    return EDbVendorEnum.Generic;
            }
        }

        /// <summary>
        /// Enum values already have an instance ToString(), which C# prefers over an extension
        /// method. So this mapping runs only when it is called as
        /// DbVendorExtension.ToString(vendor).
        /// </summary>
        public static String ToString(this DbVendorEnum vendor)
        {
            switch (vendor)
            {
                case DbVendorEnum.Generic:
                    return "Generic";

                case DbVendorEnum.Oracle:
                    return "Oracle";

                case DbVendorEnum.SqlServer:
                    return "SQL Server";

                case DbVendorEnum.TeraData:
                    return "TeraData";

                case DbVendorEnum.MySql:
                    return "MySQL";

                case DbVendorEnum.Db2:
                    return "DB2";

                case DbVendorEnum.PostgreSql:
                    return "PostgreSQL";

                case DbVendorEnum.ODBC:
                    return "ODBC";

                case DbVendorEnum.OLEDB:
                    return "OLEDB";

                case DbVendorEnum.MsAccess:
                    return "MS Access";

                case DbVendorEnum.MsEcxel:
                    return "MS Excel";

                case DbVendorEnum.SybaseIQ:
                    return "Sybase IQ";

                case DbVendorEnum.ADOdb:
                    return "ADO";

                case DbVendorEnum.Service:
                    return "Service";

                case DbVendorEnum.Vectorwise:
                    return "Vectorwise";

                // Differs from SqlServer's label by having no space.
                case DbVendorEnum.SqlServerOld:
                    return "SQLServer";

                default:
                    return "Generic";
            }
        }

        /// <summary>
        /// Maps back from gudusoft into the broader DbVendorEnum. Any gudusoft vendor other than
        /// the six listed, dbvgeneric included, becomes Generic.
        /// </summary>
        public static DbVendorEnum GetEDbVendor(this gudusoft.gsqlparser.EDbVendor vendor)
        {
            switch (vendor)
            {
                case gudusoft.gsqlparser.EDbVendor.dbvoracle:
                    return DbVendorEnum.Oracle;

                case gudusoft.gsqlparser.EDbVendor.dbvmssql:
                    return DbVendorEnum.SqlServer;

                case gudusoft.gsqlparser.EDbVendor.dbvteradata:
                    return DbVendorEnum.TeraData;

                case gudusoft.gsqlparser.EDbVendor.dbvmysql:
                    return DbVendorEnum.MySql;

                case gudusoft.gsqlparser.EDbVendor.dbvdb2:
                    return DbVendorEnum.Db2;

                case gudusoft.gsqlparser.EDbVendor.dbvpostgresql:
                    return DbVendorEnum.PostgreSql;

                default:
                    return DbVendorEnum.Generic;
            }
        }

        /// <summary>
        /// AbstractParser.CheckForSyntaxeError calls this to build TGSqlParser. EDbVendorEnum
        /// values without a case, Generic among them, select dbvgeneric.
        /// </summary>
        public static gudusoft.gsqlparser.EDbVendor GetEDbVendor(EDbVendorEnum vendor)
        {
            switch (vendor)
            {
                case EDbVendorEnum.Oracle:
                    return gudusoft.gsqlparser.EDbVendor.dbvoracle;

                case EDbVendorEnum.SqlServer:
                    return gudusoft.gsqlparser.EDbVendor.dbvmssql;

                case EDbVendorEnum.TeraData:
                    return gudusoft.gsqlparser.EDbVendor.dbvteradata;

                case EDbVendorEnum.MySql:
                    return gudusoft.gsqlparser.EDbVendor.dbvmysql;

                case EDbVendorEnum.Db2:
                    return gudusoft.gsqlparser.EDbVendor.dbvdb2;

                case EDbVendorEnum.PostgreSql:
                    return gudusoft.gsqlparser.EDbVendor.dbvpostgresql;

                default:
                    return gudusoft.gsqlparser.EDbVendor.dbvgeneric;
            }
        }

        /// <summary>
        /// Narrows DbVendorEnum. SqlServerOld folds into SqlServer, while connection kinds such as
        /// ODBC, MsAccess or Service become Generic.
        /// </summary>
        public static EDbVendorEnum GetEDbVendor(DbVendorEnum vendor)
        {
            switch (vendor)
            {
                case DbVendorEnum.Oracle:
                    return EDbVendorEnum.Oracle;

                case DbVendorEnum.SqlServer:
                case DbVendorEnum.SqlServerOld:
                    return EDbVendorEnum.SqlServer;

                case DbVendorEnum.TeraData:
                    return EDbVendorEnum.TeraData;

                case DbVendorEnum.MySql:
                    return EDbVendorEnum.MySql;

                case DbVendorEnum.Db2:
                    return EDbVendorEnum.Db2;

                case DbVendorEnum.PostgreSql:
                    return EDbVendorEnum.PostgreSql;

                default:
                    return EDbVendorEnum.Generic;
            }
        }

        /// <summary>
        /// Covers the same six vendors as GetEDbVendor(DbVendorEnum) but goes straight to gudusoft.
        /// SqlServerOld has no case here, so it maps to dbvgeneric, not dbvmssql.
        /// </summary>
        public static gudusoft.gsqlparser.EDbVendor GetEDbVendorByGuduSoft(DbVendorEnum dbVendor)
        {
            switch (dbVendor)
            {
                case DbVendorEnum.Oracle:
                    return gudusoft.gsqlparser.EDbVendor.dbvoracle;

                case DbVendorEnum.SqlServer:
                    return gudusoft.gsqlparser.EDbVendor.dbvmssql;

                case DbVendorEnum.TeraData:
                    return gudusoft.gsqlparser.EDbVendor.dbvteradata;

                case DbVendorEnum.MySql:
                    return gudusoft.gsqlparser.EDbVendor.dbvmysql;

                case DbVendorEnum.Db2:
                    return gudusoft.gsqlparser.EDbVendor.dbvdb2;

                case DbVendorEnum.PostgreSql:
                    return gudusoft.gsqlparser.EDbVendor.dbvpostgresql;

                default:
                    return gudusoft.gsqlparser.EDbVendor.dbvgeneric;
            }
        }

        /// <summary>
        /// Gives the same result as GetEDbVendor(EDbVendorEnum) for every input, since both switch
        /// on the same six cases with the same targets.
        /// </summary>
        public static gudusoft.gsqlparser.EDbVendor GetEDbVendorByGuduSoft(EDbVendorEnum eDbVendorEnum)
        {
            switch (eDbVendorEnum)
            {
                case EDbVendorEnum.Oracle:
                    return gudusoft.gsqlparser.EDbVendor.dbvoracle;

                case EDbVendorEnum.SqlServer:
                    return gudusoft.gsqlparser.EDbVendor.dbvmssql;

                case EDbVendorEnum.TeraData:
                    return gudusoft.gsqlparser.EDbVendor.dbvteradata;

                case EDbVendorEnum.MySql:
                    return gudusoft.gsqlparser.EDbVendor.dbvmysql;

                case EDbVendorEnum.Db2:
                    return gudusoft.gsqlparser.EDbVendor.dbvdb2;

                case EDbVendorEnum.PostgreSql:
                    return gudusoft.gsqlparser.EDbVendor.dbvpostgresql;

                default:
                    return gudusoft.gsqlparser.EDbVendor.dbvgeneric;
            }
        }
    }
}
