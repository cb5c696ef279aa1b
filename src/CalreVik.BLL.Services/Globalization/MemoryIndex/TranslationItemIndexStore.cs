/*
 * Caches translation items in memory under one equality index, keyed by group key plus either an
 * element key or an element id, and answers lookups by that composite key. The constructor only
 * creates the key builder and an empty indexer. Build registers the index and loads every item in
 * one committed transaction, so Build must run before GetListGroupItemElementKeyOrId, which finds
 * the index by the same name constant. GroupKeyItemElementKeyOrIdKey supplies the value equality
 * and hash for keys, and TranslationItemKeyBuilder lower-cases their strings so stored and search
 * keys compare alike.
 */
using System;
using System.Collections.Generic;
using MemoryIndex.Library.Indexing;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Globalization.MemoryIndex.IndexKeyTypes;
using NLog;

namespace CalreVik.BLL.Services.Globalization.MemoryIndex
{
    /// <summary>
    /// Holds an inmemory index/cache of all current TranslationItem available in the database
    /// </summary>
    internal class TranslationItemIndexStore : IIndexStore<TranslationItem>, IDisposable
    {
        private static readonly ILogger Logger = LogManager.GetLogger("TranslationSystem");

        /// <summary>
        /// Holds every index registered in Build; it is released in Dispose.
        /// </summary>
        private readonly IIndexer<TranslationItem> _indexer;

        /// <summary>
        /// Exposed so callers can build search keys the same way the index built its stored keys.
        /// </summary>
        public TranslationItemKeyBuilder KeyBuilder { get; }

        /// <summary>Creates the in memory TranslationItem index</summary>
        public TranslationItemIndexStore()
        {
            #region Setting our key builder
            KeyBuilder = new TranslationItemKeyBuilder();

            #endregion

            #region Creating our main items indexer
            _indexer = new Indexer<TranslationItem>();
            #endregion
        }

        /// <summary>
        /// Cache a list of <see cref="TranslationItem"/>
        /// </summary>
        /// <param name="items"></param>
        public void Build(IEnumerable<TranslationItem> items)
        {
            Logger.Debug("Building translation items index store");

            #region Indexing our items                        
            // The key function runs for each added item. The name constant is the only link
            // between this registration and the lookup in GetListGroupItemElementKeyOrId.
            IEqualityIndex<TranslationItem> translationItemIndex = _indexer.AddEqualityIndex(IndexesNamesConsts.ItemIndexOnGroupKeyItemElementKeyOrId,
                KeyBuilder.CreateGroupKeyItemElementKeyOrIdKey);

            // Per-item indexing errors reported through this event are only logged here, not
            // rethrown.
            translationItemIndex.IndexBuildingError += EqualityIndexOnIndexBuildingError;
            #endregion

            // All items go through a single transaction and are committed together. If an
            // exception leaves the using block early, Commit is never reached.
            using (IIndexerTransaction<TranslationItem> transaction = _indexer.StartTransaction())
            {
                foreach (TranslationItem translationLabel in items)
                {
                    transaction.Add(translationLabel);
                }
                transaction.Commit();
            }
            Logger.Debug("End of translation items index store building");
        }

        private void EqualityIndexOnIndexBuildingError(object sender, CachingErrorEventArgs<TranslationItem> e)
        {
            Logger.Warn(e.Exception, "Error occured during building of index " + e.IndexName + " on item " + e.Item.PrintableIdentifier + ", this item won't be available through cache");
        }

        // dispose managed state (managed objects).
        public void Dispose()
        {
            // Exceptions from the indexer's Dispose are logged at Info level and not rethrown.
            try
            {
                _indexer.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Unexpected error while disposing index objects (the error have been swallowed)");
            }
        }

        /// <summary>
        /// Returns the items whose stored key equals the given key. Build the key with
        /// KeyBuilder.CreateSearchKey so the group key and element key are lower-cased like the
        /// stored keys.
        /// </summary>
        public IEnumerable<TranslationItem> GetListGroupItemElementKeyOrId(GroupKeyItemElementKeyOrIdKey key)
        {
            var index = _indexer.GetIndex<GroupKeyItemElementKeyOrIdKey>(IndexesNamesConsts.ItemIndexOnGroupKeyItemElementKeyOrId);
            return index.EnumerateItems(key);
        }
    }
}

namespace CalreVik.BLL.Services.Globalization.MemoryIndex.IndexKeyTypes
{
    /// <summary>
    /// Key composite for index
    /// </summary>
    internal struct GroupKeyItemElementKeyOrIdKey : IEquatable<GroupKeyItemElementKeyOrIdKey>
    {
        public readonly string GroupKey;
        public readonly string ItemElementKey;
        public readonly long? ItemElementId;

        public GroupKeyItemElementKeyOrIdKey(string groupKey, string itemElementKey, long? itemElementId)
        {            
            GroupKey = groupKey;
            ItemElementKey = itemElementKey;
            ItemElementId = itemElementId;
        }

        /// <summary>
        /// All three fields must match. string.Equals on two strings is ordinal and case-sensitive,
        /// which is why the key builder lower-cases both strings. Two null ids compare equal, so a
        /// key-only key never equals an id-only key.
        /// </summary>
        public bool Equals(GroupKeyItemElementKeyOrIdKey other)
        {
            return ItemElementId == other.ItemElementId && string.Equals(GroupKey, other.GroupKey) && string.Equals(ItemElementKey, other.ItemElementKey);
        }

        public override bool Equals(object obj)
        {
            // Null and any object of another type are unequal; a boxed key is unboxed and compared
            // field by field.
            if (obj == null) return false;
            if (obj is GroupKeyItemElementKeyOrIdKey)
            {
                GroupKeyItemElementKeyOrIdKey other = (GroupKeyItemElementKeyOrIdKey)obj;
                return Equals(other);
            }
            return false;
        }

        public static bool operator ==(GroupKeyItemElementKeyOrIdKey left, GroupKeyItemElementKeyOrIdKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(GroupKeyItemElementKeyOrIdKey left, GroupKeyItemElementKeyOrIdKey right)
        {
            return !left.Equals(right);
        }

        public override int GetHashCode()
        {
            // Fields are combined as (h * 397) ^ next, and unchecked lets the multiplication wrap
            // on overflow. Null strings and a null id contribute 0. For example, an id-only key
            // with group g hashes to (((hash(g) * 397) ^ 0) * 397) ^ id.GetHashCode().
            unchecked
            {
                int hashCode = (GroupKey != null ? GroupKey.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ItemElementKey != null ? ItemElementKey.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ItemElementId.GetHashCode());
                return hashCode;
            }
        }
    }
}
