/*
 * Base for cache services, holding the cache utilities and lifetime manager given at construction
 * and a lock object subclasses can synchronise on; both cleanup calls go straight to the
 * utilities.
 */
namespace CalreVik.Framework.Cache
{
    public abstract class CacheServiceBase
    {
        protected readonly object LockObject = new object();
        protected readonly ICacheUtils CacheUtils;
        protected readonly ICacheLifetimeManager LifetimeManager;

        protected CacheServiceBase(ICacheUtils cacheUtils, ICacheLifetimeManager lifetimeManager)
        {
            CacheUtils = cacheUtils;
            LifetimeManager = lifetimeManager;
        }
        public void Cleanup(string itemCollectionKey)
        {
            CacheUtils.Cleanup(itemCollectionKey);
        }

        public void CleanupAll()
        {
            CacheUtils.CleanupAll(null);
        }
    }
}
