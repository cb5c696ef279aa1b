/*
 * Contract that turns a connection name into a connection string.
 */
namespace CalreVik.Framework.DAL.Base.ConnectionStringResolver
{
    public interface IConnectionStringResolver
    {
        string Resolve(string connectionName);
    }
}
