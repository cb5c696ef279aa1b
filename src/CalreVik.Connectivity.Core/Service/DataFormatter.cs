/*
 * Maps free-form technology names to fixed display names. It lowercases the input and runs
 * substring tests top to bottom, returning the first match. Null or empty input yields "Unknown",
 * and an unmatched name comes back unchanged in its original casing.
 */
using System;
using System.Linq;

namespace CalreVik.Connectivity.Core.Service
{
    public static class DataFormatter
    {
        public static string GetFormattedTechnologyName(string technology)
        {
            if (string.IsNullOrEmpty(technology)) return "Unknown";
            
            var technologyFormatted = technology.ToLower();
            
            // Order settles overlaps. "sql" and "oledb" must match the whole name, so "postgresql"
            // passes through this test and reaches PostgreSQL.
            if (technologyFormatted.Contains("sqlserver") ||
                technologyFormatted.Contains("sql server") ||
                technologyFormatted.Contains("sql_server") ||
                technologyFormatted.Contains("mssql") ||
                technologyFormatted.Contains("sqlazure") ||
                technologyFormatted.Equals("sql") ||
                technologyFormatted.Equals("oledb")
                ) 
                return "Sql Server";
            
            if (technologyFormatted.Contains("oracle"))
                return "Oracle";
            
            if (technologyFormatted.Contains("snowflake") ||
                technologyFormatted.Contains("snow_flake"))
                return "Snowflake";
            
            if (technologyFormatted.Contains("postgre"))
                return "PostgreSQL";
            
            if (technologyFormatted.Contains("bigquery") ||
                technologyFormatted.Contains("big query"))
                return "BigQuery";
            
            // MySql is tested before MariaDB, so "mariadb-mysql" returns MySql.
            if (technologyFormatted.Contains("mysql"))
                return "MySql";

            if (technologyFormatted.Contains("maria"))
                return "MariaDB";

            if (technologyFormatted.Contains("mongo"))
                return "MongoDB";

            // "es" must match the whole name, because many names merely contain it; "access" does,
            // for example.
            if (technologyFormatted.Contains("elastic") ||
                technologyFormatted.Equals("es"))
                return "Elastic";

            if (technologyFormatted.Contains("as400"))
                return "AS 400";

            if (technologyFormatted.Contains("access"))
                return "Access";

            if (technologyFormatted.Contains("db2"))
                return "DB2";

            if (technologyFormatted.Contains("sybase"))
                return "Sybase";

            if (technologyFormatted.Contains("teradata"))
                return "Teradata";
            
            return technology;
        }
    }
}
