/*
 * Generic source of connections whose active schema can be switched by name.
 */
namespace CalreVik.Connectivity.Core
{
    public interface IConnectionProvider<TConnection>
    {
        public TConnection GetConnection();
        void SetSchema(string schema);
    }
}
