/*
 * Stores and reads values in an in-memory cache per user: each base key is suffixed with the user
 * id, so one base key gives every user a separate entry.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Caching.Memory;
using NLog;

namespace CalreVik.Front.BLL.Api.Cache
{
    public class ApiCacheService : IApiCacheService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMemoryCache _memoryCache;
        
        public ApiCacheService(IMemoryCache memoryCache)
        {
            _memoryCache = memoryCache;
        }
        
        public TElement GetElements<TElement>(string key, long userId)
        {
            var finalKey = DefineKey(key, userId);
            
            // On a miss this only logs a warning and returns the default of TElement (null for
            // reference types), so callers must handle that value.
            if (!_memoryCache.TryGetValue(finalKey, out TElement element))
            {
                Logger.Warn($"Cache key not found: {finalKey}");
            }

            return element;
        }

        public void SetElements<TElement>(string key, long userId, TElement elements)
        {
            var finalKey = DefineKey(key, userId);

            _memoryCache.Remove(finalKey);
            // Set is called without expiration options, so the entry stays until it is replaced,
            // removed or evicted by the cache.
            _memoryCache.Set(finalKey, elements);
        }

        private string DefineKey(string key, long userId)
        {
            // Example: key "BrowserExtensionSearchResults" with user 42 gives
            // "BrowserExtensionSearchResults_42".
            return $"{key}_{userId}";
        }
    }
}
