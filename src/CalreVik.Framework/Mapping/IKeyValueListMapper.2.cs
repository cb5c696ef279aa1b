/*
 * Contract for mapping source objects to targets, pairing each target with the key that
 * keySelector computes from it.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Framework.Mapping
{
    public interface IKeyValueListMapper<TSource, TTarget>
    {
        List<KeyValuePair<TKey, TTarget>> MapKeyValuePairList<TKey>(IEnumerable<TSource> sourceObjects, Func<TTarget, TKey> keySelector);
    }


}
