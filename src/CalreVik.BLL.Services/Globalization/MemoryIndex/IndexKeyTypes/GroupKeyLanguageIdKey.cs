/*
 * Composite dictionary key pairing a group key string with a language id. Two keys are equal when
 * both parts match, and the hash mixes both parts so that keys with equal values land in the same
 * bucket. The == and != operators use the same equality as Equals.
 */
using System;

namespace CalreVik.BLL.Services.Globalization.MemoryIndex.IndexKeyTypes;

internal struct GroupKeyLanguageIdKey : IEquatable<GroupKeyLanguageIdKey>
{
    public readonly string GroupKey;

    public readonly long LanguageId;
    
    public GroupKeyLanguageIdKey(string groupKey, long languageId)
    {
        GroupKey = groupKey;
        LanguageId = languageId;
    }
        
    /// <inheritdoc />
    public bool Equals(GroupKeyLanguageIdKey other)
    {
        // The static string.Equals compares ordinally and case-sensitively, and it treats two null
        // group keys as equal.
        return string.Equals(GroupKey, other.GroupKey) && LanguageId == other.LanguageId;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
            
        // Only a boxed key of this same struct type can be equal; any other object gives false.
        return obj is GroupKeyLanguageIdKey key && Equals(key);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        unchecked
        {
            // The group hash is scaled by 397 and XORed with the language hash, and overflow wraps
            // inside unchecked. A null key counts as 0, so a null key with language 5 hashes to 5.
            return ((GroupKey != null ? GroupKey.GetHashCode() : 0) * 397) ^ LanguageId.GetHashCode();
        }
    }
        
    public static bool operator ==(GroupKeyLanguageIdKey left, GroupKeyLanguageIdKey right) => left.Equals(right);
    
    public static bool operator !=(GroupKeyLanguageIdKey left, GroupKeyLanguageIdKey right) => !left.Equals(right);
}
