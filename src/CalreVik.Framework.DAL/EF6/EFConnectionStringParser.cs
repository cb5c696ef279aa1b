using CalreVik.Framework.DAL.Base;
using System.Data.Common;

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
            return conn.TryGetValue("Initial Catalog", out var database) || conn.TryGetValue("Database", out database)
                ? (string)database
                : string.Empty;
        }

        // Any provider's keys are read (SQL Server's or PostgreSQL's Host, Username...).
        private DbConnectionStringBuilder ParseConnectionString(string entityConnectionString)
        {
            var connBuilder = new DbConnectionStringBuilder { ConnectionString = entityConnectionString };

            return connBuilder;
        }
    }
}
