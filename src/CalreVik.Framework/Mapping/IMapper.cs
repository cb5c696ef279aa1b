/*
 * Declares one-to-one mapping between two reference types in both directions, either creating a
 * new object or filling an existing one.
 */
using NLog;

namespace CalreVik.Framework.Mapping
{
    public interface IMapper<TSource, TTarget> where TSource : class
                                               where TTarget : class
    {
        /// <summary>
        /// Maps <typeparamref name="TSource"/> to type <typeparamref name="TTarget"/> 
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        TTarget Map(TSource source);


        /// <summary>
        /// Maps a target back to a new source object.
        /// </summary>
        TSource ReverseMap(TTarget source);

        /// <summary>
        /// Maps <typeparamref name="TSource"/> on the existing instance of type <typeparamref name="TTarget"/> 
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        /// <returns></returns>
        void MapToInstance(TSource source, TTarget target);


        /// <summary>
        /// Fills an existing source instance from a target, the inverse of MapToInstance.
        /// </summary>
        void ReverseMapToInstance(TTarget source, TSource target);
    }
}
