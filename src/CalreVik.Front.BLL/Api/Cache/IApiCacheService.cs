/*
 * Contract for storing and reading a value in a cache keyed by a base key and a user id.
 */
namespace CalreVik.Front.BLL.Api.Cache
{
    public interface IApiCacheService
    {
        void SetElements<TElement>(string key, long userId, TElement elements);
        TElement GetElements<TElement>(string key, long userId);
    }
}
