/*
 * Declares mapping a sequence of source objects into a new list of targets.
 */
using System.Collections.Generic;

namespace CalreVik.Framework.Mapping
{
    /// <summary>
    /// Invariant in both type parameters, unlike IKeyValueListMapper.
    /// </summary>
    public interface IListMapper<TSource, TTarget> where TSource : class
    {
        /// <summary>
        /// Maps a list of <typeparamref name="TSource"/> objects to a list of type <typeparamref name="TTarget"/> 
        /// </summary>
        /// <param name="objectToMap">The objects to map.</param>
        /// <returns></returns>
        List<TTarget> MapList(IEnumerable<TSource> objectToMap);
    }
}
