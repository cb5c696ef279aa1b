/*
 * Declares mapping a sequence of source objects into key/target pairs, with each key taken from
 * its mapped target.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Framework.Mapping
{
    /// <summary>
    /// TSource is contravariant, so a mapper for a base source type can be used where one for a
    /// derived type is expected.
    /// </summary>
    public interface IKeyValueListMapper<in TSource, TTarget> where TSource : class
    {
        /// <summary>
        /// Maps a list of <typeparamref name="TSource"/> objects to a KeyValuePair list of type <typeparamref name="TTarget"/> 
        /// </summary>
        /// <param name="objectsToMap">The objects to map.</param>
        /// <param name="keySelector">The selector to select the object Key.</param>
        /// <typeparam name="TKey">The type of the t key.</typeparam>
        /// <returns></returns>
        List<KeyValuePair<TKey, TTarget>> MapKeyValuePairList<TKey>(IEnumerable<TSource> objectsToMap, Func<TTarget, TKey> keySelector);
    }
}
