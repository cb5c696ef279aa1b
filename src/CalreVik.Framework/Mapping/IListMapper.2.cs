/*
 * Contract for mapping whole sequences between two types in both directions, each result returned
 * as a List.
 */
using System.Collections.Generic;

namespace CalreVik.Framework.Mapping
{
    public interface IListMapper<TSource, TTarget>
    {
        List<TTarget> MapList(IEnumerable<TSource> sourceObjects);
        List<TSource> ReverseMapList(IEnumerable<TTarget> sourceObjects);
    }
}
