/*
 * Composite dictionary key made of a translation item id and a second long held in the Language
 * field. Equality needs both values to match. The hash combines them in order, so swapping the two
 * values gives a different key.
 */
using System;

namespace CalreVik.BLL.Services.Globalization.MemoryIndex.IndexKeyTypes;

internal struct ItemIdLanguageIdKey : IEquatable<ItemIdLanguageIdKey>
{
    public readonly long TranslationItemId;

    public readonly long Language;
    
    public ItemIdLanguageIdKey(long translationItemId, long language)
    {
        TranslationItemId = translationItemId;
        Language = language;
    }
        
    /// <inheritdoc />
    public bool Equals(ItemIdLanguageIdKey other)
    {
        return TranslationItemId == other.TranslationItemId && Language == other.Language;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
            
        // Only a boxed ItemIdLanguageIdKey can be equal; any other type gives false.
        return obj is ItemIdLanguageIdKey key && Equals(key);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        unchecked
        {
            // For item 1 and Language 2, this gives 397 ^ 2 = 399, while the swapped pair gives
            // 794 ^ 1 = 795.
            return (TranslationItemId.GetHashCode() * 397) ^ Language.GetHashCode();
        }
    }
        
    public static bool operator ==(ItemIdLanguageIdKey left, ItemIdLanguageIdKey right) => left.Equals(right);
    
    public static bool operator !=(ItemIdLanguageIdKey left, ItemIdLanguageIdKey right) => !left.Equals(right);
}
