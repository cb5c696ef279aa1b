/*
 * Compares identifiable entities by Id alone and exposes one shared instance.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions;

namespace CalreVik.BLL.Core.Comparers;

public sealed class EntityByIdEqualityComparer : IEqualityComparer<IIdentifiable>
{
    public static IEqualityComparer<IIdentifiable> Instance { get; } = new EntityByIdEqualityComparer();

    public bool Equals(IIdentifiable x, IIdentifiable y)
    {
        if (ReferenceEquals(x, y)) return true;
        if (x is null || y is null) return false;
        // Two unsaved entities never compare equal, even when their Ids match, so distinct new
        // entities are not merged. They still share a hash bucket, because hashing uses Id only.
        if (x.IsNew && y.IsNew)
        {
            return false;
        }

        return x.Id == y.Id;
    }

    public int GetHashCode(IIdentifiable obj)
    {
        return obj.Id.GetHashCode();
    }
}
