/*
 * Declares lookups over translation data that return TranslationLabel sequences, single labels or
 * TranslationItem values. Callers identify what they want by a TranslationGroup object or a group
 * key string, together with an ILanguage, an item key or a numeric element id.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Globalization.Abstractions
{
    public interface ITranslationService
    {
        IEnumerable<TranslationLabel> GetAllLabelsForGroup(TranslationGroup @group, ILanguage language);
        IEnumerable<TranslationLabel> GetAllLabelsForGroup(string translationGroupKey, ILanguage language);
        IEnumerable<TranslationLabel> GetAllLabelsForItem(TranslationGroup @group, string translationItem);
        /// <summary>
        /// allowDefaultLanguage defaults to true, so callers that omit it get the implementation's
        /// default-language behaviour; pass false explicitly to opt out.
        /// </summary>
        TranslationLabel GetTranslationForKey(string translationGroup, string translationKey, ILanguage language, bool allowDefaultLanguage = true);
        TranslationLabel GetTranslationForElementId(string translationGroupKey, long elementId, ILanguage language, bool allowDefaultLanguage = true);

        /// <summary>
        /// Get translation
        /// </summary>
        /// <param name="translationItemElementKey">An exact element key is required !</param>
        TranslationItem GetItem(string translationGroupKey, string translationItemElementKey);

        /// <summary>
        /// Overload that takes a nullable element id instead of an exact key string, so null is an
        /// accepted argument by type.
        /// </summary>
        TranslationItem GetItem(string translationGroupKey, long? elementId);

        /// <summary>
        /// Takes an already resolved TranslationItem rather than keys, matching the type returned
        /// by both GetItem overloads.
        /// </summary>
        TranslationLabel SearchExactTranslation(TranslationItem item, ILanguage searchLanguage);
    }
}
