/*
 * Looks up a named ODBC data source in the local machine registry, first under
 * Software\ODBC\ODBC.INI and then under Software\Wow6432Node\ODBC\ODBC.INI, and copies every value
 * of its key into a string dictionary. If the Driver value mentions snowflake, a Snowflake mapping
 * is returned whatever technology was asked for. Otherwise the technology string picks one mapper,
 * which reads that driver's own key names into an OdbcSource. Null is returned when neither path
 * holds the DSN, when it has no values, or when the technology matches no case.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace CalreVik.Connectivity.Core.Windows.Odbc
{
    /// <summary>
    /// Fields start as empty strings, so any key a mapper does not find stays empty rather than
    /// null.
    /// </summary>
    public class OdbcSource
    {
        public OdbcSource()
        {
        }

        public string Technology = string.Empty;
        public string DatabaseName = string.Empty;
        public string SchemaName = string.Empty;
        public string ServerName = string.Empty;
        public string User = string.Empty;
    }

    public class OdbcSourcesReader
    {
        public OdbcSourcesReader()
        {
        }

        /// <summary>
        /// Technology must match a case label exactly, such as "Sql Server" with that spacing and
        /// casing. Any other value yields null unless the driver is Snowflake.
        /// </summary>
        public OdbcSource GetSystemDataSourceNames(string nameConnect, string technology)
        {
            // The default comparer is case-sensitive, so each mapper must use the exact casing
            // stored in the registry: "SERVER" and "Server" are different keys.
            Dictionary<string, string> dsnList = new Dictionary<string, string>();
            Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");

            // One variable walks down each level and ends up null as soon as any level is missing.
            RegistryKey odbcKy = null;
            if (myKey != null)
            {
                odbcKy = myKey.OpenSubKey("ODBC");

                if (odbcKy != null)
                {
                    odbcKy = odbcKy.OpenSubKey("ODBC.INI");

                    if (odbcKy != null)
                    {
                        odbcKy = odbcKy.OpenSubKey(nameConnect);
                    }
                }
            }

            // The second path is tried when the first did not lead to the DSN.
            if (odbcKy == null && myKey != null)
            {
                odbcKy = myKey.OpenSubKey("Wow6432Node");

                if (odbcKy != null)
                {
                    odbcKy = odbcKy.OpenSubKey("ODBC");

                    if (odbcKy != null)
                    {
                        odbcKy = odbcKy.OpenSubKey("ODBC.INI");

                        if (odbcKy != null)
                        {
                            odbcKy = odbcKy.OpenSubKey(nameConnect);
                        }
                    }
                }
            }

            if (odbcKy != null)
            {
                //  Read all names and values into Dictionary
                foreach (string dbSrcName in odbcKy.GetValueNames())
                {
                    // Convert.ToString turns non-string registry values into text; a DWORD of 1
                    // becomes "1".
                    dsnList.Add(dbSrcName, Convert.ToString(odbcKy.GetValue(dbSrcName)));
                }

                // Close failures are ignored because the values have already been copied out.
                try { odbcKy.Close(); }
                catch { }

                // Snowflake
                if (dsnList.ContainsKey("Driver") && dsnList["Driver"].ToLower().Contains("snowflake"))
                    return InitSnowflakeDriver(dsnList);
                
                // The Snowflake check above runs before this one, so a Snowflake DSN never reaches
                // the technology switch.
                if (dsnList.Count > 0)
                {
                    // Fill OdbcSource output
                    switch (technology)
                    {
                        case "Oracle":
                            return InitOracleDriver(dsnList);
                        case "Sql Server":
                            return InitSqlServerDriver(dsnList);
                        case "Sybase Iq":
                            return InitSybaseIqDriver(dsnList);
                        case "Teradata":
                            return InitTeradataDriver(dsnList);
                    }
                }
            }
 
            return null;
        }
 
 
        // Snowflake Driver
        // https://docs.snowflake.com/en/user-guide/odbc-configure
        private OdbcSource InitSnowflakeDriver(Dictionary<string, string> dsnList)
        {
            OdbcSource dsrSource = new OdbcSource();
            // Snowflake keys are read in upper case.
            dsrSource.Technology = "Snowflake";

            if (dsnList.ContainsKey("SERVER"))
                dsrSource.ServerName = dsnList["SERVER"];
            if (dsnList.ContainsKey("DATABASE"))
                dsrSource.DatabaseName = dsnList["DATABASE"];
            if (dsnList.ContainsKey("SCHEMA"))
                dsrSource.SchemaName = dsnList["SCHEMA"];
            
            return dsrSource;
        }

        // "Sql Server" Driver
        private OdbcSource InitSqlServerDriver(Dictionary<string, string> dsnList)
        {
            OdbcSource dsrSource = new OdbcSource();
            dsrSource.Technology = "Sql Server";

            // This mapper sets no SchemaName.
            if (dsnList.ContainsKey("Server"))
                dsrSource.ServerName = dsnList["Server"];
            // With no Database value, LastUser is used as the database name, and it is also copied
            // to User below.
            if (dsnList.ContainsKey("Database"))
                dsrSource.DatabaseName = dsnList["Database"];
            else if (dsnList.ContainsKey("LastUser"))
                dsrSource.DatabaseName = dsnList["LastUser"];
            if (dsnList.ContainsKey("LastUser"))
                dsrSource.User = dsnList["LastUser"];            

            return dsrSource;
        }

        // Oracle Driver
        private OdbcSource InitOracleDriver(Dictionary<string, string> dsnList)
        {
            OdbcSource dsrSource = new OdbcSource();
            dsrSource.Technology = "Oracle";

            // ServerName comes from a key that is itself called ServerName.
            if (dsnList.ContainsKey("ServerName"))
                dsrSource.ServerName = dsnList["ServerName"];
           // UserID fills both DatabaseName and User; for example, UserID "SALES" sets both fields
           // to "SALES".
           if (dsnList.ContainsKey("UserID"))
                dsrSource.DatabaseName = dsnList["UserID"];
            if (dsnList.ContainsKey("UserID"))
                dsrSource.User = dsnList["UserID"];
            
            return dsrSource;
        }


        // Sybase IQ Driver
        private OdbcSource InitSybaseIqDriver(Dictionary<string, string> dsnList)
        {
            OdbcSource dsrSource = new OdbcSource();
            dsrSource.Technology = "Sybase Iq";

            // EngineName, not a host name, is used as ServerName.
            if (dsnList.ContainsKey("EngineName"))
                dsrSource.ServerName = dsnList["EngineName"];
            if (dsnList.ContainsKey("DatabaseName"))
                dsrSource.DatabaseName = dsnList["DatabaseName"];
            if (dsnList.ContainsKey("UID"))
                dsrSource.User = dsnList["UID"];
      
            return dsrSource;
        }

        // Teradata Driver
        private OdbcSource InitTeradataDriver(Dictionary<string, string> dsnList)
        {
            OdbcSource dsrSource = new OdbcSource();
            dsrSource.Technology = "Teradata";

            // DBCName is used as ServerName.
            if (dsnList.ContainsKey("DBCName"))
                dsrSource.ServerName = dsnList["DBCName"];
            if (dsnList.ContainsKey("Database"))
                dsrSource.DatabaseName = dsnList["Database"];
            if (dsnList.ContainsKey("Username"))
                dsrSource.User = dsnList["Username"];
      
            return dsrSource;
        }
    }
}
