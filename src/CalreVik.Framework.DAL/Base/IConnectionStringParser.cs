/*
 * Contract that extracts the database name from an entity connection string.
 */
namespace CalreVik.Framework.DAL.Base
{
    public interface IConnectionStringParser
    {
        string GetDatabaseName(string entityConnectionString);
    }
}
