/*
 * Converts database vendor identifiers between free-text names, the application's DbVendorEnum and
 * EDbVendorEnum, and the parser library's EDbVendor. Strings come in through GetBddType, which
 * needs exact names, or GetEdbVendorByType, which matches substrings. ToString turns a
 * DbVendorEnum back into a display name, and the GetEDbVendor and GetEDbVendorByGuduSoft overloads
 * translate between the enums. Each enum-to-enum mapping covers the same eight vendors (Oracle,
 * SqlServer, TeraData, MySql, Db2, PostgreSql, Snowflake, Databricks), except that
 * GetEDbVendor(DbVendorEnum) also folds SqlServerOld into SqlServer. Every other value collapses
 * to Generic or dbvgeneric. The methods keep no state, so they can be called in any order.
 */
using System;
using System.Linq;
using gudusoft.gsqlparser;

namespace SQLParser
{
    /// <summary>
    /// Class d'extention pour les vendors
    /// </summary>
    public static class DbVendorExtension
    {
        /// <summary>
        /// Recuperation du type DBVendor à partir du String
        /// exemple   "ORACLE" => DbVendorEnum.Oracle
        /// </summary>
        /// <param name="bdd">type de la base de donnée en string</param>
        /// <returns></returns>
        public static DbVendorEnum GetBddType(string bdd)
        {
            // An exact match on the upper-cased name; anything not listed, including null checks
            // skipped by ToUpper, falls back to Generic, and a null argument throws.
            switch (bdd.ToUpper())
            {
                case "ORACLE":
                    return DbVendorEnum.Oracle;
                // The space is required here: "SqlServer" upper-cases to "SQLSERVER", which has no
                // case and returns Generic, whereas GetEdbVendorByType accepts both spellings.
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
                case "ODBC" :
                    return DbVendorEnum.ODBC;
                case "OLEDB":
                    return DbVendorEnum.OLEDB;
                case "MSACCESS":
                    return DbVendorEnum.MsAccess;
                // Matches the enum member spelling, so the input must be "MSECXEL".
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
                case "SNOWFLAKE":
                    return DbVendorEnum.Snowflake;
                // An unrecognised name lands here instead of failing, so a caller cannot tell an
                // unknown vendor from an explicit "GENERIC".
                default:
                    return DbVendorEnum.Generic;                
            }
        }

        /// <summary>
        /// Converti un string en DbVendor (sans surchayge)
        /// </summary>
        /// <param name="bdd">type de bdd en string</param>
        /// <returns>DbVendor</returns>
        public static EDbVendorEnum GetEdbVendorByType(this string bdd)
        {
            // Unlike GetBddType this matches substrings and the order matters: a name holding both
            // "ORACLE" and another vendor returns Oracle.
            string vendorName = bdd.ToUpper();
            // Upper-casing first makes every test case-insensitive, so "oracle 19c" and "Oracle"
            // both contain "ORACLE" and return Oracle.
            if(vendorName.Contains("ORACLE"))
            {
                return EDbVendorEnum.Oracle;
            }
            else if(vendorName == "SQL SERVER" || vendorName == "SQLSERVER" || vendorName == "SQLSERVEROLD" || vendorName.Contains("SQLSERVER"))
            {
                // The equality test is needed for "SQL SERVER" because its space stops the
                // Contains("SQLSERVER") test from matching it. "SQLSERVER" and "SQLSERVEROLD" are
                // already covered by Contains, and both end up as the single SqlServer value.
                return EDbVendorEnum.SqlServer;
            }
            else if (vendorName.Contains("TERADATA"))
            {
                return EDbVendorEnum.TeraData;
            }
            else if (vendorName.Contains("MARIADB") || vendorName.Contains("MYSQL"))
            {
                // MariaDB has no member of its own and is treated as MySQL, so "MariaDB 10"
                // becomes "MARIADB 10" and returns MySql.
                return EDbVendorEnum.MySql;
            }
            else if (vendorName.Contains("DB2"))
            {
                // DB2 is tested before POSTGRESQL, so a combined name such as "POSTGRESQL_DB2"
                // returns Db2 rather than PostgreSql.
                return EDbVendorEnum.Db2;
            }
            else if (vendorName.Contains("POSTGRESQL"))
            {
                return EDbVendorEnum.PostgreSql;
            }
            else if (vendorName.Contains("SNOWFLAKE"))
            {
                return EDbVendorEnum.Snowflake;
            }
            else if (vendorName.Contains("DATABRICKS"))
            {
                return EDbVendorEnum.Databricks;
            }
            else
            {
                // Any name containing none of the tested words ends here, including the
                // connection-style names such as "ODBC" that GetBddType accepts.
                return EDbVendorEnum.Generic;
            }
        }

