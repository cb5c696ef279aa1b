/*
 * Holds only a connection string name, CalreVik7Entities, with no connection details in it.
 */
namespace CalreVik.Contracts.Constants
{
    public static class ConnectionStrings
    {
        public const string CalreVik7Entities = "CalreVik7Entities";
    }
}
