/*
 * Immutable event arguments pairing the kind of cache change with the key of the collection it
 * affected, both fixed at construction.
 */
using System;

namespace CalreVik.Framework.Cache
{
    public class CacheUpdateEventArgs : EventArgs
    {
        public CacheUpdateEventArgs(CacheEventsEnum cacheEvent, string itemCollectionKey)
        {
            CacheEvent = cacheEvent;
            ItemCollectionKey = itemCollectionKey;
        }
        public CacheEventsEnum CacheEvent { get; }
        public string ItemCollectionKey { get; }
    }
}
