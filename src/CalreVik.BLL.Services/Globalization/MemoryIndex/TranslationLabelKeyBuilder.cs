/*
 * Builds the three key types used by TranslationLabelIndexStore, either from a label while
 * indexing or from plain values when searching. Each label method delegates to the matching
 * CreateSearchKey overload, so stored and search keys are built the same way. This includes
 * unwrapping nullable ids with GetValueOrThrow and lower-casing the group key.
 */
using System;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Globalization.MemoryIndex.IndexKeyTypes;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Exceptions.Technical;
using static CalreVik.Framework.Exceptions.Technical.TechnicalExceptionCodesEnum;

namespace CalreVik.BLL.Services.Globalization.MemoryIndex
{
    /// <summary>
    /// Key transform for <see cref="TranslationLabelIndexStore"/>
    /// </summary>
    internal class TranslationLabelKeyBuilder
    {
        public ItemIdKey CreateItemIdKey(TranslationLabel element)
        {
            // Only this key method checks IsValid; the other two read the label's item and
            // language directly.
            if (!element.IsValid())
            {
                throw new InvalidOperationOnElementException(InvalidElementState,
                    element.PrintableIdentifier,
                    "Unable to index this element because it's in invalid state");
            }
            return CreateSearchKey(element.TranslationItem.Id.GetValueOrThrow("TranslationItem must have an id"));
        }

        public ItemIdLanguageIdKey CreateItemIdLanguageIdKey(TranslationLabel element)
        {
            return CreateSearchKey(element.TranslationItem.Id.GetValueOrThrow("TranslationItem must have an id"), element.Language);
        }

        public GroupKeyLanguageIdKey CreateGroupKeyLanguageIdKey(TranslationLabel element)
        {
            // Reads the group key through the label's item and group; the overload called here
            // lower-cases it.
            return CreateSearchKey(element.TranslationItem.TranslationGroup.TranslationGroupKey, element.Language);
        }

        public ItemIdKey CreateSearchKey(long translationItemId)
        {
            return new ItemIdKey(translationItemId);
        }

        public ItemIdLanguageIdKey CreateSearchKey(long translationItemId, ILanguage language)
        {
            // The language's nullable id is unwrapped with GetValueOrThrow, so a key always
            // carries a plain long id.
            return new ItemIdLanguageIdKey(translationItemId, language.Id.GetValueOrThrow("Language id can't be null"));
        }

        public GroupKeyLanguageIdKey CreateSearchKey(string translationGroupKey, ILanguage language)
        {
            // translationGroupKey must not be null, because ToLowerInvariant is called on it
            // directly.
            return new GroupKeyLanguageIdKey(translationGroupKey.ToLowerInvariant(), language.Id.GetValueOrThrow("Language id can't be null"));
        }
    }
}