        /// <summary>
        /// Transform DbVendorEnum en String
        /// </summary>
        /// <param name="vendor"></param>
        /// <returns></returns>
        public static string ToString(this DbVendorEnum vendor)
        {
            // As an extension named ToString, this is hidden by the instance Enum.ToString() when
            // written as vendor.ToString(), because instance methods win overload resolution. It
            // only runs when called as DbVendorExtension.ToString(vendor).
            switch (vendor)
            {
                case DbVendorEnum.Generic :
                    return "Generic";
                case DbVendorEnum.Oracle:
                    return "Oracle";
                case DbVendorEnum.SqlServer:
                    // Only some of these names read back through GetBddType: "Sql Server"
                    // upper-cases to "SQL SERVER" and returns SqlServer, but "MS Access" becomes
                    // "MS ACCESS", which has no case there and returns Generic.
                    return "Sql Server";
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
                case DbVendorEnum.SqlServerOld:
                    // The old SQL Server entry reads "SQLServer" without a space, unlike the "Sql
                    // Server" entry.
                    return "SQLServer";
                case DbVendorEnum.Snowflake:
                    return "Snowflake";
                case DbVendorEnum.Databricks:
                    return "Databricks";
                default:
                    // Reached only by numeric values outside the named members, since each named
                    // member has its own case above.
                    return "Generic";
            }
        }

        /// <summary>
        /// Transforme un type de DBVendor en DbVendorEnum
        /// </summary>
        /// <param name="vendor"></param>
        /// <returns></returns>
        public static DbVendorEnum GetEDbVendor(this EDbVendor vendor)
        {
            // Reverses the parser-library mapping for the eight shared vendors, so
            // GetEDbVendorByGuduSoft(DbVendorEnum.Db2).GetEDbVendor() returns Db2 again. Any other
            // parser dialect becomes Generic.
            if (vendor == EDbVendor.dbvoracle)
                return DbVendorEnum.Oracle;
            else if (vendor == EDbVendor.dbvmssql)
                return DbVendorEnum.SqlServer;
            else if (vendor == EDbVendor.dbvteradata)
                return DbVendorEnum.TeraData;
            else if (vendor == EDbVendor.dbvmysql)
                return DbVendorEnum.MySql;
            else if (vendor == EDbVendor.dbvdb2)
                return DbVendorEnum.Db2;
            else if (vendor == EDbVendor.dbvpostgresql)
                return DbVendorEnum.PostgreSql;
            else if (vendor == EDbVendor.dbvsnowflake)
                return DbVendorEnum.Snowflake;
            else if (vendor == EDbVendor.dbvdatabricks)
                return DbVendorEnum.Databricks;
            else
                return DbVendorEnum.Generic;
        }



        /// <summary>
        /// Transforme un EDbVendorEnum en DBVendor
        /// </summary>
        /// <param name="vendor"></param>
        /// <returns></returns>
        public static EDbVendor GetEDbVendor(EDbVendorEnum vendor)
        {
            // This overload is not an extension, so it must be called as
            // DbVendorExtension.GetEDbVendor(value). Its results match
            // GetEDbVendorByGuduSoft(EDbVendorEnum) case for case.
            switch (vendor)
            {                        
                case EDbVendorEnum.Oracle :
                    return EDbVendor.dbvoracle;
                case EDbVendorEnum.SqlServer:
                    return EDbVendor.dbvmssql;                
                case EDbVendorEnum.TeraData:
                    return EDbVendor.dbvteradata;
                case EDbVendorEnum.MySql:
                    return EDbVendor.dbvmysql;
                case EDbVendorEnum.Db2:
                    return EDbVendor.dbvdb2;
                case EDbVendorEnum.PostgreSql:
                    return EDbVendor.dbvpostgresql;
                case EDbVendorEnum.Snowflake:
                    return EDbVendor.dbvsnowflake;
                case EDbVendorEnum.Databricks:
                    return EDbVendor.dbvdatabricks;
                default:
                    return EDbVendor.dbvgeneric;
            }
        }

