/*
 * Wraps a single item id as a typed dictionary key, so it cannot be mixed up with other long-based
 * keys. Its equality, hash and operators all follow the wrapped value alone.
 */
using System;

namespace CalreVik.BLL.Services.Globalization.MemoryIndex.IndexKeyTypes;

internal struct ItemIdKey : IEquatable<ItemIdKey>
{
    public readonly long ItemId;
    
    public ItemIdKey(long itemId)
    {
        ItemId = itemId;
    }
        
    /// <inheritdoc />
    public bool Equals(ItemIdKey other)
    {
        return ItemId == other.ItemId;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
            
        // A boxed ItemIdKey with the same id is equal; a bare long is not, even with the same
        // value.
        return obj is ItemIdKey key && Equals(key);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Uses the long's own hash, so keys with equal ids always share a bucket.
        return ItemId.GetHashCode();
    }
        
    public static bool operator ==(ItemIdKey left, ItemIdKey right) => left.Equals(right);
    
    public static bool operator !=(ItemIdKey left, ItemIdKey right) => !left.Equals(right);
}
