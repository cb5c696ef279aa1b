/*
 * Gives every cache collection the same lifetime in minutes from CacheConstants, whatever key is
 * passed, null included.
 */
using CalreVik.Framework.Cache;
using System.Runtime.CompilerServices;

namespace CalreVik.BLL.Core.CacheManagement
{
    public class CacheLifetimeManager : ICacheLifetimeManager
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int GetCollectionLifetime(string collectionKey)
        {
            return CacheConstants.CacheItemsLifetimeMinutes;
        }
    }
}
