/*
 * Supplies the LiteDB database instance used by persistence services.
 */
using LiteDB;

namespace CalreVik.Connectivity.Core.Persistence.DbProvider
{
    public interface ILiteDbProvider
    {
        LiteDatabase GetContextInstance();
    }
}
