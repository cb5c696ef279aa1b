using CalreVik.Framework.DAL.Base;
using Microsoft.Data.SqlClient;

namespace CalreVik.Framework.DAL.EF6
{
    public class EFConnectionStringParser : IConnectionStringParser
    {
        /// <summary>
        /// Extracts the name of the database form an entity connection string.
        /// </summary>
        /// <param name="entityConnectionString">The entity connection string.</param>
        public string GetDatabaseName(string entityConnectionString)
        {
            var conn = ParseConnectionString(entityConnectionString);

            // Returns an empty string when the string has no Initial Catalog or Database key.
            return conn.InitialCatalog;
        }

        private SqlConnectionStringBuilder ParseConnectionString(string entityConnectionString)
        {
            var connBuilder = new SqlConnectionStringBuilder(entityConnectionString);

            return connBuilder;
        }
    }
}
