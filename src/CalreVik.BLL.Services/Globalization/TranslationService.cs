using Autofac;
using CalreVik.BLL.Core.Entities;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.MemoryIndex;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Timers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Globalization
{
    /// <summary>
    /// Gère la consommation des éléments de traduction
    /// </summary>
    internal sealed class TranslationService : ITranslationService, IDisposable
    {
        private static readonly Logger Logger = LogManager.GetLogger("TranslationSystem");

        /// <summary>
        /// Langue du portail
        /// </summary>
        private Language _defaultAppLanguage;

        /// <summary>
        /// Domaine Commun de l'application, créé en même temps qu'elle et embarquant notamment les traductions communes
        /// </summary>
        private Domain _commonDomain;

        /// <summary>
        /// True only after both indexes and the default language have been built; ClearIndex sets
        /// it back to false.
        /// </summary>
        private bool _indexReady;
        private TranslationLabelIndexStore _translationLabelIndex;

        private TranslationItemIndexStore _translationItemIndex;

        private readonly object _indexLock = new object();
        public TranslationService(ITranslationCacheHelper translationCacheHelper)
        {
            _indexReady = false;
            // The handler is the only path that resets the indexes; the next lookup rebuilds them
            // from the database.
            translationCacheHelper.TranslationCacheUpdated += (sender, args) => ClearIndex();
        }

        /// <summary>
        /// Clear translation cache
        /// </summary>
        private void ClearIndex()
        {
            // The flag is reset first, so a lookup that starts during the clear sees the index as
            // not ready and rebuilds it.
            _indexReady = false;
            _translationLabelIndex?.Dispose();
            _translationLabelIndex = null;
            _translationItemIndex?.Dispose();
            _translationItemIndex = null;
            // The default language and common domain are reloaded with the index, so a change to
            // either takes effect after a cache update.
            _defaultAppLanguage = null;
            _commonDomain = null;
            Logger.Debug("Translation cache cleared");
        }

        /// <summary>
        /// Lazy indexation of translations
        /// </summary>
        private void EnsureTranslationCacheIndex()
        {
            // All three checks are needed. An earlier failed build can leave one index set while
            // the flag is false.
            if (_indexReady && _translationItemIndex != null && _translationLabelIndex != null)
            {
                return;
            }
            lock (_indexLock)
            {
                // Built once: a lookup that waited here while another built the index finds it ready.
                if (_indexReady && _translationItemIndex != null && _translationLabelIndex != null)
                    return;

                // The index outlives the request. It therefore resolves its data services in its
                // own short lifetime scope, and that scope is disposed after the build.
                using var lifetimeScope = DependencyLocator.Container.BeginLifetimeScope();
                var translationLabelService = lifetimeScope.Resolve<ITranslationLabelService>();
                var translationItemService = lifetimeScope.Resolve<ITranslationItemService>();
                var languageService = lifetimeScope.Resolve<ILanguageService>();
                var domainService = lifetimeScope.Resolve<IDomainService>();
                var perfMeasurement = new PerformanceMeasurement(true, "Beginning of translation index building");

                // Loaded before the indexes because fallback to the default language in
                // GetTranslationForTranslationItem reads it.
                _defaultAppLanguage = languageService.GetDefaultLanguage();
                _commonDomain = domainService.GetCommonDomain();

                perfMeasurement.PrintElapsed("Translation index building : end of early initialization", false);

                // 2023-02-22 Horrible bug : It appears  (Heisenbug ?) that GetAllValid does not work
                var translationItems = translationItemService.GetAll().Where(t => t.IsValid()).ToList();
                // An empty table is treated as corrupt data and throws. The flag then stays false,
                // so the build is tried again on the next call.
                if (!translationItems.Any())
                    throw new TechnicalException( TechnicalExceptionCodesEnum.CachedDataInvalid, "It appears to have not any TranslationItem in database.");


                _translationItemIndex = new TranslationItemIndexStore();
                _translationItemIndex.Build(translationItems);

                perfMeasurement.PrintElapsed($"Translation index building : end of items indexation with {translationItems.Count().ToString()} items", false);

                // 2023-02-22 Horrible bug : It appears  (Heisenbug ?) that GetAllValid does not work
                var translationLabels = translationLabelService.GetAll().Where(t => t.TranslationItem.IsValid()).ToList();
                if (!translationLabels.Any())
                    throw new TechnicalException(TechnicalExceptionCodesEnum.CachedDataInvalid, "It appears to have not any TranslationLabel in database.");
                _translationLabelIndex = new TranslationLabelIndexStore();
                _translationLabelIndex.Build(translationLabels);

                perfMeasurement.PrintElapsed($"Translation index building : end of labels indexation with {translationLabels.Count().ToString()} labels", false);
                // Set last, so a throw anywhere above leaves the index counted as not ready.
                _indexReady = true;
                perfMeasurement.Stop("End of translation index construction, total duration : {0}");
            }
        }

        /// <summary>
        /// Retourne l'item de traduction désigné par sa clé de translationGroup et sa clé d'item de traduction
        /// </summary>
        /// <param name="translationGroupKey">translation group</param>
        /// <param name="translationItemElementKey">clé d'item de traduction</param>
        /// <returns>Item de traduction ou null</returns>
        public TranslationItem GetItem(string translationGroupKey, string translationItemElementKey)
        {
            // Blank keys return null without building the index or searching it.
            if (String.IsNullOrWhiteSpace(translationGroupKey) || String.IsNullOrWhiteSpace(translationItemElementKey))
            {
                Logger.Info("Unable to perform search on translation with translationGroupKey or translationItemElementKey at null or empty. Method will return null");
                return null;
            }
            EnsureTranslationCacheIndex();
            var groupItemKeyOrId = _translationItemIndex.KeyBuilder.CreateSearchKey(translationGroupKey, translationItemElementKey);
            // The index can hold several items under one key; the first one is used.
            var item = _translationItemIndex.GetListGroupItemElementKeyOrId(groupItemKeyOrId).FirstOrDefault();
            if (item == null)
            {
                Logger.Debug($"Unable to find item for {translationGroupKey}:{translationItemElementKey}");
            }
            return item;
        }
        /// <summary>
        /// Retourne l'item de traduction désigné par sa clé de translationGroup et l'identifiant de l'élément traduit
        /// </summary>
        /// <param name="translationGroupKey">translation group</param>
        /// <param name="elementId">identifiant de l'élément traduit</param>
        /// <returns>Item de traduction ou null</returns>
        public TranslationItem GetItem(string translationGroupKey, long? elementId)
        {
            if (String.IsNullOrWhiteSpace(translationGroupKey) || !elementId.HasValue)
            {
                Logger.Info("Unable to perform search on translation with translationGroupKey or elementId at null or empty. Method will return null");
                return null;
            }
            EnsureTranslationCacheIndex();
            // The same lookup by element id instead of by key string; a null id returns null
            // before the index is touched.
            var groupItemKeyOrId = _translationItemIndex.KeyBuilder.CreateSearchKey(translationGroupKey, elementId);
            return _translationItemIndex.GetListGroupItemElementKeyOrId(groupItemKeyOrId).FirstOrDefault();
        }

        /// <summary>
        /// Retourne les étiquettes de traduction qui ont une langue spécifiée et un groupe spécifié (codes)
        /// </summary>
        /// <param name="group"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public IEnumerable<TranslationLabel> GetAllLabelsForGroup(TranslationGroup group, ILanguage language)
        {
            return GetAllLabelsForGroup(group.TranslationGroupKey, language);
        }

        /// <summary>
        /// Retourne les étiquettes de traduction qui ont une langue spécifiée et un groupe spécifié (codes)
        /// </summary>
        /// <param name="translationGroupKey"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public IEnumerable<TranslationLabel> GetAllLabelsForGroup(string translationGroupKey, ILanguage language)
        {
            EnsureTranslationCacheIndex();
            var groupLanguageKey = _translationLabelIndex.KeyBuilder.CreateSearchKey(translationGroupKey, language);
            var result = _translationLabelIndex.GetListGroupLanguage(groupLanguageKey);
            return result;
        }

        public IEnumerable<TranslationLabel> GetAllLabelsForItem(TranslationGroup group, string translationElementKey)
        {
            EnsureTranslationCacheIndex();
            // The element key is trimmed but the group key is not. An unknown item gives an empty
            // list rather than null.
            var item = GetItem(group.TranslationGroupKey, translationElementKey?.Trim());
            if (item == null)
                return new List<TranslationLabel>();
            var itemKey = _translationLabelIndex.KeyBuilder.CreateSearchKey(item.Id.GetValueOrThrow());
            return _translationLabelIndex.GetListGroupItem(itemKey);
        }

        /// <summary>
        /// Retourne les traductions associées de l'élément identifié par translationGroupKey, translationElementKey pour la langue désignée par language
        /// translationGroupKey et translationElementKey sont des éléments de code, language est un objet
        /// </summary>
        /// <param name="translationGroupKey"></param>
        /// <param name="translationItemElementKey"></param>
        /// <param name="language">La langue de recherche</param>
        /// <param name="allowDefaultLanguage">si la langue language n'a pas de traduction, le service essaie la langue par défaut de l'application</param>
        /// <returns></returns>
        public TranslationLabel GetTranslationForKey(string translationGroupKey, string translationItemElementKey, ILanguage language, bool allowDefaultLanguage = true)
        {
            EnsureTranslationCacheIndex();
            // Both keys are trimmed, so " grp " and "grp" find the same item.
            var translationItem = GetItem(translationGroupKey?.Trim(), translationItemElementKey?.Trim());
            if (translationItem == null)
                return null;

            var result = GetTranslationForTranslationItem(translationItem, language, allowDefaultLanguage);
            if (result == null)
            {
                // The language must not be null here; its EnglishName is read for the log message.
                Logger.Debug($"Unable to find translation {translationGroupKey}/{translationItemElementKey} in language {language.EnglishName} or in any fallback possibilities");
            }

            return result;
        }

        public TranslationLabel GetTranslationForElementId(string translationGroupKey, long elementId, ILanguage language, bool allowDefaultLanguage = true)
        {
            EnsureTranslationCacheIndex();
            var translationItem = GetItem(translationGroupKey, elementId);
            if (translationItem == null)
                return null;

            var result = GetTranslationForTranslationItem(translationItem, language, allowDefaultLanguage);
            if (result == null && Logger.IsDebugEnabled)
            {
                Logger.Debug($"Unable to find translation {translationGroupKey}/{elementId.ToString()} in languag {language.EnglishName} or in any fallback possibilities");
            }

            return result;
        }

        private TranslationLabel GetTranslationForTranslationItem(TranslationItem item, ILanguage language, bool allowDefaultLanguage)
        {
            var result = SearchExactTranslation(item, language);
            // The default language is searched only when the requested one differs by Id and
            // fallback is allowed. With no default label either, the result is null.
            if (result == null && language.Id != _defaultAppLanguage.Id && allowDefaultLanguage)
            {
                result = SearchExactTranslation(item, _defaultAppLanguage);
            }
            return result;
        }

        /// <summary>
        /// Retourne la traduction de l'item dans la langue de recherche
        /// </summary>
        /// <param name="item">item de traduction</param>
        /// <param name="searchLanguage">Langue de recherche stricte</param>
        /// <returns></returns>
        public TranslationLabel SearchExactTranslation(TranslationItem item, ILanguage searchLanguage)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            if (searchLanguage == null)
                throw new ArgumentNullException(nameof(searchLanguage));
            EnsureTranslationCacheIndex();
            var itemLanguageKey = _translationLabelIndex.KeyBuilder.CreateSearchKey(item.Id.GetValueOrThrow(), searchLanguage);
            // When several labels exist for one item and language, the first is returned.
            var result = _translationLabelIndex.GetListItemLanguage(itemLanguageKey).FirstOrDefault();
            if (result == null && Logger.IsDebugEnabled)
            {
                Logger.Debug($"Unable to find translation {item.TranslationGroup.TranslationGroupKey}/{item.TargetElementInformation} in language {searchLanguage.EnglishName}");
            }
            return result;
        }

        /// <summary>
        /// Disposes the indexes only. It does not unsubscribe from TranslationCacheUpdated.
        /// </summary>
        public void Dispose()
        {
            _translationLabelIndex?.Dispose();
            _translationItemIndex?.Dispose();
        }
    }
}
