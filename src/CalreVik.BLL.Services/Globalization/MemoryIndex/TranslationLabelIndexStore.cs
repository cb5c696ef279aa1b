/*
 * Caches translation labels in memory under three equality indexes: item id with language id,
 * group key with language id, and item id alone. Build registers all three and adds every label
 * once, in a single committed transaction. Each GetList method reads one index by its name
 * constant, so Build must run first. TranslationLabelKeyBuilder produces the stored keys and
 * should also produce the search keys, since it lower-cases the group key. Dispose releases the
 * indexer and logs its errors rather than rethrowing them.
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
    /// Holds an inmemory index/cache of all current TranslationLabel available in the database
    /// </summary>
    internal class TranslationLabelIndexStore : IIndexStore<TranslationLabel>, IDisposable
    {
        private static readonly ILogger Logger = LogManager.GetLogger("TranslationSystem");

        private readonly IIndexer<TranslationLabel> _indexer;

        public TranslationLabelKeyBuilder KeyBuilder { get; }

        /// <summary>Creates the in memory TranslationLabel index</summary>
        public TranslationLabelIndexStore()
        {
            #region Setting our key builder
            KeyBuilder = new TranslationLabelKeyBuilder();

            #endregion

            #region Creating our main items indexer
            _indexer = new Indexer<TranslationLabel>();
            #endregion
        }

        /// <summary>
        /// Cache a list of <see cref="TranslationLabel"/>
        /// </summary>
        /// <param name="labels"></param>
        public void Build(IEnumerable<TranslationLabel> labels)
        {
            Logger.Debug("Building translation labels index store");

            #region Indexing our labels            
            // Index for finding one item's label in one language.
            IEqualityIndex<TranslationLabel> groupLanguage = _indexer.AddEqualityIndex(IndexesNamesConsts.LabelIndexOnItemIdLanguageIdKey,
                KeyBuilder.CreateItemIdLanguageIdKey);
            // All three indexes report per-label failures to the same handler, which only logs
            // them.
            groupLanguage.IndexBuildingError += EqualityIndexOnIndexBuildingError;

            // Index for finding all labels of a group in one language.
            IEqualityIndex<TranslationLabel> groupLanguageIndex = _indexer.AddEqualityIndex(IndexesNamesConsts.LabelIndexOnGroupKeyLanguageId,
                KeyBuilder.CreateGroupKeyLanguageIdKey);
            groupLanguageIndex.IndexBuildingError += EqualityIndexOnIndexBuildingError;

            // Index for finding all labels of one item, across languages.
            IEqualityIndex<TranslationLabel> itemIndex = _indexer.AddEqualityIndex(IndexesNamesConsts.LabelIndexOnItemId,
                KeyBuilder.CreateItemIdKey);
            itemIndex.IndexBuildingError += EqualityIndexOnIndexBuildingError;

            #endregion

            // Each label is added once to the indexer that holds all three indexes, and all labels
            // are committed together.
            using (IIndexerTransaction<TranslationLabel> transaction = _indexer.StartTransaction())
            {
                foreach (TranslationLabel translationLabel in labels)
                {
                    transaction.Add(translationLabel);
                }
                transaction.Commit();
            }
            Logger.Debug("End of translation labels index store");
        }

        private void EqualityIndexOnIndexBuildingError(object sender, CachingErrorEventArgs<TranslationLabel> e)
        {
            Logger.Warn(e.Exception, "Error occured during building of index " + e.IndexName + " on label " + e.Item.PrintableIdentifier + ", this item won't be available through cache");
        }

        // dispose managed state (managed objects).
        public void Dispose()
        {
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
        /// Build the key with KeyBuilder.CreateSearchKey(itemId, language) so it is made the same
        /// way as the stored keys.
        /// </summary>
        public IEnumerable<TranslationLabel> GetListItemLanguage(ItemIdLanguageIdKey key)
        {
            var portalIndex = _indexer.GetIndex<ItemIdLanguageIdKey>(IndexesNamesConsts.LabelIndexOnItemIdLanguageIdKey);
            return portalIndex.EnumerateItems(key);
        }

        /// <summary>
        /// Build the key through KeyBuilder, which lower-cases the group key as it did for stored
        /// keys.
        /// </summary>
        public IEnumerable<TranslationLabel> GetListGroupLanguage(GroupKeyLanguageIdKey key)
        {
            var portalIndex = _indexer.GetIndex<GroupKeyLanguageIdKey>(IndexesNamesConsts.LabelIndexOnGroupKeyLanguageId);
            return portalIndex.EnumerateItems(key);
        }

        /// <summary>
        /// Returns every label of one translation item, whatever its language.
        /// </summary>
        internal IEnumerable<TranslationLabel> GetListGroupItem(ItemIdKey key)
        {
            var portalIndex = _indexer.GetIndex<ItemIdKey>(IndexesNamesConsts.LabelIndexOnItemId);
            return portalIndex.EnumerateItems(key);
        }
    }
}
