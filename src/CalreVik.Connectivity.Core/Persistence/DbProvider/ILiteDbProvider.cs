/*
 * Hands out the LiteDB database instance through GetContextInstance.
 */
using LiteDB;

namespace CalreVik.Connectivity.Core.Persistence.DbProvider
{
    public interface ILiteDbProvider
    {
        LiteDatabase GetContextInstance();
    }
}
