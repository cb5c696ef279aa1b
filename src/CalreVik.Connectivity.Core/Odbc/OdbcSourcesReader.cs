/*
 * Looks up a system ODBC data source by name in the local machine registry and turns it into an
 * OdbcSource, but only for Snowflake drivers. GetSystemDataSourceNames first tries
 * Software\ODBC\ODBC.INI\<name>, then the 32-bit view under Software\Wow6432Node. It copies the
 * found key's values as strings into a dictionary and passes them to InitSnowflakeDriver. A
 * missing key or a driver other than Snowflake gives null.
 */
using Microsoft.Win32;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Odbc
{
    /// <summary>
    /// the class for reading ODBC data source properties from the registry
    /// </summary>
    public class OdbcSourcesReader
    {
        #region constructors

        /// <summary>
        /// OdbcSourcesReader constructor
        /// </summary>
        public OdbcSourcesReader()
        {
        }
        #endregion ///constructors

        #region public methods
        /// <summary>
        /// Return properties of a system ODBC data source
        /// </summary>
        /// <param name="nameConnect">Connection name</param>
        /// <returns>Returns the ODBC source properties, or null if the source is not found or not supported</returns>
        public OdbcSource GetSystemDataSourceNames(string nameConnect)
        {
            // Maps each value name to its string value. Registry value names are unique within a
            // key, so Add never meets a duplicate.
            var dsnList = new Dictionary<string, string>();
            var lmKey = Registry.LocalMachine;
            var softKey = lmKey.OpenSubKey("Software");
            RegistryKey odbcKey = null;
            if (softKey != null)
            {
                odbcKey = softKey.OpenSubKey("ODBC");
                if (odbcKey != null)
                {
                    odbcKey = odbcKey.OpenSubKey("ODBC.INI");
                    if (odbcKey != null)
                        odbcKey = odbcKey.OpenSubKey(nameConnect);
                }
            }

            // Reached when any level of the 64-bit path is missing, including the named data
            // source itself. If Software cannot be opened, neither path is tried and the method
            // returns null.
            if (odbcKey == null && softKey != null)
            {
                // Fall back to the 32-bit registry view
                odbcKey = softKey.OpenSubKey("Wow6432Node");
                if (odbcKey != null)
                {
                    odbcKey = odbcKey.OpenSubKey("ODBC");
                    if (odbcKey != null)
                    {
                        odbcKey = odbcKey.OpenSubKey("ODBC.INI");
                        if (odbcKey != null)
                            odbcKey = odbcKey.OpenSubKey(nameConnect);
                    }
                }
            }

            if (odbcKey != null)
            {
                foreach (var valueName in odbcKey.GetValueNames())
                {
                    // Convert.ToString turns values that are not strings, such as DWORDs, into
                    // text, and turns a null value into an empty string.
                    dsnList.Add(valueName, System.Convert.ToString(odbcKey.GetValue(valueName)));
                }
                try { odbcKey.Close(); } catch { }
                // The driver text is compared case-insensitively, so "Snowflake ODBC" passes and
                // "SQL Server" yields null. The value name must still be spelled exactly "Driver",
                // because the dictionary uses the default case-sensitive comparer.
                if (dsnList.ContainsKey("Driver") && dsnList["Driver"].ToLower().Contains("snowflake"))
                    return InitSnowflakeDriver(dsnList);
            }
            return null;
        }
        #endregion

        #region private methods

        private OdbcSource InitSnowflakeDriver(Dictionary<string,string> dsnList)
        {
            var retOdbcSource = new OdbcSource
            {
                Technology = "Snowflake"
            };
            // Value names are matched case-sensitively, so SERVER, DATABASE and SCHEMA must be
            // upper case. Any that are absent leave that property as an empty string.
            if (dsnList.ContainsKey("SERVER"))
                retOdbcSource.ServerName = dsnList["SERVER"];
            if (dsnList.ContainsKey("DATABASE"))
                retOdbcSource.DatabaseName = dsnList["DATABASE"];
            if (dsnList.ContainsKey("SCHEMA"))
                retOdbcSource.SchemaName = dsnList["SCHEMA"];

            return retOdbcSource;
        }

        #endregion ///private methods
    }
}
