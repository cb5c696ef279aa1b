/*
 * Broadcasts cache changes to listeners: cache code calls OnCacheModified, which traces the call
 * and raises the static CacheModified event with the event type and item collection key wrapped in
 * CacheUpdateEventArgs.
 */
using System;

using NLog;

namespace CalreVik.Framework.Cache
{
    public class CacheEventsHub
    {
        private static readonly ILogger Logger = LogManager.GetLogger("Cache");

        public delegate void CacheModifiedCallback(object sender, CacheEventsEnum cacheEvent, string itemCollectionKey);
        public static event EventHandler<CacheUpdateEventArgs> CacheModified;

        internal static void OnCacheModified(object sender, CacheEventsEnum cacheEvent, string itemCollectionKey)
        {
            // Checked first so the trace message string is only built when trace logging is on.
            if (Logger.IsTraceEnabled)
            {
                Logger.Trace("OnCacheUpdated : " + sender + ", event type : " + cacheEvent + ", item type : " + itemCollectionKey);
            }
          

            if (CacheModified != null)
            {
                var eventArgs = new CacheUpdateEventArgs(cacheEvent, itemCollectionKey);
                CacheModified(sender, eventArgs);
            }
        }
    }
}