        /// <summary>
        /// SqlServerOld maps to SqlServer so both share one grammar; the connection-style vendors
        /// such as ODBC, OLEDB and MsAccess become Generic.
        /// </summary>
        public static EDbVendorEnum GetEDbVendor(this DbVendorEnum vendor)
        {
            // The result feeds GetEDbVendorByGuduSoft(EDbVendorEnum) when a parser vendor is
            // needed, so SqlServerOld travels DbVendorEnum.SqlServerOld to EDbVendorEnum.SqlServer
            // to dbvmssql.
            switch (vendor)
            {
                case DbVendorEnum.Oracle:
                    return EDbVendorEnum.Oracle;
                case DbVendorEnum.SqlServerOld:
                case DbVendorEnum.SqlServer:
                    return EDbVendorEnum.SqlServer;
                case DbVendorEnum.TeraData:
                    return EDbVendorEnum.TeraData;
                case DbVendorEnum.MySql:
                    return EDbVendorEnum.MySql;
                case DbVendorEnum.Db2:
                    return EDbVendorEnum.Db2;
                case DbVendorEnum.PostgreSql:
                    return EDbVendorEnum.PostgreSql;
                case DbVendorEnum.Snowflake:
                    return EDbVendorEnum.Snowflake;
                case DbVendorEnum.Databricks:
                    return EDbVendorEnum.Databricks;
                default:
                    return EDbVendorEnum.Generic;
            }

        }




        /// <summary>
        /// Transforme un DbVendorEnum en EDbVendor
        /// </summary>
        /// <param name="dbVendor"></param>
        /// <returns></returns>
        public static EDbVendor GetEDbVendorByGuduSoft(this DbVendorEnum dbVendor)
        {
            // The direct path has no SqlServerOld case, so SqlServerOld reaches the default and
            // becomes dbvgeneric here, while going through GetEDbVendor(DbVendorEnum) first gives
            // dbvmssql.
            switch (dbVendor)
            {
                case DbVendorEnum.Oracle :
                    return EDbVendor.dbvoracle;
                case DbVendorEnum.SqlServer:
                    return EDbVendor.dbvmssql;                
                case DbVendorEnum.TeraData:
                    return EDbVendor.dbvteradata;
                case DbVendorEnum.MySql:
                    return EDbVendor.dbvmysql;
                case DbVendorEnum.Db2:
                    return EDbVendor.dbvdb2;
                case DbVendorEnum.PostgreSql:
                    return EDbVendor.dbvpostgresql;
                case DbVendorEnum.Snowflake:
                    return EDbVendor.dbvsnowflake;
                case DbVendorEnum.Databricks:
                    return EDbVendor.dbvdatabricks;
                // Connection-style and unlisted vendors such as ODBC, OLEDB, MsAccess, Service and
                // Vectorwise all arrive here.
                default:
                    return EDbVendor.dbvgeneric;
            }
        }

        /// <summary>
        /// Transforme un EDbVendorEnum en EDbVendor
        /// </summary>
        /// <param name="eDbVendorEnum"></param>
        /// <returns></returns>
        public static EDbVendor GetEDbVendorByGuduSoft(this EDbVendorEnum eDbVendorEnum)
        {
            // Because every SQL Server spelling was already reduced to the one SqlServer value
            // upstream, a single case is enough to reach dbvmssql.
            switch (eDbVendorEnum)
            {
                case EDbVendorEnum.Oracle :
                    return EDbVendor.dbvoracle;
                case EDbVendorEnum.SqlServer:
                    return EDbVendor.dbvmssql;                
                case EDbVendorEnum.TeraData:
                    return EDbVendor.dbvteradata;
                case EDbVendorEnum.MySql:
                    return EDbVendor.dbvmysql;
                case EDbVendorEnum.Db2:
                    return EDbVendor.dbvdb2;
                case EDbVendorEnum.PostgreSql:
                    return EDbVendor.dbvpostgresql;
                case EDbVendorEnum.Snowflake:
                    return EDbVendor.dbvsnowflake;
                case EDbVendorEnum.Databricks:
                    return EDbVendor.dbvdatabricks;
                default:
                    return EDbVendor.dbvgeneric;
            }
        }

    }
}
