/*
 * LINQ-style extensions that wrap one item as a sequence or list and fold each element's selected
 * sequence into a single intersection or union. Others test a predicate by a match mode, compare
 * two sequences as multisets and cut a list into fixed-size chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalreVik.Framework.Helpers
{
    // ReSharper disable once InconsistentNaming
    public static class IEnumerableTools
    {
        /// <summary>
        /// A lazy iterator that yields exactly one element, even when item is null.
        /// </summary>
        public static IEnumerable<T> SingleItemAsEnumerable<T>(this T item)
        {
            yield return item;
        }
        
        public static IList<T> SingleItemAsList<T>(this T item)
        {
            return item.SingleItemAsEnumerable().ToList();
        }

        /// <summary>
        /// Intersects many. Equivalent to
        /// <example></example>
        ///  <code>
        /// list1
        /// .Intersect(list2)
        /// .Intersect(list3)
        /// </code>
        /// </summary>
        /// <typeparam name="TSource">The type of the t source.</typeparam>
        /// <typeparam name="TResult">The type of the t result.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="selector">The selector.</param>
        /// <returns></returns>
        public static IEnumerable<TResult> IntersectMany<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TResult>> selector)
        {
            // The selector runs eagerly, once per element, while this method iterates. The chained
            // Intersect calls stay deferred until the result is enumerated.
            using (var iterator = source.GetEnumerator())
            {
                // A source with no elements gives an empty sequence.
                if (!iterator.MoveNext()) return Enumerable.Empty<TResult>();
                // With a single element, its selected sequence is returned as is, duplicates
                // included. From two elements on, the result is distinct and ordered as in the
                // first sequence, so {1,2,2,3} and {2,3,4} give {2,3}.
                var current = selector(iterator.Current);
                while (iterator.MoveNext())
                {
                    current = current.Intersect(selector(iterator.Current));
                }

                return current;
            }
        }


        /// <summary>
        /// Union many. Equivalent to
        /// <example></example>
        /// <code>
        /// list1
        /// .Union(list2)
        /// .Union(list3)
        /// </code>
        /// </summary>
        /// <typeparam name="TSource">The type of the t source.</typeparam>
        /// <typeparam name="TResult">The type of the t result.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="selector">The selector.</param>
        /// <returns></returns>
        public static IEnumerable<TResult> UnionMany<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TResult>> selector)
        {
            using (var iterator = source.GetEnumerator())
            {
                if (!iterator.MoveNext()) return Enumerable.Empty<TResult>();
                // As in IntersectMany, a lone element's sequence is returned unchanged. Otherwise
                // duplicates are removed, so {1,1} and {2} give {1,2}.
                var current = selector(iterator.Current);
                while (iterator.MoveNext())
                {
                    current = current.Union(selector(iterator.Current));
                }

                return current;
            }
        }

        public static bool ElementsMatch<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate, MatchMode mode)
        {
            // On an empty source, Any gives false, All gives true and None gives true.
            if (mode == MatchMode.Any)
            {
                return source.Any(predicate);
            }
            if (mode == MatchMode.All)
            {
                return source.All(predicate);
            }
            if (mode == MatchMode.None)
            {
                return !source.Any(predicate);
            }

            // Reached only by a MatchMode value not handled above.
            throw new Exception("Unhandled mode : " + mode);
        }


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool None<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate, MatchMode mode)
        {
            // Returns true when no element matches, and an empty source also gives true.
            return !source.Any(predicate);
        }

        /// <summary>
        /// Determines whether [is scrambled data with same datas] [the specified list1].
        /// Found there: https://stackoverflow.com/questions/13279449/determine-if-two-lists-contain-the-same-objects-different-order-allowed
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list1">The list1.</param>
        /// <param name="list2">The list2.</param>
        /// <returns></returns>
        public static bool ScrambledEquals<T>(IEnumerable<T> list1, IEnumerable<T> list2)
        {
            // Counts occurrences of each distinct value in list1 using default equality. A null
            // element makes the dictionary throw.
            var cnt = new Dictionary<T, int>();
            foreach (var s in list1)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]++;
                }
                else
                {
                    cnt.Add(s, 1);
                }
            }

            foreach (var s in list2)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]--;
                }
                else
                {
                    // An item absent from list1 ends the comparison at once.
                    return false;
                }
            }

            // Every count back at zero means the multisets are equal. For example, [a,a,b] against
            // [a,b,b] leaves a at 1 and b at -1, so the result is false.
            return cnt.Values.All(c => c == 0);
        }


        public static IEnumerable<List<T>> SplitList<T>(List<T> elements, int nSize)
        {
            for (int i = 0; i < elements.Count; i += nSize)
            {
                // Yields copies of consecutive ranges. Ten elements with nSize 4 give chunks of 4,
                // 4 and 2, and an empty list yields nothing.
                yield return elements.GetRange(i, Math.Min(nSize, elements.Count - i));
            }
        }
    }
}
